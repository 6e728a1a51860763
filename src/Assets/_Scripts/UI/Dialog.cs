/*
 * Base for dialogs that keep three lists of renderers (texts, images and backgrounds) and fade
 * them together through ImageEffect. Subclasses register renderers with AddText, AddImage and
 * AddBG after construction, and the fade methods then walk all three lists, capping fade-in
 * targets by a per-kind alpha limit. FadeOut hands its completion callback to just one renderer,
 * so a caller such as ConfirmDialog gets a single CompleteFading call. ReleaseSelf clears every
 * renderer and nulls the lists, so no add, fade or font call may follow it.
 */
using UnityEngine;
using System.Collections.Generic;
using EasyMotion2D;
using SpriteRenderer = EasyMotion2D.SpriteRenderer;

public class Dialog : CRObject
{
	//------------------------------------------------------------------------------
	// 자신의 State에 관한 변수.
	// bool값.

	private List<BitmapFontTextRenderer> _texts;
	private List<SpriteRenderer> _images;
	private List<SpriteRenderer> _backgrounds;

	/// <summary>
	/// Upper bounds for fade-in targets, one per kind. All start at 1 in Init, and
	/// ConfirmDialog.Init overwrites _bgMaxAlpha with 0.8 or with the given color's alpha.
	/// </summary>
	protected float _imageMaxAlpha;
	protected float _bgMaxAlpha;
	/// <summary>
	/// FadeIn and ForceFadeIn use this as the ceiling for text alpha, and the textMaxAlpha property
	/// reads and writes it. ConfirmDialog's buttons also drop back to it in LowLight.
	/// </summary>
	protected float _textAlphaMin;

	//------------------------------------------------------------------------------
	// public func.
	public Dialog() 
	{
		Init();
	}
	public Dialog(UnityEngine.Transform parent) : base(parent)
	{
		Init();
	}

	/// <summary>
	/// Clears each renderer before dropping its list, then lets CRObject release itself last.
	/// </summary>
	public void ReleaseSelf()
	{
		if(_texts != null)
		{
			int length = _texts.Count;
			for(int i = 0; i < length; ++i)
			{
				if(_texts[i] != null)
				{
					_texts[i].Clear();
					_texts[i] = null;
				}
			}
			_texts = null;
		}
		if(_images != null)
		{
			int length = _images.Count;
			for(int i = 0; i < length; ++i)
			{
				if(_images[i] != null)
				{
					_images[i].Clear();
					_images[i] = null;
				}
			}
			_images = null;
		}
		if(_backgrounds != null)
		{
			int length = _backgrounds.Count;
			for(int i = 0; i < length; ++i)
			{
				if(_backgrounds[i] != null)
				{
					_backgrounds[i].Clear();
					_backgrounds[i] = null;
				}
			}
			_backgrounds = null;
		}

		base.ReleaseSelf();
	}

	public List<BitmapFontTextRenderer> texts
	{
		get{ return _texts; }
	}
	public List<SpriteRenderer> images
	{
		get{ return _images; }
	}
	public List<SpriteRenderer> backgrounds
	{
		get{ return _backgrounds; }
	}

	public float imageMaxAlpha
	{
		get{ return _imageMaxAlpha; }
		set{ _imageMaxAlpha = value; }
	}
	public float bgMaxAlpha
	{
		get{ return _bgMaxAlpha; }
		set{ _bgMaxAlpha = value; }
	}
	public float textMaxAlpha
	{
		get{ return _textAlphaMin; }
		set{ _textAlphaMin = value; }
	}

	public void AddText(BitmapFontTextRenderer transform)
	{
		_texts.Add(transform);
	}
	public void AddImage(SpriteRenderer transform)
	{
		_images.Add(transform);
	}
	public void AddBG(SpriteRenderer transform)
	{
		_backgrounds.Add(transform);
	}

	/// <summary>
	/// Runs from both constructors, so the lists exist before any subclass constructor body calls
	/// AddText or its siblings.
	/// </summary>
	private void Init()
	{
		_texts = new List<BitmapFontTextRenderer>();
		_images = new List<SpriteRenderer>();
		_backgrounds = new List<SpriteRenderer>();

		_imageMaxAlpha = 1f;
		_bgMaxAlpha = 1f;
		_textAlphaMin = 1f;
	}

	//------------------------------------------------------------------------------
	// ImageEffect

