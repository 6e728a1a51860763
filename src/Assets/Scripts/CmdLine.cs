/*
 * Draws a stretched sprite line from its parent character to another character's transform, and
 * fades it out on request. Awake loads the sprite and starts hidden, and Start records the parent
 * as the line's origin. Start also launches a self-restarting coroutine that redraws the line
 * about every 0.01 s while `_isRunning` is set. Show sets the target, makes the line opaque and
 * cancels any fade. Hide starts a fade coroutine that lowers alpha step by step and, at zero,
 * hides the line and stops redrawing.
 */
using EasyMotion2D;
using System.Collections.Generic;
using UnityEngine;


public class CmdLine : MonoBehaviour
{
	private Transform			_selfTransform;
	private Transform			_charTransform;
	private Transform			_nextCharTransform;
	/// <summary>
	/// Line endpoints in world space, refreshed from the two transforms on each redraw tick.
	/// </summary>
	private Vector3				_srcPosition	= Vector3.zero;
	private Vector3				_dstPosition	= Vector3.zero;
	private SpriteRenderer		_renderer;
	/// <summary>
	/// Gates the redraw in UpdateAnimation; Show sets it and the end of the fade clears it.
	/// </summary>
	private bool				_isRunning;
	/// <summary>
	/// Lets a queued fade step act; Show clears it so a pending step does nothing.
	/// </summary>
	private bool				_canHiding;
	/// <summary>
	/// Green tint whose alpha is lowered by the fade and reset to 1 by Show.
	/// </summary>
	private Color				_myColor;



	private void OnDestroy()
	{
		ReleaseSelf();
	}

	/// <summary>
	/// Drops the transform references and clears the renderer; OnDestroy calls it so nothing is
	/// held after the object goes away.
	/// </summary>
	public void ReleaseSelf()
	{
		_selfTransform		= null;
		_charTransform		= null;
		_nextCharTransform	= null;
		if(_renderer!=null)
		{
			_renderer.Clear();
			_renderer = null;
		}
	}

	public Transform nextCharTransform
	{
		get { return _nextCharTransform; }
		set { _nextCharTransform = value; }
	}

	void Awake ()
	{
		_selfTransform		= transform;
		_renderer			= _selfTransform.GetComponent<SpriteRenderer>();
		SpriteAsset			asset = (SpriteAsset)Resources.Load("SpriteAssets/GameSceneUIAssets", typeof(SpriteAsset));
		var					groups = asset.spriteGroups;
		var					frames = groups[2].frames;
		// Takes a fixed group and frame index from the loaded sprite asset, so that asset must
		// have at least that many groups and frames.
		var					sprite = frames[5];
		_renderer.AttachSprite(sprite);
		_myColor			= new Color(0.1f, 1f, 0.1f, 1f);
		_canHiding			= false;
		_renderer.visible	= false;
		_isRunning			= false;
	}

	void Start()
	{
		// The parent transform is taken as the line's origin, so this object must be a child of
		// the source character.
		_charTransform		= _selfTransform.parent;
		StartCoroutine(UpdateAnimation());
	}

	/// <summary>
	/// Each pass waits about 0.01 s and then starts a fresh copy of itself, so the loop lasts as
	/// long as the object runs coroutines; while running, `_nextCharTransform` must be non-null.
	/// </summary>
	System.Collections.IEnumerator UpdateAnimation()
	{
		if(_isRunning)
		{
			_srcPosition		= _charTransform.position;
			_dstPosition		= _nextCharTransform.position;
			DrawLine();
		}
		yield return new WaitForSeconds(0.01f);
		StartCoroutine(UpdateAnimation());
	}

	public void Show(Transform nextCharacter)
	{
		_nextCharTransform	= nextCharacter;
		_isRunning			= true;
		_renderer.visible	= true;
		_canHiding			= false;
		// Stops a fade started by name in Hide; the string form is needed because the fade only
		// restarts itself by name.
		StopCoroutine("HideWithFadeOutRepeater");
		_myColor.a			= 1f;
		_renderer.color		= _myColor;
	}

	public void Hide()
	{
		_canHiding			= true;
		if(_selfTransform.gameObject.active)
		{
			// An inactive object cannot start coroutines, so the fade is only started when it is
			// active.
			StartCoroutine("HideWithFadeOutRepeater");
		}
	}

	System.Collections.IEnumerator HideWithFadeOutRepeater()
	{
		// Each step lowers alpha by 0.01, so a fade from 1 takes about 100 steps, at least one
		// frame each.
		yield return new WaitForSeconds(0.001f);
		if(_canHiding)
		{
			_myColor.a		-= 0.01f;
			if(_myColor.a <= 0f)
			{
				_myColor.a		= 0f;
				_renderer.color	= _myColor;
				_isRunning		= false;
				_renderer.visible = false;
			}
			else
			{
				_renderer.color	= _myColor;
				StartCoroutine("HideWithFadeOutRepeater");
			}
		}
	}

	void DrawLine()
	{
		// The x scale is a quarter of the distance divided by the parent's x scale. For example, a
		// distance of 8 and a parent x scale of 2 give 8 × 0.25 × 0.5 = 1. The parent's x scale is
		// assumed to be non-zero.
		var		dist	= Vector3.Distance(_srcPosition, _dstPosition);
		var		scaleX		= _charTransform.localScale.x;
		if(scaleX < 0)
			scaleX = 1f;
		var		scale		= dist * 0.25f * (1f/scaleX);
		// The sign is set by the parent's facing. A positive parent x gives a negative scale (‑1
		// in the example), and a negative parent x, treated as 1 above, gives +2 for a distance of
		// 8.
		if(_charTransform.localScale.x > 0)
		{
			scale		= Mathf.Abs(scale) * (-1f);
		}
		else
		{
			scale		= Mathf.Abs(scale);
		}
		_selfTransform.localScale	= new Vector3(scale, 1f, 1f);

		float smooth				= 100f;		
		// Vector3.Angle returns 0 to 180, so the sign is added by hand. For src (0,0) and dst
		// (4,0) the angle is 180, and it is negated whenever dst lies above src.
		float tAngle				= Vector3.Angle(_srcPosition-_dstPosition, Vector3.right);
		if((_dstPosition.y - _srcPosition.y)>0)
		{
			tAngle		*= -1f;
		}
		Quaternion	tRotation		= Quaternion.Euler(0f, 0f, tAngle );
		// Slerp clamps t to 1, so with Time.deltaTime near 0.016 (t = 1.6) the rotation snaps
		// straight to the target.
		_selfTransform.rotation		= Quaternion.Slerp(transform.rotation, tRotation, Time.deltaTime * smooth);
	}
}
