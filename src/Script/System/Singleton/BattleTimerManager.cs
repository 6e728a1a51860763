/*
 * Shows an on-screen battle countdown made of a title, a timer value, their shadows and a
 * translucent background box. The constructor builds these renderers around the screen's
 * horizontal center. Start sets the layout for the given title, shows the starting time, starts a
 * repeating CoroutineProxy job aimed at this object and starts a red warning flash. Each proxy
 * tick arrives in CoroutineProxyCallback, which subtracts one and redraws the value. When the
 * value drops below zero, Stop cancels the job by its stored id and the callback's TimeComplete is
 * invoked.
 */
using UnityEngine;
using EasyMotion2D.Interface;
public class BattleTimer : Dialog, ICoroutineProxy
{
	private CameraUtil _cameraUtil;
	
	private EasyMotion2D.BitmapFontTextRenderer _titleRenderer;
	private EasyMotion2D.BitmapFontTextRenderer _titleShadowRenderer;
	
	private EasyMotion2D.BitmapFontTextRenderer _timerRenderer;
	private EasyMotion2D.BitmapFontTextRenderer _timerShadowRenderer;
	
	private float _currentTime = 0f;
	
	private EasyMotion2D.SpriteRenderer _bgRenderer;

	private IBattleTimerCallback _callback;
	
	private bool _isRunning = false;
	
	public bool isRunning { get { return _isRunning; } }
	
	private float _mainPosX;
	private float _mainPosXGap;
	
	/// <summary>
	/// Id returned by StartCoroutineProxy; Stop needs it to cancel the exact job that Start
	/// created.
	/// </summary>
	private int _timerId = 0;
	public float currentTime { get { return _currentTime; }}

	// Is or isn't All Time
	private bool m_IsAllTime = false;
	public bool isAllTime { get { return m_IsAllTime; }}
	
	public BattleTimer(IBattleTimerCallback callback, string TimerName, bool isAllTime)
	{
		_selfTransform.localPosition = Vector3.zero;
		_selfTransform.name = TimerName;
		
		_cameraUtil = CameraUtil.instance;
		
		_isRunning = false;
		
		m_IsAllTime = isAllTime;
		_callback = callback;
		
		_mainPosX = _cameraUtil.fixedHalfScreenWidth;
		
		// The gap is a quarter of the half-width. For example, a half-width of 640 gives 160, and
		// the untitled layout shifts the timer left by that much.
		_mainPosXGap = _cameraUtil.halfScreenWidth * 0.25f;
		
		float posY = _cameraUtil.screenHeight - 160f;
		float posGapX = 6f;
		
		// --------------------------------------------------------------
		ShadowText scoreTitle = new ShadowText(true, new Vector3(_mainPosX, posY, 0f),
											   string.Empty, "NanumMyungjo", 32f, Color.white, 40,
											   EasyMotion2D.SpriteRendererAnchor.MiddleRight, selfTransform);
		// The title is anchored MiddleRight and the timer MiddleLeft six units to the right, so
		// the two texts meet at the screen center.
		_titleRenderer = scoreTitle.GetTextRenderer();
		_titleShadowRenderer = scoreTitle.GetShadowRenderer();
		
		// --------------------------------------------------------------
		ShadowText scoreRenderer = new ShadowText(true, new Vector3(_mainPosX + posGapX, posY, 0f),
												  string.Empty, "NanumMyungjo", 32f, Color.white, 40,
												  EasyMotion2D.SpriteRendererAnchor.MiddleLeft, selfTransform);
		_timerRenderer = scoreRenderer.GetTextRenderer();
		_timerShadowRenderer = scoreRenderer.GetShadowRenderer();
		
		// --------------------------------------------------------------
		float blankPosX = _mainPosX + posGapX;
		float blankPosY = posY - posGapX;
		float blankWidth = 110f + (posGapX * 2f);
		float blankHeight = 20f + (posGapX * 2);
		Rect blankRect = new Rect(blankPosX, blankPosY, blankWidth, blankHeight);
		// The box is 122 by 32 (110+12 by 20+12) at 40% black, on layer 41 while both texts use
		// 40.
		_bgRenderer = new CRBlankBox(true, blankRect, new Color(0f, 0f, 0f, 0.4f), 41, "BG", selfTransform).render;
		_bgRenderer.anchor = EasyMotion2D.SpriteRendererAnchor.MiddleLeft;
	}
	
	
	/// <summary>
	/// Hides the Dialog version; each renderer is cleared before its reference is dropped, and the
	/// base release runs last.
	/// </summary>
	public new void ReleaseSelf()
	{
		_cameraUtil = null;
		
		if(_titleRenderer != null){				_titleRenderer.Clear();				_titleRenderer = null;}
		if(_titleShadowRenderer != null){		_titleShadowRenderer.Clear();		_titleShadowRenderer = null;}
		
		if(_timerRenderer != null){				_timerRenderer.Clear();				_timerRenderer = null;}
		if(_timerShadowRenderer != null){		_timerShadowRenderer.Clear();		_timerShadowRenderer = null;}
		
		if(_bgRenderer != null){					_bgRenderer.Clear();				_bgRenderer = null;}
		
		_callback = null;
		
		base.ReleaseSelf();
	}
	
