// Stand-in for the engine's static services: Time, Input (with setters for the host), Screen,
// Application, PlayerPrefs (in memory), Resources, Debug (to the console) and Gizmos (editor
// drawing: nothing).
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine {
	public static class Time {
		/// <summary>The frame's time times timeScale; set by Engine.Frame.</summary>
		public static float deltaTime;
		public static float timeScale = 1f;
		public static float time;
	}

	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public struct Touch {
		public Vector2 position;
		public TouchPhase phase;
	}

	/// <summary>The host sets the pointer, touches and presses before a frame; down and up edges hold for that frame.</summary>
	public static class Input {
		public static Vector3 mousePosition;
		static bool held, down, up;
		static List<Touch> touches = new List<Touch> ();
		static HashSet<string> pressed = new HashSet<string> ();

		public static bool GetMouseButton (int button) => held;
		public static bool GetMouseButtonDown (int button) => down;
		public static bool GetMouseButtonUp (int button) => up;
		public static int touchCount => touches.Count;
		public static Touch GetTouch (int index) => touches [index];
		public static bool GetKeyDown (string name) => pressed.Contains (name);
		public static bool GetButtonDown (string name) => pressed.Contains (name);

		/// <summary>Moves the mouse and holds or releases its button.</summary>
		public static void SetMouse (Vector3 position, bool buttonHeld) {
			mousePosition = position;
			down = buttonHeld && !held;
			up = !buttonHeld && held;
			held = buttonHeld;
		}

		public static void SetTouches (params Touch[] frameTouches) {
			touches = new List<Touch> (frameTouches);
		}

		/// <summary>A key or a virtual button pressed in the next frame.</summary>
		public static void Press (string name) {
			pressed.Add (name);
		}

		internal static void endFrame () {
			down = up = false;
			touches.Clear ();
			pressed.Clear ();
		}
	}

	public static class Screen {
		public static int width = 800, height = 480;
	}

	public enum RuntimePlatform { LinuxPlayer, Android, IPhonePlayer }

	public static class Application {
		public static RuntimePlatform platform = RuntimePlatform.LinuxPlayer;
		/// <summary>The last level asked for; scenes are not rebuilt.</summary>
		public static string loadedLevelName;

		public static void LoadLevel (string name) {
			loadedLevelName = name;
			Debug.Log ("Application.LoadLevel: " + name);
		}

		/// <summary>Writes a blank 1×1 PNG: the renderer is not rebuilt.</summary>
		public static void CaptureScreenshot (string filename) {
			File.WriteAllBytes (filename, Convert.FromBase64String ("iVBORw0KGgoAAAANSUhEUgAAAAEAAAABCAYAAAAfFcSJAAAAC0lEQVR4nGNgAAIAAAUAAXpeqz8AAAAASUVORK5CYII="));
		}
	}

	public static class PlayerPrefs {
		static Dictionary<string, object> values = new Dictionary<string, object> ();

		public static int GetInt (string key) => values.ContainsKey (key) && values [key] is int ? (int)values [key] : 0;
		public static void SetInt (string key, int value) { values [key] = value; }
		public static string GetString (string key) => values.ContainsKey (key) && values [key] is string ? (string)values [key] : "";
		public static void SetString (string key, string value) { values [key] = value; }
		public static void Save () { }
		public static void DeleteAll () { values.Clear (); }
	}

	public static class Resources {
		/// <summary>A Sprite for a PNG under the program's Resources folder, else null.</summary>
		public static Object Load (string path, Type type) {
			bool found = type == typeof(Sprite) && File.Exists (Path.Combine (AppContext.BaseDirectory, "Resources", path + ".png"));
			return found ? new Sprite { name = Path.GetFileName (path) } : null;
		}
	}

	public static class Debug {
		public static void Log (object message) {
			Console.WriteLine (message);
		}

		public static void DrawLine (Vector3 start, Vector3 end, Color color) {
		}
	}

	public static class Gizmos {
		public static Color color;

		public static void DrawCube (Vector3 center, Vector3 size) {
		}
	}
}
