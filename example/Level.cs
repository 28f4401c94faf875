using System;
using UnityEngine;

/// <summary>
/// The host's part for level 1: builds the scene as the engine would load it, fills the scripts'
/// public fields as the inspector does, and gives the mouse input of a player.
/// </summary>
public class Level {
	/// <summary>
	/// One frame at 60 frames a second; drag and click advance the engine by this step.
	/// </summary>
	public const float dt = 1 / 60f;
	public Camera hud;
	public GameObject slider, engine, stopPointer;
	public TrainManager trainManager;
	public GamePlay2DHandler handler;
	public GameObject[] stations = new GameObject[2];

	public static GameObject make (string name, Vector3 localPosition, Transform parent) {
		GameObject g = new GameObject (name);
		g.transform.parent = parent;
		g.transform.localPosition = localPosition;
		return g;
	}

	public static BoxCollider trigger (GameObject g, Vector3 size) {
		BoxCollider box = g.AddComponent<BoxCollider> ();
		box.size = size;
		box.isTrigger = true;
		return box;
	}

	static GameObject dialog (string name) {
		GameObject g = make (name, Vector3.zero, null);
		g.AddComponent<Animation> ();
		return g;
	}

	static ButtonScriptMTouch button (string name, float y) {
		GameObject g = make (name, new Vector3 (7, y, 0), null);
		g.AddComponent<BoxCollider> ();
		g.AddComponent<SpriteRenderer> ();
		return g.AddComponent<ButtonScriptMTouch> ();
	}

