/*
 * Exercises the HUD buttons of a freshly built level: mouse and touch presses, widening for a
 * larger screen, a separate button's pressed sprite, and the pause, camera, horn and light
 * actions. Each test builds a new level and looks up the four buttons from its handler. Presses go
 * through Input at a button's screen point under the HUD camera, or through level.click, and
 * frames advance with Engine.Frame and Engine.Run.
 */
using System;
using UnityEngine;
using Xunit;

/// <summary>The HUD buttons of the level scene that the example builds.</summary>
public class HudTests : SceneTest {
	Level level;
	GameObject pause, cameraButton, light, horn;

	public HudTests () {
		level = Level.Build ();
		pause = level.handler.pauseButton.gameObject;
		cameraButton = level.handler.cameraButton.gameObject;
		light = level.handler.lightButton.gameObject;
		horn = level.handler.HornButton.gameObject;
	}

	Vector3 at (GameObject g) {
		// This is where a press through Input lands on the object under the HUD camera.
		return level.hud.WorldToScreenPoint (g.transform.position);
	}

	[Fact]
	public void AButtonShrinksWhilePressedAndClicksOnReleaseOverIt () {
		ButtonScriptMTouch button = level.handler.pauseButton;
		button.hasTexture = true;
		button.texture1 = new Sprite { name = "normal" };
		button.texture2 = new Sprite { name = "pressed" };
		Engine.Run (0.1f);
		int clicks = 0;
		button.TouchDown_Click_Event += g => clicks++;

		Input.SetMouse (at (pause), true);
		Engine.Run (0.5f);
		// Held for half a second, the button is at half scale and shows texture2. Releasing over
		// it clicks once and restores scale 1 and texture1.
		Assert.Equal (0.5f, pause.transform.localScale.x, 2);
		Assert.Equal ("pressed", pause.GetComponent<SpriteRenderer> ().sprite.name);
		Input.SetMouse (at (pause), false);
		Engine.Run (0.5f);
		Assert.Equal (1, clicks);
		Assert.Equal (1f, pause.transform.localScale.x, 2);
		Assert.Equal ("normal", pause.GetComponent<SpriteRenderer> ().sprite.name);

		// Dragged off before the release: no click.
		Input.SetMouse (at (pause), true);
		Engine.Frame (Level.dt);
		// Dragging the held pointer to the screen centre before letting go cancels the click.
		Input.SetMouse (new Vector3 (400, 240, 0), true);
		Engine.Frame (Level.dt);
		Input.SetMouse (new Vector3 (400, 240, 0), false);
		Engine.Frame (Level.dt);
		Assert.Equal (1, clicks);

		// A deactivated button ignores clicks sent through the level helper too.
		button.SetActive (false);
		level.click (pause);
		Assert.Equal (1, clicks);
	}

	[Fact]
	public void OnAndroidAButtonClicksByTouch () {
		Application.platform = RuntimePlatform.Android;
		Engine.Run (0.1f);
		int clicks = 0;
		level.handler.cameraButton.TouchDown_Click_Event += g => clicks++;
		// Touches last one frame, so Began and Ended are set in consecutive frames at the button's
		// point.
		Input.SetTouches (new Touch { position = at (cameraButton), phase = TouchPhase.Began });
		Engine.Frame (Level.dt);
		Input.SetTouches (new Touch { position = at (cameraButton), phase = TouchPhase.Ended });
		Engine.Frame (Level.dt);
		Assert.Equal (1, clicks);
	}

	[Fact]
	public void ButtonsAreWidenedAndMovedForAWiderScreen () {
		Screen.width = 1280;
		Screen.height = 720;
		Engine.Frame (Level.dt);
		// The default screen is 800×480 (5:3) and 1280×720 is 16:9, and 1.7778 / 1.6667 ≈ 1.0667.
		// That ratio widens the x scale and the x position, while the y scale stays 1.
		Assert.Equal (1.0667f, pause.transform.localScale.x, 3);
		Assert.Equal (1f, pause.transform.localScale.y);
		Assert.Equal (7 * 1.0667f, pause.transform.localPosition.x, 3);
	}

