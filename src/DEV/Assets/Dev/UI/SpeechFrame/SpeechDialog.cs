/*
 * Runs a speech box on top of FrameDialog. It shows dialogue as two lines of bitmap text and, for
 * the portrait types, adds a portrait, a name tag and an animated plumage sprite; a separate
 * centred line is used for void speech. Init builds the renderers for the chosen dialog type and
 * then hands the first SpeechData to PageTo. PageTo sends each page to normal speech, void speech
 * or a screen fade. Normal speech splits its text into _strings, and ChangeText animates one line
 * at a time through ImageEffect.TextElevator. CompleteTextElevator then sets _state back to Idle
 * and starts the lower line, while PushText skips the animation.
 */
using UnityEngine;
using System;
using EasyMotion2D;
using SpriteRenderer = EasyMotion2D.SpriteRenderer;

public class SpeechDialog : FrameDialog, IImageEffectCallback
{
	//-------------------------------------------
	private enum SpeechState
	{
		Idle,
		Running,
		Busy
	}
	
	/// <summary>
	/// Centred line used only by void speech. It is never passed to AddText; PageToVoidSpeech and
	/// FadeOutSelective drive its alpha directly.
	/// </summary>
	private BitmapFontTextRenderer _voidTextRender			= null;
	private BitmapFontTextRenderer _upperLineTextRender		= null;
	private BitmapFontTextRenderer _lowerLineTextRender		= null;
	
	/// <summary>
	/// Created only for dialog types with a portrait; it stays null otherwise, hence the null
	/// checks in the fade methods.
	/// </summary>
	private SpeechPortrait _speechPortrait					= null;
	private SpeechNameTag _speechNameTag					= null;
	
	private SpriteRenderer _plumageRenderer					= null;
	private SpriteAnimation _plumageAnimation				= null;
	private SpriteAnimationState _plumageAnimationState		= null;
	
	/// <summary>
	/// X of the dialog rect, reused whenever the portrait is placed or changed.
	/// </summary>
	private float _posX	= 0f;
	/// <summary>
	/// Gates the portrait and name-tag updates in PageToNormalSpeechDialog.
	/// </summary>
	private bool _havePortrait;
	//-------------------------------------------
	private string[] _strings;
	
	/// <summary>
	/// The line ChangeText animates next. Each call flips it between UpperLine and LowerLine.
	/// </summary>
	private SpeechLineStateType _nextLine;
	private SpeechState _state;
	//-------------------------------------------
	private bool _ignoreCallback;
	/// <summary>
	/// True from PageToVoidSpeech until the next CompleteTextElevator.
	/// </summary>
	private bool _isRunningVoidText;
	//-------------------------------------------
	private Color _monologueColor;
	
	
	//-------------------------------------------
	private bool _isShowing = false;
	//-------------------------------------------
	

	public SpeechDialog( SpeechDialogType type, Rect rect, Color bgColor, float alpha ) : base ( FrameType.BattleSpeech, rect, bgColor )
	{
		// With null speech data, PageTo does nothing, so the box is built but no text is paged in.
		this.Init( type, null, rect, bgColor, alpha );
	}
	
	public SpeechDialog( SpeechDialogType type, SpeechData speechData, Rect rect, Color bgColor, float alpha ) : base ( FrameType.BattleSpeech, rect, bgColor )
	{
		this.Init( type, speechData, rect, bgColor, alpha );
	}
	
	public void ReleaseSelf()
	{
		// Each owned renderer or child is cleared and its field nulled, then the base frame is
		// released. The null checks also cover an Init that returned early and created nothing.
		if( _voidTextRender != null )
		{
			_voidTextRender.Clear();
			_voidTextRender = null;
		}
		
		if( _upperLineTextRender != null )
		{
			_upperLineTextRender.Clear();
			_upperLineTextRender = null;
		}
		if( _lowerLineTextRender != null )
		{
			_lowerLineTextRender.Clear();
			_lowerLineTextRender = null;
		}
		
		if( _speechPortrait != null )
		{
			_speechPortrait.ReleaseSelf();
			_speechPortrait = null;
		}

		if( _speechNameTag != null )
		{
			_speechNameTag.ReleaseSelf();
			_speechNameTag = null;
		}
		
		if( _plumageRenderer != null ) {
			_plumageRenderer.Clear();
			_plumageRenderer = null;
		}
		
		if( _plumageAnimation != null ) {
			_plumageAnimation.Clear();
			_plumageAnimation = null;
		}
		
		if( _strings != null )
		{
			for( int i = 0, count = _strings.Length; i < count; ++i )
			{
				_strings[i]	= null;
			}
			_strings = null;
		}
		
		base.ReleaseSelf();
	}
	
