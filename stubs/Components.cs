// Stand-in for the engine's built-in components: camera, colliders and physics, audio, animation,
// sprites and text. Nothing is drawn or heard; what plays is recorded, and colliders are world
// boxes that rays and the physics step test.
using System;
using System.Collections.Generic;

namespace UnityEngine {
	/// <summary>An orthographic camera: orthographicSize is half the screen's height in world units.</summary>
	public class Camera : Behaviour {
		public float orthographicSize = 5f;

		public static Camera main {
			get {
				GameObject g = Engine.objects.Find (o => o.tag == "MainCamera" && o.activeInHierarchy && o.GetComponent<Camera> () != null);
				return g == null ? null : g.GetComponent<Camera> ();
			}
		}

		float unit => 2f * orthographicSize / Screen.height;

		/// <summary>z is the distance in front of the camera.</summary>
		public Vector3 ScreenToWorldPoint (Vector3 p) => transform.position + transform.rotation * new Vector3 ((p.x - Screen.width / 2f) * unit, (p.y - Screen.height / 2f) * unit, p.z);

		public Vector3 WorldToScreenPoint (Vector3 w) {
			Vector3 d = Quaternion.Inverse (transform.rotation) * (w - transform.position);
			return new Vector3 (d.x / unit + Screen.width / 2f, d.y / unit + Screen.height / 2f, d.z);
		}

		public Ray ScreenPointToRay (Vector3 p) => new Ray (ScreenToWorldPoint (new Vector3 (p.x, p.y, 0)), transform.forward);
	}

	public abstract class Collider : Component {
		public bool isTrigger;

		internal abstract void bounds (out Vector3 min, out Vector3 max);
	}

	public class BoxCollider : Collider {
		public Vector3 size = Vector3.one;
		public Vector3 center;

		/// <summary>The world box around the collider's eight corners.</summary>
		internal override void bounds (out Vector3 min, out Vector3 max) {
			min = new Vector3 (float.MaxValue, float.MaxValue, float.MaxValue);
			max = -min;
			for (int i = 0; i < 8; i++) {
				Vector3 p = transform.TransformPoint (center + Vector3.Scale (size, new Vector3 ((i & 1) - 0.5f, (i >> 1 & 1) - 0.5f, (i >> 2) - 0.5f)));
				min = new Vector3 (Math.Min (min.x, p.x), Math.Min (min.y, p.y), Math.Min (min.z, p.z));
				max = new Vector3 (Math.Max (max.x, p.x), Math.Max (max.y, p.y), Math.Max (max.z, p.z));
			}
		}
	}

	/// <summary>
	/// A box collider that moves over a flat ground at y = 0, or over the highest solid box top below
	/// it, and does not sink below that.
	/// </summary>
	public class CharacterController : BoxCollider {
		public bool isGrounded { get; private set; }

		public void Move (Vector3 motion) {
			Vector3 p = transform.position + motion, min, max;
			float ground = 0;
			foreach (Collider c in Engine.active<Collider> ()) {
				c.bounds (out min, out max);
				if (!c.isTrigger && max.y <= transform.position.y && p.x >= min.x && p.x <= max.x && p.z >= min.z && p.z <= max.z)
					ground = Math.Max (ground, max.y);
			}
			isGrounded = p.y <= ground;
			transform.position = new Vector3 (p.x, Math.Max (p.y, ground), p.z);
		}

		/// <summary>Moves at the given speed along the ground; the vertical part is ignored.</summary>
		public void SimpleMove (Vector3 speed) {
			Move (new Vector3 (speed.x, 0, speed.z) * Time.deltaTime);
		}
	}

	public class Rigidbody : Component {
	}

	public struct Ray {
		public Vector3 origin, direction;
		public Ray (Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction.normalized; }
	}

	public struct RaycastHit {
		public Collider collider;
		public Transform transform => collider == null ? null : collider.transform;
	}

	public class Collision {
		public Collider collider;
		public GameObject gameObject => collider.gameObject;
		public Transform transform => collider.transform;
	}

	public static class Physics {
		internal static HashSet<(Collider, Collider)> contacts = new HashSet<(Collider, Collider)> ();

		public static bool Raycast (Ray ray, out RaycastHit hit) => Raycast (ray.origin, ray.direction, out hit, float.PositiveInfinity);
		public static bool Raycast (Ray ray, out RaycastHit hit, float distance) => Raycast (ray.origin, ray.direction, out hit, distance);

