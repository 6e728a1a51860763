/*
 * Drives the main menu scene: a logo splash with white cross-fades, then a title standby screen, a
 * three-slot save selection layer and an options layer, with _layerState choosing which one
 * handles input. Awake caches every scene object by name and builds the slot and option wrappers,
 * and Start fills their labels from the game manager's common save data. Touches reach
 * PressedButton only after StartMainMenuScene registers this object with the common touch
 * interface, and PressedButton routes each touch by layer state. Option changes are written back
 * to common save data and saved, and a language change reloads text and rebuilds every label.
 * Server callbacks only raise a flag, which Update consumes to reset statics and refresh the slot
 * labels.
 */
using UnityEngine;
using System.Collections;
using EasyMotion2D;
using SpriteRenderer = EasyMotion2D.SpriteRenderer;

/// <summary>
/// Implements three listener roles: the GameCenterListener callbacks at the end of the class,
/// DialogReturnValue for the slot delete dialog, and PressedButton for touches from the common
/// touch interface.
/// </summary>
public class MainMenuSceneController : MonoBehaviour, GameCenterListener, IModalDialogListener, ITouchInterface
{
	#region 열거형 상수
	// 현재 메인 메뉴 씬 상태
	private enum MainSceneStateType
	{
		/// <summary>
		/// The StateTo methods each return early when _layerState already holds their target, so a
		/// repeated transition request does nothing.
		/// </summary>
		Standby,		// 대기화면
		SlotLayer,		// 슬롯선택
		OptionLayer,	// 옵션변경
	}

	// 옵션 아이템 종류
	private enum OptionItemType
	{
		/// <summary>
		/// The values from Sound through Language also serve as indices into _optionItems (0 to 4);
		/// the SetUI methods cast them to int to find their row. Achievement and Unbeatable come
		/// after those five and have their own renderer fields.
		/// </summary>
		Sound,			// 소리
		Music,			// 음악
		TouchHelper,	// 터치 도우미
        DamageView,     // 데미지 표시
		Language,		// 언어
        Achievement,    // 업적
        Unbeatable,     // 불패기록
	}
	#endregion
	
	#region 클래스
	// 슬롯 항목
	private class SlotItem
	{
		/// <summary>
		/// Wraps one SlotN row found in Awake: the Bar animation, the BarSelect sprite, the Text
		/// and TextShadow labels, and the row's collider. The touch handlers match a SlotItem by
		/// comparing the touched transform with selfTransform.
		/// </summary>
		private Transform _selfTransform;					// 자신의 트랜스폼
		private SpriteAnimation _activeRenderer;			// 활성화(Active)될 렌더러
		private SpriteRenderer _selectRenderer;			// 선택(Select) 렌더러
		private BitmapFontTextRenderer _textRenderer;		// 슬롯 내용(Text) 렌더러
		private BitmapFontTextRenderer _textShadowRenderer;	// 슬롯 내용(Text) 그림자 렌더러
		private BoxCollider _collider;

		/// <summary>
		/// Only stores the references and checks none of them, so Awake has to find every child
		/// before the touch handlers dereference them.
		/// </summary>
		public SlotItem(Transform selfTransform,
			SpriteAnimation activeRenderer,
			SpriteRenderer selectRenderer,
			BitmapFontTextRenderer textRenderer,
			BitmapFontTextRenderer textShadowRenderer,
			BoxCollider collider)
		{
			this._selfTransform = selfTransform;
			this._activeRenderer = activeRenderer;
			this._selectRenderer = selectRenderer;
			this._textRenderer = textRenderer;
			this._textShadowRenderer = textShadowRenderer;
			this._collider = collider;
		}

		/// <summary>
		/// 자신의 참조들을 제거 한다.
		/// </summary>
		public void ReleaseSelf()
		{
			// Clears the three renderers this item holds before dropping them. The animation and
			// the collider are only unreferenced. The null checks make a second call harmless,
			// which matters because the controller's ReleaseSelf can reach the same item through
			// more than one field.
			_selfTransform = null;
			
			_activeRenderer = null;
			
			if (_selectRenderer != null) {
				_selectRenderer.Clear();
				_selectRenderer = null;
			}
			
			if (_textRenderer != null) {
				_textRenderer.Clear();
				_textRenderer = null;
			}
			
			if (_textShadowRenderer != null) {
				_textShadowRenderer.Clear();
				_textShadowRenderer = null;
			}
			
			_collider = null;
		}
		
		public Transform selfTransform
		{
			get { return this._selfTransform; }
		}

		/// <summary>
		/// Exposes _activeRenderer under this name; SlotHoverRender plays it when a touch on the
		/// slot ends.
		/// </summary>
		public SpriteAnimation hoverRenderer
		{
			get { return this._activeRenderer; }
		}

		public SpriteRenderer selectRenderer
		{
			get { return this._selectRenderer; }
		}

		public BitmapFontTextRenderer textRenderer
		{
			get { return this._textRenderer; }
		}

		public BitmapFontTextRenderer textShadowRenderer
		{
			get { return this._textShadowRenderer; }
		}

		public BoxCollider collider
		{
			get { return this._collider; }
		}
	}
	
	// 옵션 항목
	private class OptionItem
	{
		/// <summary>
		/// Wraps one Set_* option row: the value label, its shadow and the collider whose transform
		/// GetOptionItem matches.
		/// </summary>
		private Transform _selfTransform;					// 옵션 셀프 트랜스폼
		private BitmapFontTextRenderer _valueRenderer;		// 옵션 값(Text) 렌더러
		private BitmapFontTextRenderer _valueShadowRenderer;// 옵션 값(Text) 그림자 렌더러
		private BoxCollider _collider;						// 옵션 항목 영역
		
		public OptionItem(Transform selfTransform, 
			BitmapFontTextRenderer valueRenderer,
			BitmapFontTextRenderer valueShadowRenderer,
			BoxCollider collider)
		{
			this._selfTransform = selfTransform;
			this._valueRenderer = valueRenderer;
			this._valueShadowRenderer = valueShadowRenderer;
			this._collider = collider;
		}

		/// <summary>
		/// Same pattern as SlotItem.ReleaseSelf: renderers are cleared and then dropped, plain
		/// references are only nulled, and a repeat call finds every field null.
		/// </summary>
		public void ReleaseSelf()
		{
			_selfTransform = null;
			
			_collider = null;
			
			if (_valueRenderer != null) {
				_valueRenderer.Clear();
				_valueRenderer = null;
			}
			
			if (_valueShadowRenderer != null) {
				_valueShadowRenderer.Clear();
				_valueShadowRenderer = null;
			}
		}

		public Transform selfTransform
		{
			get { return this._selfTransform; }
		}
		
		public BitmapFontTextRenderer valueRenderer
		{
			get { return this._valueRenderer; }
		}

		public BitmapFontTextRenderer valueShadowRenderer
		{
			get { return this._valueShadowRenderer; }
		}

		public BoxCollider collider
		{
			get { return this._collider; }
		}
	}

	// 텍스트 버튼 항목
	private class TextButton
	{
		/// <summary>
		/// A sprite button with a normal sprite, a pressed sprite shown while a touch holds it, and
		/// a label with a shadow; used for the delete and save-to-server buttons.
		/// </summary>
		private Transform _selfTransform;					// 버튼 셀프 트랜스폼
		private SpriteRenderer _normalRenderer;				// 버튼 일반 상태 렌더러
		private SpriteRenderer _selectRenderer;				// 버튼 선택 상태 렌더러
		private BitmapFontTextRenderer _textRenderer;		// 버튼 값(Text) 렌더러
		private BitmapFontTextRenderer _textShadowRenderer;	// 버튼 값(Text) 그림자 렌더러
		private BoxCollider _collider;						// 버튼 항목 영역

		#region 생성
		public TextButton(Transform selfTransform, 
			SpriteRenderer normalRenderer,
			SpriteRenderer selectRenderer,
			BitmapFontTextRenderer textRenderer,
			BitmapFontTextRenderer textShadowRenderer,
			BoxCollider collider)
		{
			this._selfTransform = selfTransform;
			this._normalRenderer = normalRenderer;
			this._selectRenderer = selectRenderer;
			this._textRenderer = textRenderer;
			this._textShadowRenderer = textShadowRenderer;
			this._collider = collider;
		}

		/// <summary>
		/// Clears all four renderers, then drops the transform and collider references; after this
		/// Show and Hide must not be called, because they dereference the renderers without checks.
		/// </summary>
		public void ReleaseSelf()
		{
			_selfTransform = null;
			
			if (_normalRenderer != null) {
				_normalRenderer.Clear();
				_normalRenderer = null;
			}
			
			if (_selectRenderer != null) {
				_selectRenderer.Clear();
				_selectRenderer = null;
			}
			
			if (_textRenderer != null) {
				_textRenderer.Clear();
				_textRenderer = null;
			}
			
			if (_textShadowRenderer != null) {
				_textShadowRenderer.Clear();
				_textShadowRenderer = null;
			}
			
			_collider = null;
		}
		#endregion

		#region 속성
		// 자신의 몸통에 대한 정보
		public Transform selfTransform
		{
			get { return this._selfTransform; }
		}
		
		// 일반 상태 그림 출력자
		public SpriteRenderer normalRenderer
		{
			get { return this._normalRenderer; }
		}
		
		// 선택 상태 그림 출력자
		public SpriteRenderer selectRenderer
		{
			get { return this._selectRenderer; }
		}
		
		// 텍스트 그림 출력자
		public BitmapFontTextRenderer textRenderer
		{
			get { return this._textRenderer; }
		}
		
		// 텍스트 그림자 그림 출력자
		public BitmapFontTextRenderer textShadowRenderer
		{
			get { return this._textShadowRenderer; }
		}
		
		// 터치에 대한 범위 정보
		public BoxCollider collider
		{
			get { return this._collider; }
		}
		#endregion

		#region 함수
		/// <summary>
		/// 표시 한다.
		/// </summary>
		public void Show()
		{
			// The pressed sprite always starts hidden; SlotButtonHandler makes it visible only
			// while a touch that began on this button stays over it.
			_normalRenderer.visible = true;
			_selectRenderer.visible = false;
			_textRenderer.visible = true;
			_textShadowRenderer.visible = true;
			_collider.enabled = true;
		}
		
		/// <summary>
		/// 숨긴다.
		/// </summary>
		public void Hide()
		{
			// Disables the collider along with the sprites, so the button's touch area is switched
			// off as long as it is hidden.
			_normalRenderer.visible = false;
			_selectRenderer.visible = false;
			_textRenderer.visible = false;
			_textShadowRenderer.visible = false;
			_collider.enabled = false;
		}
		#endregion
	}
	#endregion
	
	#region 변수
	// 참조변수
	private ParallaxScroll _parallaxScroll;			// 패럴럭스 스크롤(배경 스크롤) 참조
	/// <summary>
	/// Every reference below is filled in Awake or Start and nulled in ReleaseSelf.
	/// </summary>
	private GameManager _gameManager;						// 게임 관리자 참조
	private GameObject _mainLayer;							// 메인레이어
	private GameObject _slotLayer;							// 슬롯선택 레이어
	private GameObject _optionLayer;						// 옵션레이어
	private Transform _touchMessageTransform;				// 터치메시지
	private SpriteEffecter _touchMessageEffecter;			// 터치메시지 이펙터
	private Transform _slot_BackTransform;					// 슬롯선택 - 뒤로가기 버튼
	private SpriteRenderer _slot_BackRenderer;				// 슬롯선택 - 뒤로가기 버튼 이미지 렌더러
	private Transform _slot_OptTransform;					// 슬롯선택 - 옵션보기 버튼
	private SpriteRenderer _slot_OptRenderer;				// 슬롯선택 - 옵션보기 버튼 이미지 렌더러
	/// <summary>
	/// Shown only after a slot with saved data is selected, and hidden again on every layer change
	/// and after a deletion.
	/// </summary>
	private TextButton _slotDeleteButton = null;			// 슬롯선택 - 선택항목 삭제 버튼
	private ConfirmDialog _slotDeleteconfirmDialog = null;	// 슬롯 삭제 확인 대화상자
	/// <summary>
	/// Shown only by StateToSlotSelect, and only when the adaptor reports itself available.
	/// </summary>
	private TextButton _btnSaveToServer = null;				// 서버에 저장하기
	private Transform _opt_BackTransform;					// 옵션 - 뒤로가기 버튼
	private SpriteRenderer _opt_BackRenderer;				// 옵션 - 뒤로가기 버튼 이미지 렌더러

