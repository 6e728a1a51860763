/*
 * Holds one save slot's progress as public fields: mercenary stats and equipment, the item bag,
 * per-area stage open states, map scroll positions and counters. It also offers the queries and
 * edits made on them. A new slot comes from the parameterless constructor through Init, and an
 * older slot is rebuilt by the copy constructor, which allocates current-size arrays and copies
 * old values. Mercenary arrays are parallel and indexed by a MercenaryId cast to int. The bag
 * queries assume _ownItems is packed, with filled slots before every None; AddItem, and RemoveItem
 * with fillUp, keep it that way.
 */
using System;
using System.Xml.Serialization;

public class SaveData {

	/// <summary>
	/// Slot format number, compared with GameManager's slotSaveDataVersion; the copy constructor
	/// switches on it to choose a migration.
	/// </summary>
	public int _version;

	public int _tipLevel;
	/// <summary>
	/// Private and exposed only through a get-only property, so XmlSerializer, which handles public
	/// fields and settable properties, writes neither; a deserialized instance keeps the value Init
	/// set.
	/// </summary>
	private string _createTime;
	public float _playingTime; //min

	public int[] _mercenariesLevel;
	public int[] _mercenariesExp;
	public bool[]  _mercenariesHired;
	public bool[] _mercenariesHirable;
	public bool[] _mercenariesHirableAlarm;
	/// <summary>
	/// Four party slots. Init fills them with None except slot 0, and GetNumOfEntriedMercenary
	/// stops at the first None after slot 0.
	/// </summary>
	public MercenaryId[] _entryMercenary;

	public ItemIndexType[] _mercenariesItemWeapon;
	public ItemIndexType[] _mercenariesItemArmor;
	public ItemIndexType[] _mercenariesItemAcc0;
	public ItemIndexType[] _mercenariesItemAcc1;
	public ItemIndexType[] _mercenariesItemAcc2;

	/// <summary>
	/// Item bag of ITEMBAG_SIZE slots, where ItemIndexType.None marks a free slot.
	/// </summary>
	public ItemIndexType[] _ownItems;

	public ProlougeState _isProloguePlayed;
	public bool _areaOpenGD;
	public bool _areaOpenNF;
	public bool _gameCleared;

	/// <summary>
	/// Lengths are fixed in Init and ApplyOldData (normal stages: YG 15, GD 13, NF 19).
	/// GetStageOpenDataArray maps area, stage type and parent stage to one of these arrays.
	/// </summary>
	public StageOpenType[] _stageOpenNormalYG;
	public StageOpenType[] _stageOpenInfiniteYG;
	public StageOpenType[] _stageOpenSub5YG;
	public StageOpenType[] _stageOpenSub12YG;

	public StageOpenType[] _stageOpenNormalGD;
	public StageOpenType[] _stageOpenInfiniteGD;
	public StageOpenType[] _stageOpenSub12GD;

	public StageOpenType[] _stageOpenNormalNF;
	public StageOpenType[] _stageOpenInfiniteNF;
	public StageOpenType[] _stageOpenSub2NF;
	public StageOpenType[] _stageOpenSub7NF;

	public float _stageSelectYGPosX;
	public float _stageSelectYGPosY;
	public float _stageSelectGDPosX;
	public float _stageSelectGDPosY;
	public float _stageSelectNFPosX;
	public float _stageSelectNFPosY;
	public int _progressStageLevel;
	public StageSelectAreaType _currentStageArea;
	
	public bool _onceScrollingTownStreet;
	public bool _onceMsgShowBarrack;
	public bool _onceMsgShowForge;
	public bool _onceMsgShowHallOfFame;
	public bool _onceMsgShowPub;
	public bool _onceMsgShowBlackMarket;
	
	public int _clearStageCountTotal;
	public int _clearStageCountYG;
	public int _clearStageCountGD;
	public int _clearStageCountNF;

	/// <summary>
	/// XmlSerializer requires this parameterless constructor, so deserialization runs Init first
	/// and then overwrites the serialized fields.
	/// </summary>
	public SaveData()
	{
		Init();
	}

	/// <summary>
	/// Versions 0, 1 and 2 all end in ApplyOldData. Any other version only logs an error and leaves
	/// every array null and every number zero.
	/// </summary>
	public SaveData(SaveData oldData)
	{
		int version = oldData._version;
		switch(version)
		{
			case 0:
				RegenerateFromVersion0(oldData);
				break;
			case 1:				
			case 2:
				RegenerateFromVersion1(oldData);
				break;
			default:
				CRLog.Error("Wrong SlotSaveData Version");
				break;
		}
	}