		/// <summary>The nearest collider that the ray enters within the distance; one it starts inside is not hit.</summary>
		public static bool Raycast (Vector3 origin, Vector3 direction, out RaycastHit hit, float distance) {
			hit = new RaycastHit ();
			direction = direction.normalized;
			foreach (Collider c in Engine.active<Collider> ()) {
				Vector3 min, max;
				c.bounds (out min, out max);
				float enter = float.NegativeInfinity, exit = float.PositiveInfinity;
				for (int i = 0; i < 3; i++) {
					if (Math.Abs (direction [i]) < 1e-7f) {
						if (origin [i] < min [i] || origin [i] > max [i])
							exit = -1;
						continue;
					}
					float t1 = (min [i] - origin [i]) / direction [i], t2 = (max [i] - origin [i]) / direction [i];
					enter = Math.Max (enter, Math.Min (t1, t2));
					exit = Math.Min (exit, Math.Max (t1, t2));
				}
				if (enter <= exit && enter > 0 && enter <= distance) {
					distance = enter;
					hit.collider = c;
				}
			}
			return hit.collider != null;
		}

		/// <summary>
		/// Sends OnTriggerEnter, OnTriggerStay and OnTriggerExit where either collider of an
		/// overlapping pair is a trigger, else OnCollisionEnter, to the scripts of both objects.
		/// </summary>
		internal static void step () {
			List<Collider> all = Engine.active<Collider> ();
			HashSet<(Collider, Collider)> now = new HashSet<(Collider, Collider)> ();
			for (int i = 0; i < all.Count; i++)
				for (int j = i + 1; j < all.Count; j++) {
					Collider a = all [i], b = all [j];
					Vector3 amin, amax, bmin, bmax;
					a.bounds (out amin, out amax);
					b.bounds (out bmin, out bmax);
					if (a.gameObject == b.gameObject || amin.x >= bmax.x || bmin.x >= amax.x || amin.y >= bmax.y || bmin.y >= amax.y || amin.z >= bmax.z || bmin.z >= amax.z)
						continue;
					now.Add ((a, b));
					bool was = contacts.Contains ((a, b));
					if (a.isTrigger || b.isTrigger)
						send (a, b, was ? "OnTriggerStay" : "OnTriggerEnter");
					else if (!was) {
						a.gameObject.send ("OnCollisionEnter", new Collision { collider = b });
						b.gameObject.send ("OnCollisionEnter", new Collision { collider = a });
					}
				}
			foreach ((Collider a, Collider b) in contacts)
				if (!now.Contains ((a, b)) && a && b && (a.isTrigger || b.isTrigger))
					send (a, b, "OnTriggerExit");
			contacts = now;
		}

		static void send (Collider a, Collider b, string message) {
			a.gameObject.send (message, b);
			b.gameObject.send (message, a);
		}
	}

	public class AudioClip : Object {
		/// <summary>Seconds; the host sets it.</summary>
		public float length = 1f;
	}

	public class AudioListener : Behaviour {
	}

	/// <summary>Records the clips it is asked to play; isPlaying holds for the clip's length of scaled time.</summary>
	public class AudioSource : Behaviour {
		public float volume = 1f;
		public List<AudioClip> played = new List<AudioClip> ();
		float playingUntil;

		public bool isPlaying => Time.time < playingUntil;

		public void PlayOneShot (AudioClip clip) {
			played.Add (clip);
			playingUntil = Math.Max (playingUntil, Time.time + clip.length);
		}
	}

	public class AnimationClip : Object {
	}

	public class AnimationState {
		public float speed = 1f;
	}

	/// <summary>Records the names of what it is asked to play; it animates nothing.</summary>
	public class Animation : Behaviour {
		public AnimationClip clip;
		public List<string> played = new List<string> ();
		Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState> ();

		public AnimationState this [string name] {
			get {
				if (!states.ContainsKey (name))
					states [name] = new AnimationState ();
				return states [name];
			}
		}

		public void Play () {
			played.Add (clip == null ? "" : clip.name);
		}

		public void CrossFade (string animation) {
			played.Add (animation);
		}
	}

	public class Animator : Behaviour {
		public Dictionary<string, float> floats = new Dictionary<string, float> ();

		public void SetFloat (string name, float value) {
			floats [name] = value;
		}
	}

	public class SpriteRenderer : Component {
		public Sprite sprite;
	}

	public class Sprite : Object {
		public Rect rect, textureRect;
	}

	public class TextMesh : Component {
		public string text;
		public Color color = new Color (1, 1, 1, 1);
	}
}
