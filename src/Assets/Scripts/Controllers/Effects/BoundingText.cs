/*
 * Shows a floating reward number with a shadow and a gold or sefirah icon above a character, and
 * credits the amount to the game's bonus totals. It then bounces the number upward and fades it
 * out. Show binds the four child renderers on first use and uses _isRunning to block overlapping
 * shows. For a depredation bonus it runs ShowDepredationBonus, which starts the Bounding and Hide
 * coroutines that drive the motion and the fade. Hide's steps clear _isRunning.
 */
using UnityEngine;
using System.Collections;
using EasyMotion2D;

public class BoundingText : MonoBehaviour
{
    #region Member Variables
    private Transform _selfTransform;
    private BitmapFontTextRenderer _textRenderer;
    private BitmapFontTextRenderer _textShadowRenderer;
    private SpriteRenderer _goldIconRenderer;
    private SpriteRenderer _sefirahIconRenderer;

    /// <summary>
    /// Set once Init has bound the child renderers; Show checks it so the binding happens on the
    /// first display rather than at load.
    /// </summary>
    private bool _inited;
    /// <summary>
    /// True from the moment Show accepts a request until a Hide step runs; while it is set, further
    /// Show calls return without effect.
    /// </summary>
    private bool _isRunning;
    #endregion Member Variables


    #region Unity Callbacks
    void OnDestroy()
    {
        ReleaseSelf();
    }
    #endregion Unity Callbacks

    #region Functions
    /// <summary>
    /// Called from OnDestroy; clears each renderer that was bound and drops the references.
    /// </summary>
    public void ReleaseSelf()
    {
        _selfTransform = null;

        if (null != _textRenderer) { _textRenderer.Clear(); _textRenderer = null; }
        if (null != _textShadowRenderer) { _textShadowRenderer.Clear(); _textShadowRenderer = null; }
        if (null != _goldIconRenderer) { _goldIconRenderer.Clear(); _goldIconRenderer = null; }
        if (null != _sefirahIconRenderer) { _sefirahIconRenderer.Clear(); _sefirahIconRenderer = null; }
    }

    /// <summary>
    /// Needs children named Text, TextShadow, GoldIcon and SefirahIcon. Transform.Find returns null
    /// for a missing child, and the GetComponent call on it then throws. All four renderers start
    /// hidden.
    /// </summary>
    private void Init()
    {
        _selfTransform = transform;

        Transform textTransform = _selfTransform.Find("Text");
        Transform textShadowTransform = _selfTransform.Find("TextShadow");
        Transform goldIconTransform = _selfTransform.Find("GoldIcon");
        Transform sefirahIconTransform = _selfTransform.Find("SefirahIcon");

        _textRenderer = textTransform.GetComponent<BitmapFontTextRenderer>();
        _textShadowRenderer = textShadowTransform.GetComponent<BitmapFontTextRenderer>();
        _goldIconRenderer = goldIconTransform.GetComponent<SpriteRenderer>();
        _sefirahIconRenderer = sefirahIconTransform.GetComponent<SpriteRenderer>();

        _textRenderer.visible = _textShadowRenderer.visible = _goldIconRenderer.visible = _sefirahIconRenderer.visible = false;

        _inited = true;
    }

    public void Show(BoundingTextType type, CurrencyType currencyType, int amount, CharacterBehaviorController targetController)
    {
        if (!_inited) Init();

        if (_isRunning)
        {
            return;
        }
        else
        {
            _isRunning = true;

            switch (type)
            {
                case BoundingTextType.DepredationBonus:
                    {
                        ShowDepredationBonus(currencyType, amount, targetController);
                    }
                    break;
            }
        }
    }

    private void ShowDepredationBonus(CurrencyType currencyType, int amount, CharacterBehaviorController targetController)
    {
        // A zero or negative amount is shown and credited as 1; for example, -5 becomes 1.
        if (0 >= amount)
        {
            amount = 1;
        }

        SoundManager.instance.Play(EffectSoundId.Gold);

        if (currencyType == CurrencyType.Gold)
        {
            GameManager.instance.additionalGold += amount;
        }
        else if (currencyType == CurrencyType.Sefirah)
        {
            GameManager.instance.additionalSefirah += amount;
        }

        string str = amount.ToString();

        _textShadowRenderer.text = str;
        _textRenderer.text = str;

        // Places the text at the target's position raised by its collider height, so it appears
        // above the character.
        Vector3 position = targetController.selfTransform.position;
        position.y += targetController.selfCollider.height;
        _selfTransform.position = position;

        if (currencyType == CurrencyType.Gold)
        {
            // The text color and the matching icon follow the currency. The icon's alpha is
            // restored to 1 because Hide leaves it at 0.
            _textRenderer.color = Color.yellow;
            _goldIconRenderer.color.a = 1;
            _goldIconRenderer.visible = true;
        }
        else if (currencyType == CurrencyType.Sefirah)
        {
            _textRenderer.color = Color.cyan;
            _sefirahIconRenderer.color.a = 1;
            _sefirahIconRenderer.visible = true;
        }

        _textRenderer.visible = true;
        _textShadowRenderer.visible = true;

        // Stops any bounce or fade still running from an earlier show before starting fresh ones.
        StopAllCoroutines();

        StartCoroutine(Bounding(0.0f));
        StartCoroutine(Hide(1.0f));
    }

    /// <summary>
    /// Each step waits at least 0.01 s, increments count and lifts the text by (128 - count) *
    /// 0.01. The rises shrink from 1.27 to 0 over 128 steps, a total of 81.28 units. Each step
    /// launches the next as a new coroutine.
    /// </summary>
    private IEnumerator Bounding(float count)
    {
        if (128.0f > count)
        {
            count += 1.0f;

            yield return new WaitForSeconds(0.01f);

            Vector3 position = _selfTransform.position;
            position.y += (128.0f - count) * 0.01f;
            _selfTransform.position = position;

            StartCoroutine(Bounding(count));
        }
    }

    /// <summary>
    /// Waits for delay, then lowers alpha by 0.04 per step at 0.01 s intervals while it is above
    /// 0.1. From 1 this takes about 23 steps to reach 0.08, after which every part is set to alpha
    /// 0 and hidden. The icon and shadow alpha copy the text's.
    /// </summary>
    private IEnumerator Hide(float delay)
    {
        yield return new WaitForSeconds(delay);

        if (_textRenderer.color.a > 0.1f)
        {
            _textRenderer.color.a -= 0.04f;
            _textShadowRenderer.color.a = _goldIconRenderer.color.a = _sefirahIconRenderer.color.a = _textRenderer.color.a;
            StartCoroutine(Hide(0.01f));
        }
        else
        {
            _textRenderer.color.a = _textShadowRenderer.color.a = _goldIconRenderer.color.a = _sefirahIconRenderer.color.a = 0.0f;

            _textRenderer.visible = false;
            _textShadowRenderer.visible = false;
            _goldIconRenderer.visible = _sefirahIconRenderer.visible = false;
        }

        _isRunning = false;
    }
    #endregion Functions
}
