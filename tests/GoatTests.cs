/*
 * Builds a small goat scene before each test and steers the goat through simulated mouse input.
 * The scene has a HUD camera with a joystick and a jump button, a goat with a model and a head
 * collider, a score popup, and a fence and a vehicle hurdle ahead on z. Helpers press, drag and
 * release at the controls' screen points and advance frames. The assertions read the goat's
 * transform, the last clip its model played, Time.timeScale and the popups spawned by a ram.
 */
using UnityEngine;
using Xunit;

/// <summary>The goat moving, jumping and ramming in a small goat scene, built as the engine would load it.</summary>
public class GoatTests : SceneTest {
	Camera hud;
	GameObject stick, jump, goat, score;
	Animation model;

	public GoatTests () {
		// The HUD camera and its controls sit around y 100, away from the goat near the origin.
		GameObject hudCamera = Level.make ("HUDCamera", new Vector3 (0, 100, -10), null);
		hudCamera.tag = "HUDCamera";
		hud = hudCamera.AddComponent<Camera> ();
		stick = Level.make ("JoyStick", new Vector3 (-5, 98, 0), null);
		stick.AddComponent<BoxCollider> ();
		stick.AddComponent<JoyStick> ();
		jump = Level.make ("JumpButton", new Vector3 (6, 98, 0), null);
		jump.AddComponent<BoxCollider> ();
		jump.AddComponent<SpriteRenderer> ();
		jump.AddComponent<ButtonScriptMTouch> ();
		goat = Level.make ("Goat", Vector3.zero, null);
		Goat script = goat.AddComponent<Goat> ();
		script.moveJoystickObject = stick;
		script.jumpSpeed = 5;
		script.GoatObject = Level.make ("GoatModel", Vector3.zero, goat.transform);
		model = script.GoatObject.AddComponent<Animation> ();
		score = Level.make ("ScorePopup", new Vector3 (0, 3, 0), null);
		score.AddComponent<TextMesh> ();
		score.AddComponent<FlashText> ();
		GameObject head = Level.make ("Head", new Vector3 (0, 0.5f, 0.3f), goat.transform);
		head.AddComponent<BoxCollider> ();
		head.AddComponent<GoatCollisionScript> ().scoreObject = score;
		// Each hurdle has its kind tag on the parent and Hurdle on the collider child. In the
		// tests below the fence at z 8 scores 10 and the vehicle at z 40 scores 30.
		hurdle ("fence", 8);
		hurdle ("vehical", 40);
		Engine.Frame (Level.dt);
	}

	static void hurdle (string kind, float z) {
		GameObject parent = Level.make (kind, new Vector3 (0, 0, z), null), g = Level.make ("Hurdle", Vector3.zero, parent.transform);
		parent.tag = kind;
		g.tag = "Hurdle";
		g.AddComponent<BoxCollider> ().size = new Vector3 (2, 2, 0.5f);
	}

	/// <summary>Holds the stick pushed by the given pixels (radius 50) for the given seconds.</summary>
	void push (float x, float y, float seconds) {
		// Presses at the stick's centre for one frame, then drags by the offset and holds it.
		Vector3 centre = hud.WorldToScreenPoint (stick.transform.position);
		Input.SetMouse (centre, true);
		Engine.Frame (Level.dt);
		Input.SetMouse (centre + new Vector3 (x, y, 0), true);
		Engine.Run (seconds);
	}

	void release () {
		// Keeps the pointer in place and lifts the button, giving a one-frame up edge.
		Input.SetMouse (Input.mousePosition, false);
		Engine.Frame (Level.dt);
	}

	void clickJump () {
		Vector3 centre = hud.WorldToScreenPoint (jump.transform.position);
		Input.SetMouse (centre, true);
		Engine.Frame (Level.dt);
		Input.SetMouse (centre, false);
		Engine.Run (0.1f);
	}

	/// <summary>
	/// Pushes gently forward, then steps single frames until the model plays ramAttack, capped at
	/// 600 frames.
	/// </summary>
	void walkUntilRam () {
		push (0, 10, 0);
		for (int frame = 0; frame < 600 && playing != "ramAttack"; frame++)
			Engine.Frame (Level.dt);
	}

	string playing {
		// Reads the last clip requested from the model, so at least one clip must have played.
		get { return model.played [model.played.Count - 1]; }
	}