	// 변수
	private bool _backButtonSelected;	// 뒤로 가기 버튼이 눌려져 있냐?
	/// <summary>
	/// These flags are set on TouchState.Began for the button under the touch and read on Move and
	/// End, so a button acts only when the touch both starts and ends on it. The slot and option
	/// handlers share _backButtonSelected and _optionButtonSelected.
	/// </summary>
	private bool _deleteButtonSelected;	// 삭제버튼이 눌려져 있냐?
	private bool _optionButtonSelected;	// 옵션보기 버튼이 눌려져 있냐?
    private bool _saveToServerButtonSelected;      // 서버에 저장하기 버튼이 눌려져 있냐?

	/// <summary>
	/// Index i holds the row built from child SlotN, and that same i forms the prefs key
	/// "PlayerPref" + i for loading, deleting and labelling the slot.
	/// </summary>
	private SlotItem[] _slotItems;	// 슬롯 선택항목리스트
	/// <summary>
	/// Fixed at 3 in Awake; the slot loops use it as their bound, while ResetSave and
	/// IsAllSlotEmpty loop to a literal 3.
	/// </summary>
	private int _numberOfSlot;		// 슬롯의 갯수
	/// <summary>
	/// Set from GetSlotIndex when a touch ends on a slot and reset to -1 when the chosen slot is
	/// empty; DialogReturnValue builds the prefs key to delete from it.
	/// </summary>
	private int _currentActiveSlotNum;	// 선택된 슬롯의 번호 ( -1 은 없다는 의미 )
	/// <summary>
	/// Recorded on TouchState.Began and compared with the released transform on End; it is null
	/// when the touch began anywhere other than a slot.
	/// </summary>
	private SlotItem _hoverSlot;	// 터치가 시작된 슬롯
	/// <summary>
	/// The slot that has had one tap; a second tap on the same slot loads it through SlotSelect.
	/// </summary>
	private SlotItem _currentSlot;	// 현재 선택된 슬롯
	
	private OptionItem[] _optionItems;			// 옵션선택항목 리스트
	/// <summary>
	/// Fixed at 5 in Awake, so the option loops cover Sound through Language only.
	/// </summary>
	private int _numberOfOption;				// 옵션의 갯수
	private OptionItem _selectedOptionItem;	// 선택된 옵션항목 참조
	/// <summary>
	/// These mirror commonSaveData. The SetUI methods and LanguageSet assign them, and
	/// OptionValueShift reads them to choose the next value.
	/// </summary>
	private OnOffType _soundSetting;			// 소리 설정값
	private OnOffType _musicSetting;			// 음악 설정값
	private OnOffType _touchHelperSetting;		// 터치 도우미 설정값
    private OnOffType m_DamageViewSetting;      // 데미지 표시 설정값
	private LanguageType _languageSetting;		// 언어 설정값

	/// <summary>
	/// Starts as Standby in Awake and changes only in the StateTo methods; PressedButton switches
	/// on it.
	/// </summary>
	private MainSceneStateType _layerState;		// 현재 조작할 수 있는 메인레이어 상태
	private CameraUtil _cameraUtil;				// 카메라 유틸리티 참조
	private CommonTouchInterface _commonTouchInterface;	// 일반 대상 터치 매니저 참조
	
	/// <summary>
	/// Lets Update call Opening on its first frame only.
	/// </summary>
	private bool _once;

	// Splash
	private SpriteRenderer _openingPublisher;
	/// <summary>
	/// Splash logo sprites and the white overlay that fades over them; all start hidden in Awake.
	/// </summary>
	private SpriteRenderer _openingIG;
	private SpriteRenderer _openingGameGrade;
	private SpriteRenderer _openingWhite;
	/// <summary>
	/// Set by ChangeSplash once the last logo has been shown; FadeOutSplashWhite then ends the
	/// splash instead of starting another fade in.
	/// </summary>
	private bool _finishSplash;

	/// <summary>
	/// Raised by OnDownloadSaveDataSuccessful and cleared by Update, which then calls ResetSave
	/// once.
	/// </summary>
	private bool _isAppliedServerSave;	// 서버게임데이터 불러오기 성공에 의해서 현재 서버 세이브 데이터로 덮어씌움

	// Achievement
	private ConfirmDialog _achievementDeleteconfirmDialog = null;	// 삭제 확인 대화상자
	/// <summary>
	/// Title and value labels of the achievement and unbeatable rows; Awake hides all eight and
	/// ReleaseSelf clears them.
	/// </summary>
	private BitmapFontTextRenderer _achievementTitleTextRenderer = null;			// 옵션값
	private BitmapFontTextRenderer _achievementTitleTextShadowRenderer = null;	// 옵션값
	private BitmapFontTextRenderer _achievementTextRenderer = null;		// 해제 퍼센트
	private BitmapFontTextRenderer _achievementTextShadowRenderer = null;	// 해제 퍼센트

    // Unbeatable
    private ConfirmDialog _unbeatableDeleteconfirmDialog = null;    // 삭제 확인 대화상자
    private BitmapFontTextRenderer _unbeatableTitleTextRenderer = null;            // 옵션값
    private BitmapFontTextRenderer _unbeatableTitleTextShadowRenderer = null;    // 옵션값
    private BitmapFontTextRenderer _unbeatableTextRenderer = null;        // 해제 퍼센트
    private BitmapFontTextRenderer _unbeatableTextShadowRenderer = null;  // 해제 퍼센트
	#endregion
	
	#region 생성 및 소멸
	/// <summary>
	/// Unity calls this when the component's object is destroyed, for example when the scene is
	/// unloaded.
	/// </summary>
	void OnDestroy()
	{
		ReleaseSelf();
	}

	public void ReleaseSelf()
	{
		// Detaches from the adaptor first, so its callbacks no longer reach this controller once
		// the fields below have been nulled.
		GameCenterAdaptor.instance.listener = null;

		if(_parallaxScroll != null)
		{
			_parallaxScroll.ReleaseSelf();
			_parallaxScroll = null;
		}

		_gameManager = null;
		_mainLayer = null;
		_slotLayer = null;
		_optionLayer = null;
		_touchMessageTransform = null;
		if(_touchMessageEffecter != null)
		{
			_touchMessageEffecter.ReleaseSelf();
			_touchMessageEffecter = null;
		}
		
		_slot_BackTransform = null;
		_slot_BackRenderer = null;
		_slot_OptTransform = null;
        _slot_OptRenderer = null;
		_slotDeleteButton = null;
		_btnSaveToServer = null;
		
		if(_slotDeleteconfirmDialog != null)
		{
			_slotDeleteconfirmDialog.ReleaseSelf();
			_slotDeleteconfirmDialog = null;
		}
	
		_opt_BackTransform = null;
		if(_opt_BackRenderer != null)
		{
			_opt_BackRenderer.Clear();
			_opt_BackRenderer = null;
		}
		
		// Releases each slot wrapper in turn, skipping null entries, and then drops the array.
		if(_slotItems != null)
		{
			int length = _slotItems.Length;
			for(int i = 0; i < length; i++)
			{
				if(_slotItems[i] != null)
				{
					_slotItems[i].ReleaseSelf();
					_slotItems[i] = null;
				}
			}
			
			_slotItems = null;
		}
		
		// _hoverSlot and _currentSlot point at entries of _slotItems that the loop above has
		// already released, so this ReleaseSelf finds only null fields and the step just drops the
		// reference.
		if(_hoverSlot != null)
		{
			_hoverSlot.ReleaseSelf();
			_hoverSlot = null;
		}
		
		if(_currentSlot != null)
		{
			_currentSlot.ReleaseSelf();
			_currentSlot = null;
		}
	
		if(_optionItems != null)
		{
			int length = _optionItems.Length;
			for(int i = 0; i < length; i++)
			{
				if(_optionItems[i] != null)
				{
					_optionItems[i].ReleaseSelf();
					_optionItems[i] = null;
				}
			}
			
			_optionItems = null;
		}
	
		// As with the slot references, this points into _optionItems, which is already released,
		// so only the reference is dropped here.
		if(_selectedOptionItem != null)
		{
			_selectedOptionItem.ReleaseSelf();
			_selectedOptionItem = null;
		}
	
		_cameraUtil = null;
		_commonTouchInterface = null;
	
		if(_achievementDeleteconfirmDialog != null)
		{
			_achievementDeleteconfirmDialog.ReleaseSelf();
			_achievementDeleteconfirmDialog = null;
		}

		if(_achievementTitleTextRenderer != null)
		{
			_achievementTitleTextRenderer.Clear();
			_achievementTitleTextRenderer = null;
		}
		
		if(_achievementTitleTextShadowRenderer != null)
		{
			_achievementTitleTextShadowRenderer.Clear();
			_achievementTitleTextShadowRenderer = null;
		}
		
		if(_achievementTextRenderer != null)
		{
			_achievementTextRenderer.Clear();
			_achievementTextRenderer = null;
		}
		
		if(_achievementTextShadowRenderer != null)
		{
			_achievementTextShadowRenderer.Clear();
			_achievementTextShadowRenderer = null;
		}

        if (_unbeatableDeleteconfirmDialog != null)
        {
            _unbeatableDeleteconfirmDialog.ReleaseSelf();
            _unbeatableDeleteconfirmDialog = null;
        }

        if (_unbeatableTitleTextRenderer != null)
        {
            _unbeatableTitleTextRenderer.Clear();
            _unbeatableTitleTextRenderer = null;
        }

        if (_unbeatableTitleTextShadowRenderer != null)
        {
            _unbeatableTitleTextShadowRenderer.Clear();
            _unbeatableTitleTextShadowRenderer = null;
        }

        if (_unbeatableTextRenderer != null)
        {
            _unbeatableTextRenderer.Clear();
            _unbeatableTextRenderer = null;
        }

        if (_unbeatableTextShadowRenderer != null)
        {
            _unbeatableTextShadowRenderer.Clear();
            _unbeatableTextShadowRenderer = null;
        }
	}
	#endregion
	