	/// <summary>
	/// Afterwards, methods that index these arrays throw NullReferenceException, while
	/// GetHiredMercenaryCount checks for null and returns 0.
	/// </summary>
	public void ReleaseSelf()
	{
		_mercenariesLevel = null;
		_mercenariesExp = null;
		_mercenariesHired = null;
		_mercenariesHirable = null;
		_mercenariesHirableAlarm = null;
		_entryMercenary = null;
		_mercenariesItemWeapon = null;
		_mercenariesItemArmor = null;
		_mercenariesItemAcc0 = null;
		_mercenariesItemAcc1 = null;
		_mercenariesItemAcc2 = null;

		_ownItems = null;

		_stageOpenNormalYG = null;
		_stageOpenInfiniteYG = null;
		_stageOpenSub5YG = null;
		_stageOpenSub12YG = null;
		_stageOpenNormalGD = null;
		_stageOpenInfiniteGD = null;
		_stageOpenSub12GD = null;
		_stageOpenNormalNF = null;
		_stageOpenInfiniteNF = null;
		_stageOpenSub2NF = null;
		_stageOpenSub7NF = null;

	}
	
	public string createTime
	{
		get
		{
			return _createTime;
		}
	}

	/// <summary>
	/// Gives false for both an older and a newer slot number.
	/// </summary>
	public bool IsLastestVersion()
	{
		int gameVersion = GameManager.instance.slotSaveDataVersion;
		if(_version == gameVersion)
		    return true;
		return false;
	}

	public int GetHiredMercenaryCount()
	{
		if(_mercenariesHired == null)
		    return 0;
		int count = 0;
		foreach(bool hired in _mercenariesHired)
		{
			if(hired) count++;
		}
		return count;
	}
	
	public void UpdateVersion()
	{
		_version = GameManager.instance.slotSaveDataVersion;
	}

	private void RegenerateFromVersion0(SaveData oldData)
	{
		ApplyOldData(oldData);
	}

	private void RegenerateFromVersion1(SaveData oldData)
	{
		ApplyOldData(oldData);
	}

	private void RegenerateFromVersion2(SaveData oldData)
	{
		ApplyOldData(oldData);
	}


