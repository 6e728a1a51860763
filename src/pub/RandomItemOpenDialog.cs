/*
 * Shows a popup that grants random items. The constructor builds the frame decor, a hidden
 * description and a hidden OK button, creates item slots from a prefab and registers for touches.
 * GenerateItem hides the button, draws a distinct unique or rare item for each slot, shows its
 * sprite and name with a light effect, adds it to the current profile and saves. One second later
 * CoroutineProxy calls back to reveal the description and the button and to enable its collider.
 * Touches count only after SetActivate(true, ...), and releasing on the OK button calls
 * PopupButtonDo(Ok).
 */
using UnityEngine;
using EasyMotion2D;

public class RandomItemOpenDialog : FrameDialog, ITouchInterface, ICoroutineProxy {
	/// <summary>
	/// Receives PopupButtonDo(Ok) when the OK button is released on.
	/// </summary>
	private BuildingController _buildingController;
	
	private Transform _buttonNormalTransform;
	private BoxCollider _buttonCollider;
	private BitmapFontTextRenderer _buttonText;
	private BitmapFontTextRenderer _descriptionTextRenderer;
	
	private SpriteRenderer _buttonNormalRenderer;
	private SpriteRenderer _buttonSelectRenderer;
	
	/// <summary>
	/// One entry per instantiated slot; its length sets how many items GenerateItem grants.
	/// </summary>
	private RandomItemData[] _randomItemData;
	
	/// <summary>
	/// One executer, reused to play the effect at every slot's position.
	/// </summary>
	private EffectExecuter _lightEffect;
	
	private float _centerX;
	
	/// <summary>
	/// Touch gate set by SetActivate; while false, PressedButton ignores all events, even with the
	/// collider enabled.
	/// </summary>
	private bool _isActivated;
	
	/// <summary>
	/// True from a Began until the matching End, so Move and End from a touch that began while
	/// inactive are ignored.
	/// </summary>
	private bool _touchStart;
	
