/*
 * Pairs a SpriteRenderer with a running flag; ReleaseSelf drops the renderer reference.
 */
using EasyMotion2D;
using UnityEngine;


public class BlinkStructCheckData
{
	public	SpriteRenderer			_renderer;
	public	bool					_isRunning;
	
	
	public BlinkStructCheckData(SpriteRenderer renderer, bool isRunning)
	{
		_renderer			= renderer;
		_isRunning			= isRunning;
	}

	public void ReleaseSelf()
	{
		_renderer			= null;
	}
}
