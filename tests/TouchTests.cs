/*
 * Feeds touches through the engine host into the shared touch interface and checks what reaches
 * listeners. A recording listener captures each press that is handed on, first around the moment
 * the game manager is readied for touches, then in a battle where one tap selects a mercenary and
 * a second sends him to a spot.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class TouchTests
{
	/// <summary>
	/// Keeps each press's state and hit transform in arrival order, so one assertion can compare
	/// the whole sequence.
	/// </summary>
	class Listener : ITouchInterface
	{
		public readonly List<KeyValuePair<TouchState, Transform>> presses = new List<KeyValuePair<TouchState, Transform>>();

		public void PressedButton(Vector3 position, TouchState state, Transform transform)
		{
			presses.Add(new KeyValuePair<TouchState, Transform>(state, transform));
		}
	}

	[Fact]
	public void ATouchOnAButtonReachesTheListeners()
	{
		GameManager gameManager = GameBoot.Fresh();
		CommonTouchInterface touchInterface = CameraUtil.instance.commonTouchInterface;
		Listener listener = new Listener();
		Transform button = new GameObject("Button", typeof(BoxCollider)).transform;
		button.GetComponent<BoxCollider>().size = new Vector3(100, 60, 1);
		button.position = Camera.main.ScreenToWorldPoint(new Vector3(200, 150, 0));

		// Until the game is ready for touches, nothing is handed on.
		touchInterface.AddListener(listener);
		Input.SetTouches(new Touch { phase = TouchPhase.Began, position = new Vector2(200, 150) });
		EngineHost.Step(1f / 30f);
		Assert.Empty(listener.presses);

		gameManager.ReadyToReceiveTouch();
		// This step delivers the Began touch still set from before readiness; it is the first
		// press expected on the button.
		EngineHost.Step(1f / 30f);
		Input.SetTouches(new Touch { phase = TouchPhase.Ended, position = new Vector2(200, 150) });
		EngineHost.Step(1f / 30f);
		Input.SetTouches(new Touch { phase = TouchPhase.Began, position = new Vector2(700, 500) });
		EngineHost.Step(1f / 30f);

		// The touch at (700, 500) is expected to hit nothing, so its transform is null.
		Assert.Equal(new[] {
			new KeyValuePair<TouchState, Transform>(TouchState.Began, button),
			new KeyValuePair<TouchState, Transform>(TouchState.End, button),
			new KeyValuePair<TouchState, Transform>(TouchState.Began, null) }, listener.presses);
		Assert.Empty(EngineHost.exceptions);
	}

	// In battle: a touch on a mercenary selects him, a touch on open ground orders him there and marks the spot.
	[Fact]
	public void AMoveOrderMovesTheSelectedMercenaryAndMarksTheSpot()
	{
		NewGame.Start();
		GameSceneManager battle = NewGame.EnterBattle(1);
		NewGame.RunUntil(() => battle.ableToControl);
		Transform aaron = Camera.main.GetComponent<StageManager>().mercenaries[0].transform;
		Vector3 spot = new Vector3(aaron.position.x + 300f, 200f, 0f);

		NewGame.Tap(Camera.main.WorldToScreenPoint(aaron.position + new Vector3(0f, 20f, 0f)));
		NewGame.Tap(Camera.main.WorldToScreenPoint(spot));
		Assert.NotNull(GameObject.Find("UIContainer").transform.Find("TouchPointer"));
		// Four seconds of play lets Aaron walk the 300 units; on arrival he must be within 20 of
		// the spot, and the pointer must be gone.
		EngineHost.Run(4f);

		Assert.True(Vector3.Distance(spot, aaron.position) < 20f);
		Assert.Null(GameObject.Find("UIContainer").transform.Find("TouchPointer"));
		Assert.Empty(EngineHost.exceptions);
	}
}