	public RandomItemOpenDialog(BuildingController buildingController, Rect rect, Transform parent) 
		: base(FrameType.BuildingPopup, rect, Values.TOWN_INNER_BD_BG_COLOR, parent)
	{
		_selfTransform.name = "RandomItemOpenDialog";
		
		_selfTransform.localPosition = new Vector3(rect.x, rect.y);
		
		_buildingController = buildingController;
		
		// X 축 중심
		_centerX = rect.width * 0.5f;
		
		// Wing x 좌표
		float wingXOffset = 24f;
		// 상단 날개 y 좌표
		float wingYOffset = 24f;
		// 위 아래 간격
		float gap = 48f;
		// 날개라인 y좌표
		float wingLineY = rect.height - wingYOffset - gap;
		// Title 라인 y좌표
		float titleY = wingLineY + 32f;
		// 설명 라인 Y 좌표
		float descriptionY = titleY - 220f;
		
		// Left Wing
		CRSprite leftWingSprite = new CRSprite(new Vector3(wingXOffset, rect.height - wingYOffset), UISettingValues.BDPopUpWing, "WingLeft", _selfTransform);
		AddImage(leftWingSprite.render);
		
		// Right Wing
		CRSprite rightWingSprite = new CRSprite(new Vector3(rect.width - wingXOffset, rect.height - wingYOffset), UISettingValues.BDPopUpWing, "WingRight", _selfTransform);
		AddImage(rightWingSprite.render);
		// The upper-right anchor plus a -1 x scale mirror the left wing sprite into the opposite
		// corner.
		rightWingSprite.render.anchor = SpriteRendererAnchor.UpperRight;
		// X 축 비틀기
		Vector3 ls = new Vector3(-1, 1, 1);
		rightWingSprite.selfTransform.localScale = ls;
		
		// Wing Line
		CRSprite leftWingLineSprite = new CRSprite(new Vector3(_centerX, wingLineY), UISettingValues.BDPopUpWingLine, "WingLine", _selfTransform);
		AddImage(leftWingLineSprite.render);
		
		// Title
		CRText titleText = new CRText(true, new Vector3(_centerX, titleY, 0f), TextManager.GetText("BlackRandomItemTitle"), "NanumMyungjo", 30f, Color.white, 1, SpriteRendererAnchor.UpperCenter, _selfTransform);
		AddText(titleText.render);
		
		// Description
		CRText descriptionText = new CRText(true, new Vector3(_centerX, descriptionY, 0f), TextManager.GetText("BlackRandomItemDescription"), "NanumMyungjo", 30f, Color.white, 1, SpriteRendererAnchor.UpperCenter, _selfTransform);
		AddText(_descriptionTextRenderer = descriptionText.render);
		_descriptionTextRenderer.visible = false;

		// 버튼
		CRText buttonText;
		float okButtonY = 60f;
		float okTextFontSize = 30f;
		// 30 * 0.5 - 1 = 14, so the OK text sits at y 74 against the button's 60.
		float okTextYOffset = okTextFontSize * 0.5f - 1f;
		Vector3 buttonPos = new Vector3(_centerX, okButtonY, 0f);
		Vector3 textPos = new Vector3(_centerX, okButtonY + okTextYOffset, 0f);
		
		// Ok button normal
		CRSprite okButtonNormalSprite = new CRSprite(buttonPos, UISettingValues.BDConfirmButtonNormal, "ButtonNormal_0", _selfTransform);
		AddImage(_buttonNormalRenderer = okButtonNormalSprite.render);
		// The differing depths fix the draw order among the overlapping button sprites, button
		// text and item parts.
		_buttonNormalRenderer.depth = 6;
		// All button parts start hidden; only CoroutineProxyCallback shows them after items are
		// generated.
		_buttonNormalRenderer.visible = false;
		
		CRSprite okButtonSelectSprite = new CRSprite(buttonPos, UISettingValues.BDConfirmButtonSelect, "ButtonSelect_0", _selfTransform);
		AddImage(_buttonSelectRenderer = okButtonSelectSprite.render);
		_buttonSelectRenderer.depth = 5;
		_buttonSelectRenderer.visible = false;
		
		buttonText = new CRText(true, textPos, TextManager.GetText("ButtonText_Ok"), "NanumMyungjo", okTextFontSize, Color.white, 3, SpriteRendererAnchor.UpperCenter, _selfTransform);
		AddText(_buttonText = buttonText.render);
		_buttonText.visible = false;
		
		_buttonNormalTransform = okButtonNormalSprite.selfTransform;
		_buttonNormalTransform.gameObject.AddComponent(typeof(BoxCollider));
		_buttonCollider = _buttonNormalTransform.GetComponent<BoxCollider>();
		_buttonCollider.size = new Vector3(200f, 48f, 0f);
		
		// 터치 리스너 비활성화
		_buttonCollider.enabled = false;
		
		string path = "Prefab/Prototype/RandomItem";
		// startX centers the row of slots: with count 1 the slot is at _centerX, and with count 3
		// the slots would be at center - 144, center and center + 144.
		int count = 1;
		_randomItemData = new RandomItemData[count];
		GameObject loadedPropObj;
		float xMargin = 144f;
		float startX = _centerX - (count - 1) * (xMargin * 0.5f);
		float yPos = 248f;
		
		for(int i=0; i<count; i++) {
			// The prefab must have children named MainImage, MainFrame, Text and TextShadow;
			// otherwise Find returns null and the GetComponent calls below throw.
			loadedPropObj = Object.Instantiate(Resources.Load(path, typeof(GameObject))) as GameObject;
			loadedPropObj.name = "RandomItem_" + i;
			Transform rt = loadedPropObj.transform;
			rt.parent = _selfTransform;
			Vector3 pos = rt.position;
			pos.x = startX + xMargin * i;
			pos.y = yPos;
			// Only x and y are set explicitly, in the dialog's local space, at the slot's x and
			// height 248.
			rt.localPosition = pos;
			
			SpriteRenderer itemImageRenderer = rt.Find("MainImage").GetComponent<SpriteRenderer>();
			SpriteRenderer itemFrameRenderer = rt.Find("MainFrame").GetComponent<SpriteRenderer>();
			
			BitmapFontTextRenderer itemTextRenderer = rt.Find("Text").GetComponent<BitmapFontTextRenderer>();
			BitmapFontTextRenderer itemTextShadowRenderer = rt.Find("TextShadow").GetComponent<BitmapFontTextRenderer>();
			
			itemImageRenderer.depth = 2;
			itemFrameRenderer.depth = 2;
			itemTextRenderer.depth = 3;
			itemTextShadowRenderer.depth = 4;
			
			// Item names stay empty until GenerateItem fills them.
			itemTextRenderer.text = itemTextShadowRenderer.text = string.Empty;
			
			_randomItemData[i] = new RandomItemData(rt, itemImageRenderer, itemTextRenderer, itemTextShadowRenderer);
		}
		
		_lightEffect = new EffectExecuter(EffectId.LightEffect, 0f, 0f);
		
		// 터치 리스너 추가
		CommonTouchInterface cti = CameraUtil.instance.commonTouchInterface;
		cti.AddListener(this);		
	}
	
