/*
 * Checks four scene behaviours frame by frame: an engine reaching a barrier plays the crash and
 * ends the game, a train stopping at a station plays the passenger animation, F9 writes numbered
 * screenshots, and the exit dialog logs an interstitial. Each test builds its own objects and sets
 * Input or PlayerPrefs before a frame. It then advances with Engine.Frame or Engine.Run and
 * asserts on object state, files or console output.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

/// <summary>The crash, the passenger stop, the screenshot and the exit dialog.</summary>
public class AnimationTests : SceneTest {

	/// <summary>
	/// Animation targets start inactive, so an assert that finds one active shows that the code
	/// under test switched it on.
	/// </summary>
	static GameObject inactive (string name) {
		GameObject g = new GameObject (name);
		g.SetActive (false);
		return g;
	}

	/// <summary>
	/// Parentless object with a known start x; the civilian test uses these for riders, waiting
	/// passengers, exits and door points.
	/// </summary>
	static GameObject at (string name, float x) {
		return Level.make (name, new Vector3 (x, 0, 0), null);
	}

	[Fact]
	public void TheEngineHittingABarrierPlaysTheCrashAndEndsTheGame () {
		PlayerPrefs.SetInt ("Truck", 1);
		GameObject play = new GameObject ("Play"), crashTrain = inactive ("CrashTrain"), fire = inactive ("Fire");
		AnimationManager animations = inactive ("Animations").AddComponent<AnimationManager> ();
		animations.gameObjects = new GameObject[] { play };
		// The passenger animation is the first slot and the crash is the second, so the crash is
		// read back through index 1.
		animations.animations = new GameObject[] { inactive ("PassengerAnimation"), inactive ("DestroyAnimation") };
		TrainDestroyAnimation destroy = animations.animations [1].AddComponent<TrainDestroyAnimation> ();
		destroy.trains = new GameObject[] { crashTrain };
		destroy.fireAnimation = fire;
		GameObject barrier = Level.make ("Barrier", new Vector3 (0, 0, 20), null);
		Level.trigger (barrier, new Vector3 (4, 4, 1));
		barrier.AddComponent<BarrierCollider> ().animation = animations.gameObject;
		GameObject wagon = Level.make ("Wagon", Vector3.zero, null), engine = Level.make ("Engine", Vector3.zero, null);
		wagon.AddComponent<BoxCollider> ();
		engine.AddComponent<BoxCollider> ();
		Engine.Frame (Level.dt);

		// A wagon inside the barrier's trigger must not start the crash. Only the engine moving in
		// does, one frame later.
		wagon.transform.position = barrier.transform.position;
		Engine.Frame (Level.dt);
		Assert.False (animations.animations [1].activeSelf);
		engine.transform.position = barrier.transform.position;
		Engine.Frame (Level.dt);
		Assert.True (animations.animations [1].activeSelf);
		Assert.False (play.activeSelf);
		Assert.True (crashTrain.activeSelf);

		// The fire is started by a direct call, and the rest runs at half time scale. After 15.8
		// seconds of Run no level is loaded; 0.4 more bring the Game Over level, with the cause
		// saved as Crash.
		destroy.runFireAnimation ();
		Assert.True (fire.activeSelf);
		Time.timeScale = 0.5f;
		Engine.Run (15.8f);
		Assert.Null (Application.loadedLevelName);
		Engine.Run (0.4f);
		Assert.Equal ("Crash", PlayerPrefs.GetString ("GameOver"));
		Assert.Equal ("Game Over", Application.loadedLevelName);
	}

	[Fact]
	public void ATrainCheckedInAtTheLastStationPlaysThePassengerAnimation () {
		Level level = Level.Build ();
		AnimationManager animations = inactive ("Animations").AddComponent<AnimationManager> ();
		animations.gameObjects = new GameObject[] { level.slider };
		animations.animations = new GameObject[] { inactive ("PassengerAnimation"), inactive ("DestroyAnimation") };
		level.stations [1].GetComponent<CheckTrainState> ().animation = animations.gameObject;

		GameObject train = inactive ("PassengerTrain");
		DoorsManager doors = train.AddComponent<DoorsManager> ();
		doors.doors = new GameObject[] { at ("Door0", 0), at ("Door1", 0) };
		doors.doorsInitPosition = new Transform[] { at ("DoorInit0", 0).transform, at ("DoorInit1", 0).transform };
		// Door0 is moved off its start point, so the check after arrival shows the doors being put
		// back on their init points at the origin.
		doors.doors [0].transform.position = new Vector3 (0, 0, 9);
		CivilianControl civilians = Level.make ("Civilians", Vector3.zero, null).AddComponent<CivilianControl> ();
		civilians.trainPassengers = new GameObject[] { at ("Rider0", 5), at ("Rider1", 6) };
		civilians.platformPassengers = new GameObject[] { at ("Waiting0", 8), at ("Waiting1", 9) };
		civilians.platformTargetPositions = new Transform[] { at ("Exit0", 20).transform, at ("Exit1", 30).transform };
		civilians.trainTargetPosition = at ("DoorPoint", 0).transform;
		civilians.trainPassengerPositions = new Vector3[0];
		foreach (GameObject p in new[] { civilians.trainPassengers [0], civilians.trainPassengers [1], civilians.platformPassengers [0], civilians.platformPassengers [1] })
			p.AddComponent<Animator> ();
		PassengerAnimationManager passengers = animations.animations [0].AddComponent<PassengerAnimationManager> ();
		passengers.trains = new GameObject[] { train };
		passengers.cControl = civilians;
		Engine.Run (0.1f);

		level.engine.transform.position = level.stations [1].transform.position;
		Engine.Run (2 * Level.dt);
		Assert.True (animations.animations [0].activeSelf);
		Assert.False (level.slider.activeSelf);
		Assert.Equal (Vector3.zero, doors.doors [0].transform.position);

		Engine.Frame (Level.dt);
		// From this direct call, 5.1 s open the doors 1.5 either side along z and start the first
		// rider at speed 0.1. Another 5.1 s bring it to (1.5, -1, 0) with one movement counted.
		passengers.startPassengerAnimation ();
		Engine.Run (5.1f);
		Assert.Equal (new Vector3 (0, 0, 1.5f), doors.doors [0].transform.position);
		Assert.Equal (new Vector3 (0, 0, -1.5f), doors.doors [1].transform.position);
		Assert.Equal (0.1f, civilians.trainPassengers [0].GetComponent<Animator> ().floats ["speed"]);
		Engine.Run (5.1f);
		Assert.Equal (new Vector3 (1.5f, -1, 0), civilians.trainPassengers [0].transform.position);
		Assert.Equal (1, civilians.movementCount);

		// Ten more seconds end the sequence and bring the slider back. The waiting passengers keep
		// walking, and seven seconds later four movements are counted, with Waiting1 on its exit
		// at x 30.
		Engine.Run (10);
		Assert.False (animations.gameObject.activeSelf);
		Assert.False (animations.animations [0].activeSelf);
		Assert.True (level.slider.activeSelf);
		Assert.True (animations.animationAlreadyRun);
		Engine.Run (7);
		Assert.Equal (4, civilians.movementCount);
		Assert.Equal (new Vector3 (30, 0, 0), civilians.platformPassengers [1].transform.position);

		// Toggling the civilians puts the walkers back where they were created: Rider0 at x 5 and
		// Waiting1 at x 9.
		civilians.enabled = false;
		civilians.enabled = true;
		Assert.Equal (new Vector3 (5, 0, 0), civilians.trainPassengers [0].transform.position);
		Assert.Equal (new Vector3 (9, 0, 0), civilians.platformPassengers [1].transform.position);
	}

	[Fact]
	public void F9SavesNumberedScreenshotsWithoutOverwriting () {
		// Screenshots land in the working directory, which is process-wide. It is moved into a
		// fresh temporary folder and restored in finally before the folder is deleted.
		string folder = Directory.CreateTempSubdirectory ().FullName, before = Directory.GetCurrentDirectory ();
		Directory.SetCurrentDirectory (folder);
		try {
			// A kept screenshot1.png means the two presses must produce screenshot2 and
			// screenshot3.
			File.WriteAllText ("screenshot1.png", "kept");
			new GameObject ("Camera").AddComponent<TakeScreenshot> ();
			Engine.Frame (Level.dt);
			Input.Press ("f9");
			Engine.Frame (Level.dt);
			Input.Press ("f9");
			Engine.Frame (Level.dt);
			Assert.Equal ("kept", File.ReadAllText ("screenshot1.png"));
			Assert.True (File.Exists ("screenshot2.png") && File.Exists ("screenshot3.png"));
		} finally {
			Directory.SetCurrentDirectory (before);
			Directory.Delete (folder, true);
		}
	}

	[Fact]
	public void TheExitDialogLogsTheInterstitialUnlessAdsWereRemoved () {
		GameObject dialog = new GameObject ("ExitDialog");
		dialog.AddComponent<ExitDlgShownScript> ();
		Engine.Frame (Level.dt);
		// Debug.Log goes to the console, so console output is captured and then restored even if a
		// send throws. With ads removed, the second ExitDlgShown adds no line, so exactly one
		// match is expected.
		StringWriter log = new StringWriter ();
		TextWriter console = Console.Out;
		Console.SetOut (log);
		try {
			dialog.SendMessage ("ExitDlgShown");
			PlayerPrefs.SetInt (GameConstants.remove_Ads_Preference_Tag, 1);
			dialog.SendMessage ("ExitDlgShown");
		} finally {
			Console.SetOut (console);
		}
		Assert.Single (Array.FindAll (log.ToString ().Split ('\n'), line => line.Trim () == "Admob Interstitial on escape key"));
	}
}
