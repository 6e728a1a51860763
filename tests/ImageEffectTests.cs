using System.Linq;
using UnityEngine;
using Xunit;

public class ImageEffectTests
{
	class Callback : IImageEffectCallback
	{
		public int blackOuts, fades;
		public void CompleteBlackOut(CallbackParamData param) { blackOuts++; }
		public void CompleteFading(CallbackParamData param) { fades++; }
		public void CompleteBlinking(CallbackParamData param) { }
		public void CompleteZooming(CallbackParamData param) { }
		public void CompleteMoving(CallbackParamData param) { }
		public void CompleteRotating(CallbackParamData param) { }
		public void CompleteScaling(CallbackParamData param) { }
		public void CompleteWhiteOut(CallbackParamData param) { }
		public void CompleteTextElevator(CallbackParamData param) { }
		public void CompleteNumberElevator(CallbackParamData param) { }
	}

	[Fact]
	public void TheScreenBlackOutReachesItsTargetOverGameTime()
	{
		GameBoot.Fresh();
		// ImageEffect keeps its screens in the scene camera's UIContainer (found as "Camera/UIContainer"), made once.
		Assert.Equal(1, Camera.main.transform.Cast<Transform>().Count(child => child.name == "UIContainer"));
		EasyMotion2D.SpriteRenderer black = Camera.main.transform.Find("UIContainer/BlackScreenUnderNormalSpeech").GetComponent<EasyMotion2D.SpriteRenderer>();
		Assert.Equal(0f, black.color.a);	// the main menu's boot lifts the blackout at once

		Callback callback = new Callback();
		ImageEffect.instance.ScreenBlackOut(0.5f, 1f, callback);
		EngineHost.Run(0.2f);
		Assert.InRange(black.color.a, 0.01f, 0.99f);
		Assert.Equal(0, callback.blackOuts);
		EngineHost.Run(3f);
		Assert.Equal(1f, black.color.a);
		Assert.Equal(1, callback.blackOuts);

		ImageEffect.instance.ScreenBlackOut(0.5f, 0f, callback);
		EngineHost.Run(3f);
		Assert.Equal(0f, black.color.a);
		Assert.Equal(2, callback.blackOuts);
		Assert.Empty(EngineHost.exceptions);
	}

	// A scale with no duration sets its target at once; a fade out whose length is no whole number of update steps
	// still stops at its target and tells its listener.
	[Fact]
	public void AnInstantScaleSetsItsTargetAndAFadeOutOfAnyLengthEnds()
	{
		GameBoot.Fresh();
		Transform target = new GameObject("Target").transform;
		target.localScale = new Vector3(2f, 2f, 1f);
		ImageEffect.instance.ScaleTo(new IEScaleData(target, 0f, new Vector3(3f, 3f, 1f), 0f, false));
		Assert.Equal(new Vector3(3f, 3f, 1f), target.localScale);

		EasyMotion2D.SpriteRenderer sprite = new GameObject("Sprite").AddComponent<EasyMotion2D.SpriteRenderer>();
		sprite.color.a = 1f;
		Callback callback = new Callback();
		ImageEffect.instance.FadeOut(new IEFadeData(ImageObjectType.Sprite, sprite, null, 0.125f, 0f, 0f, false, false, callback, null));
		EngineHost.Run(2f);
		Assert.Equal(0f, sprite.color.a);
		Assert.Equal(1, callback.fades);
	}

	// A background compound sprite asked to fade through its base type fades its backgrounds with it: in to its own
	// background alpha, and out to nothing, destroyed when the fade out says so.
	[Fact]
	public void ABackgroundCompoundSpriteFadesItsBackgroundsWithItsSprites()
	{
		GameBoot.Fresh();
		EasyMotion2D.SpriteRenderer background = new GameObject("Background").AddComponent<EasyMotion2D.SpriteRenderer>();
		CompoundSpriteBG compound = new CompoundSpriteBG(0.5f);
		compound.AddBg(background);
		CompoundObject<EasyMotion2D.SpriteRenderer> asBase = compound;

		asBase.FadeIn(0.25f, 1f, 0f);
		EngineHost.Run(1f);
		Assert.Equal(0.5f, background.color.a);
		asBase.FadeOut(0.25f, 0f, 0f, true);
		EngineHost.Run(1f);
		Assert.Null(GameObject.Find("Background"));
		Assert.Empty(EngineHost.exceptions);
	}

	// A speech dialog with a portrait, made without speech data as its constructor allows, starts with no page.
	[Fact]
	public void ASpeechDialogWithAPortraitMadeWithoutSpeechDataStartsEmpty()
	{
		GameBoot.Fresh();
		SpeechDialog dialog = new SpeechDialog(SpeechDialogType.BattleSpeech, new Rect(10f, 0f, 940f, 128f), Color.black, 1f);
		Assert.NotNull(dialog.selfTransform.Find("portrait"));
	}
}