	/// <summary>
	/// Clears the renderers held in fields, each slot through RandomItemData.ReleaseSelf and the
	/// light effect, then runs the base release.
	/// </summary>
	public void ReleaseSelf()
	{
		_buildingController = null;
		_buttonNormalTransform = null;
		_buttonCollider = null;
		
		if(_buttonText != null) {
			_buttonText.Clear();
			_buttonText = null;
		}
		
		if(_descriptionTextRenderer  != null) {
			_descriptionTextRenderer.Clear();
			_descriptionTextRenderer  = null;
		}
		
		if(_buttonNormalRenderer != null) {
			_buttonNormalRenderer.Clear();
			_buttonNormalRenderer = null;
		}
		
		if(_buttonSelectRenderer != null) {
			_buttonSelectRenderer.Clear();
			_buttonSelectRenderer = null;
		}
		
		if(_randomItemData != null) {
			int length = _randomItemData.Length;
			for(int i=0; i<length; i++) {
				if(_randomItemData[i] != null) {
					_randomItemData[i].ReleaseSelf();
					_randomItemData[i] = null;
				}
			}
			_randomItemData = null;
		}
		
		if(_lightEffect != null) {
			_lightEffect.ReleaseSelf();
			_lightEffect = null;
		}
		
		base.ReleaseSelf();
	}
	
	// 레어 아이템
	private ItemIndexType GetRandomItem()
	{
		// Range(0, 100) yields 0 to 99, so values 0 to 32 (33 in 100) pick the unique list and the
		// rest pick the rare list; 32 gives unique, 33 gives rare.
		int ran = Random.Range(0, 100);
		int uniqueProb = 33;
		if(ran < uniqueProb) {
			ItemIndexType[] indice = CRItemData.uniqueItemIndexes;
			int cnt = indice.Length;
			// Each list must be non-empty, because Range(0, 0) returns 0 and indexing an empty
			// array throws.
			return indice[Random.Range(0, cnt)];		
		}
		
		ItemIndexType[] indice1 = CRItemData.rareItemIndexes;
		int cnt1 = indice1.Length;
		return indice1[Random.Range(0, cnt1)];
	}
	
	public void GenerateItem()
	{
		// Everything interactive is hidden and the collider is disabled, so OK cannot be pressed
		// while items are revealed.
		_buttonSelectRenderer.visible = false;
		_buttonNormalRenderer.visible = false;
		_buttonText.visible = false;
		_descriptionTextRenderer.visible = false;
		_buttonCollider.enabled = false;
		
		int indexCnt = _randomItemData.Length;
		ItemIndexType[] indexes = new ItemIndexType[indexCnt];
		
		for(int i=0; i<indexCnt; i++) {
			ItemIndexType iType = GetRandomItem();
			
			// success is set when the draw already appears in an earlier slot; i-- then repeats
			// the same slot, so the two lists together must hold at least as many distinct indexes
			// as there are slots.
			bool success = false;
			for(int j=0; j<i; j++) {
				if(indexes[j] == iType) {
					success = true;
					break;
				}
			}
			
			if(success) {
				i--;
				continue;
			}
			
			indexes[i] = iType;
		}
		
		for(int i=0; i<indexCnt; i++) {
			// Clearing first ensures the attached sprite replaces whatever the slot showed before.
			_randomItemData[i]._itemIconRenderer.Clear();
			_randomItemData[i]._itemIconRenderer.AttachSprite(CRItemData.GetSprite(indexes[i]));
			
			BitmapFontTextRenderer iTextRenderer = _randomItemData[i]._itemTextRenderer;
			string itemName = TextManager.GetText(CRItemData.GetItemName(indexes[i]));
			
			_randomItemData[i]._itemTextShadowRenderer.text = itemName;
			iTextRenderer.text = itemName;
			
			// The light effect plays at each slot's world position.
			_lightEffect.Show(_randomItemData[i]._itemTransform.position, 1, 0, null);
			
			// Items are added to the profile one by one, but the profile is saved only once after
			// the loop.
			GameManager.instance.currentProfile.AddItem(indexes[i]);
		}
		
		GameManager.instance.SaveProfile();
		
		// After 1 second CoroutineProxy calls CoroutineProxyCallback with "GenerateComplete"; the
		// callback does not check the name.
		CoroutineProxy.instance.StartCoroutineProxy("GenerateComplete", 1f, this);
	}
	
