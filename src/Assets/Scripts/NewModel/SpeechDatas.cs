/*
 * Defines speech lines and the stage segments that use them. A Segment holds title and description
 * text, a start position, a speech delay, speech lines, clear data and waves. Its ReleaseSelf
 * nulls the text, then releases and nulls each speech line, the clear data and each wave in that
 * order, skipping null entries. SpeechData.ReleaseSelf only drops its string.
 */
using UnityEngine;

[System.Serializable]
public class SpeechData
{
    public DRSpeechType _type;

    // 사진 상의
    public IllustAssetGroupType _illust;

    // 사진 이펙트 상의
    public bool _mirrored;

    public IllustFaceType _face;
    public IllistHArea _position;
    public bool _monologue;

    /// <summary>
    /// Text of the line; this is the only reference that ReleaseSelf clears.
    /// </summary>
    public string _str;

    public float _duration;
    public float _destValue;
    
    public SpeechData()
    {
    }

    public void ReleaseSelf()
    {
        this._str = null;
    }
}

[System.Serializable]
public class Segment
{
    public string _titleText;
    public string _descriptText;

    public float _startPosition;
    public float _speechDelay;
    public SpeechData[] _speechData;

    public bool _isClearSpeech;

    public ClearData _clearData; 

    public Wave[] _waves;

    public Segment()
    {
    }

    public void ReleaseSelf()
    {
        this._titleText = null;
        this._descriptText = null;

        if (this._speechData != null)
        {
            for (int i = this._speechData.Length, j = 0; j < i; j++)
            {
                if (this._speechData[j] != null)
                {
                    this._speechData[j].ReleaseSelf();
                    this._speechData[j] = null;
                }
            }

            this._speechData = null;
        }

        if (this._clearData != null)
        {
            this._clearData.ReleaseSelf();
            this._clearData = null;
        }

        // Each wave in turn releases its own phases, so this call empties the whole wave tree
        // below the segment.
        if (this._waves != null)
        {
            for (int i = this._waves.Length, j = 0; j < i; j++)
            {
                if (this._waves[j] != null)
                {
                    this._waves[j].ReleaseSelf();
                    this._waves[j] = null;
                }
            }

            this._waves = null;
        }
    }
}