	#region 유니티 함수들
	void Awake()
	{
		#region 참조 캐쉬
		// Everything below is looked up by name with Find; if a name is missing, the next
		// GetComponent call throws, so the hierarchy names must match these strings exactly.
		_gameManager = GameManager.instance;
		_gameManager.MainMenuSceneRefresh(this);
		_cameraUtil = CameraUtil.instance;
		_parallaxScroll = GetComponent<ParallaxScroll>();
		_mainLayer = GameObject.Find("MainLayer");
		_slotLayer = GameObject.Find("SlotLayer");
		_optionLayer = GameObject.Find("OptionLayer");
		_touchMessageTransform = _mainLayer.transform.Find("TouchMessage");
		_touchMessageEffecter = _touchMessageTransform.Find("Text").GetComponent<SpriteEffecter>();

		// 버전명 출력
		const string VERSION = "Version 1.3.3";
		Transform versionTransform = _mainLayer.transform.Find("Version");
		BitmapFontTextRenderer versionTextRenderer = versionTransform.GetComponent<BitmapFontTextRenderer>();
		BitmapFontTextRenderer versionTextShadowRenderer = versionTransform.GetComponent<BitmapFontTextRenderer>();
		versionTextRenderer.text = VERSION;
		versionTextShadowRenderer.text = VERSION;
		
		Transform _slotLayerTransform = _slotLayer.transform;
		_slot_BackTransform = _slotLayerTransform.Find("BackButton");
		_slot_OptTransform = _slotLayerTransform.Find("OptionButton");
		_slot_BackRenderer = _slot_BackTransform.Find("Select").GetComponent<SpriteRenderer>();
		_slot_OptRenderer = _slot_OptTransform.Find("Select").GetComponent<SpriteRenderer>();

		// Children Slot0 to Slot2 become array indices 0 to 2, which fixes which PlayerPref key
		// each row shows.
		Transform slotTransform0 = _slotLayerTransform.Find("Slot0");
		Transform slotTransform1 = _slotLayerTransform.Find("Slot1");
		Transform slotTransform2 = _slotLayerTransform.Find("Slot2");

		Transform _optionLayerTransform = _optionLayer.transform;
		// Reaches the same transform as _optionLayerTransform, through the layer object.
		_opt_BackTransform = _optionLayer.transform.Find("BackButton");
		_opt_BackRenderer = _opt_BackTransform.Find("Select").GetComponent<SpriteRenderer>();

		Transform optionTransform_Sound = _optionLayerTransform.Find("Set_Sound");
		Transform optionTransform_Music = _optionLayerTransform.Find("Set_Music");
		Transform optionTransform_TouchHelper = _optionLayerTransform.Find("Set_TouchHelper");
        Transform optionTransform_DamageView = _optionLayerTransform.Find("Set_DamageView");
		Transform optionTransform_Language = _optionLayerTransform.Find("Set_Language");
		Transform optionTransform_Achievement = _optionLayerTransform.Find("Set_Achievement");
        Transform optionTransform_Unbeatable = _optionLayerTransform.Find("Set_Unbeatable");
		#endregion
		
		#region 슬롯항목 변수 초기화
		// Starting in Standby means the first touch that ends anywhere moves to the slot layer,
		// once touches are being delivered.
		_layerState = MainSceneStateType.Standby;
		_numberOfSlot = 3;
		_slotItems = new SlotItem[_numberOfSlot];
		
		SlotItem slotItem0 = new SlotItem(
			slotTransform0,
			slotTransform0.Find("Bar").GetComponent<SpriteAnimation>(),
			slotTransform0.Find("BarSelect").GetComponent<SpriteRenderer>(),
			slotTransform0.Find("Text").GetComponent<BitmapFontTextRenderer>(),
			slotTransform0.Find("TextShadow").GetComponent<BitmapFontTextRenderer>(),
			slotTransform0.GetComponent<BoxCollider>()
			);
		
		SlotItem slotItem1 = new SlotItem(
			slotTransform1,
			slotTransform1.Find("Bar").GetComponent<SpriteAnimation>(),
			slotTransform1.Find("BarSelect").GetComponent<SpriteRenderer>(),
			slotTransform1.Find("Text").GetComponent<BitmapFontTextRenderer>(),
			slotTransform1.Find("TextShadow").GetComponent<BitmapFontTextRenderer>(),
			slotTransform1.GetComponent<BoxCollider>()
			);
			
		SlotItem slotItem2 = new SlotItem(
			slotTransform2,
			slotTransform2.Find("Bar").GetComponent<SpriteAnimation>(),
			slotTransform2.Find("BarSelect").GetComponent<SpriteRenderer>(),
			slotTransform2.Find("Text").GetComponent<BitmapFontTextRenderer>(),
			slotTransform2.Find("TextShadow").GetComponent<BitmapFontTextRenderer>(),
			slotTransform2.GetComponent<BoxCollider>()
			);
			
		// Array order is the slot number: GetSlotIndex returns these positions and SlotSelect and
		// the delete path turn them into prefs keys.
		_slotItems[0] = slotItem0;
		_slotItems[1] = slotItem1;
		_slotItems[2] = slotItem2;
		// No slot is pressed yet; Began sets this reference.
		_hoverSlot = null;

		// 삭제버튼
		Transform deleteTransform = _slotLayerTransform.Find("DeleteButton");
		SpriteRenderer deleteNormalRenderer = deleteTransform.GetComponent<SpriteRenderer>();
		SpriteRenderer deleteSelectRenderer = deleteTransform.Find("Select").GetComponent<SpriteRenderer>();
		BitmapFontTextRenderer deleteTextRenderer = deleteTransform.Find("Text").GetComponent<BitmapFontTextRenderer>();
		BitmapFontTextRenderer deleteTextShadowRenderer = deleteTransform.Find("TextShadow").GetComponent<BitmapFontTextRenderer>();
		_slotDeleteButton = new TextButton(
			deleteTransform,
			deleteNormalRenderer,
			deleteSelectRenderer,
			deleteTextRenderer,
			deleteTextShadowRenderer,
			deleteTransform.GetComponent<BoxCollider>()
			);
		// Hidden from the start; it appears only after a non-empty slot is selected.
		_slotDeleteButton.Hide();

		// 서버에 저장하기 버튼
		Transform btnSaveToServerTrans = _slotLayerTransform.Find("UploadSaveButton");
		SpriteRenderer btnToServerNormalRenderer = btnSaveToServerTrans.GetComponent<SpriteRenderer>();
		SpriteRenderer btnToServerSelectRenderer = btnSaveToServerTrans.Find("Select").GetComponent<SpriteRenderer>();
		BitmapFontTextRenderer btnToServerTextRenderer = btnSaveToServerTrans.Find("Text").GetComponent<BitmapFontTextRenderer>();
		BitmapFontTextRenderer btnToServerTextShadowRenderer = btnSaveToServerTrans.Find("TextShadow").GetComponent<BitmapFontTextRenderer>();
		_btnSaveToServer = new TextButton(
			btnSaveToServerTrans,
			btnToServerNormalRenderer,
			btnToServerSelectRenderer,
			btnToServerTextRenderer,
			btnToServerTextShadowRenderer,
			btnSaveToServerTrans.GetComponent<BoxCollider>()
			);
		// Starts hidden; StateToSlotSelect decides whether to show it.
		_btnSaveToServer.Hide();

		#endregion
		
		#region 옵션항목 변수 초기화
		// Five rows, one per OptionItemType value from Sound to Language.
		_numberOfOption = 5;
		_optionItems = new OptionItem[_numberOfOption];
		
		OptionItem optionItem_Sound = new OptionItem(
			optionTransform_Sound,
			optionTransform_Sound.Find("Text").GetComponent<BitmapFontTextRenderer>(),
			optionTransform_Sound.Find("TextShadow").GetComponent<BitmapFontTextRenderer>(),
			optionTransform_Sound.GetComponent<BoxCollider>()
			);
		
		OptionItem optionItem_Music = new OptionItem(
			optionTransform_Music,
			optionTransform_Music.Find("Text").GetComponent<BitmapFontTextRenderer>(),
			optionTransform_Music.Find("TextShadow").GetComponent<BitmapFontTextRenderer>(),
			optionTransform_Music.GetComponent<BoxCollider>()
			);

		OptionItem optionItem_TouchHelper = new OptionItem(
			optionTransform_TouchHelper,
			optionTransform_TouchHelper.Find("Text").GetComponent<BitmapFontTextRenderer>(),
			optionTransform_TouchHelper.Find("TextShadow").GetComponent<BitmapFontTextRenderer>(),
			optionTransform_TouchHelper.GetComponent<BoxCollider>()
			);

        OptionItem optionItem_DamageView = new OptionItem(
            optionTransform_DamageView,
            optionTransform_DamageView.Find("Text").GetComponent<BitmapFontTextRenderer>(),
            optionTransform_DamageView.Find("TextShadow").GetComponent<BitmapFontTextRenderer>(),
            optionTransform_DamageView.GetComponent<BoxCollider>()
            );

		OptionItem optionItem_Language = new OptionItem(
			optionTransform_Language,
			optionTransform_Language.Find("Text").GetComponent<BitmapFontTextRenderer>(),
			optionTransform_Language.Find("TextShadow").GetComponent<BitmapFontTextRenderer>(),
			optionTransform_Language.GetComponent<BoxCollider>()
			);

		// These positions must match the OptionItemType values, because the SetUI methods index
		// the array by casting those values to int.
		_optionItems[0] = optionItem_Sound;
		_optionItems[1] = optionItem_Music;
		_optionItems[2] = optionItem_TouchHelper;
        _optionItems[3] = optionItem_DamageView;
		_optionItems[4] = optionItem_Language;

		// 업적
		_achievementTitleTextRenderer = _optionLayerTransform.transform.Find("Achievement").GetComponent<BitmapFontTextRenderer>();
		_achievementTitleTextShadowRenderer = _optionLayerTransform.Find("Achievement").Find("TextShadow").GetComponent<BitmapFontTextRenderer>();
		_achievementTextRenderer = optionTransform_Achievement.Find("Text").GetComponent<BitmapFontTextRenderer>();
		_achievementTextShadowRenderer = optionTransform_Achievement.Find("TextShadow").GetComponent<BitmapFontTextRenderer>();
        
        // 불패기록
        _unbeatableTitleTextRenderer = _optionLayerTransform.transform.Find("Unbeatable").GetComponent<BitmapFontTextRenderer>();
        _unbeatableTitleTextShadowRenderer = _optionLayerTransform.Find("Unbeatable").Find("TextShadow").GetComponent<BitmapFontTextRenderer>();
        _unbeatableTextRenderer = optionTransform_Unbeatable.Find("Text").GetComponent<BitmapFontTextRenderer>();
        _unbeatableTextShadowRenderer = optionTransform_Unbeatable.Find("TextShadow").GetComponent<BitmapFontTextRenderer>();
        
		// Chained assignments hide all four renderers of each row; no code in this class sets them
		// visible again.
		_achievementTextShadowRenderer.visible = _achievementTextRenderer.visible = _achievementTitleTextShadowRenderer.visible = _achievementTitleTextRenderer.visible = false;
		_unbeatableTextShadowRenderer.visible = _unbeatableTextRenderer.visible = _unbeatableTitleTextShadowRenderer.visible = _unbeatableTitleTextRenderer.visible = false;

		#endregion
		
		// -1 means no slot is chosen.
		_currentActiveSlotNum = -1;

		// 오프닝
		_openingPublisher = GameObject.Find("LogoPublisher").GetComponent<SpriteRenderer>();
		_openingIG = GameObject.Find("LogoIG").GetComponent<SpriteRenderer>();
		_openingGameGrade = GameObject.Find("LogoGameGrade").GetComponent<SpriteRenderer>();
		_openingWhite = GameObject.Find("White").GetComponent<SpriteRenderer>();
		_openingPublisher.visible = false;
		_openingIG.visible = false;
		_openingGameGrade.visible = false;
		_openingWhite.visible = false;
	}

	/// <summary>
	/// Start this instance.
	/// </summary>
	void Start()
	{
		// Applies the saved options before the labels are built. SetOptionPreference passes the
		// saved language to LanguageSet, so no language reload happens here; SetLocalizedText then
		// applies the fonts and text.
		SetOptionPreference();
		SetLocalizedText();

		// Only the main layer stays active, matching the Standby state set in Awake.
		_slotLayer.SetActiveRecursively(false);
		_optionLayer.SetActiveRecursively(false);

		// The touch interface is cached now, but this object joins it only in StartMainMenuScene,
		// so touches during the splash never reach PressedButton.
		_commonTouchInterface = _cameraUtil.commonTouchInterface;

		// 이미 시작되었으면 일반 타이틀화면으로, 아니면 스플래쉬로 
		if (_gameManager._isRunSplash)
		{
			// _isRunSplash is set at the end of the splash, so when the menu is entered again the
			// logos are skipped and the title screen starts straight away.
			ImageEffect.instance.ScreenBlackOut(1, 0);
			StartMainMenuScene();
		}
		else
		{
			// The sequence always begins on the publisher logo; each full-white moment in
			// FadeInSplashWhite calls ChangeSplash to move to the next logo.
			_openingPublisher.visible = true;
			_openingIG.visible = false;
			_openingGameGrade.visible = false;
			_openingWhite.visible = false;

			// With this build setting the publisher logo is skipped and the sequence starts on the
			// IG logo.
			if (BuildSetting.HIDE_PUBLISHER)
			{
				_openingPublisher.visible = false;
				_openingIG.visible = true;
			}

			// The 0.3 second argument is how long the screen holds at full white after each logo
			// change.
			StartCoroutine(FadeInSplashWhite(0.3f));
		}

		// for iAd banner
		AdProxy.instance.HideBannerAd(SceneTypeForAd.Loading);	// 다른 곳에서 광고 렌더 위치 변경을 안하기도 하지만...
		AdProxy.instance.RefreshBannerAd(SceneTypeForAd.Loading);
	}
	