	public void Start(string title, float duration, bool ViewFlag)
	{
		// A call while the timer is running is ignored, so a restart needs Stop first.
		if(!_isRunning)
		{
			if(title != string.Empty)
			{
				Show(true);			
				Vector3 titlePos = _titleRenderer.transform.position;
				Vector3 timePos = _timerRenderer.transform.position;
				Vector3 bgPos = _bgRenderer.transform.position;
				float maxBg = 6f;

				// "Arena2" drops the title and moves the timer and background 50 units left of
				// center.
				if (title == "Arena2")
				{
					title = string.Empty;

					timePos.x = _mainPosX - 50f;
					bgPos.x = (_mainPosX - maxBg) - 50f;
				}
				else
				{
					// The separator is added here, so callers pass the bare title.
					title = title + ":  ";
									
					titlePos.x = _mainPosX;
					timePos.x = _mainPosX;
					bgPos.x = _mainPosX - maxBg;
				}
				
				_titleRenderer.transform.position = titlePos;
				_titleRenderer.text = title;
				_titleShadowRenderer.text = title;
				_timerRenderer.transform.position = timePos;
				_bgRenderer.transform.position = bgPos;
			}
			else
			{
				Show(false);
				
				Vector3 timePos = _timerRenderer.transform.position;
				timePos.x = _mainPosX - _mainPosXGap;
				_timerRenderer.transform.position = timePos;
				
				float maxBg = 6f;
				
				Vector3 bgPos = _bgRenderer.transform.position;
				bgPos.x = (_mainPosX - _mainPosXGap) - maxBg;
				_bgRenderer.transform.position = bgPos;
			}
			
			_currentTime = duration;
			string timeStr = CommonMethod.FormatFloatTime(_currentTime, true, true);
			
			// With ViewFlag false the values and countdown still run, but every part gets alpha 0.
			if(!ViewFlag)
			{ Hide();}
			
			_timerRenderer.text = timeStr;
			_timerShadowRenderer.text = timeStr;
			
			_isRunning = true;
			// With duration 3, ticks show 2, 1 and 0, and the fourth tick (-1) stops the timer.
			_timerId = CoroutineProxy.instance.StartCoroutineProxy("StartTimer", 1f, true, null, this);		//시간을 1초 단위로 감소

			Warning();
		}
	}


	public void Stop()
	{
	    _isRunning = false;
        CoroutineProxy.instance.StopCoroutineProxy(_timerId);

		// Ends the flash that Warning began in Start before the object is deactivated.
		ImageEffect.instance.StopTextWarn(_timerRenderer);
		_selfTransform.gameObject.SetActiveRecursively(false);
	}

	void Warning()
	{
		// Flashes the timer red, using 0.4 as the effect's timing value, and returns to the
		// renderer's current color.
		TextWarningFXData warningData = new TextWarningFXData(_timerRenderer, 0.4f, new Color(1f, 0f, 0f, 1f), _timerRenderer.color, true);
		ImageEffect.instance.TextWarningFX(warningData);
	}

	public void CoroutineProxyCallback(string methodName)
	{  //시간을 1초 단위로 감소
		_currentTime -= 1f;
		
		if(_currentTime < 0)
		{
			Stop();
			
			// The clamp makes the final redraw below show zero, not a negative time.
			_currentTime = 0;
			if(_callback != null)
			{
				_timerRenderer.text = string.Empty;
				_timerShadowRenderer.text = string.Empty;
				_callback.TimeComplete();
			}
		}
		string timeStr = CommonMethod.FormatFloatTime(_currentTime, true, true);
		_timerRenderer.text = timeStr;
		_timerShadowRenderer.text = timeStr;
	}

	public void CoroutineProxyCallback(string methodName, object paramData)
	{ }
	
	private void Show(bool showAll)
	{
		_selfTransform.gameObject.SetActiveRecursively(true);

		if(showAll)
		{
			// Visibility is toggled through alpha and not by deactivation; the background returns
			// to its 0.4 opacity.
			_titleRenderer.color.a = 1f;
			_titleShadowRenderer.color.a = 1f;
		}
		else
		{
			_titleRenderer.color.a = 0f;
			_titleShadowRenderer.color.a = 0f;
		}			
		_timerRenderer.color.a = 1f;
		_timerShadowRenderer.color.a = 1f;
		
		_bgRenderer.color.a = 0.4f;
	}

    /// <summary>
    /// Hides the Dialog member; it zeroes every alpha but keeps the object active and the countdown
    /// running.
    /// </summary>
    public new void Hide()
	{
		_titleRenderer.color.a = 0f;
		_titleShadowRenderer.color.a = 0f;
		_timerRenderer.color.a = 0f;
		_timerShadowRenderer.color.a = 0f;
		
		_bgRenderer.color.a = 0f;
	}
}
