/*
 * Builds small scenes by hand for each test with Level.make and the two helpers below, and steps
 * them with Engine. The tests cover how a wagon walks a PathWay's nodes and switches paths, tire
 * turning, the train chosen from the "Truck" preference, notice triggers playing the handler's
 * dialogs, and junctions chosen from the "Level" preference with an indicator set off by the wagon
 * tagged lastWagon.
 */
using UnityEngine;
using Xunit;

/// <summary>The track, the tires, the train choice, the notices and the junctions.</summary>
public class TrackTests : SceneTest {

	/// <summary>
	/// Nodes are children of the path, named N0, N1 and on in point order; the tests read the
	/// wagon's target and pick start nodes by these names.
	/// </summary>
	static PathWay path (string name, bool circular, params Vector3[] points) {
		PathWay way = Level.make (name, Vector3.zero, null).AddComponent<PathWay> ();
		way.isCircular = circular;
		way.nodes = new Transform[points.Length];
		for (int i = 0; i < points.Length; i++)
			way.nodes [i] = Level.make ("N" + i, points [i], way.transform).transform;
		return way;
	}

	/// <summary>
	/// The wagon starts at the origin aiming at the given node, with speed and turn speed both 10.
	/// </summary>
	static TrainWayPointFollow wagonOn (PathWay way, int node) {
		TrainWayPointFollow wagon = Level.make ("Wagon", Vector3.zero, null).AddComponent<TrainWayPointFollow> ();
		wagon.path = way;
		wagon.turnSpeed = 10;
		wagon.speed = 10;
		wagon.currentNodeIndex = node;
		wagon.objectToMoveTowards = way.nodes [node];
		return wagon;
	}

	[Fact]
	public void AWagonFollowsItsNodesAndWrapsOnACircularPath () {
		PathWay loop = path ("Loop", true, new Vector3 (0, 0, 0), new Vector3 (0, 0, 20), new Vector3 (20, 0, 20), new Vector3 (20, 0, 0), new Vector3 (0, 0, 0));
		TrainWayPointFollow wagon = wagonOn (loop, 1);
		string targets = "N1";
		// The loop stops once the record reaches 14 characters, five two-letter names and four
		// spaces, or after 3000 frames if the wagon stalls.
		for (int frame = 0; frame < 3000 && targets.Length < 14; frame++) {
			Engine.Frame (Level.dt);
			// A name is added only when the target changes, so each visit shows once.
			if (!targets.EndsWith (wagon.objectToMoveTowards.name))
				targets += " " + wagon.objectToMoveTowards.name;
		}
		// After N3 the wagon must aim at N0, not at N4, which repeats N0's point, and then at N1
		// again.
		Assert.Equal ("N1 N2 N3 N0 N1", targets);
		Assert.True ((wagon.transform.position - loop.nodes [0].position).magnitude < 2);
	}

	[Fact]
	public void ANewPathStopsTheWagonUntilACustomStartNodeIsSet () {
		PathWay first = path ("First", false, new Vector3 (0, 0, 0), new Vector3 (0, 0, 50));
		PathWay second = path ("Second", false, new Vector3 (10, 0, 0), new Vector3 (10, 0, 30), new Vector3 (10, 0, 60));
		TrainWayPointFollow wagon = wagonOn (first, 1);
		Engine.Run (0.5f);
		wagon.setNewPath (second);
		Vector3 stopped = wagon.transform.position;
		Engine.Run (0.5f);
		Assert.Equal (stopped, wagon.transform.position);

		// The argument is a fresh object named N2, not a node; the wagon must still take index 2
		// and target the second path's own N2, so the node is found from the name.
		wagon.setCustomStartNode (new GameObject ("N2"));
		Assert.Equal (2, wagon.currentNodeIndex);
		Assert.Same (second.nodes [2], wagon.objectToMoveTowards);
		Engine.Run (0.5f);
		Assert.True (wagon.transform.position.x > stopped.x && wagon.transform.position.z > stopped.z);

		// The last node of a path that is not circular stays the target once reached.
		Engine.Run (6);
		Assert.Equal (2, wagon.currentNodeIndex);
	}

	[Fact]
	public void TiresTurnOnlyWhileTheTrainMoves () {
		Level level = Level.Build ();
		GameObject tire = Level.make ("Tire", Vector3.zero, level.engine.transform);
		TireRotaionScript tires = Level.make ("Tires", Vector3.zero, level.engine.transform).AddComponent<TireRotaionScript> ();
		tires.tires = new GameObject[] { tire };
		Engine.Run (0.1f);
		level.drag (level.slider, 28);
		// Resetting the rotation right after the drag leaves only the next three frames of turning
		// in the check.
		tire.transform.localRotation = Quaternion.identity;
		Engine.Run (3 * Level.dt);
		// The expected x equals sin 15°, the x part of a quaternion for a 30° turn about the x
		// axis.
		Assert.Equal (0.258819f, tire.transform.localRotation.x, 4);

		level.drag (level.slider, -40);
		Engine.Run (0.2f);
		tire.transform.localRotation = Quaternion.identity;
		Engine.Run (0.2f);
		Assert.Equal (0f, tire.transform.localRotation.x);
	}