	void Update()
	{
		// 배경 패럴럭스 스크롤 그리고 타이틀 메시지 출력(bgFrameNumber를 1.0f까지 올린다)
		// 한 번만 수행됨(재진입시에는 자동 호출 하지 않는다)
		if(!_once)
		{
			// Opening is called from the first Update rather than from Start, whether or not the
			// splash is playing.
			_once = true;
			Opening();
		}

		if(_isAppliedServerSave)
		{
			// The flag is cleared before ResetSave, so one successful download causes exactly one
			// reset.
			_isAppliedServerSave = false;
			ResetSave();
		}
	}
	#endregion

	void ResetSave()
	{
		// Reinitialises the game manager's static state after server data replaced the local data;
		// then the labels are rebuilt from the new data.
		GameManager.InitStatic();

		// Re-reads prefs keys PlayerPref0 to PlayerPref2 so each slot shows the downloaded play
		// time or the empty text.
		for(int i = 0; i < 3; i++)
		{
			SetProfileName(i);
		}
		
		// Reapplies the options from common save data and rebuilds the localized labels, because
		// the download may have changed both.
		SetOptionPreference();
		SetLocalizedText();
		
		AchievementManager.instance.Reset();
	}

	#region 스플래쉬 처리 모듈
	/// <summary>
	/// Waits 0.1 s, then raises the white overlay's alpha by 0.01 every 0.01 s wait, which is about
	/// 100 steps. WaitForSeconds resumes at frame boundaries, so the real time depends on frame
	/// rate. At full white the next logo is swapped in underneath, the screen holds for
	/// durationTime, and FadeOutSplashWhite takes over.
	/// </summary>
	private IEnumerator FadeInSplashWhite(float durationTime)
	{
		yield return new WaitForSeconds(0.1f);
		_openingWhite.visible = true;
		
		while (true)
		{
			_openingWhite.color.a += 0.01f;
			if (_openingWhite.color.a >= 1)
			{
				// Repeated float additions of 0.01 can overshoot 1, so alpha is clamped before the
				// logo swap.
				_openingWhite.color.a = 1;
				ChangeSplash();
				yield return new WaitForSeconds(durationTime);
				// Starts the fade out as a separate coroutine and then leaves this loop, so the
				// two coroutines alternate instead of nesting.
				StartCoroutine(FadeOutSplashWhite(1));
				break;
			}
			
			yield return new WaitForSeconds(0.01f);
		}
	}

	/// <summary>
	/// Lowers alpha by 0.01 per step down to 0 to reveal the logo that ChangeSplash switched in.
	/// Unless the splash is finished, it waits durationTime (1 s as called) and then starts the
	/// next fade in. Example trace: publisher, IG, grade, and then a last white fade that hides the
	/// grade and opens the menu.
	/// </summary>
	private IEnumerator FadeOutSplashWhite(float durationTime)
	{
		yield return new WaitForSeconds(0.1f);
		_openingWhite.visible = true;
		
		while (true)
		{
			_openingWhite.color.a -= 0.01f;
			if (_openingWhite.color.a <= 0)
			{
				_openingWhite.color.a = 0;
				// The splash ends here: the grade logo is hidden, _isRunSplash marks the splash as
				// played for later entries, and StartMainMenuScene begins the menu.
				if (_finishSplash)
				{
					_openingGameGrade.visible = false;
					_gameManager._isRunSplash = true;

					StartMainMenuScene();
				}
				else
				{
					yield return new WaitForSeconds(durationTime);
					StartCoroutine(FadeInSplashWhite(0.3f));
				}

				break;
			}
			
			yield return new WaitForSeconds(0.01f);
		}
	}	
	
	/// <summary>
	/// Moves one step through publisher, IG, game grade, and finished, choosing the step by
	/// whichever logo is visible. With HIDE_GAME_GRADE the grade logo is shown and hidden again in
	/// the same call, so the splash ends right after IG.
	/// </summary>
	private void ChangeSplash()
	{
		if (_openingPublisher.visible)
		{
			_openingPublisher.visible = false;
			_openingIG.visible = true;
		}
		else if (_openingIG.visible)
		{
			_openingIG.visible = false;
			_openingGameGrade.visible = true;

			if (BuildSetting.HIDE_GAME_GRADE)
			{
				_openingGameGrade.visible = false;
				_finishSplash = true;
			}
		}
		else if (_openingGameGrade.visible)
		{
			_openingGameGrade.visible = false;
			_finishSplash = true;
		}
	}

	/// <summary>
	/// Moves the touch message to (480, 200, 0), starts the menu music, destroys the SceneData
	/// object, and finally registers this controller for touches; after the last line PressedButton
	/// starts receiving input.
	/// </summary>
	private void StartMainMenuScene()
	{
		const float y = 200;
		_touchMessageTransform.localPosition = new Vector3(480, y, 0);
		
		// 씬 데이터 파괴
		GameObject sceneDataObject = GameObject.Find("SceneData");
		SoundManager.instance.Play(sceneDataObject.GetComponent<StageData>()._mainBGM); // 씬데이터가 파괴되어도 음악이 끊기지 않도록 사운드 매니저에 곡명을 넘깁니다
		// The BGM name was read from StageData just above, before the object holding it is
		// destroyed.
		Destroy(sceneDataObject);
		
		_gameManager.ReadyToReceiveTouch();
		_commonTouchInterface.AddListener(this);
	}
	#endregion

	// 저장되어 있는 Pref들 읽어옴
	private void SetOptionPreference()
	{	
		// Reads all five saved option values, and each SetUI call then sets the matching field and
		// label. Sound and music also switch the sound manager's output on or off.
		OnOffType soundOnOff = _gameManager.commonSaveData._sound;
		OnOffType musicOnOff = _gameManager.commonSaveData._music;
		OnOffType touchHelperOnOff = _gameManager.commonSaveData._touchHelper;
        OnOffType damageViewOnOff = _gameManager.commonSaveData.m_DamageView;
		LanguageType languageType = _gameManager.commonSaveData._language;

		SoundSetUI(soundOnOff);
		MusicSetUI(musicOnOff);
		TouchHelperSetUI(touchHelperOnOff);
        DamageViewSetUI(damageViewOnOff);
		// LanguageSet reloads text only when the language differs from the saved one, but it
		// always reloads the font and saves common data.
		LanguageSet(languageType);
	}

