/*
 * Bundles the transform of one list row with the three sprite renderers handed in at construction
 * and exposes them through read-only getters. Nothing here assigns sprites; callers draw through
 * the renderers they get back, and ReleaseSelf is the only place that changes the fields.
 */
using UnityEngine;

public class CRListElement
{
	private Transform _selfTransform;
	
	private EasyMotion2D.SpriteRenderer
		_mainImageRenderer
		,_mainFrameRenderer
		,_mainSelectRenderer;
	
	public CRListElement(Transform selfTransform, EasyMotion2D.SpriteRenderer mainImageRenderer,
		EasyMotion2D.SpriteRenderer mainFrameRenderer, EasyMotion2D.SpriteRenderer mainSelectRenderer)
	{
		_selfTransform = selfTransform;
		
		_mainImageRenderer = mainImageRenderer;
		_mainFrameRenderer = mainFrameRenderer;
		_mainSelectRenderer = mainSelectRenderer;
	}
	
	/// <summary>
	/// Each renderer is cleared before its reference is dropped. The null checks make a second call
	/// do nothing. The transform is only forgotten, not destroyed.
	/// </summary>
	public void ReleaseSelf()
	{
		if(_mainImageRenderer != null)
		{
			_mainImageRenderer.Clear();
			_mainImageRenderer = null;
		}
		
		if(_mainFrameRenderer != null)
		{
			_mainFrameRenderer.Clear();
			_mainFrameRenderer = null;
		}
		
		if(_mainSelectRenderer != null)
		{
			_mainSelectRenderer.Clear();
			_mainSelectRenderer = null;
		}
		
		_selfTransform = null;
	}
	
	public Transform selfTransform
	{
		get
		{
			return _selfTransform;
		}
	}
	
	public EasyMotion2D.SpriteRenderer mainImageRenderer
	{
		get
		{
			return _mainImageRenderer;
		}
	}
	public EasyMotion2D.SpriteRenderer mainFrameRenderer
	{
		get
		{
			return _mainFrameRenderer;
		}
	}
	public EasyMotion2D.SpriteRenderer mainSelectRenderer
	{
		get
		{
			return _mainSelectRenderer;
		}
	}
}