	public static Level Build () {
		// Written before any object of the scene is made.
		PlayerPrefs.SetInt ("Level", 1);
		PlayerPrefs.SetInt ("Truck", 1);
		Level level = new Level ();
		GameObject hudCamera = make ("HUDCamera", new Vector3 (0, 100, -10), null);
		hudCamera.tag = "HUDCamera";
		level.hud = hudCamera.AddComponent<Camera> ();

		// The track: a node every 20 units along z.
		PathWay path = make ("Track", Vector3.zero, null).AddComponent<PathWay> ();
		// Eleven nodes, from Node0 at z 0 to Node10 at z 200.
		path.nodes = new Transform[11];
		for (int i = 0; i < path.nodes.Length; i++)
			path.nodes [i] = make ("Node" + i, new Vector3 (0, 0, 20 * i), path.transform).transform;

		// The train, left inactive for the TrainSelector to pick.
		GameObject train = make ("Train1", Vector3.zero, null);
		TrainManager manager = level.trainManager = train.AddComponent<TrainManager> ();
		manager.trainAudio = train.AddComponent<AudioSource> ();
		level.engine = make ("Engine", Vector3.zero, train.transform);
		level.engine.AddComponent<BoxCollider> ().size = new Vector3 (2, 2, 4);
		TrainWayPointFollow follow = level.engine.AddComponent<TrainWayPointFollow> ();
		follow.path = path;
		follow.turnSpeed = 5;
		// The engine stands on Node0, so it starts out heading for Node1 at z 20.
		follow.currentNodeIndex = 1;
		follow.objectToMoveTowards = path.nodes [1];
		manager.wagons = new GameObject[] { level.engine };
		manager.cameraManager = train.AddComponent<CameraManager> ();
		manager.cameraManager.camers = new GameObject[2];
		for (int i = 0; i < 2; i++) {
			// The cameras sit 3 up, at z -8 and z 2 relative to the train.
			GameObject cam = make ("TrainCamera" + (i + 1), new Vector3 (0, 3, 10 * i - 8), train.transform);
			cam.AddComponent<Camera> ();
			cam.AddComponent<AudioSource> ();
			cam.AddComponent<AudioListener> ();
			manager.cameraManager.camers [i] = cam;
		}
		manager.lights = make ("Lights", new Vector3 (0, 1, 2), train.transform);
		manager.lights.SetActive (false);
		manager.speedBar = make ("SpeedBar", new Vector3 (-5, 96, 0), null).transform;
		// Deactivated before any frame runs, so none of the train's scripts wake until something
		// activates it.
		train.SetActive (false);
		TrainSelector selector = make ("TrainSelector", Vector3.zero, null).AddComponent<TrainSelector> ();
		selector.trains = new GameObject[] { train };

		// The HUD: the speed slider on its track, the dialogs and the four buttons.
		level.slider = make ("Scroller", new Vector3 (0, 1, 0), make ("ScrollerTrack", new Vector3 (-6.5f, 98, 0), null).transform);
		level.slider.tag = "Scroller";
		ScrollerDragScript scroller = level.slider.AddComponent<ScrollerDragScript> ();
		scroller.cameraObject = hudCamera;
		scroller.trains = selector;
		GamePlay2DHandler handler = level.handler = make ("GamePlay2DHandler", Vector3.zero, null).AddComponent<GamePlay2DHandler> ();
		handler.trains = selector;
		handler.hornClip = new AudioClip { name = "Horn", length = 2 };
		handler.showAnimation = new AnimationClip { name = "ShowPause" };
		handler.hideAnimation = new AnimationClip { name = "HidePause" };
		handler.wayPointerDialouge = dialog ("WayPointerDialog");
		handler.stopAtStationDialouge = dialog ("StopAtStationDialog");
		handler.crossingAheadDialouge = dialog ("CrossingAheadDialog");
		handler.pauseDialouge = dialog ("PauseDialog");
		// The buttons form a column at x 7, 1.5 apart, from y 103 down to 98.5.
		handler.pauseButton = button ("PauseButton", 103);
		handler.cameraButton = button ("CameraButton", 101.5f);
		handler.lightButton = button ("LightButton", 100);
		handler.HornButton = button ("HornButton", 98.5f);
		manager.hornButton = handler.HornButton.gameObject;
		manager.hornButton.AddComponent<Animation> ();

		// The stop pointer before station 2, and the stations under the Objectives.
		level.stopPointer = make ("StopPointer", new Vector3 (0, 0, 50), null);
		trigger (level.stopPointer, new Vector3 (6, 6, 2));
		level.stopPointer.AddComponent<StationStopPointer> ();
		GameObject objectives = make ("Objectives", Vector3.zero, null);
		for (int i = 0; i < 2; i++) {
			level.stations [i] = make ("Station" + (i + 1), new Vector3 (0, 0, 25 + 45 * i), objectives.transform);
			trigger (level.stations [i], new Vector3 (6, 6, 10));
			level.stations [i].AddComponent<CheckTrainState> ();
		}
		// Added only once both stations are its children.
		objectives.AddComponent<Objectives> ();
		return level;
	}

	/// <summary>
	/// Presses the mouse on the object, moves it dy pixels up (or down) at 10 a frame, and releases.
	/// </summary>
	public void drag (GameObject target, float dy) {
		// The target must be in view of the HUD camera; the drag starts at its screen point.
		Vector3 p = hud.WorldToScreenPoint (target.transform.position);
		// Each step moves at most 10 pixels, and the last step lands exactly on dy, so the
		// equality below ends the loop. With dy 25 the mouse is held at 0, 10, 20 and 25, one
		// frame each; with dy 0 there is a single pressed frame.
		for (float moved = 0; ; moved += Math.Sign (dy) * Math.Min (10, Math.Abs (dy - moved))) {
			Input.SetMouse (p + new Vector3 (0, moved, 0), true);
			Engine.Frame (dt);
			if (moved == dy)
				break;
		}
		// The release comes on a frame of its own, at the end point.
		Input.SetMouse (p + new Vector3 (0, dy, 0), false);
		Engine.Frame (dt);
	}

	/// <summary>
	/// A click is a drag of zero: one pressed frame, then one released frame.
	/// </summary>
	public void click (GameObject target) {
		drag (target, 0);
	}
}
