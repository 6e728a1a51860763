/*
 * Describes how a segment is won or lost: clear condition, clear and fail segment numbers, timer
 * title and time, snipe target, target behavior and optional scrolling settings. ReleaseSelf drops
 * the timer title, then releases and nulls the nested ScrollingData.
 */
using UnityEngine;

[System.Serializable]
public class ClearData
{
    public ClearCondition _clearCondition;
    public int _clearSegment;
    public int _failSegment;

    public string _timerTitle;
    public float _time;

    public bool _isContinuousAction;

    // 등등
    public CharacterType _snipeTarget;

    public DRCharacterPostBehaviorType _targetBehavior;

    // 등등2
    public ScrollingData _scrollingData;

    public ClearData()
    {
    }


    public void ReleaseSelf()
    {
        this._timerTitle = null;

        // Skipped when no scrolling settings were assigned.
        if (this._scrollingData != null)
        {
            this._scrollingData.ReleaseSelf();
            this._scrollingData = null;
        }
    }

}

[System.Serializable]
public class ScrollingData
{
    public ScrollingType _scrollingType;
    public float _scrollingSpeed;

    public ScrollingData()
    {
    }

    public void ReleaseSelf()
    {
    }
}
