/*
 * Shows a sprite animation, then chains it to a second clip, and hides it with a stepped alpha
 * fade. Start gathers the clip names; Show plays clip 0 at full alpha and starts a polling
 * coroutine that moves to clip 1 once clip 0 stops. Hide lowers alpha by 0.1 per step until it
 * reaches zero. _isRunning links these: the poll only continues while it is true, and Show and
 * Hide each act only from the opposite state.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using EasyMotion2D;


public class SelectRound : MonoBehaviour
{
    [HideInInspector]
    public SpriteAnimationState state;

    private SpriteAnimation _spriteAnimation = null;
    private SpriteRenderer _spriteRenderer = null;

    /// <summary>
    /// Clip names in the order SpriteAnimationUtility returns them; Show plays index 0 and the poll
    /// moves to index 1, so at least two clips are needed.
    /// </summary>
    private string[] _animatinoNames = null;

    private bool _isRunning = false;
    private float _startTime = 0.0f;

    /// <summary>
    /// Alpha the poll writes to the renderer on each step; Show sets it to 1 and the fade lowers it
    /// to 0.
    /// </summary>
    private float _defaultAlpha = 0.0f;

    private Transform _selfTransform = null;
    //--------------------------------------------------------------------------------------------------------------------
    void OnDestroy()
    {
        ReleaseSelf();
    }
    //--------------------------------------------------------------------------------------------------------------------
    public void ReleaseSelf()
    {
        StopAllCoroutines();

        if (null != _spriteAnimation)
        {
            _spriteAnimation.Clear();
            _spriteAnimation = null;
        }

        if (null != _spriteRenderer)
        {
            _spriteRenderer.Clear();
            _spriteRenderer = null;
        }

        if (null != _animatinoNames)
        {
            for (int i = 0, iCount = _animatinoNames.Length; i < iCount; i++)
            {
                if (null != _animatinoNames[i])
                    _animatinoNames[i] = null;
            }
            _animatinoNames = null;
        }

        _selfTransform = null;
    }
    //--------------------------------------------------------------------------------------------------------------------
    public void SetColor(Color color)
    {
        // Keeps the current alpha so a color change does not undo a fade in progress.
        color.a = _spriteRenderer.color.a;
        _spriteRenderer.color = color;
    }
    //--------------------------------------------------------------------------------------------------------------------
    void Awake()
    {
        _selfTransform = transform;
        _spriteRenderer = _selfTransform.GetComponent<SpriteRenderer>();
        _spriteAnimation = _selfTransform.GetComponent<SpriteAnimation>();
    }
    //--------------------------------------------------------------------------------------------------------------------
    void Start()
    {
        List<string> names = new List<string>();
        SpriteAnimationClip[] clips = SpriteAnimationUtility.GetAnimationClips(_spriteAnimation);
        foreach (SpriteAnimationClip clip in clips)
            names.Add(clip.name);

        _animatinoNames = names.ToArray();

        _isRunning = false;
        // The renderer's own alpha is kept until Show replaces it with 1.
        _defaultAlpha = _spriteRenderer.color.a;

        // _isRunning is false here, so this first run ends at once; the working loop starts from
        // Show.
        StartCoroutine(UpdateAnimation());
    }
    //--------------------------------------------------------------------------------------------------------------------
    //--------------------------------------------------------------------------------------------------------------------
    IEnumerator UpdateAnimation()
    {
        // Each run does one step and starts a new coroutine instead of looping, so the chain ends
        // on the first run that finds _isRunning false.
        if (true == _isRunning)
        {
            // Once clip 0 has finished playing, switch to clip 1.
            if (state == _spriteAnimation[_animatinoNames[0]] && _spriteAnimation.isPlaying == false)
            {
                AnimateTo(1);
            }

            _spriteRenderer.color.a = _defaultAlpha;

            yield return new WaitForSeconds(0.01f);
            StartCoroutine(UpdateAnimation());
        }
    }
    //--------------------------------------------------------------------------------------------------------------------
    public void AnimateTo(int type)
    {
        _spriteAnimation.StopAll();
        // type indexes _animatinoNames, so it must be below the clip count.
        _spriteAnimation.Play(_animatinoNames[type]);

        // The poll compares this state to tell which clip is playing.
        state = _spriteAnimation[_animatinoNames[type]];
    }
    //--------------------------------------------------------------------------------------------------------------------
    public bool IsRunning()
    {
        return _isRunning;
    }
    //--------------------------------------------------------------------------------------------------------------------
    public void Show()
    {
        if (false == _isRunning)
        {
            _isRunning = true;

            // Stops a fade left over from an earlier Hide before alpha is reset to 1.
            StopCoroutine("HideWithFadeOut");
            _defaultAlpha = 1.0f;

            AnimateTo(0);
            _spriteRenderer.visible = true;

            StartCoroutine(UpdateAnimation());
        }
    }
    //--------------------------------------------------------------------------------------------------------------------
    public void Hide()
    {
        if (true == _isRunning)
        {
            _isRunning = false;

            // Only a fully opaque sprite fades out; one already below full alpha just stops
            // animating.
            if (_defaultAlpha == 1.0f)
                StartCoroutine("HideWithFadeOut");
            else
                _spriteAnimation.StopAll();
        }
    }
    //--------------------------------------------------------------------------------------------------------------------
    public void ForceHide()
    {
        _spriteRenderer.color.a = 0.0f;
        _spriteRenderer.visible = false;
        _isRunning = false;

        // The poll is started only on an active object; with _isRunning false it ends after its
        // check.
        if (true == _selfTransform.gameObject.active)
            StartCoroutine(UpdateAnimation());
    }
    //--------------------------------------------------------------------------------------------------------------------
    IEnumerator HideWithFadeOut()
    {
        if (null == _selfTransform)
            yield return (null);

        // From 1.0 the first step waits 0.1 s and each later one 0.01 s, each removing 0.1 alpha:
        // 1.0, 0.9, 0.8 and so on down to 0.
        if (_defaultAlpha == 1.0f)
            yield return new WaitForSeconds(0.1f);
        else
            yield return new WaitForSeconds(0.01f);

        _defaultAlpha -= 0.1f;

        // Alpha is clamped to 0, then the animation stops and no further step is scheduled.
        if (_defaultAlpha <= 0.0f)
        {
            _defaultAlpha = 0.0f;
            _spriteRenderer.color.a = _defaultAlpha;
            _spriteAnimation.StopAll();
        }
        else
        {
            _spriteRenderer.color.a = _defaultAlpha;
            StartCoroutine("HideWithFadeOut");
        }
    }
}
