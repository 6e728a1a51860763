/*
 * Shows the detail panel for one black market item: name, description, a price and a confirm
 * button. The price appears either as a Sefirah amount beside an icon or as a text price for the
 * item type. BlackMarketDescParamData carries the values into SetText, which hides the whole panel
 * when given null. The dialog registers itself with the shared touch interface on construction.
 * PressedButton follows a touch from Began to End and calls the building controller's
 * DescriptionButtonDo only when the touch starts and ends on the button and the button text is
 * non-empty. SetBuildingController must therefore be called before a press can complete.
 */
using EasyMotion2D;
using UnityEngine;
using SpriteRenderer = EasyMotion2D.SpriteRenderer;

/// <summary>
/// Read-only bundle of display values; SetText shows the price field only when currencyType is
/// Sefirah.
/// </summary>
public class BlackMarketDescParamData : DescriptionParamData
{
    private CashItemType _itemType;
    private string _name;
    private string _buttonText;
    private string _description;
    private CurrencyType _currencyType;
    private string _price;
    private bool _ableToPurchase;

    public BlackMarketDescParamData(CashItemType itemType, string name, string buttonText, string description, CurrencyType currencyType, string price, bool ableToPurchase)
    {
        _itemType = itemType;
        _name = name;
        _buttonText = buttonText;
        _description = description;
        _currencyType = currencyType;
        _price = price;
        _ableToPurchase = ableToPurchase;
    }

    public CashItemType itemType
    {
        get
        {
            return _itemType;
        }
    }

    public string name
    {
        get
        {
            return _name;
        }
    }

    public string buttonText
    {
        get
        {
            return _buttonText;
        }
    }

    public string description
    {
        get
        {
            return _description;
        }
    }

    public CurrencyType currencyType
    {
        get
        {
            return _currencyType;
        }
    }

    public string price
    {
        get
        {
            return _price;
        }
    }

    public bool ableToPurchase
    {
        get
        {
            return _ableToPurchase;
        }
    }
}

/// <summary>
/// Holds the renderers that SetText rewrites and the button transform used to hit-test touches.
/// </summary>
public class BlackMarketDescDialog : DescriptionDialog, ITouchInterface
{
    private BitmapFontTextRenderer _nameTextRenderer;
    private BitmapFontTextRenderer _descTextRenderer;
    private BitmapFontTextRenderer _buttonTextRenderer;
    private BitmapFontTextRenderer _textPriceTextRenderer;
    private BitmapFontTextRenderer _iconPriceTextRenderer;
    private SpriteRenderer _sefirahIconRenderer;
    private SpriteRenderer _buttonNormalRenderer;
    private SpriteRenderer _buttonSelectRenderer;
    private Transform _buttonTransform;
	private BuildingController _buildingController;

    /// <summary>
    /// Collider on the normal button sprite; SetActivate toggles it to allow or block touches.
    /// </summary>
    protected BoxCollider _boxColliders;
    /// <summary>
    /// True only while a touch that began on the button, with non-empty button text, is still in
    /// progress.
    /// </summary>
    private bool _touchBegan;

    public BlackMarketDescDialog(Rect rect, Transform parent) : base(rect, parent)
    {
        // Every element is centred on half the width at a fixed height. The price texts and the
        // Sefirah icon start hidden or empty until SetText picks the currency.
        float rectWidthHalf = rect.width * 0.5f;

        CRText nameData = new CRText(true, new Vector3(rectWidthHalf, 290.0f, 0.0f), string.Empty, "NanumMyungjo", 30, Color.yellow, 41, SpriteRendererAnchor.CENTER, "NameText", _selfTransform);
        AddText(_nameTextRenderer = nameData.render);

        CRText descData = new CRText(true, new Vector3(rectWidthHalf, 200.0f, 0.0f), string.Empty, "NanumMyungjo", 28, Color.white, 41, SpriteRendererAnchor.CENTER, "DescriptionText", _selfTransform);
        AddText(_descTextRenderer = descData.render);

        CRText dollarIconData = new CRText(true, new Vector3(rectWidthHalf, 122.0f, 0.0f), string.Empty, "NanumMyungjo", 30, Color.white, 41, SpriteRendererAnchor.CENTER, "DollarIcon", _selfTransform);
        AddText(_textPriceTextRenderer = dollarIconData.render);
        // Hidden at first; after SetText only one of the two price forms is visible.
        _textPriceTextRenderer.visible = false;
        
        CRText priceData = new CRText(true, new Vector3(rectWidthHalf, 120.0f, 0.0f), string.Empty, "NanumMyungjo", 30, Color.white, 41, SpriteRendererAnchor.MIDDLE_LEFT, "PriceText", _selfTransform);
        AddText(_iconPriceTextRenderer = priceData.render);

        CRText buttonTextData = new CRText(true, new Vector3(rectWidthHalf, 60.0f, 0.0f), string.Empty, "NanumMyungjo", 30, Color.white, 41, SpriteRendererAnchor.CENTER, "ButtonText", _selfTransform);
        AddText(_buttonTextRenderer = buttonTextData.render);


        CRSprite sefirahData = new CRSprite(new Vector3(184.0f, 110.0f, 0.0f), UISettingValues.sefirahIconData, "SefirahIcon", _selfTransform);
        AddImage(_sefirahIconRenderer = sefirahData.render);
        _sefirahIconRenderer.visible = false;
        
        CRSprite buttonNorData = new CRSprite(new Vector3(rectWidthHalf, 48.0f, 0.0f), UISettingValues.BDConfirmButtonNormal, "ButtonNormal", _selfTransform);
        AddImage(_buttonNormalRenderer = buttonNorData.render);
        _buttonTransform = buttonNorData.selfTransform;
        
        // The highlight sprite sits at the normal button's position and is shown only while
        // pressed.
        CRSprite buttonSelectData = new CRSprite(new Vector3(rectWidthHalf, 48.0f, 0.0f), UISettingValues.BDConfirmButtonSelect, "ButtonSelect", _selfTransform);
        AddImage(_buttonSelectRenderer = buttonSelectData.render);
        _buttonSelectRenderer.visible = false;

        // Only the normal button sprite gets a 190 × 50 collider, so touches on the button report
        // its transform, which PressedButton compares with _buttonTransform.
        buttonNorData.selfTransform.gameObject.AddComponent(typeof(BoxCollider));
        BoxCollider _boxCollider = buttonNorData.selfTransform.GetComponent<BoxCollider>();
        _boxCollider.size = new Vector3(190.0f, 50.0f);
        _boxColliders = _boxCollider;

        CommonTouchInterface commonTouchInterface = CameraUtil.instance.commonTouchInterface;
        // Registering here lets touches reach PressedButton from construction on.
        commonTouchInterface.AddListener(this);
    }
    
