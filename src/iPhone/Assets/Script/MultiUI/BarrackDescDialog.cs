/*
 * Shows the stats and description of whatever is picked in the barrack. A mercenary gets attack,
 * defence and HP values beside their icons, a skill slot gets a yellow name and its description,
 * and an item gets a yellow name with its attack value placed right after it. All text renderers
 * and icons are made once in the constructor at fixed offsets from the dialog rect, and SetText
 * then moves, shows or hides them for each entry type. The item layout is completed by the
 * two-argument CoroutineProxyCallback, which measures the name already set by SetText. ReleaseSelf
 * clears every renderer before the base release.
 */
using UnityEngine;
using EasyMotion2D;

/// <summary>
/// Barrack desc dialog.
/// </summary>
public class BarrackDescDialog : DescriptionDialog, ICoroutineProxy
{
	private BitmapFontTextRenderer _atkTextRenderer;
	private BitmapFontTextRenderer _defTextRenderer;
	private BitmapFontTextRenderer _hpTextRenderer;
	private BitmapFontTextRenderer _descTextRenderer;
	
	private SpriteRenderer _atkIcon;
	private SpriteRenderer _defIcon;
	private SpriteRenderer _hpIcon;
	
	private Transform _atkTextTransform;
	/// <summary>
	/// Attack text has two spots: the base spot for item and skill names, and the mercenary spot 40
	/// units further right, which clears the attack icon drawn at text_x + 20.
	/// </summary>
	private Vector3 _atkTextBasePostion;
	private Vector3 _atkTextMercPostion;
	
	private Transform _defTextTransform;
	private Vector3 _defTextBasePostion;
	
	private Vector3 _hpTextPostion;
	
	public BarrackDescDialog(Rect rect, Transform parent) : base(rect, parent)
	{
		// x_ratio is both the left inset and the drop from the top edge. For a rect at (0, 0) with
		// height 200, text_x is 24, title_y is 176 and description_y is 144. Each icon sits 20
		// units left of its text and 10 units lower.
		float x_ratio = 24f;
		float title_y_ratio = 32f;
		
		float text_x = rect.x + x_ratio;
		float title_y = rect.y + rect.height - x_ratio;
		float description_y = title_y - title_y_ratio;
		
		_atkTextBasePostion = new Vector3(text_x,				title_y,	0f); 
		_atkTextMercPostion	= new Vector3(text_x + 40f,			title_y,	0f);	
		_defTextBasePostion = new Vector3(text_x + 200f,		title_y,	0f);
		
		CRText crTextAtkText = new CRText(true, _atkTextBasePostion,							string.Empty, "NanumMyungjo", 30f, Color.white, 41, SpriteRendererAnchor.UpperLeft,				_selfTransform);
		_atkTextRenderer	= crTextAtkText.render;		_atkTextTransform	= crTextAtkText.selfTransform;
		
		CRText crTextDefText = new CRText(true, _defTextBasePostion,							string.Empty, "NanumMyungjo", 30f, Color.white, 41, SpriteRendererAnchor.UpperLeft,				_selfTransform);
		_defTextRenderer	= crTextDefText.render;		_defTextTransform	= crTextDefText.selfTransform;
		
		CRText crTextHPText = new CRText(true, new Vector3(text_x + 360f  ,					title_y,	0f),		string.Empty, "NanumMyungjo", 30f, Color.white, 41, SpriteRendererAnchor.UpperLeft,				_selfTransform);
		_hpTextRenderer		= crTextHPText.render;
		
		CRText crTextDescription = new CRText(true, new Vector3(text_x, description_y, 0f),		string.Empty, "NanumMyungjo", 26f, Color.white, 41, SpriteRendererAnchor.UpperLeft, 			_selfTransform);
		_descTextRenderer	= crTextDescription.render;
		
		CRSprite crSpriteAtkIcon = new CRSprite(true, new Vector3(text_x + 20f , title_y - 10f, 0f),				UISettingValues.atkIconData,	_selfTransform);
		_atkIcon			= crSpriteAtkIcon.render;
		
		CRSprite crSpriteDefIcon = new CRSprite(true, new Vector3(text_x + 180f, title_y - 10f, 0f),   				UISettingValues.defIconData,	_selfTransform);
		_defIcon			= crSpriteDefIcon.render;
		
		CRSprite crSpriteHpIcon = new CRSprite(true, new Vector3(text_x + 340f, title_y - 10f, 0f),		         	UISettingValues.hpIconData,	_selfTransform);
		_hpIcon				= crSpriteHpIcon.render;
	}

