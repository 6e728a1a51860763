using System.Collections.Generic;
using System.Reflection;
using EasyMotion2D;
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

	// Records the events of its animation.
	class AnimationListener : IAnimationModuleListener
	{
		public readonly List<CherryEventType> events = new List<CherryEventType>();
		public void ReceiveAnimationEvent(CherryAnimationEvent evt, CherryAnimationData aniData)
		{
			events.Add(evt.eventType);
		}
	}

	// A monster's AI: its Update, after the sprite animation's, starts its skill once the hit animation has stopped.
	class SkillStarter : MonoBehaviour
	{
		public AnimationListener skill;
		public CherryAnimationData skillAnimation;
		void Update()
		{
			AnimationModule module = GetComponent<AnimationModule>();
			if (skillAnimation != null && !module.IsPlaying())
			{
				module.Play(skillAnimation, skill);
				skillAnimation = null;
			}
		}
	}

	static CherryAnimationData Animation(AnimationModule module, string clip)
	{
		CherryAnimationData data = new CherryAnimationData();
		typeof(CherryAnimationData).GetField("_animationClip", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(data, Resources.Load(clip, typeof(SpriteAnimationClip)));
		typeof(CherryAnimationData).GetField("_events", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(data, new List<CherryAnimationEvent>());
		data.Init();
		module.AddClip(data);
		return data;
	}

	// A skill whose animation starts on the frame the hit animation stops, before the hit's End (due on that frame)
	// is sent, still gets its own End: the hit's late End, on which HitModule plays standby, does not overtake it.
	[Fact]
	public void AnAnimationStartedOnTheFrameThePreviousOneStopsGetsItsEnd()
	{
		CharacterManager characters = BattleTests.OpenBattle(CharacterType.Orc_Swordman);
		CharacterBehaviorController orc = characters.PutEnemyReal(EnemyType.Orc_Swordman, new Vector3(700f, 250f, 0f), false, true, false, 1).GetComponent<CharacterBehaviorController>();
		AnimationListener skill = new AnimationListener();
		SkillStarter starter = orc.gameObject.AddComponent<SkillStarter>();
		starter.skill = skill;
		EngineHost.Run(1f);
		orc.hitModule.Hit(new InvokerData(orc, InvokerDataType.Attacking) { damageMotion = true }, null);
		starter.skillAnimation = Animation(orc.animationModule, "Animations/Common/Skill");
		EngineHost.Run(2f);
		Assert.Null(starter.skillAnimation);
		Assert.Equal(new[] { CherryEventType.End }, skill.events);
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
