/*
 * On start, finds the object named "White" and, after one second, raises its sprite alpha by 0.01
 * every 0.01 seconds until opaque, then loads "MainScene" 0.4 seconds later. Each fade step starts
 * the next as a new coroutine, all sharing the cached _white renderer. With CRLog.normalLogPrint
 * set, loaded textures are logged before that delay.
 */
using UnityEngine;
using System.Collections;

public class OpeningSceneController : MonoBehaviour
{
    private EasyMotion2D.SpriteRenderer _white;
    private void OnDestroy()
    {
        ReleaseSelf();
    }

    public void ReleaseSelf()
    {

    }
    private void Start()
    {

        _white = GameObject.Find("White").GetComponent<EasyMotion2D.SpriteRenderer>();
        StartCoroutine(FadeOutSplash());
    }

    IEnumerator FadeOutSplash()
    {
        yield return new WaitForSeconds(1f);
        StartCoroutine(FadeOutRepeat());
    }

    IEnumerator FadeOutRepeat()
    {
        yield return new WaitForSeconds(0.01f);
        // From alpha 0 this takes about 100 steps; on reaching 1 the alpha is set exactly to 1.
        if (_white.color.a < 1f)
        {
            _white.color.a += 0.01f;
            StartCoroutine(FadeOutRepeat());
        }
        else
        {
            _white.color.a = 1f;
            StartCoroutine(TransitionToMain(0.4f));
        }
    }

    IEnumerator TransitionToMain(float delay)
    {
        if (CRLog.normalLogPrint)
        {
            ListLoadedTextures();
        }
        yield return new WaitForSeconds(delay);
        Application.LoadLevel("MainScene");
    }

    void ListLoadedTextures()
    {
        var loadedTextures = Resources.FindObjectsOfTypeAll(typeof(Texture));
        string textureNames = string.Empty;
        CRLog.Log("ListLoadedTextures length: " + loadedTextures.Length.ToString());
        for (int i = 0; i < loadedTextures.Length; i++)
        {
            textureNames += i.ToString() + ": " + loadedTextures[i].name + "\n";
            // The first log holds entries 0 to 400, later ones 400 each; the final log prints the
            // remainder, which can be empty.
            if (i > 0 && i % 400 == 0)
            {
                CRLog.Log(textureNames);
                textureNames = string.Empty;
            }
        }
        CRLog.Log(textureNames);
    }
}
