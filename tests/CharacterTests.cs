using System;
using System.Linq;
using EasyMotion2D;
using UnityEngine;
using Xunit;

public class CharacterTests
{
	static string[] SkillSet(BaseCharacterData data)
	{
		return data.activeSkillSet.Select(s => s.skillId.ToString()).ToArray();
	}

	static string[] SkillsOf(CharacterBehaviorController character)
	{
		return character.skillModule.skillControllers.Select(c => c.skillData.skillId.ToString()).ToArray();
	}

	// Azra (a wizard, hired for sefirahs once the first stage is cleared) is hired at the pub and put in the entry as
	// the barrack does; the first stage played again brings her in with her skill set, and told to attack as a touch
	// on a monster tells her, she hits its first monster from afar with her magic ball.
	[Fact]
	public void AHiredRangedMercenaryInTheEntryHitsAMonsterWithHerProjectile()
	{
		GameManager gameManager = NewGame.Start();
		NewGame.PlayStage(gameManager, 1);
		gameManager.StageClear();
		gameManager.commonSaveData._ownSefirahs = 1000;
		PubController pub = NewGame.EnterBuilding<PubController>("Pub");
		pub.PageScroll(ListElementType.MercenaryHireList, (int)MercenaryId.Azra);
		pub.DescriptionButtonDo();
		pub.PopupButtonDo(PopupButtonType.Yes);
		gameManager.SetEntryMerc(gameManager.GetEmptyEntrySlot(), MercenaryId.Azra);

		NewGame.EnterBattle(1);
		StageManager stage = Camera.main.GetComponent<StageManager>();
		Assert.Empty(EngineHost.exceptions);
		CharacterBehaviorController azra = stage.mercenaries.Single(m => m.characterData.mercenaryId == MercenaryId.Azra);
		Assert.Equal(SkillSet(CharacterDataPool.instance.GetCharacterData(MercenaryId.Azra)), SkillsOf(azra));

		CharacterBehaviorController orc = null;
		bool fired = false;
		for (float end = Time.time + 20f; Time.time < end && (orc == null || orc.statusData.currentHp == orc.statusData.totalMaxHp); )
		{
			EngineHost.Step(1f / 30f);
			if (orc == null)
			{
				orc = stage.GetOpponentCharacterList(DRBelongForceType.Mercenary).FirstOrDefault();
				if (orc != null)
					azra.OnAttack(orc.selfTransform);
			}
			fired |= ProjectileManager.instance.transform.Cast<Transform>().Any(p => !p.GetComponent<ProjectileController>().isAvailable);
		}
		Assert.True(orc.statusData.currentHp < orc.statusData.totalMaxHp);
		Assert.True(fired);
		Assert.True(Mathf.Abs(orc.selfTransform.position.x - azra.selfTransform.position.x) > 200f);
		Assert.Empty(EngineHost.exceptions);
	}

	// Every character type the game puts on the field loads with the skill set of its character data and, if it
	// fires, its projectile: each mercenary through PutMercenary, each monster and boss through PutEnemyReal with its
	// AI. Swordman_N_M is left out: the game holds no character data for it.
	[Fact]
	public void EveryCharacterTypeLoadsWithItsSkillSet()
	{
		EnemyType[] monsters = (EnemyType[])Enum.GetValues(typeof(EnemyType));
		CharacterManager characters = BattleTests.OpenBattle(monsters.Select(type => (CharacterType)type).ToArray());
		foreach (MercenaryType type in Enum.GetValues(typeof(MercenaryType)))
		{
			if (type == MercenaryType.None || type == MercenaryType.Swordman_N_M || (int)type >= (int)MercenaryType.Orc_Swordman)
				continue;
			AssertLoaded(characters.PutMercenary(type, new Vector3(400f, 250f, 0f), 1).GetComponent<CharacterBehaviorController>());
		}
		foreach (EnemyType type in monsters)
		{
			// Stone_Golem and Oculus are no wave's: the stage's direction makes them (CheckCharactersInDirection).
			Transform made = type == EnemyType.Stone_Golem || type == EnemyType.Oculus ? characters.MakeEnemy(type, 1) : characters.PutEnemyReal(type, new Vector3(900f, 250f, 0f), false, true, false, 1);
			CharacterBehaviorController monster = made.GetComponent<CharacterBehaviorController>();
			AssertLoaded(monster);
			Assert.NotNull(monster.GetComponent<BaseAIController>());
		}
		Assert.Empty(EngineHost.exceptions);
	}

	// A monster's character data is a clone of its pool's; releasing that clone once the monster is gone leaves the
	// next one of its kind its skill set and its passive's dynamic ability.
	[Fact]
	public void ReleasingAMonstersClonedDataLeavesTheNextOfItsKindItsSkills()
	{
		CharacterManager characters = BattleTests.OpenBattle(CharacterType.Skeleton_Archer, CharacterType.Troll_Archer);
		foreach (EnemyType type in new[] { EnemyType.Skeleton_Archer, EnemyType.Troll_Archer })
		{
			CharacterBehaviorController first = characters.MakeEnemy(type, 1).GetComponent<CharacterBehaviorController>();
			BaseCharacterData data = first.characterData;
			string[] skills = SkillsOf(first);
			int abilities = data.dynamicPassiveAbilityList.Count;
			UnityEngine.Object.Destroy(first.gameObject);
			EngineHost.Step(1f / 30f);
			data.ReleaseSelf();

			CharacterBehaviorController next = characters.MakeEnemy(type, 1).GetComponent<CharacterBehaviorController>();
			Assert.Equal(skills, SkillsOf(next));
			Assert.Equal(abilities, next.characterData.dynamicPassiveAbilityList.Count);
			Assert.All(next.characterData.passiveSkillSet, set => Assert.NotNull(set.skillData));
		}
		Assert.Empty(EngineHost.exceptions);
	}

	static void AssertLoaded(CharacterBehaviorController character)
	{
		Assert.Equal(SkillSet(character.characterData), SkillsOf(character));
		if (character.characterData.rangeHitType == RangeHitType.Projectile)
			Assert.NotNull(character.attackModule.projectileSet.data.runAni.animationClip);
	}
}
