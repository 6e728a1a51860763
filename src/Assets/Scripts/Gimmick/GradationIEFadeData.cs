/*
 * Pairs a sprite renderer with a float intensity, both set by the constructor.
 */
using UnityEngine;

public class GradationIEFadeData 
{

	public EasyMotion2D.SpriteRenderer _target;

    public float _intensity;

    public GradationIEFadeData(EasyMotion2D.SpriteRenderer target, float intensity)
    {
        _target = target;
        _intensity = intensity;
    }

    public void ReleaseSelf()
    {
        // Intensity is left unchanged.
        _target = null;
    }
}