	/// <summary>
	/// Each copy loop runs to the new array's length, so every old array must be at least that long
	/// or the read throws IndexOutOfRangeException. The Aaron hired flag set below is overwritten
	/// by the copied _mercenariesHired.
	/// </summary>
	private void ApplyOldData(SaveData oldData)
	{
		_version = GameManager.instance.slotSaveDataVersion;

		int tot = Values.MAXNUMOF_MERCENARY;
		_mercenariesLevel = new int[tot];
		_mercenariesExp = new int[tot];
		_mercenariesHired = new bool[tot];
		_mercenariesHirable = new bool[tot];
		_mercenariesHirableAlarm = new bool[tot];
		_entryMercenary = new MercenaryId[4];
		_mercenariesItemWeapon = new ItemIndexType[tot];
		_mercenariesItemArmor = new ItemIndexType[tot];
		_mercenariesItemAcc0 = new ItemIndexType[tot];
		_mercenariesItemAcc1 = new ItemIndexType[tot];
		_mercenariesItemAcc2 = new ItemIndexType[tot];
		_mercenariesHired[(int)MercenaryId.Aaron] = true;
		_ownItems = new ItemIndexType[Values.ITEMBAG_SIZE];
		_stageOpenNormalYG = new StageOpenType[15];
		_stageOpenSub5YG = new StageOpenType[4];
		_stageOpenSub12YG = new StageOpenType[5];
		_stageOpenInfiniteYG = new StageOpenType[1];
		_stageOpenNormalGD = new StageOpenType[13];
		_stageOpenSub12GD = new StageOpenType[8];
		_stageOpenInfiniteGD = new StageOpenType[1];
		_stageOpenNormalNF = new StageOpenType[19];
		_stageOpenSub2NF = new StageOpenType[3];
		_stageOpenSub7NF = new StageOpenType[1];
		_stageOpenInfiniteNF = new StageOpenType[2];

		_tipLevel = oldData._tipLevel;
		_createTime = oldData.createTime;
		_playingTime = oldData._playingTime;
		for(int i=0, size=_mercenariesLevel.Length; i<size; i++)
		    _mercenariesLevel[i] = oldData._mercenariesLevel[i];
		for(int i=0, size=_mercenariesExp.Length; i<size; i++)
		    _mercenariesExp[i] = oldData._mercenariesExp[i];
		for(int i=0, size=_mercenariesHired.Length; i<size; i++)
		    _mercenariesHired[i] = oldData._mercenariesHired[i];
		for(int i=0, size=_mercenariesHirable.Length; i<size; i++)
		    _mercenariesHirable[i] = oldData._mercenariesHirable[i];
		for(int i=0, size=_mercenariesHirableAlarm.Length; i<size; i++)
		    _mercenariesHirableAlarm[i] = oldData._mercenariesHirableAlarm[i];
		for(int i=0, size=_entryMercenary.Length; i<size; i++)
		    _entryMercenary[i] = oldData._entryMercenary[i];
		for(int i=0, size=_mercenariesItemWeapon.Length; i<size; i++)
		    _mercenariesItemWeapon[i] = oldData._mercenariesItemWeapon[i];
		for(int i=0, size=_mercenariesItemArmor.Length; i<size; i++)
		    _mercenariesItemArmor[i] = oldData._mercenariesItemArmor[i];
		for(int i=0, size=_mercenariesItemAcc0.Length; i<size; i++)
		    _mercenariesItemAcc0[i] = oldData._mercenariesItemAcc0[i];
		for(int i=0, size=_mercenariesItemAcc1.Length; i<size; i++)
		    _mercenariesItemAcc1[i] = oldData._mercenariesItemAcc1[i];
		for(int i=0, size=_mercenariesItemAcc2.Length; i<size; i++)
		    _mercenariesItemAcc2[i] = oldData._mercenariesItemAcc2[i];
		for(int i=0, size=_ownItems.Length; i<size; i++)
		    _ownItems[i] = oldData._ownItems[i];
		_isProloguePlayed = oldData._isProloguePlayed;
		_areaOpenGD = oldData._areaOpenGD;
		_areaOpenNF = oldData._areaOpenNF;
		_gameCleared = oldData._gameCleared;
		for(int i=0, size=_stageOpenNormalYG.Length; i<size; i++)
		    _stageOpenNormalYG[i] = oldData._stageOpenNormalYG[i];
		for(int i=0, size=_stageOpenInfiniteYG.Length; i<size; i++)
		    _stageOpenInfiniteYG[i] = oldData._stageOpenInfiniteYG[i];
		for(int i=0, size=_stageOpenSub5YG.Length; i<size; i++)
		    _stageOpenSub5YG[i] = oldData._stageOpenSub5YG[i];
		for(int i=0, size=_stageOpenSub12YG.Length; i<size; i++)
		    _stageOpenSub12YG[i] = oldData._stageOpenSub12YG[i];
		for(int i=0, size=_stageOpenNormalGD.Length; i<size; i++)
		    _stageOpenNormalGD[i] = oldData._stageOpenNormalGD[i];
		for(int i=0, size=_stageOpenInfiniteGD.Length; i<size; i++)
		    _stageOpenInfiniteGD[i] = oldData._stageOpenInfiniteGD[i];
		for(int i=0, size=_stageOpenSub12GD.Length; i<size; i++)
		    _stageOpenSub12GD[i] = oldData._stageOpenSub12GD[i];
	
		// This loop runs to the old length instead, which must not exceed 19; new entries beyond
		// it keep StageOpenType's default value.
		for(int i=0, size=oldData._stageOpenNormalNF.Length; i<size; i++)
			_stageOpenNormalNF[i] = oldData._stageOpenNormalNF[i];
		// If old NF normal stage 17 is Clear or ClearMisun, every infinite NF slot opens,
		// including a last slot the old array lacked: old length 1 and new length 2 give two Open
		// slots. Otherwise old states are copied and an extra slot stays default.
		int sizeofOldData_stageOpenInfiniteNF = oldData._stageOpenInfiniteNF.Length;
		if(oldData._stageOpenNormalNF[17] == StageOpenType.Clear || oldData._stageOpenNormalNF[17] == StageOpenType.ClearMisun)
		{
			//open all infinity stage
			for(int i=0;i<sizeofOldData_stageOpenInfiniteNF;i++)
			{
				CRLog.L("In Now!!! Clear ->" + oldData._stageOpenNormalNF[17]);
				_stageOpenInfiniteNF[i] = StageOpenType.Open; 
			}
			_stageOpenInfiniteNF[_stageOpenInfiniteNF.Length - 1] = StageOpenType.Open; 
		}else{
			for(int i=0;i<sizeofOldData_stageOpenInfiniteNF;i++)
			{
				CRLog.L("In Now!!!" + oldData._stageOpenInfiniteNF[i]);
				_stageOpenInfiniteNF[i] = oldData._stageOpenInfiniteNF[i];
			} 
		}
		for(int i=0, size=_stageOpenSub2NF.Length; i<size; i++)
		    _stageOpenSub2NF[i] = oldData._stageOpenSub2NF[i];
		for(int i=0, size=_stageOpenSub7NF.Length; i<size; i++)
		    _stageOpenSub7NF[i] = oldData._stageOpenSub7NF[i];

		_stageSelectYGPosX = oldData._stageSelectYGPosX;
		_stageSelectYGPosY = oldData._stageSelectYGPosY;
		_stageSelectGDPosX = oldData._stageSelectGDPosX;
		_stageSelectGDPosY = oldData._stageSelectGDPosY;
		_stageSelectNFPosX = oldData._stageSelectNFPosX;
		_stageSelectNFPosY = oldData._stageSelectNFPosY;
		_progressStageLevel = oldData._progressStageLevel;
		_currentStageArea = oldData._currentStageArea;
		
		_onceScrollingTownStreet = oldData._onceScrollingTownStreet;
		_onceMsgShowBarrack = oldData._onceMsgShowBarrack;
		_onceMsgShowForge = oldData._onceMsgShowForge;
		_onceMsgShowHallOfFame = oldData._onceMsgShowHallOfFame;
		_onceMsgShowPub = oldData._onceMsgShowPub;
		_onceMsgShowBlackMarket = oldData._onceMsgShowBlackMarket;
		
		_clearStageCountTotal = oldData._clearStageCountTotal;
		_clearStageCountYG = oldData._clearStageCountYG;
		_clearStageCountGD = oldData._clearStageCountGD;
		_clearStageCountNF = oldData._clearStageCountNF;
	}