	public bool isRunningVoidText { get { return _isRunningVoidText; } } 
	
	//-------------------------------------------------------------------------------------------
	public void Init( SpeechDialogType type, SpeechData speechData, Rect rect, Color bgColor, float alpha )	
	
	{
		// Grey used for both lines when a page is flagged as monologue.
		_monologueColor = new Color( 0.6f, 0.6f, 0.6f, 1.0f );
		
		//1. setting frame base
		this._selfTransform.name = type.GetStringValue();
		this._posX = rect.x;
		{
			// The frame sits at the rect's x and y, with z fixed at 1.
			this._selfTransform.localPosition = new Vector3( this._posX, rect.y, 1.0f );
		}
		
		//2. state setting
		this._state = SpeechState.Idle;
		this._ignoreCallback = false;
		
		// Fresh two-slot buffer that SpliteText writes into.
		this._strings = new string[2];		
		
		// do custom setting.
		bool havePortrait; bool haveNameTag;
		int portraitDepth, nameTagTextDepth, lineTextDepth;
		int lineTextSize_upper, lineTextSize_lower;
		Color lineTextColor_upper, lineTextColor_lower;
		SpriteRendererAnchor lineTextAnchor;
		float lineTextControlX;
		// Sets sizes, depths, colours, anchor and text x for each type. For example, BattleSpeech
		// uses depths 50/42/46 for portrait, name tag and text, while MainSpeech uses 24/16/20.
		// The text colours start at alpha 0, so the lines stay invisible until SetMonologueColor
		// or SetText gives them alpha 1.
		switch( type )
		{
			case SpeechDialogType.BattleSpeech:
				lineTextSize_upper = lineTextSize_lower = 32;
				portraitDepth = 50;
				nameTagTextDepth = 42;
				lineTextDepth = 46;
				lineTextColor_upper = lineTextColor_lower = new Color( 1.0f, 1.0f, 1.0f, 0.0f );
				havePortrait = haveNameTag = this._havePortrait = true;
				lineTextAnchor = SpriteRendererAnchor.UpperLeft;
				lineTextControlX = 70.0f;
				break;
			
			case SpeechDialogType.MainSpeech:
				lineTextSize_upper = lineTextSize_lower = 32;
				portraitDepth = 24;
				nameTagTextDepth = 16;
				lineTextDepth = 20;
				lineTextColor_upper = lineTextColor_lower = new Color( 1.0f, 1.0f, 1.0f, 0.0f );
				havePortrait = haveNameTag = this._havePortrait = true;
				lineTextAnchor = SpriteRendererAnchor.UpperLeft;
				lineTextControlX = 70.0f;
				break;
			
			case SpeechDialogType.MainSpeechNonNametag:
				lineTextSize_upper = 32;
				lineTextSize_lower = 24;
				portraitDepth = 28;
				nameTagTextDepth = 27;
				lineTextDepth = 26;
				lineTextColor_upper = new Color( 1.0f, 1.0f, 0.0f, 0.0f );
				lineTextColor_lower = new Color( 1.0f, 1.0f, 1.0f, 0.0f );
				havePortrait = haveNameTag = this._havePortrait = false;
				lineTextAnchor = SpriteRendererAnchor.UpperCenter;
				// With an UpperCenter anchor at half the screen width, both lines are centred
				// horizontally.
				lineTextControlX = CameraUtil.instance.fixedHalfScreenWidth;
				break;
			
			default:
				// An unknown type leaves every renderer, the portrait and the name tag null.
				return;
		}
		{			
			//-------------------------------------------------------------------------			
			Vector3 posLine0Text = new Vector3( lineTextControlX, 100.0f, 0.0f );
			// The lower line sits 45 units below the upper line (y 55 against 100), both measured
			// from the frame transform.
			Vector3 posLine1Text = new Vector3( lineTextControlX, 55.0f, 0.0f );
			Vector3 posLinevoidText = new Vector3( CameraUtil.instance.fixedHalfScreenWidth, CameraUtil.instance.fixedHalfScreenHeight, 0.0f );
			
			
			CRText lineText = new CRText( true, posLine0Text, string.Empty, "NanumMyungjo", lineTextSize_upper, lineTextColor_upper, lineTextDepth, lineTextAnchor, "Text_line_0", this._selfTransform );
			CRText lineText2 = new CRText( true, posLine1Text, string.Empty, "NanumMyungjo", lineTextSize_lower, lineTextColor_lower, lineTextDepth, lineTextAnchor, "Text_line_1", this._selfTransform );
			// The void line is centred on the screen, uses the lower line's size and colour, and
			// has depth 0.
			CRText voidText = new CRText( true, posLinevoidText, string.Empty, "NanumMyungjo", lineTextSize_lower, lineTextColor_lower, 0, SpriteRendererAnchor.Center, "Text_voidLine", this._selfTransform );
			this._upperLineTextRender = lineText.render;
			this._lowerLineTextRender = lineText2.render;
			this._voidTextRender = voidText.render;
			
			this.AddText( this._upperLineTextRender );
			this.AddText( this._lowerLineTextRender );
		}
		
		//4. add plumage
		if( true == havePortrait )
		{
			string path = "Prefab/UI/Plumage";
			// The plumage prefab is loaded from Resources, instantiated and parented to the frame.
			Transform plumageTransform = ( UnityEngine.Object.Instantiate( Resources.Load( path, typeof( GameObject ) ) as GameObject ) as GameObject ).transform;
			{
				plumageTransform.parent = this._selfTransform;
				// Placed 64 units in from the rect's right edge; a rect 800 wide puts it at x 736.
				plumageTransform.localPosition = new Vector3( rect.width - 64f, 16.0f, 0.0f );
				
				this._plumageAnimation = plumageTransform.GetComponent<SpriteAnimation>();
				this._plumageAnimation.Play();
				
				Vector3 newScale = plumageTransform.localScale;
				{
					newScale.x = 1.4f;
					newScale.y = 1.4f;
				}
				plumageTransform.localScale = newScale;

				this._plumageRenderer = plumageTransform.GetComponent<SpriteRenderer>();
				
				// Fully opaque from the start. ForceFadeIn, SetSpeechData and the plumage fade in
				// FadeOutSelective later change this alpha.
				this._plumageRenderer.color.a = 1.0f;
				this._plumageRenderer.anchor = SpriteRendererAnchor.Center;
				this._plumageRenderer.depth = 15;

			}
		}

		//3. add speechPortrait & speechFrame
		if( havePortrait == true )
		{
			float offsetX = 60f;
			float lengthX = 192f;
			float lengthY = 36f;
			
			// The name tag sits directly above the frame, at y = rect.y + rect.height, offset 60
			// units right and 192 by 36 in size. Its background keeps the frame colour at alpha
			// 0.8.
			Rect nameTagRect = new Rect( rect.x + offsetX, rect.y + rect.height, lengthX, lengthY );
			Color nameTagColor = new Color( bgColor.r, bgColor.g, bgColor.b, 0.8f );

			// The portrait starts with no illustration. Mirroring and position come from the
			// speech data, or default to unmirrored Left when the data is null.
			this._speechPortrait = new SpeechPortrait( IllustAssetGroupType.Nothing, portraitDepth, this._posX, speechData != null && speechData._mirrored, speechData != null ? speechData._position : IllistHArea.Left, this._selfTransform );

			// haveNameTag equals havePortrait in every case above, so the name tag exists exactly
			// when the portrait does.
			if( true == haveNameTag )	this._speechNameTag = new SpeechNameTag( string.Empty, nameTagTextDepth, nameTagRect, nameTagColor, alpha, this._selfTransform );
		}
		
		//5. speech data setting
		if( type != SpeechDialogType.MainSpeechNonNametag )
		{
			// MainSpeechNonNametag shows nothing at construction; its first page has to arrive
			// through SetSpeechData or PageTo.
			this.PageTo( speechData );
		}
	}
	