	// 설정에 따른 슬롯항목 현지화
	private void SetLocalizedText()
	{
		#region 폰트 설정
		// Font 설정
		string fontName = string.Empty;
		// The font is chosen from the saved language: Japanese and Chinese have their own fonts,
		// and every other language uses the same one. LanguageSet makes the same choice and must
		// stay in step with this one.
		if (GameManager.instance.commonSaveData._language == LanguageType.Japanese)
		fontName = "Fonts/Japanese/VLGothic";			// 일본어
		else if (GameManager.instance.commonSaveData._language == LanguageType.Chinese)
			fontName = "Fonts/Chinese/UKAI_0";  //중국어번체
		else
			fontName = "Fonts/NanumMyungjo/NanumMyungjo_30";// 그 외

		#endregion

		#region 슬롯항목의 Profile 텍스트 출력
		// Resources.Load returns null when no asset is at the path, and the cast passes null
		// through, so a missing font would reach every renderer below as null.
		BitmapFont localizedFont = (BitmapFont)Resources.Load(fontName, typeof(BitmapFont));
		// Rewrites each slot label with the new font as well as the current play time or empty
		// text.
		SetProfileName(localizedFont);
		GameManager.instance.SetPopupFont(localizedFont);
		#endregion
		
		// Each block below follows one pattern: fetch the localized string, find the transform by
		// name, and set both font and text on the label and its shadow, so the shadow always
		// matches.
		var touchMsgString = TextManager.GetText("MM_TouchTheScreen");	// 스크린을 터치하여주세요.
		var touchMsgTransform = _mainLayer.transform.Find("TouchMessage");
		touchMsgTransform.Find("Text").GetComponent<BitmapFontTextRenderer>().font = localizedFont;
		touchMsgTransform.Find("Text").GetComponent<BitmapFontTextRenderer>().text = touchMsgString;
		touchMsgTransform.Find("TextShadow").GetComponent<BitmapFontTextRenderer>().font = localizedFont;
		touchMsgTransform.Find("TextShadow").GetComponent<BitmapFontTextRenderer>().text = touchMsgString;
		
		var copyString = TextManager.GetText("MM_Copyright");	// COPYRIGHT
		var copyTransform = _mainLayer.transform.Find("Copyright");
		copyTransform.GetComponent<BitmapFontTextRenderer>().font = localizedFont;
		copyTransform.GetComponent<BitmapFontTextRenderer>().text = copyString;
		copyTransform.Find("TextShadow").GetComponent<BitmapFontTextRenderer>().font = localizedFont;
		copyTransform.Find("TextShadow").GetComponent<BitmapFontTextRenderer>().text = copyString;
		
		var saveSlotString = TextManager.GetText("MM_SaveSlot");	// SAVE SLOT
		var saveSlotTransform = _slotLayer.transform.Find("Title");
		saveSlotTransform.Find("Text").GetComponent<BitmapFontTextRenderer>().font = localizedFont;
		saveSlotTransform.Find("Text").GetComponent<BitmapFontTextRenderer>().text = saveSlotString;
		saveSlotTransform.Find("TextShadow").GetComponent<BitmapFontTextRenderer>().font = localizedFont;
		saveSlotTransform.Find("TextShadow").GetComponent<BitmapFontTextRenderer>().text = saveSlotString;
		
		var deleteString = TextManager.GetText("MM_Delete");	// 삭제
		var deleteTransform = _slotLayer.transform.Find("DeleteButton");
		deleteTransform.Find("Text").GetComponent<BitmapFontTextRenderer>().font = localizedFont;
		deleteTransform.Find("Text").GetComponent<BitmapFontTextRenderer>().text = deleteString;
		deleteTransform.Find("TextShadow").GetComponent<BitmapFontTextRenderer>().font = localizedFont;
		deleteTransform.Find("TextShadow").GetComponent<BitmapFontTextRenderer>().text = deleteString;

		var btnToServerString = TextManager.GetText("MM_SaveToServer");	// 저장하기
		var btnToServerTransform = _slotLayer.transform.Find("UploadSaveButton");
		btnToServerTransform.Find("Text").GetComponent<BitmapFontTextRenderer>().font = localizedFont;
		btnToServerTransform.Find("Text").GetComponent<BitmapFontTextRenderer>().text = btnToServerString;
		btnToServerTransform.Find("TextShadow").GetComponent<BitmapFontTextRenderer>().font = localizedFont;
		btnToServerTransform.Find("TextShadow").GetComponent<BitmapFontTextRenderer>().text = btnToServerString;
		
		var optionString = TextManager.GetText("MM_Option");	// OPTION
		var optionTitleTransform = _optionLayer.transform.Find("Title");
		optionTitleTransform.Find("Text").GetComponent<BitmapFontTextRenderer>().font = localizedFont;
		optionTitleTransform.Find("Text").GetComponent<BitmapFontTextRenderer>().text = optionString;
		optionTitleTransform.Find("TextShadow").GetComponent<BitmapFontTextRenderer>().font = localizedFont;
		optionTitleTransform.Find("TextShadow").GetComponent<BitmapFontTextRenderer>().text = optionString;
		
		var languageString = TextManager.GetText("MM_Language");	// 언어
		var languageTransform = _optionLayer.transform.Find("Language");
		languageTransform.GetComponent<BitmapFontTextRenderer>().font = localizedFont;
		languageTransform.GetComponent<BitmapFontTextRenderer>().text = languageString;
		languageTransform.Find("TextShadow").GetComponent<BitmapFontTextRenderer>().font = localizedFont;
		languageTransform.Find("TextShadow").GetComponent<BitmapFontTextRenderer>().text = languageString;
		
		var musicString = TextManager.GetText("MM_Music");		// 음악
		var musicTransform = _optionLayer.transform.Find("Music");
		musicTransform.GetComponent<BitmapFontTextRenderer>().font = localizedFont;
		musicTransform.GetComponent<BitmapFontTextRenderer>().text = musicString;
		musicTransform.Find("TextShadow").GetComponent<BitmapFontTextRenderer>().font = localizedFont;
		musicTransform.Find("TextShadow").GetComponent<BitmapFontTextRenderer>().text = musicString;
		
		var soundString = TextManager.GetText("MM_Sound");		// 소리
		var soundTransform = _optionLayer.transform.Find("Sound");
		soundTransform.GetComponent<BitmapFontTextRenderer>().font = localizedFont;
		soundTransform.GetComponent<BitmapFontTextRenderer>().text = soundString;
		soundTransform.Find("TextShadow").GetComponent<BitmapFontTextRenderer>().font = localizedFont;
		soundTransform.Find("TextShadow").GetComponent<BitmapFontTextRenderer>().text = soundString;
		
		var touchHelperString = TextManager.GetText("MM_TouchHelper");	// 터치 도우미
		var touchHelperTransform = _optionLayer.transform.Find("TouchHelper");
		touchHelperTransform.GetComponent<BitmapFontTextRenderer>().font = localizedFont;
		touchHelperTransform.GetComponent<BitmapFontTextRenderer>().text = touchHelperString;
		touchHelperTransform.Find("TextShadow").GetComponent<BitmapFontTextRenderer>().font = localizedFont;
		touchHelperTransform.Find("TextShadow").GetComponent<BitmapFontTextRenderer>().text = touchHelperString;

        var damageViewString = TextManager.GetText("MM_DamageView");  // 데미지 표시
        var damageViewTransform = _optionLayer.transform.Find("DamageView");
        damageViewTransform.GetComponent<BitmapFontTextRenderer>().font = localizedFont;
        damageViewTransform.GetComponent<BitmapFontTextRenderer>().text = damageViewString;
        damageViewTransform.Find("TextShadow").GetComponent<BitmapFontTextRenderer>().font = localizedFont;
        damageViewTransform.Find("TextShadow").GetComponent<BitmapFontTextRenderer>().text = damageViewString;

		#region 옵션항목
		// Rebuilds the option value labels from common save data, so after a language change they
		// read in the new language; unknown values fall back to the Korean label or to OFF.
		var languageType = _gameManager.commonSaveData._language;
		string languageValueString;
		switch (languageType)
		{
		case LanguageType.Korean: languageValueString = TextManager.GetText("MM_Language_Korean"); break;	// 한국어
		case LanguageType.English: languageValueString = TextManager.GetText("MM_Language_English"); break;	// 영어
		case LanguageType.Japanese: languageValueString = TextManager.GetText("MM_Language_Japanese"); break;	// 일본어
		case LanguageType.Chinese: languageValueString = TextManager.GetText("MM_Language_Chinese"); break;	// 중국어
		default: languageValueString = TextManager.GetText("MM_Language_Korean"); break;	// 한국어
		}
		var touchOptTrans = _optionLayer.transform.Find("Set_Language");
		touchOptTrans.Find("Text").GetComponent<BitmapFontTextRenderer>().font = localizedFont;
		touchOptTrans.Find("Text").GetComponent<BitmapFontTextRenderer>().text = languageValueString;
		touchOptTrans.Find("TextShadow").GetComponent<BitmapFontTextRenderer>().font = localizedFont;
		touchOptTrans.Find("TextShadow").GetComponent<BitmapFontTextRenderer>().text = languageValueString;
		
		// These writes overlap with what SoundSetUI and the other SetUI methods put on the same
		// Set_* rows; both read the same saved values, so they agree.
		var soundOnOff = _gameManager.commonSaveData._sound;
		string soundValueString;
		switch (soundOnOff)
		{
		case OnOffType.On: soundValueString = TextManager.GetText("MM_ON"); break;	// 켜기
		case OnOffType.Off: soundValueString = TextManager.GetText("MM_OFF"); break;	// 끄기
		default: soundValueString = TextManager.GetText("MM_OFF"); break;	// 끄기
		}
		var touchSoundTrans = _optionLayer.transform.Find("Set_Sound");
		touchSoundTrans.Find("Text").GetComponent<BitmapFontTextRenderer>().font = localizedFont;
		touchSoundTrans.Find("Text").GetComponent<BitmapFontTextRenderer>().text = soundValueString;
		touchSoundTrans.Find("TextShadow").GetComponent<BitmapFontTextRenderer>().font = localizedFont;
		touchSoundTrans.Find("TextShadow").GetComponent<BitmapFontTextRenderer>().text = soundValueString;
		
		var musicOnOff = _gameManager.commonSaveData._music;
		string musicValueString;
		switch (musicOnOff)
		{
		case OnOffType.On: musicValueString = TextManager.GetText("MM_ON"); break;	// 켜기
		case OnOffType.Off: musicValueString = TextManager.GetText("MM_OFF"); break;	// 끄기
		default: musicValueString = TextManager.GetText("MM_OFF"); break;	// 끄기
		}
		var touchMusicTrans = _optionLayer.transform.Find("Set_Music");
		touchMusicTrans.Find("Text").GetComponent<BitmapFontTextRenderer>().font = localizedFont;
		touchMusicTrans.Find("Text").GetComponent<BitmapFontTextRenderer>().text = musicValueString;
		touchMusicTrans.Find("TextShadow").GetComponent<BitmapFontTextRenderer>().font = localizedFont;
		touchMusicTrans.Find("TextShadow").GetComponent<BitmapFontTextRenderer>().text = musicValueString;
		
		var touchHelperOnOff = _gameManager.commonSaveData._touchHelper;
		string touchHelperValueString;
		switch (touchHelperOnOff)
		{
		case OnOffType.On: touchHelperValueString = TextManager.GetText("MM_ON"); break;	// 켜기
		case OnOffType.Off: touchHelperValueString = TextManager.GetText("MM_OFF"); break;	// 끄기
		default: touchHelperValueString = TextManager.GetText("MM_OFF"); break;	// 끄기
		}
		var touchTouchHelperTrans = _optionLayer.transform.Find("Set_TouchHelper");
		touchTouchHelperTrans.Find("Text").GetComponent<BitmapFontTextRenderer>().font = localizedFont;
		touchTouchHelperTrans.Find("Text").GetComponent<BitmapFontTextRenderer>().text = touchHelperValueString;
		touchTouchHelperTrans.Find("TextShadow").GetComponent<BitmapFontTextRenderer>().font = localizedFont;
		touchTouchHelperTrans.Find("TextShadow").GetComponent<BitmapFontTextRenderer>().text = touchHelperValueString;

        var damageViewOnOff = _gameManager.commonSaveData.m_DamageView;
        string damageViewValueString;
        switch (damageViewOnOff)
        {
            case OnOffType.On: damageViewValueString = TextManager.GetText("MM_ON"); break;	// 켜기
            case OnOffType.Off: damageViewValueString = TextManager.GetText("MM_OFF"); break;	// 끄기
            default: damageViewValueString = TextManager.GetText("MM_OFF"); break;	// 끄기
        }
        var damageViewTrans = _optionLayer.transform.Find("Set_DamageView");
        damageViewTrans.Find("Text").GetComponent<BitmapFontTextRenderer>().font = localizedFont;
        damageViewTrans.Find("Text").GetComponent<BitmapFontTextRenderer>().text = damageViewValueString;
        damageViewTrans.Find("TextShadow").GetComponent<BitmapFontTextRenderer>().font = localizedFont;
        damageViewTrans.Find("TextShadow").GetComponent<BitmapFontTextRenderer>().text = damageViewValueString;

		#endregion
	}

	/// <summary>
	/// Refreshes one slot's label from its prefs key without touching the font: the formatted play
	/// time when data loads, otherwise the localized empty text. slotNum must be 0 to 2, because it
	/// indexes _slotItems directly.
	/// </summary>
	private void SetProfileName(int slotNum)
	{
		SaveData saveData = Prefs.Load<SaveData>("PlayerPref" + slotNum);
		if (saveData != null)
		{
			// 플레이타임 출력
			_slotItems[slotNum].textRenderer.text = CommonMethod.FormatFloatTime(saveData._playingTime, true, true);
			_slotItems[slotNum].textShadowRenderer.text = CommonMethod.FormatFloatTime(saveData._playingTime, true, true);
		}
		else
		{
			// "비어 있음"
			_slotItems[slotNum].textRenderer.text = TextManager.GetText("MM_EmptySlot");
			_slotItems[slotNum].textShadowRenderer.text = TextManager.GetText("MM_EmptySlot");
		}
	}

	/// <summary>
	/// Like the int overload, but for every slot, and it also applies the given font;
	/// SetLocalizedText uses it after a language change.
	/// </summary>
	private void SetProfileName( BitmapFont font )
	{
        for (int i = 0; i < _numberOfSlot; ++i)
		{
			SaveData saveData = Prefs.Load<SaveData>("PlayerPref" + i);
			if (saveData != null)
			{
                _slotItems[i].textRenderer.font = font;
				// 플레이타임 출력
                _slotItems[i].textRenderer.text = CommonMethod.FormatFloatTime(saveData._playingTime, true, true);
                _slotItems[i].textShadowRenderer.font = font;
				_slotItems[i].textShadowRenderer.text = CommonMethod.FormatFloatTime(saveData._playingTime, true, true);
			}
			else
			{
				// "비어 있음"
                _slotItems[i].textRenderer.font = font;
				_slotItems[i].textRenderer.text = TextManager.GetText("MM_EmptySlot");
                _slotItems[i].textShadowRenderer.font = font;
				_slotItems[i].textShadowRenderer.text = TextManager.GetText("MM_EmptySlot");
			}
		}
	}

	/// <summary>
	/// Called once from Update. It runs while the splash is still playing too, so the touch message
	/// effect is already running when the splash ends.
	/// </summary>
	private void Opening()
	{
		// 배경 스크롤 정지
		_parallaxScroll.BgScrollToMax(0.02f);

		// 터치메시지 이펙트 시작
		_gameManager.popupFloating = true;
		_touchMessageEffecter.Run();
	}
	
	#region 사용자 버튼 눌림 처리
	// 사용자가 대기화면 상태에서 화면을 터치하였다.
	private void StateToStandby()
	{
		// Leaves the slot or option layer for the title screen; the early return keeps the touch
		// message effect from being restarted.
		if(_layerState == MainSceneStateType.Standby)
			return;

		_gameManager.popupFloating = true;
		_layerState = MainSceneStateType.Standby;

		// Colliders are switched off as well as layers deactivated, so hidden rows stop matching
		// touches.
		SlotColliderEnable(false);	// 슬롯 영역 터치 반응 비활성화
		OptionColliderEnable(false);	// 옵션 영역 터치 반응 비활성화
		_slotLayer.SetActiveRecursively(false);	// 슬롯 선택화면 컬러 비활성화
		_optionLayer.SetActiveRecursively(false);	// 옵션 선택화면 컬러 비활성화
		
		_mainLayer.SetActiveRecursively(true);	// 메인화면 컬러 활성화
		
		// Both text buttons are hidden so that they do not reappear with stale state on the next
		// visit to the slot layer.
		_slotDeleteButton.Hide();
		_btnSaveToServer.Hide();
		_touchMessageEffecter.Run();
	}

