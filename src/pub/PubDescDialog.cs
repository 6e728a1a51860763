/*
 * Builds and drives a description panel with a name, a level/class line, three stat lines, a price
 * with a currency icon and one confirm button. The constructor creates every text and sprite
 * renderer under _selfTransform, adds a box collider to the normal button sprite and registers the
 * dialog as a touch listener. SetText fills the renderers from a PubDescParamData and picks which
 * button sprite and currency icon are visible. PressedButton turns a touch that starts and ends on
 * the button into a call to the BuildingController's DescriptionButtonDo, so SetBuildingController
 * must run first. ReleaseSelf clears the renderers before the base release.
 */
using UnityEngine;
using EasyMotion2D;

public class PubDescDialog : DescriptionDialog, ITouchInterface
{
	/// <summary>
	/// These text renderers are kept as fields so SetText can rewrite them and ReleaseSelf can
	/// clear them.
	/// </summary>
	private BitmapFontTextRenderer _nameTextRenderer;
	private BitmapFontTextRenderer _levelClassRenderer;
	private BitmapFontTextRenderer _atkPowerRenderer;
	private BitmapFontTextRenderer _defPowerRenderer;
	private BitmapFontTextRenderer _hpPowerRenderer;
	private BitmapFontTextRenderer _priceRenderer;
	private BitmapFontTextRenderer _buttonTextRenderer;
	
	/// <summary>
	/// Both currency icons sit at the same spot, and SetText shows exactly one of them depending on
	/// sefirahOnly.
	/// </summary>
	private SpriteRenderer _goldIconRenderer;
	private SpriteRenderer _sefirahIconRenderer;
	
	/// <summary>
	/// The normal and select sprites overlap at (210, 48); the select sprite is shown only while a
	/// touch that began on the button stays over it.
	/// </summary>
	private SpriteRenderer _buttonNormalRenderer;
	private SpriteRenderer _buttonSelectRenderer;
	
	/// <summary>
	/// Transform of the normal button sprite, which carries the collider, so PressedButton compares
	/// touch transforms against this one.
	/// </summary>
	private Transform _buttonTransform;
	
	private BuildingController _buildingController;
	
	/// <summary>
	/// The button's collider; SetActivate toggles it separately from the dialog's visibility.
	/// </summary>
	protected BoxCollider _boxColliders;
	
	// 터치 시작지점 변수
	private bool _touchBegan;
	
