using UnityEngine;
using System;
using System.Collections.Generic;

[Serializable()]
public class ItemMerchantData
{
	public static readonly float SELL_PRICE_RATIO = 0.3f;	//판매가격 비율
	const int INVALID_SELL_PRICE = -1;						//잘못된 판매가격
	
	public bool _ableToBuying;			//상인에게 구매가능 여부
	public bool _sefirahOnly = false;			//상인 전용 아이템 여부
	public int _price;					//구매가격

	/// <summary>
	/// Stays -1 unless the serialized data sets it; the constructor never does, and sellPrice
	/// returns it unchanged.
	/// </summary>
	[SerializeField()]
	int _sellPrice = INVALID_SELL_PRICE;		//판매가격
	
	public int _allowStageNumber;	//해당 아이템이 구매, 판매 가능한 스테이지 번호

	public int sellPrice { get { return _sellPrice; } }

	//생성자
	public ItemMerchantData(bool ableToBuying, int price, int allowStageNumber)
	{
		_ableToBuying = ableToBuying;
		_price = price;
		_allowStageNumber = allowStageNumber;
	}

	public void ReleaseSelf(){}
}

[Serializable()]
public class ItemDropEp
{
	public bool _1_YG1 = false;			//00. Linga : Toilet(정발산역) - 
	public bool _2_YG2 = false;			//01. Linga : Home(은평집) - 
	public bool _3_YG3 = false;			//02. Linga : Alley(은평 골목) - 
	public bool _4_GD1 = false;			//03. Gold : Toilet(정발산역) - 
	public bool _5_GD2 = false;			//04. Gold : Inanna
	public bool _6_GD3 = false;			//05. Gold : Oubliette
	public bool _7_NF1 = false;			//06. New & Folder : Train(N15) - 
	public bool _8_NF2 = false;			//07. New & Folder : Toilet(지검) - 
	public bool _9_NF3 = false;			//08. New & Folder : Office(지검)
	public bool _10_NF_ARENA1 = false;	//09. New & Folder : Toilet(정발산역)
	public bool _11_NF_ARENA2 = false;	//10. New & Folder : Train(정발산역 예비)
	public bool _12_NF_Inanna = false;	//11. New & Folder : Inanna

	public void ReleaseSelf(){}
}

[Serializable()]
public class ItemData
{
    public int ImageId { get { return m_ImageId; } }
    [SerializeField()]
    int m_ImageId;

	[SerializeField()]
	ItemIndexType _id;		//아이템 인덱스

	[SerializeField()]
	int _spriteId;					//사용할 스프라이트 ID, Atlas/UI_item.png 파일기준 인덱스

	[SerializeField()]
	ItemUsingClassType _usingClass;	//사용 가능한 클래스
	
	[SerializeField()]
	ItemGradeType _gradeType;			//아이템 등급
	
	[SerializeField()]
	ClassType[] _allowableClasses = null;	//착용 가능 클래스, 복수 가능하므로 Array 사용
	
	/// <summary>
	/// 0 means no limit. Only a value of 1 produces the duplication text below.
	/// </summary>
	[SerializeField()]
	int _duplicationCount = 0;			//아이템 보유 불가능 개수, 0이면 제한없음


    [SerializeField()]
    string[] _descriptionKeys = null;          //아이템 설명

	[SerializeField()]
	List<PassiveAbility> _passiveAbilityList = null;			//패시브 능력 리스트

	[SerializeField()]
	ItemMerchantData _merchantData = null;		//상인 정보

	[SerializeField()]
	ItemDropEp _dropEpData = null;				//상인 판매정보
	
	
	public ItemIndexType id { get { return _id; } }
	public int spriteId { get { return _spriteId; } }
	public ItemUsingClassType usingClass { get { return _usingClass; } }
	public ItemGradeType gradeType { get { return _gradeType; } }
	public ClassType[] allowableClasses { get { return _allowableClasses; } }
	public int duplicationCount { get { return _duplicationCount; } }
    public string[] descriptionKeys { get { return _descriptionKeys; } }
	public List<PassiveAbility> passiveAbilityList { get { return _passiveAbilityList; } }
	public ItemMerchantData merchantData { get { return _merchantData; } }
	public ItemDropEp dropEpData { get { return _dropEpData; } }
	
	/// <summary>
	/// Null for any duplicationCount other than 1.
	/// </summary>
	public string descriptionForDuplication
	{
		get
		{
			string retString = null;
			
			if(duplicationCount == 1)
				retString = TextManager.GetText("ForbidDuplication_D");
			
			return retString;
		}
	}
	
	/// <summary>
	/// _passiveAbilityList must be non-null here, because foreach over a null list throws.
	/// </summary>
	public void Init()
	{
		foreach(PassiveAbility ability in _passiveAbilityList)
			ability.Init();
		
		// Empty arrays become null so that callers only need a null check.
		if(_allowableClasses != null && _allowableClasses.Length == 0)
			_allowableClasses = null;
		if(_descriptionKeys != null && _descriptionKeys.Length == 0)
			_descriptionKeys = null;
	}

	/// <summary>
	/// The getters hand out these same instances, so anyone still holding descriptionKeys sees its
	/// entries nulled here.
	/// </summary>
	public void ReleaseSelf () {
		if(_allowableClasses != null)
		{
			_allowableClasses = null;
		}
		if(_descriptionKeys != null)
		{
			for (int i = 0, imax = _descriptionKeys.Length; i < imax; ++i) {
				_descriptionKeys[i] = null;
			}
			_descriptionKeys = null;
		}
		if(_passiveAbilityList != null)
		{
			for(int i = 0, imax = _passiveAbilityList.Count; i < imax; ++i)
			{
				// Null entries are skipped rather than released.
				if(_passiveAbilityList[i] != null)
				{
					_passiveAbilityList[i].ReleaseSelf();
					_passiveAbilityList[i] = null;
				}
			}
			_passiveAbilityList = null;
		}
		if(_merchantData != null)
		{
			_merchantData.ReleaseSelf();
			_merchantData = null;
		}
		if(_dropEpData != null)
		{
			_dropEpData.ReleaseSelf();
			_dropEpData = null;
		}
	}
}