	public void ActivateNameTag( bool on )
	{
		// Dereferences the name tag, which exists only for the portrait types.
		this._speechNameTag.selfTransform.gameObject.SetActiveRecursively( on );
	}
	
	//-------------------------------------------------------------------------------------------
	public void ForceFadeIn()
	{
		// Brings everything to full visibility at once. The plumage's running fade is stopped
		// first so it cannot overwrite the alpha set here.
		if( this._speechPortrait != null ) this._speechPortrait.ForceFadeIn();
		if( this._speechNameTag != null ) this._speechNameTag.ForceFadeIn();
		
		base.ForceFadeIn();
		
		if( this._plumageRenderer != null )
		{
			ImageEffect.instance.StopFade( this._plumageRenderer );
			this._plumageRenderer.color.a = 1.0f;
			this._plumageRenderer.visible = true;
		}
	}
	
	//-------------------------------------------------------------------------------------------
	public void FadeIn( IEFadeData fadeData )
	{
		// The portrait, name tag and frame fade in; the plumage and void line are left untouched.
		if( this._speechPortrait != null ) this._speechPortrait.FadeIn( fadeData._duration, fadeData._destValue, fadeData._delay );
		if( this._speechNameTag != null ) this._speechNameTag.FadeIn( fadeData );
		
		base.FadeIn( fadeData );
	}

