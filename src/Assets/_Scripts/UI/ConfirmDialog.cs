using EasyMotion2D;
using System.Collections.Generic;
using UnityEngine;
using SpriteRenderer = EasyMotion2D.SpriteRenderer;

public class ConfirmDialog : FrameDialog, IImageEffectCallback, ITouchInterface
{
	// 생성
	public ConfirmDialog(ConfirmDialogType type, FrameType frameType, bool putCenter, Rect rect, string title, string description, IModalDialogListener iModalDialogListener) : base(frameType, rect)
	{
		// 트랜스폼을 자체가지고 있기 위해. CompoundSprite를 상속하는 순간 부모 Transform이 필요함.
		Init(type, frameType, putCenter, rect, title, description, 0.8f, iModalDialogListener);
	}
	public ConfirmDialog(ConfirmDialogType type, FrameType frameType, bool putCenter, Rect rect, string title, string description, IModalDialogListener iModalDialogListener, Transform parent) : base(frameType, rect, parent)
	{
		Init(type, frameType, putCenter, rect, title, description, 0.8f, iModalDialogListener);
	}
	public ConfirmDialog(ConfirmDialogType type, FrameType frameType, bool putCenter, Rect rect, Color bgColor, IModalDialogListener iModalDialogListener) : base(frameType, rect, bgColor)
	{
		Init(type, frameType, putCenter, rect, string.Empty, string.Empty, bgColor.a, iModalDialogListener);
	}

	public void ReleaseSelf()
	{
		if(_Buttons != null)
		{
			int length = _Buttons.Count;
			for(int i = 0; i < length; ++i)
			{
				if(_Buttons[i] != null)
				{
					_Buttons[i].ReleaseSelf();
					_Buttons[i] = null;
				}
			}
			_Buttons = null;
		}

		_iModalDialogListener = null;

		if(_hoverButton != null)
		{
			_hoverButton.ReleaseSelf();
			_hoverButton = null;
		}

		base.ReleaseSelf();
	}

	public new void FadeIn(IEFadeData fadeData)
	{
		foreach(Button btn in _Buttons)
		{
			btn.FadeIn(fadeData);
		}

		base.FadeIn(fadeData);
	}

	public new void FadeOut(IEFadeData fadeData)
	{
		foreach(Button btn in _Buttons)
		{
			btn.FadeOut(fadeData);
		}

		// 자신 GameObject의 Active를 false로 만들기 위해, 자신의 param을 foreach의 마지막 param에 대입.
		fadeData._callback = this;
		CallbackParamData param = new CallbackParamData(CallbackHandleType.GameObjectDisable, this);
		fadeData._callbackParam = param;

		base.FadeOut(fadeData);
	}

	//------------------------------------------------------------------------------
	// public func.

	public void Show()
	{
		// ConfirmDialog는 Popup이다. 따라서 Popup은 몇개가 동시에 존재하든 Popup이 열려있는지 닫혀있는지만 관리하면 되기 때문에,
		// Manager인 GameManager에서 _popupFloating중에 다시 Open하는 것을 막는 것이 아니라 Show자체에서 막아준다.
		if(_isShow)
			return;

		GameManager.instance.popupFloating = true;
		_isShow = true;

		// On할때 나는 사운드 재생
		SoundManager.instance.Play(EffectSoundId.Btn_01);
		_selfTransform.gameObject.SetActiveRecursively(true);
	}

	public void ForceShow()
	{
		Show();

		foreach(SpriteRenderer image in images)
		{
			image.color.a = 1f;
		}
		foreach(SpriteRenderer bg in backgrounds)
		{
			bg.color.a = 0.6f;
		}
		foreach(BitmapFontTextRenderer text in texts)
		{
			text.color.a = 0.6f;
		}
		foreach(Button btn in _Buttons)
		{
			btn.ForceShow();
		}
	}

