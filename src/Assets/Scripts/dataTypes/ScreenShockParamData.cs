/*
 * Callback parameters for a screen shake that add an intensity and a number value to the base
 * data. The base constructor used here leaves `_object` null.
 */
using EasyMotion2D;
using UnityEngine;


public class ScreenShockParamData : CallbackParamData
{
	public float	_intensity;
	public float	_numbers;
	
	
	public ScreenShockParamData(CallbackHandleType type, float intensity, float numbers, IImageEffectCallback indirectCallback) : base(indirectCallback, type)
	{
		Init(intensity, numbers);
	}
	
	private void Init(float intensity, float numbers)
	{
		_intensity		= intensity;
		_numbers		= numbers;
	}
}
