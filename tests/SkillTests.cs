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
		// The cast truncates. For example, atk 105 with powerUpPercent 20 gives (int)(105 × 1.2) =
		// 126.
		Assert.Equal((int)(atk * (1f + vulcan.powerUpPercent * 0.01f)), aaron.statusData.totalAtk);
		Assert.True(aaron.skillIconSet.IsRunning(0));
		// A second touch while the cool time runs does not put him back into the skill.
		aaron.skillIconSet.Spawn(aaron, 0);
		Assert.NotEqual(ConditionType.Skill, aaron.currentCondition);
		// Two seconds have already run, so this stretch reaches past the continuance time and the
		// buff is gone.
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
			// A character type with no data is skipped.
			if (data == null)
				continue;
			foreach (ActiveSkillSet set in data.activeSkillSet)
			{
				GameObject prefab = Resources.Load(EnumUtil.GetStringValue(set.skillId), typeof(GameObject)) as GameObject;
				Assert.True(prefab != null && prefab.GetComponent<BaseSkillController>() != null, type + ": " + set.skillId);
				set.Init((int)type >= 200);
				// A skill the data file lacks has no cool time, so this also proves its data was
				// found.
				Assert.True(set.skillData.coolTime > 0f, type + ": " + set.skillId);
			}
		}
	}

	// Acts on the frame its character's playing clip stops, before that clip's End is sent: its Update runs after the
	// sprite animation's, as a monster AI's or a blow landing on that frame does.
	class OnClipStop : MonoBehaviour
	{
		public System.Action act;
		void Update()
		{
			if (act != null && !GetComponent<CharacterBehaviorController>().animationModule.IsPlaying())
			{
				// act is cleared before it runs, so it fires once. A test can then check act ==
				// null to know it ran.
				System.Action acting = act;
				act = null;
				acting();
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
		// The AI is stopped after its first attack, so the only skill started is the test's.
		knight.GetComponent<BaseAIController>().Deactivate();
		// The attack clip must be over before the hit, so that the hit clip is the one whose stop
		// starts the skill.
		NewGame.RunUntil(() => !knight.attackModule.isAttackingAnimation);
		OnClipStop starter = knight.gameObject.AddComponent<OnClipStop>();
		knight.hitModule.Hit(new InvokerData(knight, InvokerDataType.Attacking) { damageMotion = true }, null);
		// This is set after Hit, so it fires on the frame the hit clip stops.
		starter.act = () => knight.OnSkill(knight.attackModule.targetTransform, 0);
		NewGame.RunUntil(() => knight.currentCondition == ConditionType.Skill);
		EngineHost.Run(3f);
		// act null shows the skill really started on that frame.
		Assert.Null(starter.act);
		Assert.NotEqual(ConditionType.Skill, knight.currentCondition);
		Assert.Empty(EngineHost.exceptions);
	}

	// A monster whose attack clip is replaced by its hit clip on the frame it stops, before its End is sent, learns that
	// its attack is over, and its hit module that its hit is over: it attacks again.
	[Fact]
	public void AnAttackReplacedOnTheFrameItStopsLeavesItsMonsterAbleToAttackAgain()
	{
		CharacterManager characters = BattleTests.OpenBattle(CharacterType.Orc_Swordman);
		CharacterBehaviorController mercenary = BattleTests.PutMercenary(characters, 400f);
		CharacterBehaviorController orc = characters.PutEnemyReal(EnemyType.Orc_Swordman, new Vector3(900f, 250f, 0f), false, true, false, 1).GetComponent<CharacterBehaviorController>();
		NewGame.RunUntil(() => orc.attackModule.isAttackingAnimation);
		OnClipStop blow = orc.gameObject.AddComponent<OnClipStop>();
		// The blow lands on the frame the attack clip stops, before its End is sent.
		blow.act = () => orc.hitModule.Hit(new InvokerData(mercenary, InvokerDataType.Attacking) { damageMotion = true }, null);
		NewGame.RunUntil(() => blow.act == null);
		int hp = mercenary.statusData.currentHp;
		EngineHost.Run(5f);
		Assert.Null(blow.act);
		// The mercenary's health falls only if the orc has attacked again.
		Assert.True(mercenary.statusData.currentHp < hp);
		Assert.Empty(EngineHost.exceptions);
	}
}
