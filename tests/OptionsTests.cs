using UnityEngine;
using Xunit;

public class OptionsTests
{
	[Fact]
	public void OptionsAreKeptAcrossARebootAndALanguageChangeLoadsItsTexts()
	{
		GameManager gameManager = GameBoot.Fresh();
		string prefsFolder = EngineHost.prefsFolder;
		Assert.Equal("ON", TextManager.GetText("MM_ON"));

		// What the option dialog's SetSave methods write, then the game's own reload of the common data (the main menu's ResetSave).
		CommonSaveData options = gameManager.commonSaveData;
		options._sound = OnOffType.Off;
		options._music = OnOffType.Off;
		options._touchHelper = OnOffType.Off;
		options.m_DamageView = OnOffType.Off;
		options._language = LanguageType.Japanese;
		gameManager.SaveCommonData();
		// The common data is saved first and then reloaded by Init. The Japanese texts are loaded
		// at once, before any reboot.
		gameManager.Init();
		Assert.Equal("オン", TextManager.GetText("MM_ON"));

		Application.Quit();
		// The reboot reuses the same prefs folder, so everything below is read back from storage.
		gameManager = GameBoot.Reboot(prefsFolder);

		options = gameManager.commonSaveData;
		Assert.Equal(OnOffType.Off, options._sound);
		Assert.Equal(OnOffType.Off, options._music);
		Assert.Equal(OnOffType.Off, options._touchHelper);
		Assert.Equal(OnOffType.Off, options.m_DamageView);
		Assert.Equal(LanguageType.Japanese, options._language);
		Assert.Equal("ロード中...", TextManager.GetText("MM_LoadingText"));
		// A key the language lacks falls back to English.
		Assert.Equal("Drains {0}% of the damage dealt as health", TextManager.GetText("Ability_Attack_DrainBlood_D"));
	}
}
