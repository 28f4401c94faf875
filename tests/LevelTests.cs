/*
 * Steps a level from Level.Build through Engine and checks how slider drags set the train's speed
 * and what follows from it: the follower, audio, speed bar, horn, station check-in and the
 * level-complete scene.
 */
using UnityEngine;
using Xunit;

/// <summary>Driving and the level objectives in the level scene that the example builds.</summary>
public class LevelTests : SceneTest {
	Level level;

	/// <summary>
	/// xUnit makes a new instance per test, and the SceneTest constructor resets the engine before
	/// this runs, so each test builds into an empty scene.
	/// </summary>
	public LevelTests () {
		level = Level.Build ();
	}

	[Fact]
	public void DraggingTheSliderUpAcceleratesAndDownBrakes () {
		Engine.Run (0.2f);
		level.drag (level.slider, 28);
		Engine.Run (0.5f);
		TrainManager train = level.trainManager;
		Assert.Equal (train.maximumSpeed, train.speed);
		Assert.Equal (train.speed, level.engine.GetComponent<TrainWayPointFollow> ().speed);
		Assert.Equal (1f, train.trainAudio.volume);
		Assert.Equal (1f, train.speedBar.localScale.x);
		Assert.Single (train.hornButton.animation.played);
		Assert.True (level.engine.transform.position.z > 4);

		level.drag (level.slider, -40);
		Engine.Run (0.2f);
		Assert.Equal (0f, train.speed);
		Assert.Equal (0f, train.trainAudio.volume);
		Assert.Equal (0f, train.speedBar.localScale.x);
	}

	[Fact]
	public void StoppingInsideTheActiveStationCompletesTheLevel () {
		Engine.Run (0.2f);
		level.drag (level.slider, 28);
		// The frame cap ends the loop if the train stalls, so the test fails on the asserts
		// instead of hanging.
		for (int frame = 0; frame < 1200 && level.engine.transform.position.z < 66; frame++)
			Engine.Frame (Level.dt);
		Assert.Single (level.handler.stopAtStationDialouge.animation.played);
		// Reaching the station while moving plays the stop dialog but gives no check-in; only the
		// stop after the brake drag does.
		Assert.False (level.stations [1].GetComponent<CheckTrainState> ().trainCheckedIn);

		level.drag (level.slider, -40);
		Engine.Run (0.2f);
		Assert.True (level.stations [1].GetComponent<CheckTrainState> ().trainCheckedIn);
		Assert.Equal ("LevelComplete", PlayerPrefs.GetString ("GameOver"));
		Assert.Equal ("Game Over", Application.loadedLevelName);
	}

	[Fact]
	public void AStationChecksInOnlyWhenActiveAndTheTrainStandsStill () {
		Engine.Run (0.2f);
		CheckTrainState first = level.stations [0].GetComponent<CheckTrainState> ();
		Assert.False (first.stationIsActive);
		level.engine.transform.position = level.stations [0].transform.position;
		Engine.Run (0.2f);
		Assert.False (first.trainCheckedIn);

		level.engine.transform.position = level.stations [1].transform.position;
		// Station 1 is active, but a nonzero speed keeps it from checking in, and no scene is
		// loaded.
		level.trainManager.speed = 5;
		Engine.Run (0.1f);
		Assert.False (level.stations [1].GetComponent<CheckTrainState> ().trainCheckedIn);
		Assert.Null (Application.loadedLevelName);
	}
}