	/// <summary>
	/// Gives every mercenary level 1, no equipment and no hire, except Aaron, who is hired and in
	/// party slot 0; the bag is all None. Stage arrays are only allocated, so their entries hold
	/// StageOpenType's default value.
	/// </summary>
	public void Init()
	{
		_version = GameManager.instance.slotSaveDataVersion;

		// Local creation time in yyMMdd HH:mm form.
		_createTime = DateTime.Now.ToString("yyMMdd HH:mm");
		_playingTime = 0f;
		_progressStageLevel = 0;
		_isProloguePlayed = ProlougeState.NonPlay;

		//Mercenary Data Init
		int tot = Values.MAXNUMOF_MERCENARY;
		_mercenariesLevel = new int[tot];
		_mercenariesExp = new int[tot];
		_mercenariesHired = new bool[tot];
		_mercenariesHirable = new bool[tot];
		_mercenariesHirableAlarm = new bool[tot];
		_entryMercenary = new MercenaryId[4];
		for(int i=0; i<4; i++)
			_entryMercenary[i] = MercenaryId.None;
		_entryMercenary[0] = MercenaryId.Aaron;
		_mercenariesItemWeapon = new ItemIndexType[tot];
		_mercenariesItemArmor = new ItemIndexType[tot];
		_mercenariesItemAcc0 = new ItemIndexType[tot];
		_mercenariesItemAcc1 = new ItemIndexType[tot];
		_mercenariesItemAcc2 = new ItemIndexType[tot];

		for(int i=0; i<tot; i++)
		{
			_mercenariesLevel[i] = 1;
			_mercenariesExp[i] = 0;
			_mercenariesHired[i] = false;
			_mercenariesHirable[i] = false;
			_mercenariesHirableAlarm[i] = false;
			_mercenariesItemWeapon[i] = ItemIndexType.None;
			_mercenariesItemArmor[i] = ItemIndexType.None;
			_mercenariesItemAcc0[i] = ItemIndexType.None;
			_mercenariesItemAcc1[i] = ItemIndexType.None;
			_mercenariesItemAcc2[i] = ItemIndexType.None;
		}
		_mercenariesHired[(int)MercenaryId.Aaron] = true;

		int itemTot = Values.ITEMBAG_SIZE;
		_ownItems = new ItemIndexType[itemTot];
		for(int i=0; i<itemTot; i++)
			_ownItems[i] = ItemIndexType.None;
		

		_stageOpenNormalYG = new StageOpenType[15];
		_stageOpenSub5YG = new StageOpenType[4];
		_stageOpenSub12YG = new StageOpenType[5];
		_stageOpenInfiniteYG = new StageOpenType[1];	
		_stageOpenNormalGD = new StageOpenType[13];
		_stageOpenSub12GD = new StageOpenType[8];
		_stageOpenInfiniteGD = new StageOpenType[1];
		_stageOpenNormalNF = new StageOpenType[19];
		_stageOpenSub2NF = new StageOpenType[3];
		_stageOpenSub7NF = new StageOpenType[1];
		_stageOpenInfiniteNF = new StageOpenType[2];
		_stageSelectYGPosX = 480f;
		_stageSelectYGPosY = 320f;
		_stageSelectGDPosX = 480f;
		_stageSelectGDPosY = 700f;
		_stageSelectNFPosX = 480f;
		_stageSelectNFPosY = 320f;
	}