	public void Hide()
	{
		// fadeOut하면서 off 시킨다.
		// 사실 이런 단순 textureImg나 Text의 Fade는 CompoundSprite에서 처리하는게 나으므로 Dialog 대신 FadeDialog를 만들어서
		// CompoundSprite를 상속하는 얘를 FadeDialog에 상속시켜 구현하여 이런 단순Fade job을 처리해야 하나,
		// 그래도 ConfirmDialog처럼 팝업 Sprite들에 여러 움직임이 없는 경우는 Dialog를 그대로 써도 무방할 것 같다.
		IEFadeData fadeData = new IEFadeData(ImageObjectType.Sprite, null, null, 0, 0, 0, false, true);
		FadeOut(fadeData);
	}

	public void ForceHide()
	{
		foreach(SpriteRenderer image in images)
		{
			image.color.a = 0;
		}
		foreach(SpriteRenderer bg in backgrounds)
		{
			bg.color.a = 0;
		}
		foreach(BitmapFontTextRenderer text in texts)
		{
			text.color.a = 0;
		}
		foreach(Button btn in _Buttons)
		{
			btn.ForceHide();
		}

		GameManager.instance.popupFloating = false;
		_isShow = false;
	}
	//------------------------------------------------------------------------------
	// EasyMotion2D의 UIButton은 Init에서 Transform을 떼어낸 UIButton을 만들어주지만, Frame과 TextureImg등은 Init에서 static한 변수뿐 아닌 _selfTransform, parent등
	// 동적 변수를 참조하고 있기 때문에 이런 private func을 각자 직접 구현. 그리고 CompoundSprite 때문에 Pool화make하지 않는다.
	public void Init(ConfirmDialogType type, FrameType frameType, bool putCenter, Rect rect, string title, string description, float bgMaxAlpha, IModalDialogListener iModalDialogListener)
	{
		_type = type;
		_iModalDialogListener = iModalDialogListener;

		_selfTransform.name = type.GetStringValue();
		_hoverButton = null;

		_bgMaxAlpha = bgMaxAlpha;

		_isShow = false;

		// 로컬 좌표 초기화.
		Vector3 localPos = _selfTransform.localPosition;
		// 정중앙에 담는 dialog인 경우. width, height의 중심에 그려진다.
		if(putCenter)
		{
			localPos.x = (CameraUtil.instance.fixedScreenWidth - rect.width) / 2;
			localPos.y = (CameraUtil.instance.fixedScreenHeight - rect.height) / 2;
		}
		else
		{
			localPos.x = rect.x;
			localPos.y = rect.y;
		}

		_selfTransform.localPosition = localPos;

		// Button의 init에 쓸 중앙값.
		float centerX = rect.width / 2;

		float textX = rect.width / 4;
		float textY = rect.height / 4;

		// 하이어라키상 몇번째 층인가.
		int _frameDepth;
		switch(frameType)
		{
			case FrameType.NormalConfirm:	_frameDepth = 1;	break;
			case FrameType.BattlePopup:		_frameDepth = 6;	break;
			default:										return;
		}

		// 구현된 ConfirmDialog의 Type에 따라 Frame, Button, Text가 결정된다. 일반화 시켜놓았을 뿐, 구현된 타입만 사용하여야한다.
		switch(_type)
		{
			case ConfirmDialogType.MainSceneYesNo:
			{
				// 중앙에 뜨는 Title 텍스트
				Vector3 titlePosition = new Vector3(centerX, textY * 3, 0);
				// 중앙보다 조금 아래에 뜨는 Content 텍스트
				Vector3 contentPosition = titlePosition;
				contentPosition.y -= 50;
				// 넣어준 텍스트, positon, Color로 Render생성.
				CRText titleRender = new CRText(true, titlePosition, title, "NanumMyungjo", 32f, new Color(1f, 1f, 1f, 0), _frameDepth, SpriteRendererAnchor.BottomCenter, _selfTransform);
				CRText contentRender = new CRText(true, contentPosition, description, "NanumMyungjo", 28f, new Color(1f, 1f, 1f, 0), _frameDepth, SpriteRendererAnchor.TopCenter, _selfTransform);
				AddText(titleRender.render);
				AddText(contentRender.render);

				// 버튼 및 각 버튼의 텍스트를 생성.
				_Buttons = new List<Button>();
				_Buttons.Add(new Button(ConfirmDialogButtonType.No, TextManager.GetText("ButtonText_No"), new Vector3((rect.width / 4), (rect.height / 4), 0), _frameDepth, _selfTransform));
				_Buttons.Add(new Button(ConfirmDialogButtonType.Yes, TextManager.GetText("ButtonText_Yes"), new Vector3((rect.width / 4) * 3, (rect.height / 4), 0), _frameDepth, _selfTransform));
			}
			break;
			case ConfirmDialogType.InGameMenu:
			{
				_textAlphaMin = 1;
				// 중앙에 뜨는 Title 텍스트
				if(title != null)
				{
					Vector3 titlePosition = new Vector3(centerX, rect.height - 40, 0);
					// 넣어준 텍스트, positon, Color로 Render생성.
					CRText titleRender = new CRText(true, titlePosition, title, "NanumMyungjo", 32f, new Color(1f, 1f, 1f, 1), _frameDepth, SpriteRendererAnchor.TopCenter, _selfTransform);
					AddText(titleRender.render);
				}

				// 중앙보다 조금 아래에 뜨는 Content 텍스트
				if(description != null)
				{
					Vector3 contentPosition = new Vector3(textX, textY * 2, 0);
					CRText contentRender = new CRText(true, contentPosition, description, "NanumMyungjo", 24f, new Color(1f, 1f, 1f, 1), _frameDepth, SpriteRendererAnchor.BottomCenter, _selfTransform);
					AddText(contentRender.render);
				}

				// 버튼 및 각 버튼의 텍스트를 생성.
				_Buttons = new List<Button>();
				float buttonRectHeight = rect.height / 3;
				_Buttons.Add(new Button(ConfirmDialogButtonType.Resume, TextManager.GetText("IGM_Resume"), new Vector3(rect.width * 0.5f, (buttonRectHeight * 2), 0), _frameDepth, 0.6f, _selfTransform));
				_Buttons.Add(new Button(ConfirmDialogButtonType.Back, TextManager.GetText("IGM_Back"), new Vector3(rect.width * 0.5f, (buttonRectHeight), 0), _frameDepth, 0.6f, _selfTransform));
			}
			break;
		}
	}