	public void FadeIn(IEFadeData fadeData)
	{
		foreach(SpriteRenderer renderer in _images)
		{
			// Each renderer gets its own fade data, with the requested target clamped to its
			// kind's limit. With _destValue 1 and _bgMaxAlpha 0.8, backgrounds stop at 0.8 while
			// images stop at 1.
			float destValue = fadeData._destValue;
			if(destValue > _imageMaxAlpha)
				destValue = _imageMaxAlpha;

			IEFadeData data = new IEFadeData(ImageObjectType.Sprite, renderer, null, fadeData._duration, destValue, fadeData._delay, fadeData._destroy, true);
			ImageEffect.instance.FadeIn(data);
		}
		foreach(SpriteRenderer renderer in _backgrounds)
		{
			float destValue = fadeData._destValue;
			if(destValue > _bgMaxAlpha)
				destValue = _bgMaxAlpha;

			IEFadeData data = new IEFadeData(ImageObjectType.Sprite, renderer, null, fadeData._duration, destValue, fadeData._delay, fadeData._destroy, true);
			ImageEffect.instance.FadeIn(data);
		}
		foreach(BitmapFontTextRenderer renderer in _texts)
		{
			float destValue = fadeData._destValue;
			if(destValue > _textAlphaMin)
				destValue = _textAlphaMin;

			IEFadeData data = new IEFadeData(ImageObjectType.Text, null, renderer, fadeData._duration, destValue, fadeData._delay, fadeData._destroy, true);
			ImageEffect.instance.FadeIn(data);
		}
	}
	public void ForceFadeIn()
	{
		ImageEffect ie = ImageEffect.instance;
		foreach(SpriteRenderer renderer in _images)
		{
			ie.ForceFadeIn(renderer, _imageMaxAlpha);
		}
		foreach(SpriteRenderer renderer in _backgrounds)
		{
			ie.ForceFadeIn(renderer, _bgMaxAlpha);
		}
		foreach(BitmapFontTextRenderer renderer in _texts)
		{
			ie.ForceFadeIn(renderer, _textAlphaMin);
		}
	}

	public void ForceFadeOut()
	{
		ImageEffect ie = ImageEffect.instance;
		foreach(SpriteRenderer renderer in _images)
		{
			ie.ForceFadeOut(renderer);
		}
		foreach(SpriteRenderer renderer in _backgrounds)
		{
			ie.ForceFadeOut(renderer);
		}
		foreach(BitmapFontTextRenderer renderer in _texts)
		{
			ie.ForceFadeOut(renderer);
		}
	}

	public void FadeOut(IEFadeData fadeData)
	{
		// Only the first renderer found receives the callback and its parameter, checking images,
		// then backgrounds, then texts. This makes the callback fire once rather than once per
		// renderer. If all three lists are empty, nothing is faded and the callback is never
		// handed on.
		bool firstOne = false;
		foreach(SpriteRenderer renderer in _images)
		{
			IEFadeData data;
			if(!firstOne)
			{
				data = new IEFadeData(ImageObjectType.Sprite, renderer, null, fadeData._duration, fadeData._destValue, fadeData._delay, fadeData._destroy, true, fadeData._callback, fadeData._callbackParam);
				firstOne = true;
			}
			else
				data = new IEFadeData(ImageObjectType.Sprite, renderer, null, fadeData._duration, fadeData._destValue, fadeData._delay, fadeData._destroy, true);

			ImageEffect.instance.FadeOut(data);
		}
		foreach(SpriteRenderer renderer in _backgrounds)
		{
			IEFadeData data;
			if(!firstOne)
			{
				data = new IEFadeData(ImageObjectType.Sprite, renderer, null, fadeData._duration, fadeData._destValue, fadeData._delay, fadeData._destroy, true, fadeData._callback, fadeData._callbackParam);
				firstOne = true;
			}
			else
				data = new IEFadeData(ImageObjectType.Sprite, renderer, null, fadeData._duration, fadeData._destValue, fadeData._delay, fadeData._destroy, true);

			ImageEffect.instance.FadeOut(data);
		}
		foreach(BitmapFontTextRenderer renderer in _texts)
		{
			IEFadeData data;
			if(!firstOne)
			{
				data = new IEFadeData(ImageObjectType.Text, null, renderer, fadeData._duration, fadeData._destValue, fadeData._delay, fadeData._destroy, true, fadeData._callback, fadeData._callbackParam);
				firstOne = true;
			}
			else
				data = new IEFadeData(ImageObjectType.Text, null, renderer, fadeData._duration, fadeData._destValue, fadeData._delay, fadeData._destroy, true);

			ImageEffect.instance.FadeOut(data);
		}
	}

	// Font 설정.
	public void SetFont(BitmapFont font)
	{
		// Only text renderers take the font; images and backgrounds are left as they are.
		int tmLength = _texts.Count;
		for(int i = 0; i < tmLength; ++i)
		{
			_texts[i].font = font;
		}
	}
}
