using System;
using UnityEngine;

// Plays level 1 on the engine stand-in as a player would, printing the scripts' log as it goes.
Level level = Level.Build ();
Engine.Run (0.5f);
Console.WriteLine ("== Player drags the speed slider up");
level.drag (level.slider, 28);
Engine.Run (1);
Console.WriteLine ("== Speed " + level.trainManager.speed + ", engine at " + level.engine.transform.position);
for (int frame = 0; frame < 1200 && level.engine.transform.position.z < 66; frame++)
	Engine.Frame (Level.dt);
Console.WriteLine ("== Engine inside station 2 at " + level.engine.transform.position + ": player drags the speed slider down");
level.drag (level.slider, -40);
Engine.Run (0.25f);
Console.WriteLine ("== Speed " + level.trainManager.speed + ", engine at " + level.engine.transform.position);
Console.WriteLine ("== PlayerPrefs GameOver = " + PlayerPrefs.GetString ("GameOver") + ", level asked for: " + Application.loadedLevelName);
