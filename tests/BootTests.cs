using System;
using System.Reflection;
using UnityEngine;
using Xunit;

public class BootTests
{
	[Fact]
	public void BootCreatesThePoolsTheAchievementsAndThePlatformAndLoadsTheSavedLanguage()
	{
		GameManager gameManager = GameBoot.Fresh();

		Type[] pools = { typeof(ProjectileDataPool), typeof(EffectDataPool), typeof(SkillDataPool), typeof(CharacterDataPool), typeof(CharacterModuleDataPool) };

		foreach (Type pool in pools)
			Assert.NotNull(PoolField(pool).GetValue(null));
		Assert.NotNull(CharacterDataPool.instance.GetCharacterData(MercenaryId.Aaron));
		foreach (string name in new[] { "SoundManager", "IAPAdaptor", "GameCenterAdaptor", "AdProxy", "CRFlurryManager" })
			Assert.NotNull(GameObject.Find(name));
		AchievementManager achievements = GameObject.Find("GlobalSingletons").GetComponent<AchievementManager>();
		Assert.NotNull(achievements);
		Assert.NotEmpty(achievements.achievementDataList);

		// A first boot takes the device's language (English) and loads its texts.
		Assert.Equal(LanguageType.English, gameManager.commonSaveData._language);
		Assert.Equal("Loading...", TextManager.GetText("MM_LoadingText"));
	}

	static FieldInfo PoolField(Type pool)
	{
		return pool.GetField("_instance", BindingFlags.NonPublic | BindingFlags.Static);
	}
}