	[Fact]
	public void BtnScriptShowsThePressedSpriteWhileItsClickIsHeld () {
		// A main camera at the HUD camera's position lets the same screen points reach BtnScript.
		GameObject mainCamera = Level.make ("MainCamera", level.hud.transform.position, null);
		mainCamera.tag = "MainCamera";
		mainCamera.AddComponent<Camera> ();
		GameObject g = Level.make ("Btn", new Vector3 (-3, 100, 0), null);
		g.AddComponent<BoxCollider> ();
		BtnScript btn = g.AddComponent<BtnScript> ();
		btn.normalBtnSprite = new Sprite ();
		btn.pressBtnSprite = new Sprite ();
		SpriteRenderer sprite = g.AddComponent<SpriteRenderer> ();
		Engine.Frame (Level.dt);

		Input.SetMouse (at (g), true);
		Engine.Frame (Level.dt);
		Assert.Same (btn.pressBtnSprite, sprite.sprite);
		// Releasing away from the button still restores the normal sprite.
		Input.SetMouse (new Vector3 (400, 240, 0), false);
		Engine.Frame (Level.dt);
		Assert.Same (btn.normalBtnSprite, sprite.sprite);
	}

	[Fact]
	public void PauseStopsTimeAndSoundUntilResumed () {
		Engine.Run (0.1f);
		Animation dialog = level.handler.pauseDialouge.animation;
		AudioListener listener = level.trainManager.cameraManager.getCameraObject ().GetComponent<AudioListener> ();
		// The click plays ShowPause, then the direct PauseGame call sets time scale 0 and mutes
		// the camera's listener. The next click plays HidePause and undoes both, as resumeGame
		// also does.
		level.click (pause);
		Assert.Equal ("ShowPause", dialog.played [0]);
		level.handler.PauseGame ();
		Assert.Equal (0f, Time.timeScale);
		Assert.False (listener.enabled);

		level.click (pause);
		Assert.Equal ("HidePause", dialog.played [1]);
		Assert.Equal (1f, Time.timeScale);
		Assert.True (listener.enabled);

		level.handler.PauseGame ();
		level.handler.resumeGame ();
		Assert.Equal ("HidePause", dialog.played [2]);
		Assert.Equal (1f, Time.timeScale);
		Assert.True (listener.enabled);
	}

	[Fact]
	public void TheCameraButtonCyclesTheTrainsCameras () {
		Engine.Run (0.1f);
		GameObject[] cameras = level.trainManager.cameraManager.camers;
		Assert.True (cameras [0].activeSelf);
		// Each click moves to the next camera, and the second click returns to the first.
		level.click (cameraButton);
		Assert.False (cameras [0].activeSelf);
		Assert.True (cameras [1].activeSelf);
		level.click (cameraButton);
		Assert.True (cameras [0].activeSelf);
		Assert.False (cameras [1].activeSelf);
	}

	[Fact]
	public void TheHornPlaysAgainOnlyAfterThreeSecondsAndWhenSilent () {
		Engine.Run (0.1f);
		AudioSource source = level.trainManager.cameraManager.getCameraObject ().GetComponent<AudioSource> ();
		level.click (horn);
		Assert.Equal (new[] { level.handler.hornClip }, source.played);
		// At 2.5 s the clip has stopped, but a click inside the three-second cooldown is ignored;
		// one more second allows it again.
		Engine.Run (2.5f);
		Assert.False (source.isPlaying);
		level.click (horn);
		Assert.Single (source.played);
		Engine.Run (1);
		level.click (horn);
		Assert.Equal (2, source.played.Count);

		// A clip longer than the cooldown still sounds after it.
		level.handler.hornClip.length = 10;
		Engine.Run (3.5f);
		level.click (horn);
		Engine.Run (3.5f);
		level.click (horn);
		Assert.Equal (3, source.played.Count);
	}

	[Fact]
	public void TheLightButtonTogglesTheLightsAndItsSprite () {
		Engine.Run (0.1f);
		// Each click flips the lights object and swaps the button's sprite between Headlight-on
		// and Headlight-off.
		level.click (light);
		Assert.True (level.trainManager.lights.activeSelf);
		Assert.Equal ("Headlight-on", light.GetComponent<SpriteRenderer> ().sprite.name);
		level.click (light);
		Assert.False (level.trainManager.lights.activeSelf);
		Assert.Equal ("Headlight-off", light.GetComponent<SpriteRenderer> ().sprite.name);
	}
}
