using System;
using System.Collections.Generic;
using EasyMotion2D;
using UnityEngine;
using Xunit;

public class BattleTests
{
	// Records what an effect tells its listener, as a skill controller's ReceiveEffectEvent does.
	class EffectListener : IEffectListener
	{
		public readonly List<CherryEventType> events = new List<CherryEventType>();
		public void ReceiveEffectEvent(CherryAnimationEvent evt, EffectChannelController channel, Transform parent)
		{
			events.Add(evt.eventType);
		}
	}

	// A started game in the battle level. The Game scene is a Unity asset that is not here: it holds the GUI camera
	// with its UI container, the battle field, and the main camera's managers; its director then makes the scene's
	// first call and hands the stage's map data on. The map here: the field and one wave of these monsters.
	internal static CharacterManager OpenBattle(params CharacterType[] monsters)
	{
		GameManager gameManager = NewGame.Start();
		Application.LoadLevel("Game");
		EngineHost.Step(0f);
		NewGame.BuildBattleField();
		gameManager.DidFinishedSceneTransition();
		NewGame.AddControllers(typeof(GameTouchInterface), typeof(ParallaxScroll), typeof(StageManager), typeof(GameSceneManager), typeof(CharacterManager));
		GameObject camera = Camera.main.gameObject;

		GameObject mapObject = new GameObject("Map");
		mapObject.active = false;
		StageData map = mapObject.AddComponent<StageData>();
		map._fieldWidth = 1920;
		map._fieldHeightMin = 120;
		map._fieldHeightMax = 420;
		map._monsterSettings = new List<MonsterSetting>();
		map._directionData = new DRDirectData { _characters = new DRCharcterData[0] };
		Phase[] phases = Array.ConvertAll(monsters, type => new Phase { _characterType = type, _forceType = DRBelongForceType.Enemy });
		map._segments = new[] { new Segment { _waves = new[] { new Wave { _phases = phases } } } };
		mapObject.active = true;

		CharacterManager characters = camera.GetComponent<CharacterManager>();
		characters.SetStageData(new StageDataCopy(map));
		characters.LoadSegmentEnemies();
		return characters;
	}

	// A mercenary on the field, as CharacterManager.LoadSlotMercenaries puts one.
	internal static CharacterBehaviorController PutMercenary(CharacterManager characters, float x)
	{
		CharacterBehaviorController mercenary = characters.PutMercenary(MercenaryType.Swordman_Aaron_M, new Vector3(x, 250f, 0f), 1).GetComponent<CharacterBehaviorController>();
		Camera.main.GetComponent<StageManager>().mercenaries.Add(mercenary);
		return mercenary;
	}

	[Fact]
	public void MonsterAIActivatedByItsCharacterAttacksTheMercenary()
	{
		CharacterManager characters = OpenBattle(CharacterType.Orc_Swordman);
		CharacterBehaviorController mercenary = PutMercenary(characters, 400f);
		// A melee monster coming in with its AI on: PutEnemyReal activates it through its CharacterBehaviorController.
		CharacterBehaviorController orc = characters.PutEnemyReal(EnemyType.Orc_Swordman, new Vector3(900f, 250f, 0f), false, true, false, 1).GetComponent<CharacterBehaviorController>();
		Assert.IsType<DefaultMonsterAIController>(orc.GetComponent<BaseAIController>());

		EngineHost.Run(6f);
		Assert.Same(mercenary.selfTransform, orc.attackModule.targetTransform);
		Assert.True(mercenary.statusData.currentHp < mercenary.statusData.totalMaxHp);
		Assert.Empty(EngineHost.exceptions);
	}

	[Fact]
	public void SkillEffectPlaysNotifiesItsListenerAndFreesItsChannelAfterItsLength()
	{
		GameBoot.Fresh();
		// As BombGoblinRandomBombController shows its explosion (BombExplosion: 1s, Collision at 0.2s).
		EffectExecuter explosion = new EffectExecuter(EffectId.BombExplosion, 0f, 0f);
		EffectListener listener = new EffectListener();
		EffectChannelController channel = explosion.Show(new Vector3(300f, 200f, 0f), Vector3.one, 1, 100, listener);

		Assert.False(channel.isAvailable);
		EngineHost.Run(0.5f);
		Assert.Equal(new[] { CherryEventType.Collision }, listener.events);
		Assert.False(channel.isAvailable);
		EngineHost.Run(0.6f);
		Assert.Equal(new[] { CherryEventType.Collision, CherryEventType.End }, listener.events);
		Assert.True(channel.isAvailable);
	}

