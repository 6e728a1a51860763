/*
 * Abstract base for the achievement earned when every entered mercenary targets the same
 * transform: while Close and with exactly four mercenaries entered, CheckAchievement compares each
 * slot's target with the first slot's, and on a full match stores Clear via GameManager and
 * reports 100 percent to GameCenterAdaptor.
 */
using UnityEngine;

/// <summary>
/// 同じモンスターを攻撃する実績
/// </summary>
public abstract class BaseAttackingSameMonsterAchievement : BaseAchievementData
{
	//=========================================================================
	//  Constructor
	//=========================================================================
	protected BaseAttackingSameMonsterAchievement() {}

	//=========================================================================
	//  Init / Release
	//=========================================================================
	//---------------------------------------
	//	Init
	//---------------------------------------
	public override void Init()
	{
	    _type = AchievementType.AttackSameMonster;
		base.Init();
	}
	//=========================================================================
	//	Functions
	//=========================================================================
	//---------------------------------------
	//	CheckAchievement
	//---------------------------------------
	public AchievementStateType CheckAchievement(CharacterBehaviorController[] slotMercenaries)
	{
		if (AchievementStateType.Close == _achievementState)
		{
			if (GameManager.instance.GetNumberOfEntryMercenary() == 4)
			{
				// Slot 0 must hold a controller here; its target is the reference, and if that
				// target is null nothing changes on this call.
				Transform baseTransform = slotMercenaries[0].targetTransform;
				if (null != baseTransform)
				{
					bool isAchieve = true;
					for (int loop = 0; loop < slotMercenaries.Length; loop++)
					{
						CharacterBehaviorController mercenariBehavior = slotMercenaries[loop];
						if (null == mercenariBehavior)
						{
							// 傭兵が存在しない場合は次へ
							continue;
						}
						// Empty slots were skipped above; slot 0 trivially matches itself, and the
						// first differing target ends the loop with isAchieve false.
						if (!baseTransform.Equals(mercenariBehavior.targetTransform))
						{
							isAchieve = false;
							break;
						}
					}
					if (isAchieve)
					{
						_achievementState = AchievementStateType.Clear;
						GameManager.instance.SetAchievementState(_id, _achievementState);
						GameCenterAdaptor.instance.UpdateAchievement(_id, 100.0f);
					}
				}
			}
		}
		return _achievementState;
	}
}