	/// <summary>
	/// Sets progress as if the 1-based stage level of the area were reached. Earlier normal stages
	/// become ClearMisun, stage level-1 becomes Open, and earlier areas are fully cleared and
	/// opened. _progressStageLevel counts normal stages across areas, YG 15 then GD 13: GD level 3
	/// gives 15+3-1 = 17, and NF level 1 gives 28. Level 0 or below changes nothing.
	/// </summary>
	private void SetStageApproched(StageSelectAreaType area, int level)
	{
		if(level > 0)
		{
			_isProloguePlayed = ProlougeState.DirectionComplete;
			switch(area)
			{
				case StageSelectAreaType.YGArea:
					for(int i=0; i<level-1; i++)
						_stageOpenNormalYG[i] = StageOpenType.ClearMisun;
					_stageOpenNormalYG[level-1] = StageOpenType.Open;
					_progressStageLevel = level-1;
					break;
				case StageSelectAreaType.GDArea:
					for(int i=0; i<15; i++)
						_stageOpenNormalYG[i] = StageOpenType.ClearMisun;
					_areaOpenGD = true;
					for(int i=0; i<level-1; i++)
						_stageOpenNormalGD[i] = StageOpenType.ClearMisun;
					_stageOpenNormalGD[level-1] = StageOpenType.Open;
					_progressStageLevel = 15 + level-1;
					break;
				case StageSelectAreaType.NFArea:
					for(int i=0; i<15; i++)
						_stageOpenNormalYG[i] = StageOpenType.ClearMisun;
					_areaOpenGD = true;
					for(int i=0; i<13; i++)
						_stageOpenNormalGD[i] = StageOpenType.ClearMisun;
					_areaOpenNF = true;
					for(int i=0; i<level-1; i++)
						_stageOpenNormalNF[i] = StageOpenType.ClearMisun;
					_progressStageLevel = 28 + level-1;
					_stageOpenNormalNF[level-1] = StageOpenType.Open;
					break;
			}

			// Aaron and Harry are hired, placed in the first two party slots, and have their
			// hirable and alarm flags cleared.
			if(level >= 1)
			{
				_entryMercenary[0] = MercenaryId.Aaron;
				_entryMercenary[1] = MercenaryId.Harry;
				_mercenariesHired[(int)MercenaryId.Aaron] = true;
				_mercenariesHired[(int)MercenaryId.Harry] = true;
				_mercenariesHirable[(int)MercenaryId.Aaron] = false;
				_mercenariesHirable[(int)MercenaryId.Harry] = false;
				_mercenariesHirableAlarm[(int)MercenaryId.Aaron] = false;
				_mercenariesHirableAlarm[(int)MercenaryId.Harry] = false;
			}
		}
	}