	//-------------------------------------------------------------------------------------------
	public void Deactivate()
	{
		// The portrait renderer is hidden explicitly as well as deactivating the frame's
		// hierarchy.
		if( this._speechPortrait != null ) this._speechPortrait.spriteRenderer.visible			= false;
		this._selfTransform.gameObject.SetActiveRecursively( false );
	}
	
	//-------------------------------------------------------------------------------------------
	public void FadeOutSelective( IEFadeData fadeData, bool speechEnd )
	{
		if( this._speechPortrait != null )
		{
			// The portrait fade is started but the renderer is hidden at once, so the portrait
			// disappears immediately.
			this._speechPortrait.FadeOut( fadeData._duration, fadeData._destValue, fadeData._delay, fadeData._destroy );
			this._speechPortrait.spriteRenderer.visible = false;
		}
		if( this._speechNameTag != null )
		{
			// The name tag receives fade data with the same timing and destroy flag but no target
			// objects.
			IEFadeData nameTagFade = new IEFadeData( ImageObjectType.Sprite, null, null, fadeData._duration, fadeData._destValue,
													fadeData._delay, fadeData._destroy, true );

			this._speechNameTag.FadeOut( nameTagFade );
		}
		
		this.FadeOut( fadeData );
		
		// The plumage and void line fade only when the whole speech ends. Between pages, as in
		// FadeThis(false, false), they stay as they are.
		if( speechEnd == true )
		{
			IEFadeData plumageFade = new IEFadeData( ImageObjectType.Sprite, this._plumageRenderer, null, fadeData._duration,
													fadeData._destValue, fadeData._delay, fadeData._destroy, true );
			ImageEffect.instance.FadeOut( plumageFade );
			
			IEFadeData voidTextFade = new IEFadeData( ImageObjectType.Sprite, this._voidTextRender, null, fadeData._duration,
													fadeData._destValue, fadeData._delay, fadeData._destroy, true );
			ImageEffect.instance.FadeOut( voidTextFade );
		}
	}
	
	//-------------------------------------------------------------------------------------------
	public void SetText( string[] strings )
	{
		// Keeps the array passed in; it needs at least two entries, since slots 0 and 1 are read.
		this._strings = strings;
		
		this._upperLineTextRender.color.a = 1.0f;
		this._lowerLineTextRender.color.a = 1.0f;
		
		// Both lines appear at once, fully opaque, with no animation.
		this._upperLineTextRender.text = TextManager.GetText(this._strings[0]);
		this._lowerLineTextRender.text = TextManager.GetText(this._strings[1]);
	}

	//-------------------------------------------------------------------------------------------
	public void ChangeText()
	{
		if( this._state == SpeechState.Running )
		{
			return;
		}
		
		this._state = SpeechState.Running;
		// Each new line makes the plumage blink between grey and white over 0.2.
		BlinkData blinkData = new BlinkData( this._plumageRenderer, 0.2f, new Color( 0.4f, 0.4f, 0.4f, 1.0f ), Color.white, true, null );
		ImageEffect.instance.Blink( blinkData );
		
		switch( this._nextLine )
		{
			// Trace for a page "A#B": PageToNormalSpeechDialog sets UpperLine, and ChangeText
			// animates A and sets LowerLine. CompleteTextElevator then sets Idle and, because [1]
			// is not empty, animates B and sets UpperLine. The next completion only sets Idle.
			case SpeechLineStateType.LowerLine:
				this._ignoreCallback = false;
				ImageEffect.instance.TextElevator( this._lowerLineTextRender, TextManager.GetText(this._strings[1]), false, this );
				this._nextLine = SpeechLineStateType.UpperLine;
				break;
				
			case SpeechLineStateType.UpperLine:
				// Starting a new upper line wipes the previous page's lower line.
				ImageEffect.instance.StopTextElevator( this._lowerLineTextRender );
				this._lowerLineTextRender.text = string.Empty;
				
				this._nextLine = SpeechLineStateType.LowerLine;
				
				this._ignoreCallback = false;
				ImageEffect.instance.TextElevator( this._upperLineTextRender, TextManager.GetText(this._strings[0]), false, this );
				break;
				
			default: break;
		}
	}
	