	public PubDescDialog(Rect rect, Transform parent)
		: base(rect, parent)
	{
		// Half the dialog width, used to center the name, the level/class line and the price
		// group; a rect 420 wide gives 210, the same x as the button.
		float centerX = rect.width * 0.5f;
		CRText nameText = new CRText(true, new Vector3(centerX, 270f, 0f), string.Empty, "NanumMyungjo", 30f, Color.yellow, 41, SpriteRendererAnchor.UpperCenter, "Name", _selfTransform);
		AddText(_nameTextRenderer = nameText.render);
		CRText levelClassText = new CRText(true, new Vector3(centerX, 220f, 0f), string.Empty, "NanumMyungjo", 26f, Color.white, 41, SpriteRendererAnchor.UpperCenter, "Name", _selfTransform);
		AddText(_levelClassRenderer = levelClassText.render);
		CRText atkPowerText = new CRText(true, new Vector3(74f, 170f, 0f), string.Empty, "NanumMyungjo", 26f, Color.white, 41, SpriteRendererAnchor.UpperLeft, "AtkPower", _selfTransform);
		AddText(_atkPowerRenderer = atkPowerText.render);
		CRText defPowerText = new CRText(true, new Vector3(194f, 170f, 0f), string.Empty, "NanumMyungjo", 26f, Color.white, 41, SpriteRendererAnchor.UpperLeft, "DtkPower", _selfTransform);
		AddText(_defPowerRenderer = defPowerText.render);
		CRText hpPowerText = new CRText(true, new Vector3(314f, 170f, 0f), string.Empty, "NanumMyungjo", 26f, Color.white, 41, SpriteRendererAnchor.UpperLeft, "HealthPoint", _selfTransform);
		AddText(_hpPowerRenderer = hpPowerText.render);
		
		// The price starts 4 units right of center while the currency icon sits 24 units left of
		// center, so icon and number form one group around the middle.
		CRText priceText = new CRText(true, new Vector3(centerX + 4f, 120f, 0f), string.Empty, "NanumMyungjo", 30f, Color.white, 41, SpriteRendererAnchor.UpperLeft, "Price", _selfTransform);
		AddText(_priceRenderer = priceText.render);
		CRText buttonText = new CRText(true, new Vector3(210f, 60f, 0f), string.Empty, "NanumMyungjo", 30f, Color.white, 41, SpriteRendererAnchor.UpperCenter, "ButtonText", _selfTransform);
		AddText(_buttonTextRenderer = buttonText.render);
		
		CRSprite atkIcon = new CRSprite(new Vector3(60f, 160f, 0f), UISettingValues.atkIconData, "AtkIcon", _selfTransform);
		AddImage(atkIcon.render);
		CRSprite defIcon = new CRSprite(new Vector3(180f, 160f, 0f), UISettingValues.defIconData, "DefIcon", _selfTransform);
		AddImage(defIcon.render);
		CRSprite hpIcon = new CRSprite(new Vector3(300f, 160f, 0f), UISettingValues.hpIconData, "HpIcon", _selfTransform);
		AddImage(hpIcon.render);
		
		CRSprite goldIcon = new CRSprite(new Vector3(centerX - 24f, 110f, 0f), UISettingValues.goldIconData, "GoldIcon", _selfTransform);
		AddImage(_goldIconRenderer = goldIcon.render);
		// Placed exactly over the gold icon; only one of the two is made visible at a time.
		CRSprite sefirahIcon = new CRSprite(new Vector3(centerX - 24f, 110f, 0f), UISettingValues.sefirahIconData, "SefirahIcon", _selfTransform);
		AddImage(_sefirahIconRenderer = sefirahIcon.render);
		
		CRSprite buttonNormal = new CRSprite(new Vector3(210f, 48f, 0f), UISettingValues.BDConfirmButtonNormal, "ButtonNormal", _selfTransform);
		AddImage(_buttonNormalRenderer = buttonNormal.render);
		_buttonTransform = buttonNormal.selfTransform;
		
		CRSprite buttonSelect = new CRSprite(new Vector3(210f, 48f, 0f), UISettingValues.BDConfirmButtonSelect, "ButtonSelect", _selfTransform);
		AddImage(_buttonSelectRenderer = buttonSelect.render);
		// Starts hidden; only PressedButton shows it, while a valid touch is over the button.
		_buttonSelectRenderer.visible = false;
		
		// The collider goes on the normal button sprite's object, so a touch on the button reports
		// _buttonTransform; its size is 190 by 50 in local units.
		_buttonTransform.gameObject.AddComponent(typeof(BoxCollider));
		BoxCollider bc = _buttonTransform.GetComponent<BoxCollider>();
		bc.size = new Vector3(190f, 50f);
		_boxColliders = bc;
		
		// The listener receives every touch event, which is why PressedButton filters by
		// transform.
		CommonTouchInterface cti = CameraUtil.instance.commonTouchInterface;
		cti.AddListener(this);			
	}
	
	/// <summary>
	/// Each renderer is cleared and its field nulled, so a repeated call skips what is already
	/// released; _buildingController is dropped too, before the base release runs.
	/// </summary>
	public void ReleaseSelf()
	{
		if(_nameTextRenderer != null) {
			_nameTextRenderer.Clear();
			_nameTextRenderer = null;
		}
		
		if(_levelClassRenderer != null) {
			_levelClassRenderer.Clear();
			_levelClassRenderer = null;
		}
		
		if(_atkPowerRenderer != null) {
			_atkPowerRenderer.Clear();
			_atkPowerRenderer = null;
		}
		
		if(_defPowerRenderer != null) {
			_defPowerRenderer.Clear();
			_defPowerRenderer = null;
		}
		
		if(_hpPowerRenderer != null) {
			_hpPowerRenderer.Clear();
			_hpPowerRenderer = null;
		}
		
		if(_priceRenderer != null) {
			_priceRenderer.Clear();
			_priceRenderer = null;
		}
		
		if(_buttonTextRenderer != null) {
			_buttonTextRenderer.Clear();
			_buttonTextRenderer = null;
		}
		
		if(_goldIconRenderer != null) {
			_goldIconRenderer.Clear();
			_goldIconRenderer = null;
		}
		
		if(_sefirahIconRenderer != null) {
			_sefirahIconRenderer.Clear();
			_sefirahIconRenderer = null;
		}
		
		if(_buttonNormalRenderer != null) {
			_buttonNormalRenderer.Clear();
			_buttonNormalRenderer = null;
		}
		
		if(_buttonSelectRenderer != null) {
			_buttonSelectRenderer.Clear();
			_buttonSelectRenderer = null;
		}
		
		_buttonTransform = null;
		
		_buildingController = null;
		
		_boxColliders = null;
	
		base.ReleaseSelf();
	}
	