	// 사용자가 슬롯선택 화면으로 전환하였다.
	private void StateToSlotSelect()
	{
		// Entering the slot layer clears any earlier selection: the old select sprite is hidden
		// and both slot references are reset, so a slot needs two fresh taps before it loads.
		if(_layerState == MainSceneStateType.SlotLayer)
			return;
		
		OptionColliderEnable(false);	// 옵션 영역 터치 반응 비활성화
		SlotColliderEnable(true);	// 슬롯 영역 터치 반응 활성화
		_touchMessageEffecter.Stop();
		
		_layerState = MainSceneStateType.SlotLayer;
		if(_currentSlot != null)
		{
			_currentSlot.selectRenderer.visible = false;
		}
		_hoverSlot = _currentSlot = null;
		
		_mainLayer.SetActiveRecursively(false);	// 메인화면 컬러 비활성화
		_optionLayer.SetActiveRecursively(false);	// 옵션 선택화면 컬러 비활성화
		_slotLayer.SetActiveRecursively(true);	// 슬롯 선택화면 컬러 활성화

		// Set false only here, and set true again by StateToStandby and SlotDelete.
		_gameManager.popupFloating = false;

		// The save-to-server button exists on every visit but is shown only when the adaptor
		// reports itself available.
		if(GameCenterAdaptor.instance.isAvailableGameCenter)
		{
			_btnSaveToServer.Show();
		}
	}
	
	// 사용자가 옵션선택 화면으로 전환하였다.
	private void StateToOption()
	{
		// Switches to options; the delete and server buttons are hidden because they sit on the
		// slot layer and would otherwise keep their state.
		if(_layerState == MainSceneStateType.OptionLayer)
			return;
		
		SlotColliderEnable(false);	// 슬롯 영역 터치 반응 비활성화
		OptionColliderEnable(true);	// 옵션 영역 터치 반응 활성화
		
		_layerState = MainSceneStateType.OptionLayer;

		_mainLayer.SetActiveRecursively(false);	// 메인화면 컬러 비활성화
		_slotLayer.SetActiveRecursively(false);	// 슬롯 선택화면 컬러 비활성화
		_optionLayer.SetActiveRecursively(true);	// 옵션 선택화면 컬러 활성화

		_slotDeleteButton.Hide();
		_btnSaveToServer.Hide();
	}
	#endregion

	// 모든 슬롯 영역의 터치 반응을 지정한다.
	private void SlotColliderEnable(bool enable)
	{
		// Loops over the three slots only; the slot layer's buttons are not affected.
		for(int i = 0; i < _numberOfSlot; i++)
		{
			_slotItems[i].collider.enabled = enable;
		}
	}

	// 모든 옵션 영역의 터치 반응을 지정한다. 
	private void OptionColliderEnable(bool enable)
	{
		// Covers the five rows in _optionItems; the achievement and unbeatable rows have no
		// wrapper here.
		for(int i = 0; i < _numberOfOption; i++)
		{
			_optionItems[i].collider.enabled = enable;
		}
	}

	#region 슬롯선택
	// 지정한 트랜스폼과 동일한 슬롯항목을 반환
	private SlotItem GetSlotItem(Transform transform)
	{
		// A touch on nothing arrives as a null transform and yields null; otherwise it returns the
		// slot whose root transform is the same reference.
		if(transform == null)
			return null;
		
		for(int i = 0; i < _numberOfSlot; i++)
		{
			if(_slotItems[i].selfTransform == transform)
			{
				return _slotItems[i];
			}				
		}
		
		return null;
	}
	
	/// <summary>
	/// 슬롯선택 -> 일치하는 슬롯항목의 번호정보를 반환
	/// </summary>
	private int GetSlotIndex(SlotItem slotItem)
	{
		// Returns the array position, which is also the slot number used in prefs keys, or -1 for
		// null or an item not in the array.
		if(slotItem == null)
			return -1;
		
		for(int i = 0; i < _numberOfSlot; i++)
		{
			if(_slotItems[i] == slotItem)
				return i;
		}
		
		return -1;
	}
	
	/// <summary>
	/// 슬롯선택 -> 슬롯항목에 호버링 표시
	/// </summary>
	private void SlotHoverRender(SlotItem slotItem)
	{
		// Plays the bar animation of the given slot; with null no entry matches, so nothing plays.
		for(int i = 0; i < _numberOfSlot; i++)
		{
			if(_slotItems[i] == slotItem)
			{
				slotItem.hoverRenderer.Play();
			}
		}
	}
	
	/// <summary>
	/// 슬롯선택 -> 슬롯항목에 선택 표시
	/// </summary>
	private void SlotSelectRender(SlotItem slotItem)
	{
		// Shows the select sprite on the matching slot and hides it on the others, so at most one
		// slot looks selected; null hides all three.
		for(int i = 0; i < _numberOfSlot; i++)
		{
			if(_slotItems[i] == slotItem)
			{
				slotItem.selectRenderer.visible = true;
			}
			else 
			{
				_slotItems[i].selectRenderer.visible = false;
			}
		}
	}

	/// <summary>
	/// 슬롯선택 -> 슬롯항목이 비어있다면...
	/// </summary>
	private bool IsEmptySlot(SlotItem slotItem)
	{
		// Emptiness is judged from the label text, not the prefs key, so it depends on
		// SetProfileName having last written the label in the current language.
		if(slotItem.textRenderer.text == TextManager.GetText("MM_EmptySlot"))	// 비어 있음
			return true;

		return false;
	}

	/// <summary>
	/// 슬롯선택 -> 선택한 슬롯의 저장 데이터를 불러와 진행 상황에 맞는 씬으로 전환
	/// </summary>
	private void SlotSelect(int slotIndex)
	{
		// Loads the slot's SaveData. When none exists, a new one is created, stored under the same
		// key and flushed at once, so even an empty slot ends up with saved data once it is
		// entered.
		SaveData loadData = Prefs.Load<SaveData>("PlayerPref" + slotIndex);
		if (loadData == null)
		{
			// 빈 슬롯이면 새 데이터를 만들어 저장
			loadData = new SaveData();
			Prefs.Save<SaveData>("PlayerPref" + slotIndex, loadData);
			PlayerPrefs.Save();
		}

		// 이전 버전의 데이터는 변환
		if (!loadData.IsLastestVersion())
			loadData = new SaveData(loadData);

		// Converts older data through the copying constructor, stamps the current version, and
		// hands the data to the game manager as the active save file.
		loadData.UpdateVersion();
		_gameManager.SetSaveFile(slotIndex, loadData);

		SoundManager.instance.StopBgm();
		SoundManager.instance.Play(EffectSoundId.Btn_02);

		// The scene is then chosen from the game manager's current profile rather than from
		// loadData.
		SaveData profile = _gameManager.currentProfile;
		// Routing, by prologue state: DirectionComplete goes to the town's street when the first
		// YG stage is Clear or ClearMisun, otherwise to YG stage select; BattleComplete sets up
		// the first stage and two mercenaries and goes to the barracks; any other state starts the
		// prologue.
		if (profile._isProloguePlayed == ProlougeState.DirectionComplete)
		{
			// 첫 스테이지를 클리어했으면 마을로, 아니면 스테이지 선택으로
			if (profile._stageOpenNormalYG[0] == StageOpenType.Clear || profile._stageOpenNormalYG[0] == StageOpenType.ClearMisun)
				_gameManager.SceneTransition(new TownSceneParamData(SceneType.Town, true, BuildingType.Street));
			else
				_gameManager.SceneTransition(new StageSelectSceneParamData(SceneType.StageSelect, false, StageSelectAreaType.YGArea));
		}
		else if (profile._isProloguePlayed == ProlougeState.BattleComplete)
		{
			// 프롤로그 전투 이후 : 첫 스테이지 개방 및 기본 용병 편성
			profile._stageOpenNormalYG[0] = StageOpenType.Open;
			// Aaron and Harry fill the two entry positions, and hire flags 0 and 2 are set while
			// their hirable flags are cleared, so indices 0 and 2 refer to the mercenaries placed
			// here.
			profile._entryMercenary[0] = MercenaryId.Aaron;
			profile._entryMercenary[1] = MercenaryId.Harry;
			profile._mercenariesHired[0] = true;
			profile._mercenariesHired[2] = true;
			profile._mercenariesHirable[0] = false;
			profile._mercenariesHirable[2] = false;
			_gameManager.SceneTransition(new TownSceneParamData(SceneType.Town, false, BuildingType.Barrack));
		}
		else
		{
			// 프롤로그부터 시작
			_gameManager.SceneTransition(new SceneParamData(SceneType.Prologue, false));
		}
	}

	// 슬롯선택 -> 슬롯삭제 처리
	private void SlotDelete()
	{
		// Blocks slot touches and opens a Yes/No dialog. It is created on first use with an
		// 800x360 frame and this controller as its listener, and later uses only call Show on it.
		_gameManager.popupFloating = true;
		SlotColliderEnable(false);	// 슬롯 영역 터치 반응 비활성화
		
		#region 삭제 승인 버튼 만들기
		string title = TextManager.GetText("MM_Delete_Title");		// 삭제 확인
		string description = TextManager.GetText("MM_Delete_Description");	// "선택한 저장 슬롯을 삭제하시겠습니까?"
		if(_slotDeleteconfirmDialog == null)
			_slotDeleteconfirmDialog = new ConfirmDialog(ConfirmDialogType.MainSceneYesNo,
			                                            FrameType.NormalConfirm,
			                                            true,
			                                            new Rect(0,0,800,360),	// 프레임 사이즈
			                                            title,
			                                            description,
			                                            this);
		else
			_slotDeleteconfirmDialog.Show();
		
		// Swaps the touch listener so touches reach the dialog instead of PressedButton until
		// DialogReturnValue swaps them back.
		_commonTouchInterface.RemoveListener(this);
		_commonTouchInterface.AddListener(_slotDeleteconfirmDialog);
		_slotDeleteconfirmDialog.FadeIn(new IEFadeData(ImageObjectType.Sprite, null, null, 0.1f, 1, 0, false, true));
		#endregion
	}
	/// <summary>
	/// 슬롯선택 -> 슬롯삭제 처리 -> 슬롯삭제 승인 버튼을 누르면...
	/// </summary>
	public void DialogReturnValue(ConfirmDialogButtonType type)
	{
		// Undoes SlotDelete's setup for either answer: fades the dialog out, gives touches back to
		// this controller, and re-enables the slot colliders.
		_slotDeleteconfirmDialog.FadeOut(new IEFadeData(ImageObjectType.Sprite, null, null, 0.1f, 0, 0, false, true));
		_commonTouchInterface.RemoveListener(_slotDeleteconfirmDialog);
		_commonTouchInterface.AddListener(this);
		SlotColliderEnable(true);	// 슬롯 영역 터치 반응 활성화
		switch (type)
		{
		// On Yes, the key comes from _currentActiveSlotNum, which holds a valid index here because
		// the delete button is shown only when a non-empty slot is selected; for slot 1 the key
		// deleted is "PlayerPref1", and the label then switches to the empty text.
		case ConfirmDialogButtonType.Yes:
			#region yes를 선택했을때
			_slotDeleteButton.Hide();
			
			// 삭제
			string prefsKey = "PlayerPref" + _currentActiveSlotNum;
			EncryptedPlayerPrefs.DeleteKey(prefsKey);
			PlayerPrefs.Save();
			SetProfileName(_currentActiveSlotNum);
			
			// Only the Yes path resets popupFloating, so after No the value set in SlotDelete is
			// left as it is.
			_gameManager.popupFloating = false;
			#endregion
			break;
		case ConfirmDialogButtonType.No:
			break;
		}
	}
	#endregion
	