	//-------------------------------------------------------------------------------------------
	public void SetBGAlpha( float alpha )
	{
		// Changes only the frame background; text and portrait alpha are not affected.
		this._bgImageRender.color.a = alpha;
	}

	//-------------------------------------------------------------------------------------------
	private void SpliteText( string str )
	{
		// Splits at the first '#' only. "ab#cd" gives "ab" and "cd", "a#b#c" gives "a" and "b#c",
		// and text with no '#' puts everything in the upper line and leaves the lower line empty.
		int spliteChar = str.IndexOf( '#' );
		
		if( spliteChar < 0 )
		{
			this._strings[0] = str;
			this._strings[1] = string.Empty;
		}
		else
		{
			this._strings[0] = str.Substring( 0, spliteChar );
			this._strings[1] = str.Substring( spliteChar + 1 );
		}
	}
	
	//-------------------------------------------------------------------------------------------
	public void SetSpeechData( SpeechData speechData )
	{
		// Restarts at the upper line and makes the plumage opaque again before paging.
		this._nextLine = SpeechLineStateType.UpperLine;
		if( this._plumageRenderer != null ) this._plumageRenderer.color.a = 1.0f;
		this.PageTo( speechData );
	}
	
	//-------------------------------------------------------------------------------------------
	public bool IsTextRemain()
	{
		// True while a line is still animating; callers can use PushText to finish it.
		if( this._state == SpeechState.Running )
		{
			return true;
		}
		return false;
	}
	
	//-------------------------------------------------------------------------------------------
	public void PushText()
	{
		// The flag is set before stopping the elevators, so a completion that still arrives does
		// not chain to the next line.
		this._ignoreCallback = true;
		ImageEffect.instance.StopTextElevator( this._upperLineTextRender );
		ImageEffect.instance.StopTextElevator( this._lowerLineTextRender );
		this._upperLineTextRender.text = TextManager.GetText(this._strings[0]);
		this._lowerLineTextRender.text = TextManager.GetText(this._strings[1]);
		this._state = SpeechState.Idle;
	}
	
	//-------------------------------------------------------------------------------------------
	public void PageTo( SpeechData speechData )
	{
		// Null data is ignored. Every real page first clears the void line.
		if( speechData != null )
		{
			this._voidTextRender.text = string.Empty;
			switch( speechData._type )
			{
				case DRSpeechType.SpeechDialog	: this.PageToNormalSpeechDialog( speechData ); break;
				case DRSpeechType.VoidSpeech	: this.PageToVoidSpeech( speechData ); break;
				case DRSpeechType.ScreenFade	: this.PageToFadeScreen( speechData ); break;
				default: break;
			}
		}
	}
	
	//-------------------------------------------------------------------------------------------
	private void FadeThis( bool fadeIn, bool speechEnd )
	{
		if( fadeIn == true )
		{
			// Zero duration and delay make both branches instant, fading to alpha 1 or 0, with
			// destroy off.
			IEFadeData fadeData = new IEFadeData( ImageObjectType.Sprite, null, null, 0.0f, 1.0f, 0.0f, false, true );
			this.FadeIn( fadeData );
		}
		else
		{
			IEFadeData fadeData = new IEFadeData( ImageObjectType.Sprite, null, null, 0.0f, 0.0f, 0.0f, false, true );
			this.FadeOutSelective( fadeData, speechEnd );
		}
	}
	
	//-------------------------------------------------------------------------------------------
	private void PageToVoidSpeech( SpeechData speechData )
	{
		// The dialog is hidden while the void line shows. Any fade left on the void line is
		// stopped and its alpha reset, so an earlier speech-end fade does not hide the new text.
		this.FadeThis( false, false );		// fade out
		this._isRunningVoidText = true;
		
		ImageEffect.instance.StopFade( this._voidTextRender );
		this._voidTextRender.color.a = 1.0f;
		
		ImageEffect.instance.TextElevator( this._voidTextRender, TextManager.GetText(speechData._str), true, this );
	}
	
