/*
 * Concrete special-equipment achievement won when a mercenary wears items with the same id in the
 * equipment slots at indices 2, 3 and 4: CheckAchievement skips characters whose mercenaryId is
 * None, returns early if any of those slots is empty, and on matching ids records Clear through
 * GameManager and reports 100 percent to GameCenterAdaptor. Init and ReleaseSelf handle id, title
 * key and reward as elsewhere.
 */
using UnityEngine;

/// <summary>
/// SpecialEquipmentAch03.
/// </summary>
[System.Serializable]
public sealed class SpecialEquipmentAch03 : BaseSpecialEquipmentAchievement
{
	//=========================================================================
	//	Constant
	//=========================================================================
	//---------------------------------------
	//	SerializeField
	//---------------------------------------
	[SerializeField]
	CurrencyReward	_reward;

	//=========================================================================
	//	Init / Release
	//=========================================================================
	//---------------------------------------
	//	Init
	//---------------------------------------
	public override void Init()
	{
		_id = AchievementId.SpecialEquipmentAch03;
		_titleKey = "SpecialEquipmentAch03";
		_baseReward = _reward;
		_reward.Init();
		base.Init();
	}
	//---------------------------------------
	//	ReleaseSelf
	//---------------------------------------
	public override void ReleaseSelf()
	{
		base.ReleaseSelf();
		
		_reward = null;
	}
	//=========================================================================
	//	Functions
	//=========================================================================
	protected override string GetDescription()
	{
		string description = TextManager.GetText("SpecialEquipmentAch03_D");
		return description;
	}
	//---------------------------------------
	//	CheckAchievement
	//---------------------------------------
	public override AchievementStateType CheckAchievement(BaseCharacterData characterData)
	{
		// 未クリア
		if (AchievementStateType.Close == _achievementState)
		{
			// 遊撃兵
			if (MercenaryId.None == characterData.mercenaryId)
			{
				return _achievementState;
			}

			// 頭・胴・脚の装備がID一致ならクリア
			ItemData[] equippedItems = characterData.equippedItems;
			// Fixed indices, so equippedItems needs at least five entries or these reads throw
			// IndexOutOfRangeException.
			ItemData itemHead = equippedItems[2];
			ItemData itemBody = equippedItems[3];
			ItemData itemLeg  = equippedItems[4];
			// Any empty slot among the three ends the check with the state still Close.
			if (null == itemHead || null == itemBody || null == itemLeg)
			{
				return _achievementState;
			}

			bool isClear = false;
			// Id equality is checked pairwise and chained: ids 7, 7, 7 clear, while 7, 7, 8 do
			// not.
			if(itemHead.id == itemBody.id &&
				itemBody.id == itemLeg.id)
			{
				isClear = true;
			}

			if (isClear)
			{
				_achievementState = AchievementStateType.Clear;
				GameManager.instance.SetAchievementState(_id, _achievementState);
				GameCenterAdaptor.instance.UpdateAchievement(_id, 100.0f);
			}
		}
		return _achievementState;
	}
}