	[Fact]
	public void TheStickMovesTurnsAndAnimatesTheGoat () {
		push (0, 10, 1);
		Assert.Equal ("walk", playing);
		// Walking for one second covers about one unit on z. Running at 40 pixels adds about one
		// more in only 0.25 s, and pulling back by 40 takes it off again.
		Assert.Equal (1f, goat.transform.position.z, 1);
		push (0, 40, 0.25f);
		Assert.Equal ("run", playing);
		Assert.Equal (2f, goat.transform.position.z, 1);
		push (0, -40, 0.25f);
		Assert.Equal (1f, goat.transform.position.z, 1);
		release ();
		Assert.Equal ("idleEat", playing);

		push (30, 0, 1);
		// A 30-pixel sideways push held for one second is expected to turn the goat 0.6 × 60 = 36
		// degrees about y. Only the quaternions' y parts are compared.
		Assert.Equal (Quaternion.Euler (0, 0.6f * 60, 0).y, goat.transform.rotation.y, 2);
		release ();
	}

	[Fact]
	public void TheGoatJumpsByButtonOrInputAndComesBackDown () {
		clickJump ();
		Assert.Equal ("angry1", playing);
		Assert.True (goat.transform.position.y > 0.3f);
		Engine.Run (1);
		Assert.Equal (0f, goat.transform.position.y);

		Input.Press ("Jump");
		Engine.Run (0.1f);
		Assert.True (goat.transform.position.y > 0.3f);
		Engine.Run (1);

		stick.GetComponent<JoyStick> ().joystickEnabled = false;
		clickJump ();
		Assert.Equal (0f, goat.transform.position.y);
	}

	[Fact]
	public void StandingDoesNotBuildUpTheFallOffALedge () {
		// The ledge's top is at y 2 and its far edge at z 2. After standing there for two seconds
		// the goat walks off and is still above 1.5 just past the edge, so resting built up no
		// fall speed.
		GameObject ledge = Level.make ("Ledge", new Vector3 (0, 1, 0), null);
		ledge.AddComponent<BoxCollider> ().size = new Vector3 (4, 2, 4);
		goat.transform.position = new Vector3 (0, 2, 1.5f);
		Engine.Run (2);
		push (0, 10, 0.6f);
		Assert.True (goat.transform.position.z > 2);
		Assert.True (goat.transform.position.y > 1.5f);
	}

	[Fact]
	public void RammingAHurdleSlowsTimeAndScoresByItsKindOnce () {
		walkUntilRam ();
		Assert.Equal (0.6f, Time.timeScale);
		for (int frame = 0; frame < 600 && GameObject.Find ("ScorePopup(Clone)") == null; frame++)
			Engine.Frame (Level.dt);
		release ();
		GameObject popup = GameObject.Find ("ScorePopup(Clone)");
		Assert.Equal ("10", popup.GetComponent<TextMesh> ().text);
		Assert.Equal ("10", score.GetComponent<TextMesh> ().text);
		Engine.Run (1.1f);
		// The popup rises one unit from y 3 and fades out within 1.1 s. A second later it is
		// destroyed, and a destroyed object converts to false.
		Assert.Equal (4f, popup.transform.position.y, 3);
		Assert.Equal (0f, popup.GetComponent<TextMesh> ().color.a);
		Engine.Run (1);
		Assert.False (popup);

		// The same hurdle again scores nothing but ends slow motion; another kind scores its own points.
		goat.transform.position = Vector3.zero;
		Engine.Frame (Level.dt);
		// Slow motion is forced back on before the repeat ram, to show that the repeat resets it
		// to 1 while scoring nothing.
		Time.timeScale = 0.6f;
		goat.transform.position = new Vector3 (0, 0, 7.5f);
		Engine.Frame (Level.dt);
		Assert.Null (GameObject.Find ("ScorePopup(Clone)"));
		Assert.Equal (1f, Time.timeScale);
		goat.transform.position = new Vector3 (0, 0, 39.5f);
		Engine.Frame (Level.dt);
		Assert.Equal ("30", GameObject.Find ("ScorePopup(Clone)").GetComponent<TextMesh> ().text);
	}

	[Fact]
	public void SlowMotionClimbsBackByThreeHundredthsAFrame () {
		walkUntilRam ();
		release ();
		// Release adds one frame, giving 0.6 + 0.03 = 0.63. Twelve more frames reach 0.99, and the
		// next stops at 1 rather than 1.02.
		Assert.Equal (0.63f, Time.timeScale, 4);
		Engine.Run (12 * Level.dt);
		Assert.Equal (0.99f, Time.timeScale, 4);
		Engine.Frame (Level.dt);
		Assert.Equal (1f, Time.timeScale);
	}
}