	// SkeletonArcherAIController: each second its poison arrow is queued by chance (the archer's prefab: always);
	// RunAction runs the queued skill and takes it off the queue, the skill then cools down for its cool time, and
	// while nothing is queued the archer attacks the closest mercenary.
	[Fact]
	public void MonsterAIRunsItsQueuedSkillOncePerCoolTimeAndAttacksTheClosestEnemyBetween()
	{
		CharacterManager characters = OpenBattle(CharacterType.Skeleton_Archer);
		PutMercenary(characters, 300f);
		CharacterBehaviorController near = PutMercenary(characters, 500f);
		// A ranged monster walks in first; CharacterManager.CompleteMove then activates its AI.
		CharacterBehaviorController archer = characters.PutEnemyReal(EnemyType.Skeleton_Archer, new Vector3(1000f, 250f, 0f), false, true, false, 1).GetComponent<CharacterBehaviorController>();
		float coolTime = archer.skillModule.skillControllers[0].skillData.coolTime;

		List<float> skillStarts = new List<float>();
		List<Transform> attackTargets = new List<Transform>();
		float firstAttack = 0f;
		ConditionType before = archer.currentCondition;
		while (Time.time < 6f + coolTime)
		{
			EngineHost.Step(1f / 30f);
			if (archer.currentCondition == ConditionType.Skill && before != ConditionType.Skill)
				skillStarts.Add(Time.time);
			if (archer.attackModule.isAttackingAnimation)
			{
				attackTargets.Add(archer.attackModule.targetTransform);
				if (firstAttack == 0f)
					firstAttack = Time.time;
			}
			before = archer.currentCondition;
		}
		Assert.True(skillStarts.Count >= 2 && skillStarts[0] < 5f);
		for (int i = 1; i < skillStarts.Count; i++)
			Assert.True(skillStarts[i] - skillStarts[i - 1] >= coolTime);
		Assert.True(0f < firstAttack && firstAttack < skillStarts[0]);
		Assert.All(attackTargets, target => Assert.Same(near.selfTransform, target));
		Assert.Empty(EngineHost.exceptions);
	}

	// A monster that hits at once (Inanna, RangeHitType.Instance) stopped in its attack clip, as ChangeBelongForce stops
	// it: the clip's Fire comes with no target and is let go.
	[Fact]
	public void AnAttackStoppedDuringItsClipFiresAtNothing()
	{
		CharacterManager characters = OpenBattle(CharacterType.Inanna);
		PutMercenary(characters, 300f);
		CharacterBehaviorController inanna = characters.PutEnemyReal(EnemyType.Inanna, new Vector3(700f, 250f, 0f), false, true, false, 1).GetComponent<CharacterBehaviorController>();
		NewGame.RunUntil(() => inanna.attackModule.isAttackingAnimation);

		inanna.ChangeBelongForce(DRBelongForceType.NeutralEvil);
		NewGame.RunUntil(() => !inanna.attackModule.isAttackingAnimation);
		Assert.Empty(EngineHost.exceptions);
	}

	// A hit shows the HP bar for a second through a CoroutineProxy one-shot, and each show stops the one before:
	// the proxy's slots come back, so a long battle's bars still show.
	[Fact]
	public void AnHPBarStillShowsOnAHitAfterMoreHidesThanTheProxyHasSlots()
	{
		GameBoot.Fresh();
		HPBar bar = new HPBar(HPBarType.Enemy, 100f, 100f, new Vector2(0f, 0f), 50f);
		SpriteRenderer frame = bar.selfTransform.GetComponentInChildren<SpriteRenderer>();
		for (int i = 0; i < 1100; i++)
		{
			bar.TransientShow();
			Assert.True(frame.visible);
			EngineHost.Run(1.1f);
			Assert.False(frame.visible);
		}
	}
}
