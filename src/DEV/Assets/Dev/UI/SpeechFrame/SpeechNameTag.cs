/*
 * Builds the small frame shown above a speech dialog that holds the speaker's name as localized,
 * shadowed text centered in the tag. ChangeText localizes a new name and writes it to both the
 * text and its shadow so the two stay matched. ReleaseSelf clears both renderers before releasing
 * the base frame.
 */
using UnityEngine;
using EasyMotion2D;

public class SpeechNameTag : FrameDialog
{
	private BitmapFontTextRenderer _textRenderer = null;
	private BitmapFontTextRenderer _shadowTextRenderer = null;

	//-------------------------------------------------------------------------------------------
	public SpeechNameTag( string name, int textDepth, Rect rect, Color bgColor, float alpha, Transform parentTransform ) : base ( FrameType.BattleSpeechNameTag, rect, bgColor, parentTransform )
	{
		this._selfTransform.name = "NameTag";
		this.MakeNameTag( name, textDepth, rect, bgColor, alpha, parentTransform );
	}
	
	public void ReleaseSelf()
	{
		if( this._textRenderer != null )
		{
			this._textRenderer.Clear();
			this._textRenderer = null;
		}

		if( this._shadowTextRenderer != null )
		{
			this._shadowTextRenderer.Clear();
			this._shadowTextRenderer = null;
		}
		
		base.ReleaseSelf();
	}
	
	//-------------------------------------------------------------------------------------------
	public void ChangeText( string str )
	{
		// Needs both renderers, so it must not be called after ReleaseSelf.
		string text = TextManager.GetText(str);
		this._textRenderer.text = text;
		this._shadowTextRenderer.text = text;
	}
	
	//-------------------------------------------------------------------------------------------
	private void MakeNameTag( string name, int textDepth, Rect rect, Color bgColor, float alpha, Transform parentTransform )
	{
		// The tag's own transform is placed at the rect's corner at z 1.0, and the text is placed
		// relative to it.
		this._selfTransform.localPosition = new Vector3( rect.x, rect.y, 1.0f );
		
		//centered position
		float nameTextPositionX = rect.width * 0.5f;
		name = TextManager.GetText(name);
		
		// An upper-center anchor at half the width centers the name; for a 192-wide tag that is x
		// 96, at y 26.
		ShadowText nameText = new ShadowText( true, new Vector3( nameTextPositionX, 26.0f, 0.0f ), name,
                                              "NanumMyungjo", 24, new Color( 1.0f, 1.0f, 0.2f, 1.0f ), textDepth, SpriteRendererAnchor.UpperCenter, this._selfTransform );


		this._textRenderer = nameText.GetTextRenderer();
		this._shadowTextRenderer = nameText.GetShadowRenderer();

		this.AddText( this._textRenderer );
		this.AddText( this._shadowTextRenderer );
	}
}
