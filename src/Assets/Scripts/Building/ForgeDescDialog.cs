/*
 * Builds and drives the detail panel for one forge item: its name, using class, attack and defence
 * values, up to two special lines, price with a gold or sefirah icon, and a confirm button. The
 * constructor creates every renderer under the dialog's own transform, puts a box collider on the
 * button sprite and registers the dialog with the shared touch interface, so touches arrive
 * through PressedButton. SetText fills the panel from a ForgeDescParamData and decides whether the
 * button looks usable. A full press on the button is passed to the controller set by
 * SetBuildingController, so that call must come before the first release.
 */
using System;
using UnityEngine;
using EasyMotion2D;
using SpriteRenderer = EasyMotion2D.SpriteRenderer;

public class ForgeDescDialog : DescriptionDialog
	, ITouchInterface
{
	//--------------------------------------------------------------------------
	// Protected Members.
	//--------------------------------------------------------------------------
	private BitmapFontTextRenderer _nameRenderer;
	private BitmapFontTextRenderer _usingClassRenderer;
	private BitmapFontTextRenderer _atkPowerRenderer;
	private BitmapFontTextRenderer _defPowerRenderer;
	private BitmapFontTextRenderer _special0Renderer;
	private BitmapFontTextRenderer _special1Renderer;
	private BitmapFontTextRenderer _priceRenderer;
	private BitmapFontTextRenderer _buttonTextRenderer;
	private SpriteRenderer _goldIconRenderer;
	private SpriteRenderer _sefirahIconRenderer;
	private SpriteRenderer _buttonNormalRenderer;
	private SpriteRenderer _buttonSelectRenderer;
	private Transform _buttonTransform;
	
	private BuildingController _buildingController;
	
	protected BoxCollider _boxColliders;
	
	private bool _touchBegan;
	
	//---------------------------------------------------------------------
	// Constructor.
	//---------------------------------------------------------------------
	public ForgeDescDialog(Rect rect, Transform parent)
		: base(rect, parent)
	{
		// Horizontal centre of the dialog; the price text starts just right of it and the currency
		// icons sit just left of it.
		float halfWidth = rect.width * 0.5f;
		
		// Setup dialog renderer.
		CRText nameObj = new CRText(true, new Vector3(210f ,290f, 0f), string.Empty,
			"NanumMyungjo", 30f, Color.yellow, 41, SpriteRendererAnchor.UpperCenter,
			"Name", _selfTransform);
		AddText(_nameRenderer = nameObj.render);
		
		CRText usingClassObj = new CRText(true, new Vector3(210f, 250f, 0f), string.Empty,
			"NanumMyungjo", 24f, Color.white, 41, SpriteRendererAnchor.UpperCenter,
			"UsingClass", _selfTransform);
		AddText(_usingClassRenderer = usingClassObj.render);
		
		// Anchored lower-left at halfWidth + 4, so the number grows rightward away from the icon
		// placed at halfWidth - 24 or - 34.
		CRText priceObj = new CRText(true, new Vector3(halfWidth + 4f, 120f, 0f), string.Empty,
			"NanumMyungjo", 30f, Color.white, 41, SpriteRendererAnchor.LowerLeft,
			"Price", _selfTransform);
		AddText(_priceRenderer = priceObj.render);
		
		CRText atkPowerObj = new CRText(true, new Vector3(130f, 220f, 0f), string.Empty,
			"NanumMyungjo", 30f, Color.white, 41, SpriteRendererAnchor.LowerLeft,
			"AtkPower", _selfTransform);
		AddText(_atkPowerRenderer = atkPowerObj.render);
		
		CRText defPowerObj = new CRText(true, new Vector3(300f, 220f, 0f), string.Empty,
			"NanumMyungjo", 30f, Color.white, 41, SpriteRendererAnchor.LowerLeft,
			"DtkPower", _selfTransform);
		AddText(_defPowerRenderer = defPowerObj.render);
		
		CRText special0Obj = new CRText(true, new Vector3(210f, 180f, 0f), string.Empty,
			"NanumMyungjo", 24f, Color.white, 41, SpriteRendererAnchor.UpperCenter,
			"Special 0", _selfTransform);
		AddText(_special0Renderer = special0Obj.render);
		
		CRText special1Obj = new CRText(true, new Vector3(210f, 160f, 0f), string.Empty,
			"NanumMyungjo", 24f, Color.white, 41, SpriteRendererAnchor.UpperCenter,
			"Special 1", _selfTransform);
		AddText(_special1Renderer = special1Obj.render);
		
		CRText buttonTextObj = new CRText(true, new Vector3(210, 60f, 0f), string.Empty,
			"NanumMyungjo", 30f, Color.white, 41, SpriteRendererAnchor.UpperCenter,
			"ButtonText", _selfTransform);
		AddText(_buttonTextRenderer = buttonTextObj.render);
		
		CRSprite goldIconObj = new CRSprite(new Vector3(halfWidth - 24f, 110f, 0f),
			UISettingValues.goldIconData, "GoldIcon", _selfTransform);
		AddImage(_goldIconRenderer = goldIconObj.render);
		
		// Overlaps the gold icon's spot; SetText keeps exactly one of the two visible.
		CRSprite sefirahIconObj = new CRSprite(new Vector3(halfWidth - 34f, 110f, 0f),
			UISettingValues.sefirahIconData, "SefirahIcon", _selfTransform);
		AddImage(_sefirahIconRenderer = sefirahIconObj.render);
		
		CRSprite atkIcon = new CRSprite(new Vector3(100f, 210f, 0f),
			UISettingValues.atkIconData, "AtkIcon", _selfTransform);
		AddImage(atkIcon.render);
		
		CRSprite defIcon = new CRSprite(new Vector3(270f, 210f, 0f),
			UISettingValues.defIconData, "DefIcon", _selfTransform);
		AddImage(defIcon.render);
		
		CRSprite buttonNormalObj = new CRSprite(new Vector3(210f, 48f, 0f),
			UISettingValues.BDConfirmButtonNormal, "ButtonNormal", _selfTransform);
		AddImage(_buttonNormalRenderer = buttonNormalObj.render);
		// The button is identified by this transform: PressedButton compares the touched transform
		// with it, and the collider below is attached to the same object.
		_buttonTransform = buttonNormalObj.selfTransform;
		
		// Drawn at the same position as the normal sprite and hidden until a touch starts on the
		// button, so it acts as the pressed highlight.
		CRSprite buttonSelectObj = new CRSprite(new Vector3(210f, 48f, 0f),
			UISettingValues.BDConfirmButtonSelect, "ButtonSelect", _selfTransform);
		AddImage(_buttonSelectRenderer = buttonSelectObj.render);
		_buttonSelectRenderer.visible = false;
		
		// Setup button collider.
		buttonNormalObj.selfTransform.gameObject.AddComponent(typeof(BoxCollider));
		// The 190 x 50 collider is what lets the touch system report this button's transform as
		// the touched object.
		BoxCollider collider = buttonNormalObj.selfTransform.GetComponent<BoxCollider>();
		collider.size = new Vector3(190f, 50f);
		_boxColliders = collider;

		// Setup touch manager.
		CommonTouchInterface ct = CameraUtil.instance.commonTouchInterface;
		// From here on the shared touch interface calls PressedButton for touches.
		ct.AddListener(this);
	}
	
	/// <summary>
	/// Hides the base ReleaseSelf with new, so this body runs only when called through a
	/// ForgeDescDialog reference; it clears each renderer it created, drops references, then lets
	/// the base class release the rest.
	/// </summary>
	public new void ReleaseSelf()
	{
		if (_nameRenderer != null)
		{
			_nameRenderer.Clear();
			_nameRenderer = null;
		}
		
		if (_usingClassRenderer != null)
		{
			_usingClassRenderer.Clear();
			_usingClassRenderer = null;
		}
		
		if (_atkPowerRenderer != null)
		{
			_atkPowerRenderer.Clear();
			_atkPowerRenderer = null;
		}
		
		if (_defPowerRenderer != null)
		{
			_defPowerRenderer.Clear();
			_defPowerRenderer = null;
		}
		
		if (_special0Renderer != null)
		{
			_special0Renderer.Clear();
			_special0Renderer = null;
		}
		
		if (_special1Renderer != null)
		{
			_special1Renderer.Clear();
			_special1Renderer = null;
		}
		
		if (_priceRenderer != null)
		{
			_priceRenderer.Clear();
			_priceRenderer = null;
		}
		
		if (_buttonTextRenderer != null)
		{
			_buttonTextRenderer.Clear();
			_buttonTextRenderer = null;
		}
		
		if (_goldIconRenderer != null)
		{
			_goldIconRenderer.Clear();
			_goldIconRenderer = null;
		}
		
		if (_sefirahIconRenderer != null)
		{
			_sefirahIconRenderer.Clear();
			_sefirahIconRenderer = null;
		}
		
		if (_buttonNormalRenderer != null)
		{
			_buttonNormalRenderer.Clear();
			_buttonNormalRenderer = null;
		}
		
		if (_buttonSelectRenderer != null)
		{
			_buttonSelectRenderer.Clear();
			_buttonSelectRenderer = null;
		}
		
		_buttonTransform = null;
		_buildingController = null;
		
		_boxColliders = null;
		
		// Release the parent.
		base.ReleaseSelf();
	}
	
	/// <summary>
	/// Passing null hides the whole dialog and disables its button collider instead of clearing the
	/// fields.
	/// </summary>
	public void SetText(ForgeDescParamData data)
	{
		if (data != null)
		{
			// Update text.
			_nameRenderer.text = TextManager.GetText(data.name);
			_usingClassRenderer.text = "[" + TextManager.GetText(data.usingClass) + "]";
			// N0 gives a whole number with group separators, so 12500 shows as 12,500 under a
			// culture that groups with commas.
			_priceRenderer.text = data.price.ToString("N0");
			
			// Update goldIcon's visible.
			if (data.sefirahOnly)
			{
				_goldIconRenderer.visible = false;
				_sefirahIconRenderer.visible = true;
			}
			else
			{
				_goldIconRenderer.visible = true;
				_sefirahIconRenderer.visible = false;
			}
			
			string atkPower = ": " + data.atkPower.ToString();
			_atkPowerRenderer.text = atkPower;
			
			string defPower = ": " + data.defPower.ToString();
			_defPowerRenderer.text = defPower;
			
			// Set special.
			_special0Renderer.text = string.Empty;
			// Both lines are blanked first so a previous item's specials never stay on screen when
			// the new item has fewer.
			_special1Renderer.text = string.Empty;
			if (data.specialAbilities != null)
			{
				int length = data.specialAbilities.Length;
				// Only indexes 0 and 1 are shown; with three abilities the third is dropped, and
				// with one the second line stays blank.
				for (int n = 0; n < length; n++)
				{
					if (n == 0)
						_special0Renderer.text = data.specialAbilities[n];
					else if (n == 1)
						_special1Renderer.text = data.specialAbilities[n];
				}
			}
			
			// Ready to purchase label.
			_buttonTextRenderer.text = data.buttonText;
			
			// Either condition hides both button sprites; the button text stays, recoloured
			// yellow.
			if (!data.ableToPurchase || data.inventoryFull) // Case of unable to purchase.(it looks like disabled)
			{
				// Set color.
				if (!data.ableToPurchase)
				{
					_buttonTextRenderer.color = Color.yellow;
					_priceRenderer.color = Color.red;
				}
				
				// Exception case.
				if (data.inventoryFull)
				{
					// Shrinks the button text to 84 percent for this case; the purchasable branch
					// restores 1.
					_buttonTextRenderer.scaleFactor = 0.84f;
					_buttonTextRenderer.color = Color.yellow;
				}
				
				// Invisible
				_buttonSelectRenderer.visible = false;
				_buttonNormalRenderer.visible = false;
			}
			else // Case of able to purchase.
			{
				// Set default scale and color.
				_buttonTextRenderer.scaleFactor = 1f;
				_buttonTextRenderer.color = Color.white;
				_priceRenderer.color = Color.white;
				
				// Set visible.
				_buttonNormalRenderer.visible = true;
				_buttonSelectRenderer.visible = false;
			}
		}
		else
		{
			SetActivate(false, false);
		}
	}
	
	public void SetBuildingController(BuildingController buildingController)
	{
		_buildingController = buildingController;
	}
	
	/// <summary>
	/// The collider follows touchActive and the whole dialog hierarchy follows objectActive, so
	/// touch can be switched off while the panel stays visible.
	/// </summary>
	public void SetActivate(bool touchActive, bool objectActive)
	{
		// Case of deactivate
		if (objectActive == false)
		{
			// Touch.
			_boxColliders.enabled = touchActive;
			
			// Object.
			_selfTransform.gameObject.SetActiveRecursively(objectActive);
		}
		// Case of activate
		else
		{
			// Touch.
			_boxColliders.enabled = touchActive;
			
			// Object.
			_selfTransform.gameObject.SetActiveRecursively(objectActive);
		}
	}
	
	//---------------------------------------------------------------------
	// implement ITouchInterface.
	//---------------------------------------------------------------------
	public void PressedButton(Vector3 position, TouchState state, Transform transform)
	{
		// A press counts only when it both starts and ends on the button: Began arms it, Move
		// shows the highlight only while the finger is over the button, End fires only if released
		// there.
		switch (state)
		{
		case TouchState.Began:
			// Reset on every new touch so a press that began elsewhere cannot fire on release.
			_touchBegan = false;
			
			if (transform == null)
				return;
			
			// An empty button label makes the button ignore touches; whether it counts depends on
			// the text, not on the sprite visibility set by SetText.
			if (transform == _buttonTransform && _buttonTextRenderer.text != string.Empty)
			{
				_touchBegan = true;
				_buttonSelectRenderer.visible = true;
			}
			break;
		case TouchState.Move:
			if (_touchBegan)
			{
				if (transform == _buttonTransform)
					_buttonSelectRenderer.visible = true;
				else
					_buttonSelectRenderer.visible = false;
			}
			break;
		case TouchState.End:
			if (_touchBegan)
			{
				// The highlight is cleared on every release of an armed press, even one lifted off
				// the button.
				_buttonSelectRenderer.visible = false;
				
				if (transform == _buttonTransform && _buttonTextRenderer.text != string.Empty)
				{
					// Clicked purchase button.
					_buildingController.DescriptionButtonDo();
				}
			}
			break;
		}
	}
}