	#region 옵션선택
	// 지정한 트랜스폼과 동일한 옵션 항목을 반환
	private OptionItem GetOptionItem(Transform transform)
	{
		// Finds an option row by the touched transform, or returns null for a null or unmatched
		// transform.
		if(transform == null)
			return null;
		
		for(int i = 0; i < _numberOfOption; i++)
		{
			if(_optionItems[i].selfTransform == transform)
				return _optionItems[i];
		}
		
		return null;
	}
	
	/// <summary>
	/// Advances the tapped option to its next value. On/Off rows flip, and the language row cycles
	/// English, Korean, Japanese, Chinese and back to English. Each change goes through a save
	/// method or LanguageSet so that it is saved and shown at once.
	/// </summary>
	private void OptionValueShift(OptionItem optionItem)
	{
		int index;
		// Assigns and tests in one expression; an item not in the array ends the call before the
		// switch.
		if((index = GetOptionIndex(optionItem)) == -1)
			return;
		
		switch (index)
		{
		// Case labels are OptionItemType values cast to int, so they depend on the array order
		// built in Awake.
		case (int)OptionItemType.Sound:
			switch (_soundSetting)
			{
			case OnOffType.On:	
				_soundSetting = OnOffType.Off;	// On -> Off
				SoundSetSave(OnOffType.Off);
				break;
			case OnOffType.Off:	
				_soundSetting = OnOffType.On;	// Off -> On
				SoundSetSave(OnOffType.On);
				break;
			}
			break;
			
		case (int)OptionItemType.Music:
			switch (_musicSetting)
			{
			case OnOffType.On:	
				_musicSetting = OnOffType.Off;	// On -> Off
				MusicSetSave(OnOffType.Off);
				break;
			case OnOffType.Off:	
				_musicSetting = OnOffType.On;	// Off -> On
				MusicSetSave(OnOffType.On);
				break;
			}
			break;
			
		case (int)OptionItemType.TouchHelper:
			switch (_touchHelperSetting)
			{
			case OnOffType.On:	
				_touchHelperSetting = OnOffType.Off;	// On -> Off
				TouchHelperSetSave(OnOffType.Off);
				break;
			case OnOffType.Off:	
				_touchHelperSetting = OnOffType.On;	// Off -> On
				TouchHelperSetSave(OnOffType.On);
				break;
			}
			break;

        case (int)OptionItemType.DamageView:
            switch (m_DamageViewSetting)
            {
                case OnOffType.On:
                    m_DamageViewSetting = OnOffType.Off;	// On -> Off
                    DamageViewSetSave(OnOffType.Off);
                    break;
                case OnOffType.Off:
                    m_DamageViewSetting = OnOffType.On;	// Off -> On
                    DamageViewSetSave(OnOffType.On);
                    break;
            }
            break;
			
		case (int)OptionItemType.Language:
			switch (_languageSetting)
			{
			case LanguageType.English:	
				_languageSetting = LanguageType.Korean;	// 한국어로 변경
				LanguageSet(LanguageType.Korean);
				break;
			case LanguageType.Korean:	
				_languageSetting = LanguageType.Japanese;	// 일본어로 변경
				LanguageSet(LanguageType.Japanese);
				break;
			case LanguageType.Japanese:	
				_languageSetting = LanguageType.Chinese;	// 중국어로 변경
				LanguageSet(LanguageType.Chinese);
				break;
			case LanguageType.Chinese:
				_languageSetting = LanguageType.English;	// 영어로 변경
				LanguageSet(LanguageType.English);
				break;
			}
			break;
		case (int)OptionItemType.Achievement:
			break;
		case (int)OptionItemType.Unbeatable:
			break;
		}		
	}
	
	#region 각 옵션 항목이 바뀌면 Save 
	/// <summary>
	/// Writes the new value to common save data, saves it, and then updates the label and effect
	/// output through SoundSetUI; the log line fires when both sound and music are off after this
	/// change.
	/// </summary>
	private void SoundSetSave(OnOffType onOff)
	{
		_gameManager.commonSaveData._sound = onOff;
		_gameManager.SaveCommonData();
		
		SoundSetUI(onOff);

		// NEW ACHIEVEMENT
		if(_gameManager.commonSaveData._music == OnOffType.Off && onOff == OnOffType.Off)
		{
			CRLog.Log( "NEW ACHIEVEMENT [Silence]" );
		}
	}

	/// <summary>
	/// Mirror of SoundSetSave for music; the same log line fires when sound was already off and
	/// music is now turned off.
	/// </summary>
	private void MusicSetSave(OnOffType onOff)
	{
		_gameManager.commonSaveData._music = onOff;
		_gameManager.SaveCommonData();

		MusicSetUI(onOff);

		// NEW ACHIEVEMENT
		if(_gameManager.commonSaveData._sound == OnOffType.Off && onOff == OnOffType.Off)
		{
			CRLog.Log( "NEW ACHIEVEMENT [Silence]" );
		}
	}

	/// <summary>
	/// Saves the touch helper value and refreshes its label; nothing else reacts to it here.
	/// </summary>
	private void TouchHelperSetSave(OnOffType onOff)
	{
		_gameManager.commonSaveData._touchHelper = onOff;
		_gameManager.SaveCommonData();

		TouchHelperSetUI(onOff);

		// NEW ACHIEVEMENT
		if(_gameManager.commonSaveData._touchHelper == OnOffType.Off && onOff == OnOffType.Off)
		{
			CRLog.Log( "NEW ACHIEVEMENT [Silence]" );
		}
	}

    /// <summary>
    /// Saves the damage view value and refreshes its label, following the same order as the other
    /// save methods.
    /// </summary>
    private void DamageViewSetSave(OnOffType onOff)
    {
        _gameManager.commonSaveData.m_DamageView = onOff;
        _gameManager.SaveCommonData();

        DamageViewSetUI(onOff);

        // NEW ACHIEVEMENT
        if (_gameManager.commonSaveData.m_DamageView == OnOffType.Off && onOff == OnOffType.Off)
        {
            CRLog.Log("NEW ACHIEVEMENT [Silence]");
        }
    }
	#endregion
	
	#region 옵션 UI별 변경 처리
	/// <summary>
	/// Shared by startup and toggling: it stores the field, switches sound effects on or off in the
	/// sound manager, and sets the label. A value other than On or Off updates only the field.
	/// </summary>
	private void SoundSetUI(OnOffType onOff)
	{
		_soundSetting = onOff;
		
		switch (onOff)
		{
		case OnOffType.On:	
			SoundManager.instance.OnEffect();
			_optionItems[(int)OptionItemType.Sound].valueRenderer.text = TextManager.GetText("MM_ON");	// 켜기
			_optionItems[(int)OptionItemType.Sound].valueShadowRenderer.text = TextManager.GetText("MM_ON");	// 켜기
			break;
		case OnOffType.Off:	
			SoundManager.instance.OffEffect();
			_optionItems[(int)OptionItemType.Sound].valueRenderer.text = TextManager.GetText("MM_OFF");	// 끄기
			_optionItems[(int)OptionItemType.Sound].valueShadowRenderer.text = TextManager.GetText("MM_OFF");	// 끄기
			break;
		}
	}
	
	/// <summary>
	/// Same pattern as SoundSetUI, but for background music output.
	/// </summary>
	private void MusicSetUI(OnOffType onOff)
	{
		_musicSetting = onOff;
		
		switch (onOff)
		{
		case OnOffType.On:	
			SoundManager.instance.OnBgm();
			_optionItems[(int)OptionItemType.Music].valueRenderer.text = TextManager.GetText("MM_ON");	// 켜기
			_optionItems[(int)OptionItemType.Music].valueShadowRenderer.text = TextManager.GetText("MM_ON");	// 켜기
			break;
		case OnOffType.Off:	
			SoundManager.instance.OffBgm();
			_optionItems[(int)OptionItemType.Music].valueRenderer.text = TextManager.GetText("MM_OFF");	// 끄기
			_optionItems[(int)OptionItemType.Music].valueShadowRenderer.text = TextManager.GetText("MM_OFF");	// 끄기
			break;
		}	
	}
	
	/// <summary>
	/// Updates only the field and label; no audio or other system changes here.
	/// </summary>
	private void TouchHelperSetUI(OnOffType onOff)
	{
		_touchHelperSetting = onOff;
		
		switch (onOff)
		{
		case OnOffType.On:
			_optionItems[(int)OptionItemType.TouchHelper].valueRenderer.text = TextManager.GetText("MM_ON");	// 켜기
			_optionItems[(int)OptionItemType.TouchHelper].valueShadowRenderer.text = TextManager.GetText("MM_ON");	// 켜기
			break;
		case OnOffType.Off:
			_optionItems[(int)OptionItemType.TouchHelper].valueRenderer.text = TextManager.GetText("MM_OFF");	// 끄기
			_optionItems[(int)OptionItemType.TouchHelper].valueShadowRenderer.text = TextManager.GetText("MM_OFF");	// 끄기
			break;
		}
	}

    /// <summary>
    /// Updates only the field and label, as TouchHelperSetUI does.
    /// </summary>
    private void DamageViewSetUI(OnOffType onOff)
    {
        m_DamageViewSetting = onOff;

        switch (onOff)
        {
            case OnOffType.On:
                _optionItems[(int)OptionItemType.DamageView].valueRenderer.text = TextManager.GetText("MM_ON");	// 켜기
                _optionItems[(int)OptionItemType.DamageView].valueShadowRenderer.text = TextManager.GetText("MM_ON");	// 켜기
                break;
            case OnOffType.Off:
                _optionItems[(int)OptionItemType.DamageView].valueRenderer.text = TextManager.GetText("MM_OFF");	// 끄기
                _optionItems[(int)OptionItemType.DamageView].valueShadowRenderer.text = TextManager.GetText("MM_OFF");	// 끄기
                break;
        }
    }
	
	/// <summary>
	/// 게임의 언어를 겸용하는 데이터(폰트, 텍스트등)을 지정한 languageType에 맞추어 Load하는 작업을 수행한다.
	/// </summary>
	/// <param name="languageType">Language type.</param>
	private void LanguageSet(LanguageType languageType)
	{
		// The saved language is updated before SetLocalizedText runs, because that method reads
		// common save data to pick both the font and the language label.
		_languageSetting = languageType;
		
		// 언어가 바뀌었을 경우에만 데이터를 Load 한다
		switch (languageType)
		{
		case LanguageType.English:
			if(_gameManager.commonSaveData._language != languageType)
			{
				_gameManager.commonSaveData._language = languageType;
				TextManager.LoadLanguage("English");
				SetLocalizedText();
				
				// NEW ACHIEVEMENT
				CRLog.Log( "NEW ACHIEVEMENT [Foreigner]" );
			}		
			break;
			
		case LanguageType.Korean:
			if(_gameManager.commonSaveData._language != languageType)
			{
				_gameManager.commonSaveData._language = languageType;
				TextManager.LoadLanguage("Korean");
				SetLocalizedText();
				
				// NEW ACHIEVEMENT
				CRLog.Log( "NEW ACHIEVEMENT [Foreigner]" );
			}	
			break;
			
		case LanguageType.Japanese:
			if(_gameManager.commonSaveData._language != languageType)
			{
				_gameManager.commonSaveData._language = languageType;
				TextManager.LoadLanguage("Japanese");
				SetLocalizedText();

				// NEW ACHIEVEMENT
				CRLog.Log( "NEW ACHIEVEMENT [Foreigner]" );
			}	
			break;

		case LanguageType.Chinese:
			if(_gameManager.commonSaveData._language != languageType)
			{
				_gameManager.commonSaveData._language = languageType;
				TextManager.LoadLanguage("Chinese");
				SetLocalizedText();
				
				// NEW ACHIEVEMENT
				CRLog.Log( "NEW ACHIEVEMENT [Foreigner]" );
			}	
			break;
		}

		// Runs for every call, even when the language did not change, so the game manager's
		// LanguageFont and the saved data are refreshed each time.
		string fontName = string.Empty;
		if (_gameManager.commonSaveData._language == LanguageType.Japanese)
			fontName = "Fonts/Japanese/VLGothic";			// 일본어
		else if (GameManager.instance.commonSaveData._language == LanguageType.Chinese)
			fontName = "Fonts/Chinese/UKAI_0";  //중국어번체
		else
			fontName = "Fonts/NanumMyungjo/NanumMyungjo_30";// 그 외

		// Resources.Load returns null when the path has no asset, and the cast passes null
		// through.
		_gameManager.LanguageFont = (BitmapFont)Resources.Load(fontName, typeof(BitmapFont));

		_gameManager.SaveCommonData();
	}
	#endregion