	public void PressedButton(Vector3 position, TouchState state, Transform targetTransform)
	{
		switch(state)
		{
			case TouchState.Began:
				// 버튼 안에서 누르기 시작했다.
				if(targetTransform != null)
				{
					_pressed = true;
					_hoverButton = GetButton(targetTransform);
					if(_hoverButton != null)
					{
						_hoverButton.HighLight();
					}
				}
				// 버튼 밖에서 누르기 시작했다.
				else
				{
					_hoverButton = null;
				}
				break;
			case TouchState.Move:
				if(_pressed && _hoverButton != null)
				{
					if(targetTransform == _hoverButton.selfTransform)
						_hoverButton.HighLight();
					else
						_hoverButton.LowLight();
				}
				break;
			case TouchState.End:
				if(_pressed && _hoverButton != null)
				{
					_hoverButton.LowLight();

					if(targetTransform == _hoverButton.selfTransform)
					{
						SoundManager.instance.Play(EffectSoundId.Btn_01);
						_iModalDialogListener.DialogReturnValue(_hoverButton._type);
					}
				}

				_pressed = false;
				break;
		}
	}
	//------------------------------------------------------------------------------
	// private func.
	// ConfirmDialog에 있는 Button용 GameObject중 transform이 targetTransform과 일치하는 것을 찾는다.
	private Button GetButton(Transform targetTransform)
	{
		foreach(Button btn in _Buttons)
		{
			if(btn.selfTransform.Equals(targetTransform))
			{
				return btn;
			}
		}
		return null;
	}
	//------------------------------------------------------------------------------
	// ImageEffect callback.
	public void CompleteFading(CallbackParamData param)
	{
		switch(param._type)
		{
			case CallbackHandleType.GameObjectDisable:
				param._object.selfTransform.gameObject.SetActiveRecursively(false);
				GameManager.instance.popupFloating = false;
				_isShow = false;
				break;
		}
	}
	public void CompleteBlinking(CallbackParamData param)
	{}
	public void CompleteZooming(CallbackParamData param)
	{}
	public void CompleteMoving(CallbackParamData param)
	{}
	public void CompleteRotating(CallbackParamData param)
	{}
	public void CompleteScaling(CallbackParamData param)
	{}
	public void CompleteBlackOut(CallbackParamData param)
	{}
	public void CompleteWhiteOut(CallbackParamData param)
	{}
	public void CompleteTextElevator(CallbackParamData param)
	{}
	public void CompleteNumberElevator(CallbackParamData param)
	{}
	//------------------------------------------------------------------------------
	// 자신의 State에 관한 변수.
	// bool값.
	#region state