	public void SetText(PubDescParamData data)
	{
		// A null data argument hides the whole dialog instead of clearing the texts.
		if(data != null)
		{
			// Reactivated first, since an earlier null call may have deactivated the object tree.
			_selfTransform.gameObject.SetActiveRecursively(true);
			
			// Only the name goes through TextManager; levelClass and buttonText are shown as
			// given.
			string s_name = TextManager.GetText(data.name);
			_nameTextRenderer.text = s_name;
			string s_levelClass = data.levelClass;
			_levelClassRenderer.text = s_levelClass;
			string s_atkPower = ": " + data.atkPower.ToString();
			_atkPowerRenderer.text = s_atkPower;
			string s_defPower = ": " + data.defPower.ToString();
			_defPowerRenderer.text = s_defPower;
			string s_hp = ": " + data.healthPoint.ToString();
			_hpPowerRenderer.text = s_hp;
			string s_price = data.price.ToString();
			_priceRenderer.text = s_price;
			string s_button = data.buttonText;
			_buttonTextRenderer.text = s_button;
			
			// Purchasable: full-size white button text, white price and the normal button sprite.
			// Otherwise both button sprites are hidden, the text shrinks to 0.84 and turns yellow,
			// and the price turns red. Only visuals change here; whether the button can be pressed
			// still depends on the collider and on the button text being non-empty.
			if(data.ableToPurchase) {
				_buttonTextRenderer.scaleFactor = 1f;
				_buttonTextRenderer.color = Color.white;
				_priceRenderer.color = Color.white;
				_buttonNormalRenderer.visible = true;
				_buttonSelectRenderer.visible = false;
			} 
			else {
				_buttonTextRenderer.scaleFactor = 0.84f;	
				_buttonTextRenderer.color = Color.yellow;
				_priceRenderer.color = Color.red;
				_buttonSelectRenderer.visible = false;
				_buttonNormalRenderer.visible = false;
			}
			
			if(data.sefirahOnly) {
				_goldIconRenderer.visible = false;
				_sefirahIconRenderer.visible = true;
			} 
			else {
				_goldIconRenderer.visible = true;
				_sefirahIconRenderer.visible = false;
			}
		}
		else
		{
			_selfTransform.gameObject.SetActiveRecursively(false);
		}
	}
	
	public void SetActivate(bool touchActive, bool objectActive)
	{
		// Touch and visibility are set independently; (false, true) keeps the dialog shown with
		// its button collider disabled.
		_boxColliders.enabled = touchActive;
		_selfTransform.gameObject.SetActiveRecursively(objectActive);
	}
	
	public void SetBuildingController(BuildingController buildingController)
	{
		// Must be set before a touch can end on the button, because End calls DescriptionButtonDo
		// on this reference.
		_buildingController = buildingController;
	}
	
	// 용병 고용, 회복 버튼
	public void PressedButton(Vector3 position, TouchState state, Transform transform)
	{
		// Began arms the touch, Move makes the highlight follow the finger, and End runs the
		// action.
		switch(state) {
		case TouchState.Began:
				// Cleared on every Began so state from an earlier gesture never carries over.
				_touchBegan = false;
				
				// 터치 시작 지점 트랜스폼이 null 이면 터치 무효
				if(transform == null) {
					return;
				}
				
				// A button with empty text is not armed, so it neither highlights nor fires.
				if(transform == _buttonTransform && _buttonTextRenderer.text != string.Empty) {
					_touchBegan = true;
					_buttonSelectRenderer.visible = true;
				}
				break;
		case TouchState.Move:
				if(_touchBegan) {
					// The highlight turns on and off as the finger enters and leaves the button
					// during an armed touch.
					if(transform == _buttonTransform) {
						_buttonSelectRenderer.visible = true;
					} 
					else {
						_buttonSelectRenderer.visible = false;
					}
				}
				break;
		case TouchState.End:
				if(_touchBegan) {
					// The highlight is always cleared on release; the action fires only if the
					// release is over the button and the text is still non-empty, since SetText
					// may change it mid-touch.
					_buttonSelectRenderer.visible = false;
					
					if(transform == _buttonTransform && _buttonTextRenderer.text != string.Empty) {
						_buildingController.DescriptionButtonDo();
					}
				}
				break;
		}
	}
}