	//-------------------------------------------------------------------------------------------
	private void PageToFadeScreen( SpeechData speechData )
	{
		// Hides the dialog and passes the page's duration and target value to
		// ImageEffect.ScreenBlackOut.
		this.FadeThis( false, false );		// fade out
		
		if( speechData._destValue >= 1.0f )	ImageEffect.instance.ScreenBlackOut( speechData._duration, speechData._destValue );
		else								ImageEffect.instance.ScreenBlackOut( speechData._duration, speechData._destValue );
	}
	
	//-------------------------------------------------------------------------------------------
	private void PageToNormalSpeechDialog( SpeechData speechData )
	{
		this.FadeThis( true, false );		// fade in
		
		// ": " separates the speaker from the speech. For "Guard: Halt#Who goes", the name is
		// "Guard" and the speech is "Halt#Who goes". An index of 0 or -1 means no speaker prefix.
		int isolatorLength = speechData._str.IndexOf( ": " );
		if( true == this._havePortrait )
		{
			this._speechPortrait.ChangePortrait( speechData._illust, this._posX, speechData._mirrored, speechData._position );
			
			string portraitName = speechData._str;
			// Name source, in order: the text before ": ", then the illustration's string value,
			// then empty.
			if( isolatorLength > 0 )								portraitName = portraitName.Substring( 0, isolatorLength );
			else if( speechData._illust != IllustAssetGroupType.Nothing )		portraitName = speechData._illust.GetStringValue();
			else													portraitName = string.Empty;
			
			this._speechNameTag.ChangeText( portraitName );
		}
		string speech = speechData._str;
		if( isolatorLength > 0 )	speech = speech.Substring( isolatorLength + 2 );
		
		// Sets the full colour including alpha 1, which is what makes the lines visible after
		// Init's alpha-0 colours.
		this.SetMonologueColor( speechData._monologue );
		
		// The stripped speech is split into the two line slots before animation starts.
		this.SpliteText( speech );
		this._nextLine = SpeechLineStateType.UpperLine;
		
		this.ChangeText();
	}
	
	private void SetMonologueColor( bool setUnset )
	{
		if( setUnset == true )
		{
			this._upperLineTextRender.color = this._monologueColor;
			this._lowerLineTextRender.color = this._monologueColor;	
		}
		else
		{
			this._upperLineTextRender.color = Color.white;
			this._lowerLineTextRender.color = Color.white;
		}
	}

	
	//-------------------------------------------------------------------------------------------	
	//-------------------------------------------------------------------------------------------	
	#region INTERFACE_CALLBACK
	public void CompleteFading			( CallbackParamData param )
	{
	}
	
	/// <summary>
	/// Only text elevator completion drives this dialog; the other effect completions need no
	/// handling.
	/// </summary>
	public void CompleteBlinking		( CallbackParamData param )
	{
	}
	
	public void CompleteZooming			( CallbackParamData param )
	{
	}
	
	public void CompleteMoving			( CallbackParamData param )
	{
	}
	
	public void CompleteRotating		( CallbackParamData param )
	{
	}
	
	public void CompleteScaling			( CallbackParamData param )
	{
	}
	
	public void CompleteBlackOut		( CallbackParamData param )
	{
	}
	
	public void CompleteWhiteOut		( CallbackParamData param )
	{
		
	}
	
	public void CompleteTextElevator	( CallbackParamData param )
	{
		// Only a completion not cancelled by PushText returns the dialog to Idle. It chains the
		// lower line only when the last start was the upper line and the lower line has text.
		if( this._ignoreCallback == false )
		{
			this._state = SpeechState.Idle;
			if( this._nextLine == SpeechLineStateType.LowerLine && this._strings[1] != string.Empty ) { this.ChangeText(); }
		}
		
		// Any elevator completion clears the void flag, including completions for the two speech
		// lines, whether or not callbacks are being ignored.
		if( this._isRunningVoidText == true )
		{
			this._isRunningVoidText = false;
		}
	}
	
	/// <summary>
	/// Number elevators are never started by this dialog.
	/// </summary>
	public void CompleteNumberElevator	( CallbackParamData param )
	{
		
	}
	#endregion
}
