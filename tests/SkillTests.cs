using UnityEngine;
using Xunit;

public class SkillTests
{
	// Aaron's Vulcan, touched on his skill icon as GameTouchInterface does: its cool time not running at the battle's
	// start, it fires at once and raises his attack by its power-up percent for its continuance time; touched again
	// while its cool time runs, it does not fire.
	[Fact]
	public void MercenarySkillFiresWhenItsCoolTimeIsOverAndBuffsItsTarget()
	{
		CharacterManager characters = BattleTests.OpenBattle(CharacterType.Orc_Swordman);
		CharacterBehaviorController aaron = BattleTests.PutMercenary(characters, 400f);
		VulcanData vulcan = Assert.IsType<VulcanData>(aaron.skillModule.skillControllers[0].skillData);
		int atk = aaron.statusData.totalAtk;

		Assert.False(aaron.skillIconSet.IsRunning(0));
		aaron.skillIconSet.Spawn(aaron, 0);
		Assert.Equal(ConditionType.Skill, aaron.currentCondition);
		EngineHost.Run(2f);
		Assert.Equal((int)(atk * (1f + vulcan.powerUpPercent * 0.01f)), aaron.statusData.totalAtk);
		Assert.True(aaron.skillIconSet.IsRunning(0));
		aaron.skillIconSet.Spawn(aaron, 0);
		Assert.NotEqual(ConditionType.Skill, aaron.currentCondition);
		EngineHost.Run(vulcan.continuanceTime);
		Assert.Equal(atk, aaron.statusData.totalAtk);
		Assert.Empty(EngineHost.exceptions);
	}

	// Every skill in every character's skill set: its prefab loads with its controller at the root, as SkillModule
	// reads it, and its skill data holds its parameters (a skill the data file lacks has no cool time).
	[Fact]
	public void EverySkillOfEveryCharacterLoadsItsPrefabControllerAndData()
	{
		GameBoot.Fresh();
		foreach (CharacterType type in System.Enum.GetValues(typeof(CharacterType)))
		{
			BaseCharacterData data = CharacterDataPool.instance.GetCharacterData(type);
			if (data == null)
				continue;
			foreach (ActiveSkillSet set in data.activeSkillSet)
			{
				GameObject prefab = Resources.Load(EnumUtil.GetStringValue(set.skillId), typeof(GameObject)) as GameObject;
				Assert.True(prefab != null && prefab.GetComponent<BaseSkillController>() != null, type + ": " + set.skillId);
				set.Init((int)type >= 200);
				Assert.True(set.skillData.coolTime > 0f, type + ": " + set.skillId);
			}
		}
	}
}