	/// <summary>
	/// Fills the slot with an end-game setup: every mercenary hired at level 70, a fixed party, and
	/// equipment for seven mercenaries. It also writes 32 bag items from slot 0, so ITEMBAG_SIZE
	/// must be at least 32; slots past 31 keep their contents.
	/// </summary>
	public void ApplyDemoData()
	{
		for(int i=0;i<Values.MAXNUMOF_MERCENARY;i++)
		{
			_mercenariesLevel[i] = 70;
			_mercenariesHired[i] = true;
			_mercenariesHirable[i] = false;
			_mercenariesHirableAlarm[i] = false;
		}
		_entryMercenary[0] = MercenaryId.Harry;
		_entryMercenary[1] = MercenaryId.Angela;
		_entryMercenary[2] = MercenaryId.Olga;
		_entryMercenary[3] = MercenaryId.Lisianthus;
		_mercenariesItemWeapon[(int)MercenaryId.Aaron] = ItemIndexType.Arondight;
		_mercenariesItemWeapon[(int)MercenaryId.Azra] = ItemIndexType.Arondight;
		_mercenariesItemWeapon[(int)MercenaryId.Harry] = ItemIndexType.Laevateinn;
		_mercenariesItemWeapon[(int)MercenaryId.Konrad] = ItemIndexType.Epeiros;
		_mercenariesItemWeapon[(int)MercenaryId.Hilda] = ItemIndexType.IgnisRod;
		_mercenariesItemWeapon[(int)MercenaryId.Angela] = ItemIndexType.IgnisRod;
		_mercenariesItemWeapon[(int)MercenaryId.Olga] = ItemIndexType.Ganbantein;
		_mercenariesItemArmor[(int)MercenaryId.Aaron] = ItemIndexType.LionheartArmor;
		_mercenariesItemArmor[(int)MercenaryId.Azra] = ItemIndexType.LionheartArmor;
		_mercenariesItemArmor[(int)MercenaryId.Harry] = ItemIndexType.LionheartArmor;
		_mercenariesItemArmor[(int)MercenaryId.Konrad] = ItemIndexType.BloodArmor;
        _mercenariesItemArmor[(int)MercenaryId.Hilda] = ItemIndexType.BlacknightRobe;
		_mercenariesItemArmor[(int)MercenaryId.Angela] = ItemIndexType.BlacknightRobe;
		_mercenariesItemArmor[(int)MercenaryId.Olga] = ItemIndexType.BlacknightRobe;
		int idx = 0;
		_ownItems[idx++] = ItemIndexType.Azoth;
		_ownItems[idx++] = ItemIndexType.Balisarda;
		_ownItems[idx++] = ItemIndexType.Mysteltainn;
		_ownItems[idx++] = ItemIndexType.PoisonSword;
		_ownItems[idx++] = ItemIndexType.Aranruth;
		_ownItems[idx++] = ItemIndexType.SpiritBow;
		_ownItems[idx++] = ItemIndexType.Kerykeion;
		_ownItems[idx++] = ItemIndexType.CrimsonBlade;
		_ownItems[idx++] = ItemIndexType.Jamadahar;
		_ownItems[idx++] = ItemIndexType.LionheartArmor;
		_ownItems[idx++] = ItemIndexType.ImmortalArmor;
		_ownItems[idx++] = ItemIndexType.BloodArmor;
		_ownItems[idx++] = ItemIndexType.LavolasArmor;
		_ownItems[idx++] = ItemIndexType.BlacknightRobe;
		_ownItems[idx++] = ItemIndexType.DumnezeulRobe;
		_ownItems[idx++] = ItemIndexType.MortalArmor;
		_ownItems[idx++] = ItemIndexType.DestructionArmor;
		_ownItems[idx++] = ItemIndexType.ImmortalRobe;
		_ownItems[idx++] = ItemIndexType.Inabeleth;
		_ownItems[idx++] = ItemIndexType.Inavalefor;
		_ownItems[idx++] = ItemIndexType.Inamarbas;
		_ownItems[idx++] = ItemIndexType.Inabuer;
		_ownItems[idx++] = ItemIndexType.Inavassago;
		_ownItems[idx++] = ItemIndexType.Inacusion;
		_ownItems[idx++] = ItemIndexType.Inaagares;
		_ownItems[idx++] = ItemIndexType.Inasitri;
		_ownItems[idx++] = ItemIndexType.NecklaceOfAzda;
		_ownItems[idx++] = ItemIndexType.NecklaceOfAzda;
		_ownItems[idx++] = ItemIndexType.EarringOfAriman;
		_ownItems[idx++] = ItemIndexType.EarringOfAriman;
		_ownItems[idx++] = ItemIndexType.BlessOfAias;
		_ownItems[idx++] = ItemIndexType.BlessOfAias;

		// All normal and sub stages become ClearMisun except YG stage 0, which is Clear. YG and GD
		// infinite stages are Close, while both NF infinite stages are Clear.
		StageOpenType clear_misun = StageOpenType.ClearMisun;
		_isProloguePlayed = ProlougeState.DirectionComplete;
		for(int i=0;i<15;i++)
		    _stageOpenNormalYG[i] = clear_misun;
		_stageOpenNormalYG[0] = StageOpenType.Clear;
		for(int i=0;i<4;i++)
		    _stageOpenSub5YG[i] = clear_misun;
		for(int i=0;i<5;i++)
		    _stageOpenSub12YG[i] = clear_misun;
		for(int i=0;i<1;i++)
		    _stageOpenInfiniteYG[i] = StageOpenType.Close;
		_areaOpenGD = true;
		for(int i=0;i<13;i++)
		    _stageOpenNormalGD[i] = clear_misun;
		for(int i=0;i<8;i++)
		    _stageOpenSub12GD[i] = clear_misun;
		for(int i=0;i<1;i++)
		    _stageOpenInfiniteGD[i] = StageOpenType.Close;

		_areaOpenNF = true;
		for(int i=0;i<19;i++)
		    _stageOpenNormalNF[i] = clear_misun;
		for(int i=0;i<3;i++)
		    _stageOpenSub2NF[i] = clear_misun;
		for(int i=0;i<1;i++)
		    _stageOpenSub7NF[i] = clear_misun;
		for(int i=0;i<2;i++)
		    _stageOpenInfiniteNF[i] = StageOpenType.Clear;

		// 47 is the total normal stage count, 15 + 13 + 19.
		_progressStageLevel = 47;
	}

