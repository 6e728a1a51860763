using System.Linq;
using UnityEngine;
using Xunit;

public class ImageEffectTests
{
	class Callback : IImageEffectCallback
	{
		public int blackOuts;
		public void CompleteBlackOut(CallbackParamData param) { blackOuts++; }
		public void CompleteFading(CallbackParamData param) { }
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
}