	private List<Button>					_Buttons;									// 버튼 Object들은 속한 Type마다 다를 수 있기 때문에 직접 모두 갖고있다.
	private ConfirmDialogType _type;
	private IModalDialogListener _iModalDialogListener;			// Btn 누를 시에 return할 상위 class에 Interface

	private Button _hoverButton;                       // 해당 인덱스에 손가락이 올라와있는지 확인하는 값.
	private bool _pressed;                                // 터치하자마자 버튼에서 눌렀는지 판흐단하는 값.

  // 꺼졌는지 켜졌는지 확인하는 bool 값.
  private bool _isShow;

	#endregion
	private class Button : Dialog
	{
		public ConfirmDialogButtonType _type;
		public string _str;
		private BitmapFontTextRenderer _render;

		public Button(ConfirmDialogButtonType type, string str, Vector3 position, int textDepth, UnityEngine.Transform parent) : base(parent)
		{
			Init(type, str, position, textDepth, 0.6f, Color.white, parent);
		}
		public Button(ConfirmDialogButtonType type, string str, Vector3 position, int textDepth, float textAlphaMin, UnityEngine.Transform parent) : base(parent)
		{
			Init(type, str, position, textDepth, textAlphaMin, Color.white, parent);
		}
		public Button(ConfirmDialogButtonType type, string str, Vector3 position, int textDepth, float textAlphaMin, Color color, UnityEngine.Transform parent) : base(parent)
		{
			Init(type, str, position, textDepth, textAlphaMin, color, parent);
		}

		public void ReleaseSelf()
		{
			_str = null;
			if(_render != null)
			{
				_render.Clear();
				_render = null;
			}

			base.ReleaseSelf();
		}

		public BitmapFontTextRenderer render
		{
			get { return _render; }
		}

		public void Init(ConfirmDialogButtonType type, string str, Vector3 position, int textDepth, float textAlphaMin, Color color, UnityEngine.Transform parent)
		{
			_textAlphaMin = textAlphaMin;
			color.a = textAlphaMin;

			_str = str;
			_type = type;

			_selfTransform.name = "Button";
			_selfTransform.localPosition = new Vector3(position.x, position.y, 0);

			_selfTransform.gameObject.AddComponent(typeof (BoxCollider));
			BoxCollider boxCollider = _selfTransform.GetComponent<BoxCollider>();
			boxCollider.size = new Vector3(120, 40, 1f);		// z-depth가 크면 Drag가 인식이 안 되어서 약간 작게 1로 넣어준다.

			CRText textObject = new CRText(true, Vector3.zero, str, "NanumMyungjo", 32f, color, textDepth, SpriteRendererAnchor.MiddleCenter, _selfTransform);
			AddText(textObject.render);
			_render = textObject.render;
		}

		public void ForceShow()
		{
			LowLight();
		}

		public void ForceHide()
		{
			_render.color.a = 0;
		}

		public void HighLight()
		{
			_render.color.a = 1;
		}

		public void LowLight()
		{
			_render.color.a = _textAlphaMin;
		}
	}
}