	public void CoroutineProxyCallback(string methodName)
	{
		// The select sprite stays hidden; the description first appears here, together with the OK
		// button.
		_buttonNormalRenderer.visible = true;
		_buttonText.visible = true;
		_descriptionTextRenderer.visible = true;
		// 버튼 터치 리스너 활성화
		_buttonCollider.enabled = true;
	}
	
	public void CoroutineProxyCallback(string methodName, object paramData)
	{
		
	}
	
	/// <summary>
	/// touchActive only sets the gate flag; the collider is driven by the generation flow, not by
	/// this method.
	/// </summary>
	public void SetActivate(bool touchActive, bool objectActive)
	{
		_isActivated = touchActive;
		
		_selfTransform.gameObject.SetActiveRecursively(objectActive);
	}
	
	
	// 버튼 처리
	public void PressedButton(Vector3 position, TouchState state, Transform transform)
	{
		// 비활성화 중이면 리턴
		if(!_isActivated) 
			return;
		
			
		switch(state) {
		case TouchState.Began:
				// Any Began arms the touch, even off the button; the highlight shows only if it
				// started on the button.
				_touchStart = true;
				if(transform != null) {
					if(transform == _buttonNormalTransform) {
						ActivateButton(true);
					} else {
						ActivateButton(false);
					}
				}
				
				break;
		case TouchState.Move:
				// A Move without a prior Began is ignored.
				if(_touchStart == false) {
					return;
				}
				
				if(transform != null && transform == _buttonNormalTransform) {	
					ActivateButton(true);
				} else {
					ActivateButton(false);
				}
				
				break;
		case TouchState.End:
				// 터치 시작지점 아니면 리턴
				if(_touchStart == false) {
					return;
				}
				
				// 터치 시작지점 초기화
				_touchStart = false;
		
				// Releasing on the button highlights it and runs the OK action, then the highlight
				// is turned off on every release.
				if(transform == _buttonNormalTransform) {
					ActivateButton(true);
					_buildingController.PopupButtonDo(PopupButtonType.Ok);
				}

				ActivateButton(false);
				
				break;
		} 
	}
	
	private void ActivateButton(bool on)
	{
		_buttonSelectRenderer.visible = on;
	}
	
	/// <summary>
	/// Holds one slot's transform and the renderers GenerateItem rewrites; the frame renderer is
	/// not kept.
	/// </summary>
	private class RandomItemData
	{
		public Transform _itemTransform;
		public SpriteRenderer _itemIconRenderer;
		public BitmapFontTextRenderer _itemTextRenderer;
		public BitmapFontTextRenderer _itemTextShadowRenderer;
		
		public RandomItemData(Transform itemTransform, SpriteRenderer itemIconRenderer, BitmapFontTextRenderer itemTextRenderer, BitmapFontTextRenderer itemTextShadowRenderer)
		{
			_itemTransform = itemTransform;
			_itemIconRenderer = itemIconRenderer;
			_itemTextRenderer = itemTextRenderer;
			_itemTextShadowRenderer = itemTextShadowRenderer;
		}
		
		/// <summary>
		/// Clears the renderers and drops the transform reference; the slot's GameObject itself is
		/// not destroyed here.
		/// </summary>
		public void ReleaseSelf()
		{
			_itemTransform = null;
			
			if(_itemIconRenderer != null) {
				_itemIconRenderer.Clear();
				_itemIconRenderer = null;
			}
			
			if(_itemTextRenderer != null) {
				_itemTextRenderer.Clear();
				_itemTextRenderer = null;
			}
			
			if(_itemTextShadowRenderer != null) {
				_itemTextShadowRenderer.Clear();
				_itemTextShadowRenderer = null;
			}
		}
	}
}