	[Fact]
	public void TheTruckPreferencePicksTheTrain () {
		// A value of 2 must choose trains[1], so the preference counts from one.
		PlayerPrefs.SetInt ("Truck", 2);
		GameObject[] trains = new GameObject[2];
		for (int i = 0; i < 2; i++) {
			trains [i] = Level.make ("Train" + (i + 1), Vector3.zero, null);
			DoorsManager doors = trains [i].AddComponent<DoorsManager> ();
			doors.doors = new GameObject[] { Level.make ("Door", Vector3.zero, trains [i].transform) };
			doors.doorsInitPosition = new Transform[] { doors.doors [0].transform };
			// Every train starts inactive, so the asserts show which one the component turned on.
			trains [i].SetActive (false);
		}
		TrainSelector selector = Level.make ("Selector", Vector3.zero, null).AddComponent<TrainSelector> ();
		selector.trains = trains;
		Engine.Frame (Level.dt);
		Assert.Same (trains [1], selector.selectedTrain);
		Assert.True (trains [1].activeSelf);
		Assert.False (trains [0].activeSelf);

		// The passenger and crash scenes hold trains of their own.
		trains [1].SetActive (false);
		PassengerAnimationManager passengers = Level.make ("Passengers", Vector3.zero, null).AddComponent<PassengerAnimationManager> ();
		passengers.trains = trains;
		Engine.Frame (Level.dt);
		Assert.True (trains [1].activeSelf);
		// The passenger manager must hold the chosen train's own doors array, the same reference.
		Assert.Same (trains [1].GetComponent<DoorsManager> ().doors, passengers.doors);

		trains [1].SetActive (false);
		Level.make ("Destroy", Vector3.zero, null).AddComponent<TrainDestroyAnimation> ().trains = trains;
		Engine.Frame (Level.dt);
		Assert.True (trains [1].activeSelf);
		Assert.False (trains [0].activeSelf);
	}

	[Fact]
	public void TheEngineEnteringANoticeTriggerPlaysItsDialog () {
		Level level = Level.Build ();
		GameObject way = Level.make ("WayPointer", new Vector3 (0, 0, 150), null);
		Level.trigger (way, new Vector3 (6, 6, 2));
		way.AddComponent<StationWayPointer> ();
		GameObject crossing = Level.make ("Crossing", new Vector3 (0, 0, 180), null);
		Level.trigger (crossing, new Vector3 (6, 6, 2));
		crossing.AddComponent<CrossingAheadScript> ();
		// The wagon has a collider but is not the engine; moving it onto the stop pointer must
		// leave the stop dialog unplayed.
		GameObject wagon = Level.make ("Wagon", new Vector3 (0, 0, -30), null);
		wagon.AddComponent<BoxCollider> ();
		Engine.Run (0.1f);

		wagon.transform.position = level.stopPointer.transform.position;
		Engine.Frame (Level.dt);
		Assert.Empty (level.handler.stopAtStationDialouge.animation.played);
		// The engine stands on each notice for one frame, so each dialog plays once.
		foreach (GameObject notice in new[] { way, level.stopPointer, crossing }) {
			level.engine.transform.position = notice.transform.position;
			Engine.Frame (Level.dt);
		}
		Assert.Single (level.handler.wayPointerDialouge.animation.played);
		Assert.Single (level.handler.stopAtStationDialouge.animation.played);
		Assert.Single (level.handler.crossingAheadDialouge.animation.played);

		// With the handler disabled, the engine's return to the way pointer plays no second
		// dialog.
		level.handler.enabled = false;
		level.engine.transform.position = way.transform.position;
		Engine.Frame (Level.dt);
		Assert.Single (level.handler.wayPointerDialouge.animation.played);
	}

	[Fact]
	public void JunctionsFollowTheLevelAndTheIndicatorTheLastWagon () {
		foreach (int level in new[] { 8, 11 }) {
			// Resetting for each level value makes the second pass start from an empty scene.
			Engine.Reset ();
			PlayerPrefs.SetInt ("Level", level);
			InterChangeManager manager = Level.make ("Junctions", Vector3.zero, null).AddComponent<InterChangeManager> ();
			manager.interChanges = new GameObject[] { new GameObject ("J0"), new GameObject ("J1"), new GameObject ("J2") };
			Engine.Frame (Level.dt);
			string active = "";
			foreach (GameObject junction in manager.interChanges)
				active += junction.activeSelf ? junction.name : "";
			// Level 8 leaves J1 and J2 active, and level 11 leaves J0 and J1.
			Assert.Equal (level == 8 ? "J1J2" : "J0J1", active);
		}

		GameObject activator = Level.make ("Activator", Vector3.zero, null);
		Level.trigger (activator, new Vector3 (4, 4, 4));
		GameObject indicator = new GameObject ("Indicator");
		indicator.SetActive (false);
		activator.AddComponent<InterChangeActivator> ().indicator = indicator;
		GameObject wagon = Level.make ("Wagon", Vector3.zero, null);
		wagon.AddComponent<BoxCollider> ();
		GameObject last = Level.make ("LastWagon", Vector3.zero, null);
		last.AddComponent<BoxCollider> ();
		last.tag = "lastWagon";
		// Both wagons start at the activator's position; moving the plain wagon to z 10 leaves the
		// indicator off, and only moving the lastWagon-tagged one turns it on.
		Engine.Frame (Level.dt);
		wagon.transform.position = new Vector3 (0, 0, 10);
		Engine.Frame (Level.dt);
		Assert.False (indicator.activeSelf);
		last.transform.position = new Vector3 (0, 0, 10);
		Engine.Frame (Level.dt);
		Assert.True (indicator.activeSelf);
	}
}