    /// <summary>
    /// Clears every renderer and drops the references, then releases the base. The nulled fields
    /// make repeat calls skip their blocks.
    /// </summary>
    public void ReleaseSelf()
    {
        if (_nameTextRenderer != null)
        {
            _nameTextRenderer.Clear();
            _nameTextRenderer = null;
        }
        
        if (_descTextRenderer != null)
        {
            _descTextRenderer.Clear();
            _descTextRenderer = null;
        }
        
        if (_buttonTextRenderer != null)
        {
            _buttonTextRenderer.Clear();
            _buttonTextRenderer = null;
        }

        if (_textPriceTextRenderer != null)
        {
            _textPriceTextRenderer.Clear();
            _textPriceTextRenderer = null;
        }

        if (_iconPriceTextRenderer != null)
        {
            _iconPriceTextRenderer.Clear();
            _iconPriceTextRenderer = null;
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
        
        base.ReleaseSelf();
    }
    
    public void SetText(BlackMarketDescParamData data)
    {
        // Null deactivates the whole panel; any other value reactivates it before filling the
        // texts.
        if (data != null)
        {
            _selfTransform.gameObject.SetActiveRecursively(true);

            _nameTextRenderer.text = data.name;
            _descTextRenderer.text = data.description;
            _buttonTextRenderer.text = data.buttonText;
            
            // Sefirah prices use the passed price string with the icon. Any other currency ignores
            // data.price and asks CRCashItemData for the item type's price text.
            if (data.currencyType == CurrencyType.Sefirah)
            {
                _iconPriceTextRenderer.text = data.price;
                _iconPriceTextRenderer.visible = true;
                _sefirahIconRenderer.visible = true;
                _textPriceTextRenderer.visible = false;
            }
            else
            {
                _textPriceTextRenderer.text = CRCashItemData.GetPriceText(data.itemType);
                _iconPriceTextRenderer.visible = false;
                _sefirahIconRenderer.visible = false;
                _textPriceTextRenderer.visible = true;
            }
            
            // A purchasable item shows the normal button with full-size white text. Otherwise both
            // button sprites are hidden and the text shrinks to 0.84 and turns yellow. The
            // collider is not touched, so a press still goes through whenever the button text is
            // non-empty.
            if (data.ableToPurchase)
            {
                _buttonTextRenderer.scaleFactor = 1.0f;
                _buttonTextRenderer.color = Color.white;
                _buttonNormalRenderer.visible = true;
                _buttonSelectRenderer.visible = false;
            }
            else
            {
                _buttonTextRenderer.scaleFactor = 0.84f;
                _buttonTextRenderer.color = Color.yellow;
                _buttonNormalRenderer.visible = false;
                _buttonSelectRenderer.visible = false;
            }
        }
        else
        {
            _selfTransform.gameObject.SetActiveRecursively(false);
        }
    }

    /// <summary>
    /// Touch and visibility are set independently, so the collider can be off while the panel stays
    /// visible.
    /// </summary>
    public void SetActivate(bool touchActive, bool objectActive)
    {
        _boxColliders.enabled = touchActive;
        _selfTransform.gameObject.SetActiveRecursively(objectActive);
    }

	public void SetBuildingController(BuildingController buildingController)
   	{
		_buildingController = buildingController;
   	}
	
	public void PressedButton(Vector3 position, TouchState state, Transform transform)
	{
		switch (state) {
		case TouchState.Began:

            // Reset on every new touch so that an earlier press cannot fire on End.
            _touchBegan = false;

            if (transform == null)
            {
                return;
            }

            // Empty button text means there is no action, so such a press is not tracked.
            if (transform == _buttonTransform && _buttonTextRenderer.text != string.Empty)
			{
                _touchBegan = true;
                _buttonSelectRenderer.visible = true;
            }

			break;
		case TouchState.Move:

            // While the press lasts, the highlight follows the finger on and off the button.
            if (_touchBegan)
            {
                if (transform == _buttonTransform)
                {
                    _buttonSelectRenderer.visible = true;
                }
                else
                {
                    _buttonSelectRenderer.visible = false;
                }
            }

			break;
		case TouchState.End:

            // Fires only when the release lands on the button; a release elsewhere just clears the
            // highlight. _touchBegan itself is reset on the next Began.
            if (_touchBegan)
            {
                _buttonSelectRenderer.visible = false;

                if (transform == _buttonTransform)
                {
                    if (_buttonTextRenderer.text != string.Empty)
                    {
                        _buildingController.DescriptionButtonDo();
                    }
                }
            }

			break;
		default:
			break;
		}
	}
}
