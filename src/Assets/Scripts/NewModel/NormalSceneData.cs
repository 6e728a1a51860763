/*
 * Scene settings component: field width, camera movement and start position, scroll interval,
 * parallax count, background music and two arrays of speech. On destroy, ReleaseSelf releases and
 * nulls the music and each non-null speech entry, then drops both arrays.
 */
using UnityEngine;

public class NormalSceneData : MonoBehaviour
{
    public int _fieldWidth;

    public bool _cameraMoving;

    public float _scrollUpdateInterval;

    public int _numOfParallax;

    public float _cameraStartPosition;

    public SoundData _bgm;

    public SpeechData[] _greetingMessage;

    public SpeechData[] _onceMessage;

    private void OnDestroy()
    {
        this.ReleaseSelf();
    }

    public void ReleaseSelf()
    {
        if (this._bgm != null)
        {
            this._bgm.ReleaseSelf();
            this._bgm = null;
        }

        // Null elements are skipped rather than released, so an array with empty slots does not
        // throw.
        if (this._greetingMessage != null)
        {
            for (int i = this._greetingMessage.Length, j = 0; j < i; j++)
            {
                if (this._greetingMessage[j] != null)
                {
                    this._greetingMessage[j].ReleaseSelf();
                    this._greetingMessage[j] = null;
                }
            }

            this._greetingMessage = null;
        }

        if (this._onceMessage != null)
        {
            for (int i = this._onceMessage.Length, j = 0; j < i; j++)
            {
                if (this._onceMessage[j] != null)
                {
                    this._onceMessage[j].ReleaseSelf();
                    this._onceMessage[j] = null;
                }
            }

            this._onceMessage = null;
        }
    }
}