	/// <summary>
	/// Uses the same stage layout as ApplyDemoData except that both NF infinite stages are Close.
	/// Mercenaries get level 35. Equipment is written by raw indexes 2, 5, 7 and 9, which must be
	/// below MAXNUMOF_MERCENARY.
	/// </summary>
	public void ApplyAllClearData()
	{
		for(int i=0;i<Values.MAXNUMOF_MERCENARY;i++)
		{
			_mercenariesLevel[i] = 35;
			_mercenariesHired[i] = true;
			_mercenariesHirable[i] = false;
			_mercenariesHirableAlarm[i] = false;
		}
		_entryMercenary[0] = MercenaryId.Harry;
		_entryMercenary[1] = MercenaryId.Hilda;
		_entryMercenary[2] = MercenaryId.Azra;
		_entryMercenary[3] = MercenaryId.Angela;
		_mercenariesItemWeapon[2] = ItemIndexType.Laevateinn;
		_mercenariesItemWeapon[9] = ItemIndexType.Ganbantein;
		_mercenariesItemWeapon[5] = ItemIndexType.Epeiros;
		_mercenariesItemWeapon[7] = ItemIndexType.IgnisRod;
		_mercenariesItemArmor[2] = ItemIndexType.ImmortalArmor;
		_mercenariesItemArmor[9] = ItemIndexType.DumnezeulRobe;
	    _mercenariesItemArmor[5] = ItemIndexType.LavolasArmor;
		_mercenariesItemArmor[7] = ItemIndexType.DumnezeulRobe;
		_ownItems[0] = ItemIndexType.Arondight;
		_ownItems[1] = ItemIndexType.Laevateinn;
		_ownItems[2] = ItemIndexType.Epeiros;
		_ownItems[3] = ItemIndexType.IgnisRod;
		_ownItems[4] = ItemIndexType.Mysteltainn;
		_ownItems[5] = ItemIndexType.Ganbantein;
		_ownItems[6] = ItemIndexType.Balisarda;
		_ownItems[7] = ItemIndexType.Azoth;
		
		StageOpenType clear_misun = StageOpenType.ClearMisun;
		_isProloguePlayed = ProlougeState.DirectionComplete;
		for(int i=0;i<15;i++)
		    _stageOpenNormalYG[i] = clear_misun;
		_stageOpenNormalYG[0] = StageOpenType.Clear;
		for(int i=0;i<4;i++)
		    _stageOpenSub5YG[i] = clear_misun;
		for(int i=0;i<5;i++)
		    _stageOpenSub12YG[i] = clear_misun;
		for(int i=0;i<1;i++)
		    _stageOpenInfiniteYG[i] = StageOpenType.Close;
		_areaOpenGD = true;
		for(int i=0;i<13;i++)
		    _stageOpenNormalGD[i] = clear_misun;
		for(int i=0;i<8;i++)
		    _stageOpenSub12GD[i] = clear_misun;
		for(int i=0;i<1;i++)
		    _stageOpenInfiniteGD[i] = StageOpenType.Close;

		_areaOpenNF = true;
		for(int i=0;i<19;i++)
		    _stageOpenNormalNF[i] = clear_misun;
		for(int i=0;i<3;i++)
		    _stageOpenSub2NF[i] = clear_misun;
		for(int i=0;i<1;i++)
		    _stageOpenSub7NF[i] = clear_misun;
		for(int i=0;i<2;i++)
		    _stageOpenInfiniteNF[i] = StageOpenType.Close;

		_progressStageLevel = 47;
	}

	/// <summary>
	/// Returns the live array, not a copy, so writes through the result change this slot. Normal
	/// and Boss share one array, and Sub picks by parent stage (YG 5 or 12, GD 12, NF 2 or 7). Any
	/// other combination, such as YG Sub with parent 7, returns null.
	/// </summary>
	public StageOpenType[] GetStageOpenDataArray(StageSelectAreaType areaType, StageType stageType, int parentStage)
	{
		switch(areaType)
		{
		case StageSelectAreaType.YGArea:
			switch(stageType)
			{
			case StageType.Normal: case StageType.Boss:
				return _stageOpenNormalYG;
			case StageType.Infinite:
				return _stageOpenInfiniteYG;
			case StageType.Sub:
				switch(parentStage)
				{
				case 5:
					return _stageOpenSub5YG;
				case 12:
					return _stageOpenSub12YG;
				}
				break;
			}
			break;
		case StageSelectAreaType.GDArea:
			switch(stageType)
			{
			case StageType.Normal: case StageType.Boss:
				return _stageOpenNormalGD;
			case StageType.Infinite:
				return _stageOpenInfiniteGD;
			case StageType.Sub:
				switch(parentStage)
				{
				case 12:
					return _stageOpenSub12GD;
				}
				break;
			}
			break;

		case StageSelectAreaType.NFArea:
			switch(stageType)
			{
			case StageType.Normal: case StageType.Boss:
				return _stageOpenNormalNF;
			case StageType.Infinite:
				return _stageOpenInfiniteNF;
			case StageType.Sub:
				switch(parentStage)
				{
				case 2:
					return _stageOpenSub2NF;
				case 7:
					return _stageOpenSub7NF;
				}
				break;
			}
			break;
		}
		return null;
	}

	/// <summary>
	/// Slot 0 is always counted, and scanning from slot 1 stops at the first None. So [Aaron,
	/// Harry, None, Olga] gives 2, and an empty array gives 1.
	/// </summary>
	public int GetNumOfEntriedMercenary()
	{
		int maxNum = _entryMercenary.Length;
		int num = 1;
		for(num = 1;num < maxNum;num++)
		{
			if(_entryMercenary[num] == MercenaryId.None)
				break;
		}
		return num;
	}

	/// <summary>
	/// Returns the per-mercenary array for accessory slot 0, 1 or 2, or null for any other number.
	/// </summary>
	public ItemIndexType[] GetAccessorySlot(int accSlotNum)
	{
		switch(accSlotNum)
		{
		case 0:
			return _mercenariesItemAcc0;
		case 1:
			return _mercenariesItemAcc1;
		case 2:
			return _mercenariesItemAcc2;
		}
		return null;
	}
	
	/// <summary>
	/// Returns the first of slots 0 and 1 that holds None; when both are filled it returns 2
	/// without checking slot 2.
	/// </summary>
	public int GetEmptyAccessorySlotNum(int mercenaryId)
	{
		if(_mercenariesItemAcc0[mercenaryId] == ItemIndexType.None)
		    return 0;
		else if(_mercenariesItemAcc1[mercenaryId] == ItemIndexType.None)
			return 1;
		return 2;
	}

