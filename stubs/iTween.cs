// Replacement for the iTween tween library, written from the game scripts' calls: ScaleTo, MoveTo
// and FadeTo with the keys they pass. A tween is a component on its object, updated each frame by
// scaled time; a new tween of the same kind to other values replaces the running one.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour {
	public enum EaseType { easeOutElastic, easeOutBack }

	string kind;
	Vector3 from, to;
	float time = 1f, elapsed;
	EaseType? ease;
	string oncomplete;
	GameObject oncompletetarget;

	public static Hashtable Hash (params object[] args) {
		Hashtable table = new Hashtable ();
		for (int i = 0; i + 1 < args.Length; i += 2)
			table [args [i]] = args [i + 1];
		return table;
	}

	/// <summary>To "x" and "y" of the local scale.</summary>
	public static void ScaleTo (GameObject target, Hashtable args) {
		start (target, "scale", target.transform.localScale, args);
	}

	/// <summary>To "position", or to "x" and "y", of the world position.</summary>
	public static void MoveTo (GameObject target, Hashtable args) {
		start (target, "move", target.transform.position, args);
	}

	/// <summary>To "alpha" of the object's TextMesh colour.</summary>
	public static void FadeTo (GameObject target, Hashtable args) {
		start (target, "fade", new Vector3 (target.GetComponent<TextMesh> ().color.a, 0, 0), args);
	}

	/// <summary>A running tween of the same kind is replaced, unless it already goes to the same values.</summary>
	static void start (GameObject target, string kind, Vector3 from, Hashtable args) {
		Vector3 to = args.ContainsKey ("position") ? (Vector3)args ["position"] : new Vector3 (value (args, "x", from.x), value (args, "y", from.y), from.z);
		if (kind == "fade")
			to = new Vector3 (value (args, "alpha", from.x), 0, 0);
		foreach (Component c in target.components.ToArray ()) {
			iTween running = c as iTween;
			if (running != null && running.kind == kind) {
				if (running.to.Equals (to))
					return;
				Destroy (running);
			}
		}
		iTween tween = target.AddComponent<iTween> ();
		tween.kind = kind;
		tween.from = from;
		tween.to = to;
		tween.time = value (args, "time", 1f);
		tween.ease = args.ContainsKey ("easetype") ? (EaseType?)args ["easetype"] : null;
		tween.oncomplete = args ["oncomplete"] as string;
		tween.oncompletetarget = args.ContainsKey ("oncompletetarget") ? (GameObject)args ["oncompletetarget"] : target;
	}

	static float value (Hashtable args, string key, float otherwise) => args.ContainsKey (key) ? Convert.ToSingle (args [key]) : otherwise;

	void Update () {
		elapsed += Time.deltaTime;
		float t = Mathf.Clamp01 (elapsed / time);
		if (ease == EaseType.easeOutElastic && t < 1)
			t = MathF.Pow (2, -10 * t) * MathF.Sin ((t - 0.075f) * 2 * MathF.PI / 0.3f) + 1;
		else if (ease == EaseType.easeOutBack)
			t = (t - 1) * (t - 1) * (2.70158f * (t - 1) + 1.70158f) + 1;
		Vector3 v = Vector3.Lerp (from, to, t);
		if (kind == "scale")
			transform.localScale = v;
		else if (kind == "move")
			transform.position = v;
		else
			GetComponent<TextMesh> ().color.a = v.x;
		if (elapsed < time)
			return;
		Destroy (this);
		if (oncomplete != null)
			oncompletetarget.SendMessage (oncomplete);
	}
}
