/*
 * At start, copies the RewardDepth value onto this object's SpriteRenderer depth, or onto its
 * BitmapFontTextRenderer when it has no SpriteRenderer.
 */
using UnityEngine;
using EasyMotion2D;

public class UIInitializer : MonoBehaviour
{
    public RewardDepth _depth;

    // Use this for initialization
	void Start()
    {
        SpriteRenderer spriteRenderer = transform.GetComponent<SpriteRenderer>();

        if (spriteRenderer != null)
        {
            spriteRenderer.depth = (int)_depth;
        }
        else
        {
            // This branch requires a BitmapFontTextRenderer on the object when no SpriteRenderer
            // is present.
            BitmapFontTextRenderer textRenderer = transform.GetComponent<BitmapFontTextRenderer>();

            textRenderer.depth = (int)_depth;
        }
    }
}
