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

	// A monster's AI: its Update, after the sprite animation's, starts its skill once its hit animation has stopped.
	class SkillOnHitStop : MonoBehaviour
	{
		public bool armed;
		void Update()
		{
			CharacterBehaviorController monster = GetComponent<CharacterBehaviorController>();
			if (armed && !monster.animationModule.IsPlaying())
			{
				armed = false;
				monster.OnSkill(monster.attackModule.targetTransform, 0);
			}
		}
	}

	// A skill that a monster starts on the frame its hit animation stops, before the hit's End (due on that frame) is
	// sent, runs to its end: the hit's late End neither plays standby over it nor lets the monster's attack take its place.
	[Fact]
	public void ASkillStartedOnTheFrameTheHitStopsRunsToItsEnd()
	{
		CharacterManager characters = BattleTests.OpenBattle(CharacterType.Skeleton_Knight);
		BattleTests.PutMercenary(characters, 400f);
		CharacterBehaviorController knight = characters.PutEnemyReal(EnemyType.Skeleton_Knight, new Vector3(700f, 250f, 0f), false, true, false, 1).GetComponent<CharacterBehaviorController>();
		NewGame.RunUntil(() => knight.attackModule.isAttackingAnimation);
		knight.GetComponent<BaseAIController>().Deactivate();
		NewGame.RunUntil(() => !knight.attackModule.isAttackingAnimation);
		SkillOnHitStop starter = knight.gameObject.AddComponent<SkillOnHitStop>();
		knight.hitModule.Hit(new InvokerData(knight, InvokerDataType.Attacking) { damageMotion = true }, null);
		starter.armed = true;
		NewGame.RunUntil(() => knight.currentCondition == ConditionType.Skill);
		EngineHost.Run(3f);
		Assert.False(starter.armed);
		Assert.NotEqual(ConditionType.Skill, knight.currentCondition);
		Assert.Empty(EngineHost.exceptions);
	}

	// Hits its monster on the frame its attack clip stops, before that clip's End is sent, as a blow landing on that
	// frame does: its Update runs after the sprite animation's.
	class HitOnAttackStop : MonoBehaviour
	{
		public CharacterBehaviorController hitter;
		public bool hit;
		void Update()
		{
			CharacterBehaviorController monster = GetComponent<CharacterBehaviorController>();
			if (!hit && monster.attackModule.isAttackingAnimation && !monster.animationModule.IsPlaying())
			{
				hit = true;
				monster.hitModule.Hit(new InvokerData(hitter, InvokerDataType.Attacking) { damageMotion = true }, null);
			}
		}
	}

	// A monster whose attack clip is replaced by its hit clip on the frame it stops, before its End is sent, learns that
	// its attack is over, and its hit module that its hit is over: it attacks again.
	[Fact]
	public void AnAttackReplacedOnTheFrameItStopsLeavesItsMonsterAbleToAttackAgain()
	{
		CharacterManager characters = BattleTests.OpenBattle(CharacterType.Orc_Swordman);
		CharacterBehaviorController mercenary = BattleTests.PutMercenary(characters, 400f);
		CharacterBehaviorController orc = characters.PutEnemyReal(EnemyType.Orc_Swordman, new Vector3(900f, 250f, 0f), false, true, false, 1).GetComponent<CharacterBehaviorController>();
		HitOnAttackStop blow = orc.gameObject.AddComponent<HitOnAttackStop>();
		blow.hitter = mercenary;
		NewGame.RunUntil(() => blow.hit);
		int hp = mercenary.statusData.currentHp;
		EngineHost.Run(5f);
		Assert.True(blow.hit);
		Assert.True(mercenary.statusData.currentHp < hp);
		Assert.Empty(EngineHost.exceptions);
	}
}