	/// <summary>
	/// Follows the same rule as GetEmptyAccessorySlotNum but returns the array, with slot 2 as the
	/// fallback.
	/// </summary>
	public ItemIndexType[] GetEmptyAccessorySlot(int mercenaryId)
	{
		if(_mercenariesItemAcc0[mercenaryId] == ItemIndexType.None)
		    return _mercenariesItemAcc0;
		else if(_mercenariesItemAcc1[mercenaryId] == ItemIndexType.None)
			return _mercenariesItemAcc1;
		return _mercenariesItemAcc2;
	}

	//소지품 슬롯에 빈 공간 개수
	public int GetInvenEmptySpace()
	{
		// With 40 slots and items in 0..4, GetLastItemIndex gives 4 and the result is 39 - 4 = 35.
		// An empty bag gives Length.
		int lastItemIndex = GetLastItemIndex();
		int totalIndex = _ownItems.Length - 1;
		return totalIndex - lastItemIndex;
	}

	/// <summary>
	/// Only the last slot is checked, which matches a full bag only while items stay packed at the
	/// front.
	/// </summary>
	public bool IsBagFull()
	{
		int invenLength = _ownItems.Length;
		if(_ownItems[invenLength - 1] == ItemIndexType.None)
		    return false;
		return true;
	}

	//가지고 있는 아이템 중, 리스트의 제일 끝 인덱스
	public int GetLastItemIndex()
	{
		// Returns the index before the first None: -1 for an empty bag and Length - 1 for a full
		// one. Items after a gap are not seen.
		int invenLength = _ownItems.Length;
		int lastIdx = invenLength;
		for(int i=0; i<invenLength; i++)
		{
			if(_ownItems[i] == ItemIndexType.None)
			{
				lastIdx = i;
				break;
			}
		}

		return lastIdx - 1;
	}

	/// <summary>
	/// Fills the first None slot and returns its index, running the achievement check only on
	/// success. A full bag returns -1 and is left unchanged, and duplicates are accepted.
	/// </summary>
	public int AddItem(ItemIndexType item)
	{
		int invenLength = _ownItems.Length;
		for(int i=0; i<invenLength; i++)
		{
			if(_ownItems[i] == ItemIndexType.None)
			{
				_ownItems[i] = item;
				AchievementManager.instance.CheckItemCollection();
				return i;
			}
		}
		return -1;
	}

	/// <summary>
	/// With fillUp false, a gap remains, and GetLastItemIndex, IsBagFull and GetInvenEmptySpace see
	/// only the items before it until a later compacting removal.
	/// </summary>
	public void RemoveItem(int listIndex, bool fillUp = true)
	{
		_ownItems[listIndex] = ItemIndexType.None;
		if(fillUp)
		    FillUpItemArray();
	}

	/// <summary>
	/// Checks the bag first, then every mercenary's weapon, armor and three accessory slots,
	/// returning true at the first match. Passing None matches any empty slot.
	/// </summary>
	public bool IsOwnershipItem(ItemIndexType item)
	{
		//소지품 슬롯 검사
		int itemTot = Values.ITEMBAG_SIZE;
		for(int i=0; i<itemTot; i++)
		{
			if(item == _ownItems[i])
				return true;
		}

		int tot = Values.MAXNUMOF_MERCENARY;
		for(int i=0; i<tot; i++)
		{
			if(item == _mercenariesItemWeapon[i] || item == _mercenariesItemArmor[i]
			|| item == _mercenariesItemAcc0[i] || item == _mercenariesItemAcc1[i] || item == _mercenariesItemAcc2[i])
			    return true;
		}
		return false;
	}

	/// <summary>
	/// Shifts filled slots left over gaps in one pass while keeping their order. blankIndex is the
	/// first free slot; each later item moves there, and blankIndex advances. For example, [A,
	/// None, B, None, C] becomes [A, B, C, None, None].
	/// </summary>
	private void FillUpItemArray()
	{
		int size = _ownItems.Length;
		int blankIndex = - 1;
		for(int i=0; i<size; i++)
		{
			if(_ownItems[i] == ItemIndexType.None)
			{
			    if(blankIndex < 0)
			        blankIndex = i;
			}
			else if(blankIndex >= 0)
			{
				_ownItems[blankIndex] = _ownItems[i];
				_ownItems[i] = ItemIndexType.None;
				blankIndex++;
			}
		}
	}

	/// <summary>
	/// Sums the levels of hired mercenaries only. Unlike GetHiredMercenaryCount, it has no null
	/// check.
	/// </summary>
	public int GetHiredMercenaryTotalLevel()
	{
		int level = 0;
		for(int i=0, total=Values.MAXNUMOF_MERCENARY; i<total; i++)
		{
			if(_mercenariesHired[i])
			    level += _mercenariesLevel[i];
		}
		return level;
	}
}
