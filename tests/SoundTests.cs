using UnityEngine;
using Xunit;

public class SoundTests
{
	[Fact]
	public void ABgmPlaysThroughAnAudioSourceAndTheSoundSettingsMuteIt()
	{
		GameManager gameManager = GameBoot.Fresh();
		SoundManager sound = SoundManager.instance;

		AudioSource first = sound.Play(BgmSoundId.StageClear);
		Assert.True(first.isPlaying);
		Assert.Equal("Sound/BGM/StageClear", first.clip.name);
		// The default BGM volume is 0.8, compared to three decimal places.
		Assert.Equal(0.8f, first.volume, 3);
		Assert.False(first.mute);

		// A new BGM takes another channel; the old one fades out over game time.
		AudioSource second = sound.Play(BgmSoundId.ChapterClear);
		Assert.NotSame(first, second);
		EngineHost.Run(2f);
		Assert.False(first.isPlaying);
		Assert.True(second.isPlaying);

		// Music and sound off, as the option dialog applies them: BGM channels and effect channels are muted apart.
		gameManager.commonSaveData._music = OnOffType.Off;
		// Only BGM channels are muted: an effect played next is still heard.
		sound.OffBgm();
		Assert.True(sound.Play(BgmSoundId.StageFailed).mute);
		Assert.False(sound.Play(EffectSoundId.Btn_01).mute);
		gameManager.commonSaveData._sound = OnOffType.Off;
		sound.OffEffect();
		Assert.True(sound.Play(EffectSoundId.Btn_02).mute);
		// Turning BGM back on unmutes new BGM while effects stay off.
		sound.OnBgm();
		Assert.False(sound.Play(BgmSoundId.StageClear).mute);
		Assert.Empty(EngineHost.exceptions);
	}
}
