/*
 * Wraps an EasyMotion2D SpriteAnimation so callers can play CherryAnimationData clips and receive
 * their timed events through an IAnimationModuleListener. Play stops any running clip and sends a
 * Cancel event to the previous listener, unless an End event is already being delivered. It then
 * starts the clip and a CheckEvent coroutine that walks the clip's events in order, forwarding
 * each one and playing its sounds. Stop, Pause and ReleaseSelf all stop coroutines, so pending
 * events are dropped. Awake must run before any call so that _spriteAnimation is set.
 */
using UnityEngine;
using System.Collections;
using EasyMotion2D;

public class AnimationModule : MonoBehaviour {

    private SpriteAnimation _spriteAnimation;

    private IAnimationModuleListener _listener;

    private CherryAnimationData _currentAniData;
    public CherryAnimationData currentAniData {
        get { return _currentAniData; }
    }

    private CherryAnimationEvent _cancelEvent;

    /// <summary>
    /// Set once an End event for the current data is dispatched, so that a later Play or Stop does
    /// not also send that listener a Cancel event.
    /// </summary>
    private bool _isSendingEndEvent = false;

    void Awake() {
        _spriteAnimation = transform.GetComponent<SpriteAnimation>();
        // A single cancel event with zero values, reused for every cancellation.
        _cancelEvent = new CherryAnimationEvent(0, 0, CherryEventType.Cancel);
    }

    void OnDestroy() {
        ReleaseSelf();
    }

    public void ReleaseSelf() {
        StopAllCoroutines();
        Clear();
        _spriteAnimation = null;
        _listener = null;
        _currentAniData = null;
        if (_cancelEvent != null) {
            _cancelEvent.ReleaseSelf();
        }
    }

    public void AddClip(CherryAnimationData animationData) {
        if (null != animationData.animationClip) {
            _spriteAnimation.AddClip(animationData.animationClip);    
        }
    }

    public void AddClip(CherryAnimationData[] animationDataArray) {
        if (animationDataArray != null) {
            foreach (CherryAnimationData animationData in animationDataArray) {
                AddClip(animationData);
            }
        }
    }

    public void Clear() {
        if (null != _spriteAnimation) {
            _spriteAnimation.Clear();    
        }
    }

    public void Play(CherryAnimationData animationData, IAnimationModuleListener listener) {
        Play(animationData, 1, listener);
    }

    public void Play(CherryAnimationData animationData, float speed, IAnimationModuleListener listener) {

        if (animationData == null || animationData.animationClip == null) {
            return;   
        }

        if (_spriteAnimation.isPlaying) {

            // Replaying the same data while it plays is ignored, so its event timing and original
            // listener are kept.
            if (animationData.Equals(_currentAniData)) {
                return;
            }

            // Kills the old clip's pending events first. The Cancel coroutine is started after
            // this, so the call does not stop it.
            StopAllCoroutines();
            _spriteAnimation.StopAll();

            if (_listener != null && _isSendingEndEvent == false) {
                StartCoroutine(SendEvent(_cancelEvent, _currentAniData, _listener));    
            }
        }

        // Speed is set before Play. The state is null when the clip was never registered through
        // AddClip.
        SpriteAnimationState spriteAnim = _spriteAnimation[animationData.animationClip.name];
        if (null != spriteAnim) {
            spriteAnim.speed = speed;
        }

        _currentAniData = animationData;
        _listener = listener;

        _spriteAnimation.smoothAnimation = animationData.isSmooth;
        _spriteAnimation.Play(animationData.animationClip.name);
        _spriteAnimation.CalculateData();

        _isSendingEndEvent = false;
        StartCoroutine(CheckEvent(_currentAniData, speed, _listener));
    }

    public void Stop(CherryAnimationData animationData) {

        if (animationData == null) {
            return;    
        }

        StopAllCoroutines();

        // Stops the clip named by the argument, but the Cancel event reports _currentAniData.
        _spriteAnimation.Stop(animationData.animationClip.name);

        if (_listener != null && _isSendingEndEvent == false) {
            StartCoroutine(SendEvent(_cancelEvent, _currentAniData, _listener));   
        }

        _isSendingEndEvent = false;
    }

    public void Stop() {
        Stop(_currentAniData);
    }

    public void Pause() {
        if (_currentAniData == null) {
            return;   
        }

        StopAllCoroutines();

        // Pending events are discarded with the coroutines, and nothing here restarts them.
        _spriteAnimation.Pause(_currentAniData.animationClip.name);
    }

    public bool IsPlaying() {
        return _spriteAnimation.isPlaying;
    }

    private IEnumerator CheckEvent(CherryAnimationData aniData, float speed, IAnimationModuleListener listener) {
        foreach (CherryAnimationEvent evt in aniData.events) {

            float delayTime = evt.delayTime;

            // Waits run one after another, so each delayTime counts from the previous event, not
            // from the clip start. A zero delay fires at once.
            if (delayTime != 0) {

                if (speed != 1) {
                    // Works out to delayTime / speed. For example, a delay of 0.5 at speed 2 gives
                    // 2 / 0.5 = 4, then 1 / 4 = 0.25 s.
                    float standardTimeValue = speed / delayTime;
                    delayTime = 1 / standardTimeValue;
                }

                yield return new WaitForSeconds(delayTime);

            }

            if (listener != null)
            {
                // The flag is only raised if this data is still the current clip.
                if (evt.eventType == CherryEventType.End && aniData.Equals(_currentAniData)) {
                    _isSendingEndEvent = true;
                }
                StartCoroutine(SendEvent(evt, aniData, listener));
            }

            if (evt.soundDataList != null)
            {
                foreach (SoundData soundData in evt.soundDataList)
                {
                    SoundManager.instance.Play(soundData);
                }
            }
        }

        yield return null;
    }

    /// <summary>
    /// StartCoroutine runs this body up to its first yield immediately, so the listener is called
    /// synchronously when the coroutine starts.
    /// </summary>
    private IEnumerator SendEvent(CherryAnimationEvent evt, CherryAnimationData aniData, IAnimationModuleListener listener) {
        if (listener != null) {
            listener.ReceiveAnimationEvent(evt, aniData);  
        }
      
        yield return null;
    }
}
