/*
 * Defines a data holder passed to description views, and a forge variant that carries one item's
 * name, user class, price, attack, defense, special abilities, button label and three purchase
 * flags, all read back through getters. It also defines a framed dialog placed at the rect's
 * corner with a z offset. Each ReleaseSelf drops the references it holds.
 */
using UnityEngine;
using EasyMotion2D;

public class DescriptionParamData
{
	public DescriptionParamData()
	{}

	public void ReleaseSelf()
	{}
}

public class ForgeDescParamData : DescriptionParamData
{
	private string _name;
	private string _usingClass;
	private int _price;
	private int _atkPower;
	private int _defPower;
	private string[] _specialAbilities;
	private string _buttonText;				// 하단 버튼에 들어갈 text. ex)대장간화살입수, 판매불가,...
	private bool _ableToPurchase;
	private bool _sefirahOnly;
	private bool _inventoryFull;				// 인벤토리가 꽉 찬 경우, 구매불가.. '창고가 꽉 찼습니다'를 띄운다.

	public ForgeDescParamData(string name, string usingClass, int price, int atkPower, int defPower, string[] specialAbilities, string buttonText, bool ableToPurchase, bool sefirahOnly, bool inventoryFull)
	{
		_name = name;
		_usingClass = usingClass;
		_price = price;
		_atkPower = atkPower;
		_defPower = defPower;
		_specialAbilities = specialAbilities;
		_buttonText = buttonText;
		_ableToPurchase = ableToPurchase;
		_sefirahOnly = sefirahOnly;
		_inventoryFull = inventoryFull;
	}

	/// <summary>
	/// Declared with new, so it hides the base method rather than overriding it. A call made
	/// through a DescriptionParamData reference runs the empty base version and leaves these fields
	/// set.
	/// </summary>
	public new void ReleaseSelf()
	{
		_name = null;
		_usingClass = null;
		if(_specialAbilities != null)
		{
			int length = _specialAbilities.Length;
			for(int i = 0; i < length; ++i)
			{
				_specialAbilities[i] = null;
			}

			_specialAbilities = null;
		}
		_buttonText = null;

		base.ReleaseSelf();
	}

	public string name
	{
		get{ return _name; }
	}
	public string usingClass
	{
		get{ return _usingClass; }
	}
	public int price
	{
		get{ return _price; }
	}
	public int atkPower
	{
		get{ return _atkPower; }
	}
	public int defPower
	{
		get{ return _defPower; }
	}
	public string[] specialAbilities
	{
		get{ return _specialAbilities; }
	}
	public string buttonText
	{
		get{ return _buttonText; }
	}
	public bool ableToPurchase
	{
		get{ return _ableToPurchase;}
	}
	public bool sefirahOnly
	{
		get{ return _sefirahOnly;}
	}
	public bool inventoryFull
	{
		get{ return _inventoryFull;}
	}

}

public class DescriptionDialog : FrameDialog
{
	public DescriptionDialog(Rect rect, Transform parent) : base( FrameType.DescriptionDialog, rect, Values.TOWN_INNER_BD_BG_COLOR, parent)
	{
		_selfTransform.name = "DescriptionDialog";
		// x and y come straight from rect with no centering, and z is set to 1.
		_selfTransform.localPosition = new Vector3(rect.x, rect.y, 1);
	}

	public void ReleaseSelf()
	{
		base.ReleaseSelf();
	}

}
