/*
 * Holds a character's runtime data: identity enums, prices, current status, skill sets, equipped
 * items and the passive abilities built from them. Init reads the current save profile and fills
 * this state; every passive effect is then applied or reversed through ProcessPassiveAbility,
 * which routes an ability to the status, to the active skill sets, to the static
 * CommonPassiveValue counters, or to the dynamic ability list. Abilities flagged isWhole are only
 * collected during Init and take effect through SetWholeApplicationAbility, which is meant to be
 * paired with ReleaseWholeApplicationAbility. CheckChangeItem compares the profile's item choices
 * with the equipped array and swaps item abilities. ReleaseSelf and ReleaseModuleData tear the
 * state down.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

[Serializable]
public abstract class BaseCharacterData : BaseObjectData {

	//======================================================================================================
	//	<변수 및 프로퍼티 구역>
	//======================================================================================================
	//
	//	<Field>
	//
	protected MercenaryId _mercenaryId;																	// 용병 식별자
	protected CharacterType _characterType;																// 캐릭터 식별자
	protected ClassType _classType;                                                                     // 클래스 식별자
	protected GradeType _gradeType;                                                                     // 등급 식별자
	protected SexType _sexType;																			// 성별 식별자
	protected int _priceGold;																			// 가격 - 골드
	protected int _priceSefirah;																		// 가격 - 세피라
	protected AttackRangeType _attackRangeType;                                                         // 공격 범위 타입(ex : 근접, 원거리)
	protected RangeHitType _rangeHitType;																// 범위 타입
	protected bool _isBoss;																				// 보스 여부
	[SerializeField]
	protected StatusData _status;																		// Current Status
	[SerializeField]
	protected List<ActiveSkillSet> _activeSkillSet;														// 이 캐릭터가 가지고 있는 액티브 스킬들
	[SerializeField]
	protected List<PassiveSkillSet> _passiveSkillSet;													// 이 캐릭터가 가지고 있는 지속 스킬들
	/// <summary>
	/// Filled by Init and CheckChangeItem. Init only collects these entries, and
	/// SetWholeApplicationAbility applies them later, while CheckChangeItem also applies each one
	/// as it adds it.
	/// </summary>
	protected List<PassiveAbility> _wholeApplicationAbilityList;										// 전체에 적용하게 되는 패시브 스킬들
	/// <summary>
	/// Holds abilities that have conditions or a status-effect type. Each entry wraps one ability
	/// with an isApplied flag that Reset clears.
	/// </summary>
	protected List<DynamicPassiveAbilitySet> _dynamicPassiveAbilityList;								// 동적으로 변경되는 패시브 스킬 리스트

	// 아이템 패시브 때문에 추가됨
	protected ActiveSkillSet _itemSkill;
	/// <summary>
	/// Five slots indexed by ItemSlot. Init allocates them only for mercenaries, and slot 0 is read
	/// as the weapon by ItemWeapon and by CheckChangeItem's i == 0 branch.
	/// </summary>
	protected ItemData[] _equippedItems;
	protected CharacterModuleData _moduleData;

	/// <summary>
	/// Indexed by (int)_size, so the size must cast to 0..8. Example: index 3 gives 120 by 60,
	/// which halves to 60 by 30.
	/// </summary>
	protected static readonly int[] SIZE_X = new int[]{100, 100, 100, 120, 140, 150, 160, 220, 300};
	protected static readonly int[] SIZE_Y = new int[]{50, 50, 50, 60, 70, 80, 80, 100, 110};

	/// <summary>
	/// Reads slot 0 directly, so _equippedItems must already be allocated, which happens only in
	/// the mercenary branch of Init.
	/// </summary>
	public ItemData ItemWeapon {
		get {return _equippedItems[0];}
	}

	public MercenaryId mercenaryId{
		get {return _mercenaryId;}
	}
	
	public CharacterType characterType{
		get {return _characterType;}
	}
	
	public ClassType classType{
		get {return _classType;}
	}
	
	public GradeType gradeType{
		get {return _gradeType;}
	}
	
	public SexType sexType{
		get {return _sexType;}
	}
	
	public int priceGold{
		get {return _priceGold;}
		set {_priceGold = value;}
	}

	public int priceSefirah{
		get {return _priceSefirah;}
		set {_priceSefirah = value;}
	}
	
	public AttackRangeType attackRangeType{
		get {return _attackRangeType;}
	}

	public RangeHitType rangeHitType{
		get {return _rangeHitType;}
	}
	
	public bool isBoss{
		get {return _isBoss;}
	}
	
	public StatusData status{
		get {return _status;}
	}
	
	/// <summary>
	/// Returns the live list. When a weapon grants a skill, the item skill is a member of this
	/// list.
	/// </summary>
	public List<ActiveSkillSet> activeSkillSet{
		get {return _activeSkillSet;}
	}
	
	public List<PassiveSkillSet> passiveSkillSet{
		get {return _passiveSkillSet;}
	}
	
	public List<DynamicPassiveAbilitySet> dynamicPassiveAbilityList{
		get {return _dynamicPassiveAbilityList;}
	}
	
	public ItemData[] equippedItems{
		get {return _equippedItems;}
	}
	
	public CharacterModuleData moduleData{
		// The first read after a reset fetches the data from CharacterModuleDataPool by
		// _characterType and caches it. ReleaseModuleData is the member that returns it to the
		// pool.
		get {
			if(_moduleData == null){
				_moduleData = CharacterModuleDataPool.instance.GetModuleData(_characterType);
			}
			return _moduleData;
		}
	}

	//======================================================================================================
	//	<함수 구역>
	//======================================================================================================
	//
	//	<Clone 함수>
	//
	// 소유하고 있는 참조형 변수를 모두 복사하여 반환하는 클론 메소드
	public abstract BaseCharacterData Clone();

	protected BaseCharacterData() : base() {
		
	}

	//
	//	<IReleaseable 멤버>
	//
	public override void ReleaseSelf() {
		// Each nested skill set and dynamic set is released before its list is cleared. Equipped
		// items are only dereferenced. Because _status ends as null, Reset or Init cannot run
		// again until a status is assigned.
		base.ReleaseSelf();
		
		if(_wholeApplicationAbilityList != null) {
			_wholeApplicationAbilityList.Clear();
			_wholeApplicationAbilityList = null;
		}
		
		if(_dynamicPassiveAbilityList != null) {
			foreach(DynamicPassiveAbilitySet element in _dynamicPassiveAbilityList) {
				element.ReleaseSelf();
			}
			
			_dynamicPassiveAbilityList.Clear();
			_dynamicPassiveAbilityList = null;
		}
		
		if(_itemSkill != null) {
			_itemSkill.ReleaseSelf();
			_itemSkill = null;
		}
		
		if(_equippedItems != null) {
			int itemCount = _equippedItems.Length;
			for(int i = 0; i < itemCount; ++i) {
				_equippedItems[i] = null;
			}
			
			_equippedItems = null;
		}
		
		if(_activeSkillSet != null) {
			foreach(ActiveSkillSet element in _activeSkillSet) {
				element.ReleaseSelf();
			}
			
			_activeSkillSet.Clear();
			_activeSkillSet = null;
		}
		
		if(_passiveSkillSet != null) {
			foreach(PassiveSkillSet element in _passiveSkillSet) {
				element.ReleaseSelf();
			}
			
			_passiveSkillSet.Clear ();
			_passiveSkillSet = null;
		}
		
		_status = null;
		_moduleData = null;
	}
	
	//
	// Module Data Release
	//
	public void ReleaseModuleData() {
		// Returns the cached data to the pool and drops the reference, so the next moduleData read
		// fetches it again.
		if(_moduleData != null){
			CharacterModuleDataPool.instance.ReleaseData(_moduleData);
			_moduleData = null;
		}
	}
	
	//
	//	<Reset 함수>
	//
	// Dead, Idle 상태로 설정할 때 호출
	public void Reset() {
		// Needs a non-null _status. HP is refilled to totalMaxHp, and each dynamic entry's
		// isApplied flag is cleared.
		_status.ClearActiveStatus();
		_status.currentHp = _status.totalMaxHp;
		
		if(_dynamicPassiveAbilityList != null){
			foreach(DynamicPassiveAbilitySet element in _dynamicPassiveAbilityList){
				element.isApplied = false;
			}
		}
	}

	//
	//	<Init 함수>
	//
	// 캐릭터의 데이터를 초기화하는 함수
	public void Init() {
		// Normal path: mercenaries take their level from the save profile.
		Init(false, 0);
	}

	// 테스트용 레벨로 캐릭터의 데이터를 초기화하는 함수
	public void TestCharacterDataSetting(int level) {
		// Same path, but the given level replaces the profile level, and the mercenary counts as
		// an entry for the whole abilities.
		Init(true, level);
	}

	private void Init(bool isTest, int testLevel) {

		_attackable = true;
		_movable = true;

		// Drops the cached module data so the next access matches the current _characterType.
		_moduleData = null;

		_sizeX = SIZE_X[(int)_size];
		_sizeY = SIZE_Y[(int)_size];
		_halfSizeX = _sizeX / 2;
		_halfSizeY = _sizeY / 2;

		// 적의 경우 올리는 스킬 레벨보정치 100부터 시작을 해야한다
		bool isTrueEnemy = false;
		// Character types numbered 200 or above count as enemies. The flag is passed to every
		// skill set's Init.
		if((int)_characterType >= 200) {
			isTrueEnemy = true;
		}
		
		if(_dynamicPassiveAbilityList == null) {
			_dynamicPassiveAbilityList = new List<DynamicPassiveAbilitySet>();	
		}
		// Both lists are emptied on every Init so that repeated Inits don't stack the same
		// abilities.
		_dynamicPassiveAbilityList.Clear();

		if(_wholeApplicationAbilityList == null) {
			_wholeApplicationAbilityList = new List<PassiveAbility>();
		}
		_wholeApplicationAbilityList.Clear();

		SaveData profile = GameManager.instance.currentProfile;
		if(_mercenaryId != MercenaryId.None) {
			// Runs before _status.Init, so _status must already exist at this point.
			Reset();
			int level = profile._mercenariesLevel[(int)_mercenaryId];
			if(isTest) {
				level = testLevel;
			}
			_status.Init(level, _characterType, _mercenaryId);
			// The array is allocated once, then every slot is reassigned from the profile on each
			// Init.
			if(_equippedItems == null) {_equippedItems = new ItemData[5];}
			_equippedItems[(int)ItemSlot.Weapon] = CRItemData.GetItemData(profile._mercenariesItemWeapon[(int)_mercenaryId]);
			_equippedItems[(int)ItemSlot.Armor] = CRItemData.GetItemData(profile._mercenariesItemArmor[(int)_mercenaryId]);
			_equippedItems[(int)ItemSlot.Accessory0] = CRItemData.GetItemData(profile._mercenariesItemAcc0[(int)_mercenaryId]);
			_equippedItems[(int)ItemSlot.Accessory1] = CRItemData.GetItemData(profile._mercenariesItemAcc1[(int)_mercenaryId]);
			_equippedItems[(int)ItemSlot.Accessory2] = CRItemData.GetItemData(profile._mercenariesItemAcc2[(int)_mercenaryId]);

			// Active Skill Set Setting - _additionalPower, _additionalCoolTime 초기화
			foreach(ActiveSkillSet element in _activeSkillSet) {
				element.Init(isTrueEnemy);
			}
			
			// Passive Skill Set Setting - 현재 획득한 패시브 저장
			foreach(PassiveSkillSet passiveSkillSet in _passiveSkillSet) {
				passiveSkillSet.Init(isTrueEnemy);
				
				// A passive counts as acquired once the level reaches acquiredLevel. At level 5, a
				// passive with acquiredLevel 7 is skipped.
				if(level >= passiveSkillSet.acquiredLevel) {
					PassiveAbility ability = passiveSkillSet.skillData.ability;
					if(ability.isWhole) {
						_wholeApplicationAbilityList.Add(ability);
					}
					else {
						ProcessPassiveAbility(ability, true);
					}
				}
			}

			// Item Passive For Skill Setting
			if(_itemSkill != null) {
				// Takes the previous weapon's granted skill out first, so a swapped weapon leaves
				// no stale skill behind.
				_activeSkillSet.Remove(_itemSkill);
			}

			ItemData item = _equippedItems[(int)ItemSlot.Weapon];
			if(item != null) {
				List<PassiveAbility> abilityList = item.passiveAbilityList;
				foreach(PassiveAbility ability in abilityList) {
					if(ability.abilityType == PassiveAbilityType.NewSkill) {
						MercenaryActiveSkillId mercenaryActiveSkillId = ability.applicationSkill;
						
						// Only the weapon's first NewSkill ability is used. The same object is
						// reused with a new id, and the Contains check keeps it from being added
						// twice.
						if(_itemSkill == null) {_itemSkill = new ActiveSkillSet((ActiveSkillId)mercenaryActiveSkillId);}
						else {_itemSkill.skillId = (ActiveSkillId)mercenaryActiveSkillId;}
						
						if(!_activeSkillSet.Contains(_itemSkill)) {
							_activeSkillSet.Add(_itemSkill);
						}
						break;
					}
				}
			}

			// Whole Body Item Passive Setting
			if(_equippedItems != null) {
				List<PassiveAbility> abilityList = null;
				// The weapon's NewSkill ability also passes through ProcessPassiveAbility here,
				// but its switch has no NewSkill case, so nothing further happens.
				foreach(ItemData equippedItem in _equippedItems) {
					if(equippedItem != null) {
						abilityList = equippedItem.passiveAbilityList;
						foreach(PassiveAbility ability in abilityList) {
							if(ability.isWhole) {
								_wholeApplicationAbilityList.Add(ability);
							}
							else {
								ProcessPassiveAbility(ability, true);
							}
						}
					}
				}
			}
			
			// Whole abilities are applied only if this mercenary is listed in _entryMercenary.
			// Test mode counts as an entry only when that array has at least one element, because
			// the test check sits inside the loop.
			bool isEntry = false;
			for(int i = 0, count = profile._entryMercenary.Length; i < count; ++i) {
				if(_mercenaryId == profile._entryMercenary[i] || isTest) {
					isEntry = true;
					break;
				}
			}

			if(isEntry) {
				SetWholeApplicationAbility();
			}
		}
		else {
			// Non-mercenary path: the status starts without a profile level, and equipped items
			// are left untouched.
			_status.Init(_characterType, _mercenaryId);

			// Active Skill Set Setting - _additionalPower, _additionalCoolTime 초기화
			foreach(ActiveSkillSet element in _activeSkillSet) {
				element.Init(isTrueEnemy);
			}
			
			// Passive Skill Set Setting - 현재 획득한 패시브 저장
			foreach(PassiveSkillSet passiveSkillSet in _passiveSkillSet) {
				passiveSkillSet.Init(isTrueEnemy);
				
				// With no level available, only passives whose acquiredLevel is 0 or less are
				// taken.
				if(0 >= passiveSkillSet.acquiredLevel) {
					PassiveAbility ability = passiveSkillSet.skillData.ability;
					if(ability.isWhole) {
						_wholeApplicationAbilityList.Add(ability);
					}
					else {
						ProcessPassiveAbility(ability, true);
					}
				}
			}
		}
	}

	//
	//	<ProcessPassiveAbility 함수>
	//
	// Ability를 해석해서 처리하는 함수 - isAppication : true = 적용, false = 해제
	private void ProcessPassiveAbility(PassiveAbility ability, bool isApplication) {
		if(ability == null) {
			return;
		}
		
		// Reversal negates the value. Applying 15 adds 15 and reversing adds -15, which restores
		// the total. The status cases receive isApplication instead and handle the sign
		// themselves.
		float applicationValue = ability.applicationValue;
		if(isApplication == false) {
			applicationValue *= -1;
		}

		switch(ability.abilityType) {
		case PassiveAbilityType.DefaultStatus:
			_status.SetPassiveStatus(ability, isApplication, _mercenaryId);
			break;
			
		case PassiveAbilityType.Status:
			// A Status ability that has conditions goes to the dynamic list instead of changing
			// the status directly.
			if(ability.conditions != null && 0 < ability.conditions.Length) {
				if(isApplication) {
					AddDynamicAbility(ability);
				}
				else {
					RemoveDynamicAbility(ability);
				}
			}
			else {
				_status.SetPassiveStatus(ability, isApplication, _mercenaryId);
			}
			break;
			
		case PassiveAbilityType.SkillPower:
			// None targets every active skill, including the item skill if it is present.
			if(ability.applicationSkill == MercenaryActiveSkillId.None) {
				foreach(ActiveSkillSet skillSet in _activeSkillSet) {
					skillSet.additionalPower += applicationValue;
				}
			}
			else {
				foreach(ActiveSkillSet skillSet in _activeSkillSet) {
					if((MercenaryActiveSkillId)skillSet.skillId == ability.applicationSkill){
						skillSet.additionalPower += applicationValue;
					}
				}
			}
			break;
		
		case PassiveAbilityType.SkillCoolTime:
			if(ability.applicationSkill == MercenaryActiveSkillId.None) {
				foreach(ActiveSkillSet skillSet in _activeSkillSet) {
					skillSet.additionalCoolTime += applicationValue;
				}
			}
			else {
				foreach(ActiveSkillSet skillSet in _activeSkillSet) {
					if((MercenaryActiveSkillId)skillSet.skillId == ability.applicationSkill){
						skillSet.additionalCoolTime += applicationValue;
					}
				}
			}
			break;
		
		case PassiveAbilityType.Exp:
			// These are static counters shared by all characters. The int cast truncates toward
			// zero, so 12.7 adds 12 and its reversal subtracts 12, leaving the total unchanged.
			CommonPassiveValue.percentExp += (int)applicationValue;
			break;
		
		case PassiveAbilityType.ClearGold:
			CommonPassiveValue.percentGold += (int)applicationValue;
			break;
		
		
		// These types never change stats here. They are only added to or removed from the dynamic
		// list.
		case PassiveAbilityType.AttackStatusEffect:
		case PassiveAbilityType.Poison:
		case PassiveAbilityType.Stun:
		case PassiveAbilityType.DrainBlood:
		case PassiveAbilityType.Piercing:
		case PassiveAbilityType.HitStatusEffect:
		case PassiveAbilityType.AntiStun:
		case PassiveAbilityType.Regeneration:
			if(isApplication) {
				AddDynamicAbility(ability);
			}
			else {
				RemoveDynamicAbility(ability);
			}
			break;
		}
	}

	//
	//	<AddDynamicAbility 함수>
	//
	private void AddDynamicAbility(PassiveAbility ability) {
		// No duplicate check: each application adds its own entry.
		_dynamicPassiveAbilityList.Add(new DynamicPassiveAbilitySet(ability));
	}

	//
	//	<RemoveDynamicAbility 함수>
	//
	private void RemoveDynamicAbility(PassiveAbility ability) {
		// Removes only the first entry whose ability is Equal, one per call. If there is no match,
		// nothing happens.
		DynamicPassiveAbilitySet removeTarget = null;
		foreach(DynamicPassiveAbilitySet element in _dynamicPassiveAbilityList){
			if(element.ability.Equals(ability)){
				removeTarget = element;
				break;
			}
		}
		if(removeTarget != null){
			_dynamicPassiveAbilityList.Remove(removeTarget);
		}
	}

	//
	//	<CheckChangeItem 함수>
	//
	public void CheckChangeItem() {
		// Requires _equippedItems to be allocated and _mercenaryId to index the profile's item
		// arrays.
		SaveData profile = GameManager.instance.currentProfile;
		int slotCount = _equippedItems.Length;
		for(int i = 0; i < slotCount; ++i) {
			ItemIndexType currentItemType = ItemIndexType.None;
			switch((ItemSlot)i) {
			case ItemSlot.Weapon:
				currentItemType = profile._mercenariesItemWeapon[(int)_mercenaryId];
				break;
			case ItemSlot.Armor:
				currentItemType = profile._mercenariesItemArmor[(int)_mercenaryId];
				break;
			case ItemSlot.Accessory0:
				currentItemType = profile._mercenariesItemAcc0[(int)_mercenaryId];
				break;
			case ItemSlot.Accessory1:
				currentItemType = profile._mercenariesItemAcc1[(int)_mercenaryId];
				break;
			case ItemSlot.Accessory2:
				currentItemType = profile._mercenariesItemAcc2[(int)_mercenaryId];
				break;
			}
			
			bool isRemoveTarget = false;
			bool isAddTarget = false;
			
			ItemData equippedItem = _equippedItems[i];
			ItemData newItem = CRItemData.GetItemData(currentItemType);
			
			// Empty slot with a chosen item: add. Item with None chosen: remove. Item with a
			// different id: remove then add. Same id: nothing changes.
			if(equippedItem == null && currentItemType != ItemIndexType.None) {isAddTarget = true;}
			else if(equippedItem != null && currentItemType == ItemIndexType.None) {isRemoveTarget = true;}
			else if(equippedItem != null && equippedItem.id != currentItemType) {
				isAddTarget = true;
				isRemoveTarget = true;
			}
			
			// Slot 0 also manages the weapon-granted skill. On removal the _itemSkill object is
			// kept so that a later weapon can reuse it.
			if(i == 0) {
				// Item Passive For Skill Setting
				if(isRemoveTarget && equippedItem != null) {
					List<PassiveAbility> abilityList = equippedItem.passiveAbilityList;
					foreach(PassiveAbility ability in abilityList) {
						if(ability.abilityType == PassiveAbilityType.NewSkill) {
							_activeSkillSet.Remove(_itemSkill);
							break;
						}
					}
				}
				
				if(isAddTarget && newItem != null) {
					List<PassiveAbility> abilityList = newItem.passiveAbilityList;
					foreach(PassiveAbility ability in abilityList) {
						if(ability.abilityType == PassiveAbilityType.NewSkill) {
							MercenaryActiveSkillId mercenaryActiveSkillId = ability.applicationSkill;
							
							if(_itemSkill == null) {_itemSkill = new ActiveSkillSet((ActiveSkillId)mercenaryActiveSkillId);}
							else {_itemSkill.skillId = (ActiveSkillId)mercenaryActiveSkillId;}
							
							if(!_activeSkillSet.Contains(_itemSkill)) {
								_activeSkillSet.Add(_itemSkill);
							}
							break;
						}
					}
				}
			}

			// The old item's abilities are reversed before the new ones apply. Whole abilities are
			// taken off the list and also reversed immediately, whether or not they were applied
			// through SetWholeApplicationAbility.
			if(isRemoveTarget && equippedItem != null) {
				List<PassiveAbility> abilityList = equippedItem.passiveAbilityList;
				foreach(PassiveAbility ability in abilityList) {
					if(ability.isWhole) {
						_wholeApplicationAbilityList.Remove(ability);
					}
					ProcessPassiveAbility(ability, false);
				}
				
				_equippedItems[i] = null;
			}

			if(isAddTarget && newItem != null) {
				List<PassiveAbility> abilityList = newItem.passiveAbilityList;
				foreach(PassiveAbility ability in abilityList) {
					if(ability.isWhole) {
						_wholeApplicationAbilityList.Add(ability);
					}
					ProcessPassiveAbility(ability, true);
				}
				
				// Only set when newItem exists. If the id has no item data, the slot stays null
				// after a removal.
				_equippedItems[i] = newItem;
			}
		}
	}
	
	/// <summary>
	/// Not idempotent: calling it twice applies every ability twice, including the static Exp and
	/// Gold counters.
	/// </summary>
	public void SetWholeApplicationAbility() {
		foreach(PassiveAbility ability in _wholeApplicationAbilityList) {
			ProcessPassiveAbility(ability, true);
		}
	}
	
	/// <summary>
	/// Exactly undoes one earlier SetWholeApplicationAbility, provided the list hasn't changed in
	/// between.
	/// </summary>
	public void ReleaseWholeApplicationAbility() {
		foreach(PassiveAbility ability in _wholeApplicationAbilityList) {
			ProcessPassiveAbility(ability, false);
		}
	}
	
	//
	//	<DeepCopyData 함수>
	//
	protected void DeepCopyData (BaseCharacterData original) {
		// _characterID의 경우 동일
		base.DeepCopyData (original);
		
		_mercenaryId = original._mercenaryId;
		_characterType = original._characterType;
		_classType = original._classType;
		_gradeType = original._gradeType;
		_sexType = original._sexType;
		_priceGold = original._priceGold;
		_priceSefirah = original._priceSefirah;
		_attackRangeType = original._attackRangeType;
		_rangeHitType = original._rangeHitType;
		_isBoss = original._isBoss;
		// Skill sets are cloned element by element, while dynamic entries are rebuilt fresh from
		// the same ability objects.
		_activeSkillSet = original._activeSkillSet.ConvertAll(set => set.Clone());
		_passiveSkillSet = original._passiveSkillSet.ConvertAll(set => set.Clone());
		_dynamicPassiveAbilityList = original._dynamicPassiveAbilityList.ConvertAll(set => new DynamicPassiveAbilitySet(set.ability));
		// The copy has no items, item skill, whole list or module data, so item-related members
		// need Init before use.
		_equippedItems = null;
		
		// The copy gets its own status object, so changes to the clone's stats don't reach the
		// original.
		_status = original._status.Clone();
	}
}