	public void ReleaseSelf()
	{
		// Each renderer is cleared and its field nulled before the base release, and the null
		// checks make a second call skip what is already gone.
		if(_atkTextRenderer != null)		{	_atkTextRenderer.Clear();		_atkTextRenderer	= null;	}
		if(_defTextRenderer != null)		{	_defTextRenderer.Clear();		_defTextRenderer	= null;	}
		if(_hpTextRenderer != null)			{	_hpTextRenderer.Clear();		_hpTextRenderer		= null;	}
		if(_descTextRenderer != null)		{	_descTextRenderer.Clear();		_descTextRenderer	= null;	}
		if(_atkIcon != null)				{	_atkIcon.Clear();				_atkIcon			= null;	}
		if(_defIcon != null)				{	_defIcon.Clear();				_defIcon			= null;	}
		if(_hpIcon != null)					{	_hpIcon.Clear();				_hpIcon				= null;	}
		
		_atkTextTransform		= null;
		_defTextTransform		= null;
		
		base.ReleaseSelf();
	}
	
	public void SetText(BarrackDescParamData data)
	{
		if(data != null)
		{
			// Def text scale and position are reset here because the item callback shrinks it to
			// 0.8 and moves it next to the item name.
			if(data.paramType == BarrackDescDataType.MercEntry || data.paramType == BarrackDescDataType.MercInven)
			{
				_atkIcon.visible			= true;
				_defIcon.visible			= true;
				_hpIcon.visible				= true;
				
				_atkTextRenderer.text		= ": " + data.atkPower;
				_atkTextRenderer.color		= Color.white;
				_defTextRenderer.text 		= ": " + data.defPower;
				_hpTextRenderer.text		= ": " + data.healthPoint;
				
				_descTextRenderer.text 		= data.description;
				_defTextRenderer.scaleFactor = 1f;
				_atkTextTransform.localPosition = _atkTextMercPostion;
				_defTextTransform.localPosition = _defTextBasePostion;
				return;
			}
			else if(data.paramType == BarrackDescDataType.Item)
			{
				// Only the name is set here; the icons, def text and description are left for the
				// callback.
				_atkTextTransform.localPosition = _atkTextBasePostion;
				
				_atkTextRenderer.text		= data.name;
				_atkTextRenderer.color		= Color.yellow;
				_defTextRenderer.visible	= false;
				
				// The data and this dialog go to the proxy, and def text stays hidden until the
				// callback shows it again.
				CoroutineProxy.instance.StartCoroutineProxy(string.Empty, 0f, false, data, this);
				return;
			}
			else if(data.paramType == BarrackDescDataType.SkillSlot)
			{
				_atkTextRenderer.text		= data.name;
				_atkTextRenderer.color		= Color.yellow;
				_defTextRenderer.text 		= string.Empty;
				_hpTextRenderer.text		= string.Empty;
				
				_descTextRenderer.text 		= data.description;
				_defTextRenderer.scaleFactor 	= 1f;
				_atkTextTransform.localPosition = _atkTextBasePostion;
				_defTextTransform.localPosition = _defTextBasePostion;
				
				_atkIcon.visible			= false;
				_defIcon.visible			= false;
				_hpIcon.visible				= false;
				return;
			}
		}
		
		// Null data or a type matching no branch ends here, blanking every text and hiding all
		// icons.
		_atkTextRenderer.text		= string.Empty;
		_descTextRenderer.text 		= string.Empty;
		
		_defTextRenderer.text 		= string.Empty;
		_hpTextRenderer.text		= string.Empty;
		
		_atkIcon.visible			= false;
		_defIcon.visible			= false;
		_hpIcon.visible				= false;
	}
	
	public void CoroutineProxyCallback(string methodName) { }
	public void CoroutineProxyCallback(string methodName, object paramData)
	{
		BarrackDescParamData data = (BarrackDescParamData)paramData;
		
		_atkIcon.visible			= false;
		_defIcon.visible			= false;
		_hpIcon.visible				= false;
		
		// For an item, def text carries the attack value, drawn smaller beside the name.
		_defTextRenderer.text 		= data.atkPower;
		_hpTextRenderer.text		= string.Empty;
		
		_descTextRenderer.text 		= data.description;
		_defTextRenderer.scaleFactor = 0.8f;
		// Example: if the name's bounding width is 100, def text starts at base x + 108 and 4
		// units below the title line.
		_defTextTransform.localPosition = new Vector3(_atkTextBasePostion.x + _atkTextRenderer.boundingAABB.position.width + 8f,
													  _atkTextBasePostion.y - 4f);
		
		_defTextRenderer.visible 	= true;
	}
}
