/*
 * Fades a sprite's alpha back and forth between two percentage limits. Start turns the percent
 * fields into 0–1 alpha and the fade factors into per-step amounts in thousandths, so a factor of
 * 5 gives 0.005. Each coroutine run waits 0.01 seconds, moves the alpha one step and then starts a
 * new run of itself.
 */
using UnityEngine;
using System.Collections;

public class BGFadeInOut : MonoBehaviour {

    private EasyMotion2D.SpriteRenderer spriteRenderer;

	public int opacity;
	public int opacityMax;
	public int opacityMin;
	public int fadeInFactor;
	public int fadeOutFactor;
	
	private bool direction;
	private float minVal;
	private float maxVal;
	private float feedIn;
	private float feedOut;

    void OnDestroy()
    {
        ReleaseSelf();
    }
    public void ReleaseSelf()
    {
        StopAllCoroutines();

        if (spriteRenderer != null)
        {
            spriteRenderer.Clear();
            spriteRenderer = null;
        }
    }

	void Start()
	{
        spriteRenderer = GetComponent<EasyMotion2D.SpriteRenderer>();

		spriteRenderer.color.a = opacity * 0.01f;
		// An opacity at or above the maximum starts with fading out; anything lower starts with
		// fading in.
		if(opacity >= opacityMax)
		{
			direction = false;
		}
		else
		{
			direction = true;
		}
		
		minVal = opacityMin * 0.01f;
		maxVal = opacityMax * 0.01f;
		feedIn = fadeInFactor * 0.001f;
		feedOut = fadeOutFactor * 0.001f;
		
		StartCoroutine(FadeRepeater());
	}
	
	IEnumerator FadeRepeater()
	{
		yield return new WaitForSeconds(0.01f);
		if(direction)
		{
			// The direction turns only on the step after a limit is reached, so alpha can go past
			// the limit by up to one step.
			if(spriteRenderer.color.a >= maxVal)
			{
				direction = false;
			}
			else
			{
				spriteRenderer.color.a += feedIn;
			}
		}
		else
		{
			if(spriteRenderer.color.a <= minVal)
			{
				direction = true;
			}
			else
			{
				spriteRenderer.color.a -= feedOut;
			}
		}
		
		// The loop keeps going by starting a new coroutine each time; StopAllCoroutines in
		// ReleaseSelf ends the chain.
		StartCoroutine(FadeRepeater());
	}
}