	/// <summary>
	/// Returns the row's array position, which equals its OptionItemType value, or -1 for null or
	/// no match.
	/// </summary>
	private int GetOptionIndex(OptionItem optionItem)
	{
		if(optionItem == null)
			return -1;
		
		for(int i = 0; i < _numberOfOption; i++)
		{
			if(_optionItems[i] == optionItem)
				return i;
		}
		
		return -1;
	}
	#endregion
	
	#region 버튼 핸들러
	/// <summary>
	/// 슬롯선택 혹은 옵션선택 화면에 따라 유저의 터치 버튼 처리를 달리한다.
	/// </summary>
	public void PressedButton(Vector3 position, TouchState state, Transform transform)
	{
		// 대화창이 떠있을 때 터치 금지
		if(_gameManager.isExitPause)
			return;
		
		// In Standby the touched transform is not checked, so a touch ending anywhere on screen
		// opens the slot layer.
		switch (_layerState)
		{
		case MainSceneStateType.Standby: 
			if(state == TouchState.End)
			{
				StateToSlotSelect();
			}
			break;
			
		case MainSceneStateType.SlotLayer: 
			SlotButtonHandler(position, state, transform);
			break;
			
		case MainSceneStateType.OptionLayer: 
			OptionButtonHandler(position, state, transform);
			break;
			
		default:
			break;
		}	
	}
	
	private void SlotButtonHandler(Vector3 position, TouchState state, Transform transform)
	{
		// "슬롯( Slot0 ~2 ) 완료된 항목 위를 누르면 그 슬롯파일을 불러들여 메인게임맵 화면으로 전환!"
		switch (state)
		{
		// Each press starts with all button flags cleared. A press on a slot sets none of them, so
		// the End case falls through to the slot branch.
		case TouchState.Began:
			_backButtonSelected = _optionButtonSelected = _deleteButtonSelected = _saveToServerButtonSelected = false;
			
			_hoverSlot = GetSlotItem(transform);
			if(_hoverSlot != null)
			{
			}
			else if(transform != null)
			{
				if(transform == _slot_BackTransform)
				{
					_slot_BackRenderer.visible = true;
					_backButtonSelected = true;
				}
				else if(transform == _slot_OptTransform)
				{
					_slot_OptRenderer.visible = true;
					_optionButtonSelected = true;
				}
				else if(transform == _slotDeleteButton.selfTransform)
				{
					_slotDeleteButton.selectRenderer.visible = true;
					_deleteButtonSelected = true;
				}
				else if(transform == _btnSaveToServer.selfTransform)
				{
					_btnSaveToServer.selectRenderer.visible = true;
					_saveToServerButtonSelected = true;
				}
			}
			break;
		// While the finger moves, the pressed sprite follows whether it is still over the button
		// it started on. The flag stays set, so sliding back over the button lights it again.
		case TouchState.Move:
			if(_backButtonSelected)
			{
				if(transform == _slot_BackTransform)
					_slot_BackRenderer.visible = true;
				else
					_slot_BackRenderer.visible = false;
			}
			else if(_optionButtonSelected)
			{
				if(transform == _slot_OptTransform)
					_slot_OptRenderer.visible = true;
				else
					_slot_OptRenderer.visible = false;
			}
			else if(_deleteButtonSelected)
			{
				if(transform == _slotDeleteButton.selfTransform)
					_slotDeleteButton.selectRenderer.visible = true;
				else
					_slotDeleteButton.selectRenderer.visible = false;
			}
			else if(_saveToServerButtonSelected)
			{
				if(transform == _btnSaveToServer.selfTransform)
					_btnSaveToServer.selectRenderer.visible = true;
				else
					_btnSaveToServer.selectRenderer.visible = false;
			}
			break;
		// A button acts only if the touch ends over the same transform it began on, and its
		// pressed sprite is always hidden first.
		case TouchState.End:
			if(_backButtonSelected)
			{
				_slot_BackRenderer.visible = false;
				if(transform == _slot_BackTransform)
				{
					SoundManager.instance.Play(EffectSoundId.Btn_01);
					StateToStandby();
				}
			}
			else if(_optionButtonSelected)
			{
				_slot_OptRenderer.visible = false;
				if(transform == _slot_OptTransform)
				{
					SoundManager.instance.Play(EffectSoundId.Btn_01);
					StateToOption();
				}
			}
			else if(_deleteButtonSelected)
			{
				_slotDeleteButton.selectRenderer.visible = false;
				if(transform == _slotDeleteButton.selfTransform)
				{
					SoundManager.instance.Play(EffectSoundId.Btn_01);
					SlotDelete();
				}
			}
			else if(_saveToServerButtonSelected)
			{
				_btnSaveToServer.selectRenderer.visible = false;
				if(transform == _btnSaveToServer.selfTransform)
				{
					SoundManager.instance.Play(EffectSoundId.Btn_01);
					// The save-to-server flow itself is handled by the game manager's selection
					// popup.
					_gameManager.ShowSelectionPopup(SelectionPopupType.SaveToServer);
				}
			}
			else
			{
				// The hover animation plays for the slot where the touch began, even if the touch
				// ends elsewhere; the selection logic below runs only when it ends on that same
				// slot.
				SlotHoverRender(_hoverSlot);
				
				if(_hoverSlot != null && _hoverSlot.selfTransform == transform)
				{
					// Set before the branches, so a second tap on an empty slot gets its index
					// back: for example, Slot2 empty → first tap stores 2, then -1 → second tap
					// stores 2 and SlotSelect(2) creates PlayerPref2.
					_currentActiveSlotNum = GetSlotIndex(_hoverSlot);

					// 선택한 항목을 다시 한번 누를 시 진입
					if(_currentSlot != null && _currentSlot == _hoverSlot)
					{
						SlotSelect(_currentActiveSlotNum);
						_slotDeleteButton.Hide();
					}
					// 처음 선택한 항목은 선택 표시
					else 
					{
						// 항목 하의 선택 표시
						_currentSlot = _hoverSlot;
						// First tap on a slot: marks it current and shows its select sprite. A
						// slot with data also shows the delete button, whose Yes path reads
						// _currentActiveSlotNum.
						SlotSelectRender(_hoverSlot);
						
						// 저장된 Data가 있는 슬롯이면 삭제버튼을 보여준다.
						if(!IsEmptySlot(_hoverSlot))
						{
							_slotDeleteButton.Show();
						}
						else
						{
							_currentActiveSlotNum = -1;
							_slotDeleteButton.Hide();
						}
					}
				}
			}			
			break;
		}
	}

	/// <summary>
	/// On the options layer only the back button uses press tracking; option rows act when the
	/// touch ends over them, wherever it began.
	/// </summary>
	private void OptionButtonHandler(Vector3 position, TouchState state, Transform transform)
	{
		switch (state)
		{
		case TouchState.Began:
			// Also clears _optionButtonSelected, which is shared with the slot handler, so no flag
			// carries over from the slot layer.
			_backButtonSelected = _optionButtonSelected = false;
			
			if(transform == _opt_BackTransform)
			{
				_opt_BackRenderer.visible = true;
				_backButtonSelected = true;
			}
			break;
		case TouchState.Move:
			if(_backButtonSelected)
			{
				if(transform == _opt_BackTransform)
					_opt_BackRenderer.visible = true;
				else
					_opt_BackRenderer.visible = false;
			}
			break;
		case TouchState.End:
			if(_backButtonSelected)
			{
				_opt_BackRenderer.visible = false;
				if(transform == _opt_BackTransform)
				{
					SoundManager.instance.Play(EffectSoundId.Btn_01);
					StateToSlotSelect();
				}
			}
			else
			{
				// Keeps the row under the release point; null means the touch ended on no option
				// row, and then nothing changes.
				_selectedOptionItem = GetOptionItem(transform);
				if(_selectedOptionItem != null)
				{
					SoundManager.instance.Play(EffectSoundId.Btn_01);
					OptionValueShift(_selectedOptionItem);	// 해당 옵션항목의 값을 순환 처리
				}
			}
			break;
		}
	}
	#endregion

	/// <summary>
	/// Checks the raw keys PlayerPref0 to PlayerPref2 and returns true only when none of the three
	/// exists.
	/// </summary>
	public bool IsAllSlotEmpty()
	{
		int emptyCount = 0;
		for (int i = 0; i < 3; ++i)
		{
			bool hasKey = PlayerPrefs.HasKey("PlayerPref" + i);
			if (hasKey == false)
			{
				++emptyCount;
			}
		}	

		if (emptyCount == 3)
		{
			return true;
		}
		else
		{
			return false;		
		}
	}

	#region 구글플레이 게임 서비스
	// 초기화에 사용
	public void OnInitSuccessful()
	{
		// When the adaptor is available and no local slot has data, it asks for the latest server
		// progress; a successful download comes back through OnDownloadSaveDataSuccessful.
		if(GameCenterAdaptor.instance.isAvailableGameCenter)
		{
			bool _isAllSlotEmpty = IsAllSlotEmpty();

			if(_isAllSlotEmpty)
			{
				GameCenterAdaptor.instance.LoadLatestGameProgress();
			}
		}
	}

	//========== GameCenterListener에서 정하는 함수 ==========
	// 저장버튼을 눌러 데이터를 서버에 저장하는데 성공했을 경우
	public void OnUploadSaveDataSuccessful()
	{
		// The result popup is shown only once _isRunSplash is set, that is, after the splash has
		// finished in this run.
		if(GameManager.instance._isRunSplash)
		{
			GameManager.instance.ShowConfirmationPopup( ConfirmationPopupType.UploadSuccessfulToServer01 );
		}
	}

	// 저장버튼을 눌러 데이터를 서버에 저장하는데 실패했을 경우
	public void OnUploadSaveDataFailed ( string param )
	{
		// Failure uses the same splash check and shows the failure popup.
		if(GameManager.instance._isRunSplash)
		{
			GameManager.instance.ShowConfirmationPopup( ConfirmationPopupType.UploadFailedToServer02 );
		}
	}

	// 불러오기에 성공한 경우
	public void OnDownloadSaveDataSuccessful()
	{
		// Only raises the flag; the reset and the relabelling happen in the next Update call.
		_isAppliedServerSave = true;
	}

	// 불러오기에 실패한 경우
	// 초기 진입시와 선택으로서 불러오기 시도시 실패했을 경우
	public void OnDownloadSaveDataFailed( string param )
	{

	}
	#endregion

	#region 사용하지 않는 인터페이스
	/// <summary>
	/// Empty bodies satisfy GameCenterListener; these events have no effect on this screen.
	/// </summary>
	public void OnInitFailed( string param )
	{

	}

	public void OnUpdateScoreSuccessful()
	{
	}
	
	public void OnUpdateScoreFailed( string param )
	{
	}
	
	public void OnUpdateAchievementSuccessful()
	{
	}

	public void OnUpdateAchievementFailed(string param)
	{
	}
	#endregion
}
