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

	// Records the events of its animation; on the End it plays standby with no listener, as HitModule's End does.
	class AnimationListener : IAnimationModuleListener
	{
		public readonly List<CherryEventType> events = new List<CherryEventType>();
		public AnimationModule module;
		public CherryAnimationData next;
		public void ReceiveAnimationEvent(CherryAnimationEvent evt, CherryAnimationData aniData)
		{
			events.Add(evt.eventType);
			if (evt.eventType == CherryEventType.End && next != null)
				module.Play(next, null);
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
	// is sent, still gets its own End: the hit's late End, whose listener plays standby, does not overtake it.
	[Fact]
	public void AnAnimationStartedOnTheFrameThePreviousOneStopsGetsItsEnd()
	{
		GameBoot.Fresh();
		GameObject monster = new GameObject("Monster", typeof(SpriteAnimation), typeof(AnimationModule), typeof(SkillStarter));
		AnimationModule module = monster.GetComponent<AnimationModule>();
		AnimationListener hit = new AnimationListener { module = module, next = Animation(module, "Animations/Common/Standby") };
		AnimationListener skill = new AnimationListener();
		SkillStarter starter = monster.GetComponent<SkillStarter>();
		starter.skill = skill;
		starter.skillAnimation = Animation(module, "Animations/Common/Skill");
		module.Play(Animation(module, "Animations/Common/Hit"), hit);
		EngineHost.Run(2f);
		Assert.Null(starter.skillAnimation);
		Assert.Equal(new[] { CherryEventType.End }, skill.events);
		Assert.Empty(EngineHost.exceptions);
	}
}
