// Stand-in for the engine's object model: Object, GameObject, Component, Behaviour, MonoBehaviour,
// Transform, WaitForSeconds and RequireComponent. Written from what the game scripts call.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine {
	public class Object {
		internal bool destroyed;
		string objectName;
		public virtual string name { get => objectName; set => objectName = value; }

		/// <summary>False for null and for a destroyed object.</summary>
		public static implicit operator bool (Object o) => !ReferenceEquals (o, null) && !o.destroyed;

		/// <summary>Clones a GameObject with its components and children.</summary>
		public static Object Instantiate (Object original, Vector3 position, Quaternion rotation) {
			// Only a GameObject can be cloned here; passing a component throws
			// InvalidCastException, unlike Unity, which also clones components.
			GameObject copy = clone ((GameObject)original);
			copy.name = original.name + "(Clone)";
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			return copy;
		}

		static GameObject clone (GameObject original) {
			GameObject copy = new GameObject (original.name);
			copy.tag = original.tag;
			copy.activeSelf = original.activeSelf;
			copy.transform.localPosition = original.transform.localPosition;
			copy.transform.localRotation = original.transform.localRotation;
			copy.transform.localScale = original.transform.localScale;
			foreach (Component c in original.components)
				if (!(c is Transform))
					copy.add (c.copy ());
			foreach (Transform child in original.transform.children)
				clone (child.gameObject).transform.parent = copy.transform;
			return copy;
		}

		/// <summary>Destroys at once, or after the given seconds of scaled time.</summary>
		public static void Destroy (Object obj, float t = 0f) {
			// With no delay the destroy takes effect at once here, unlike Unity, which waits until
			// the end of the frame.
			if (t > 0)
				Engine.destroys.Add (new KeyValuePair<Object, float> (obj, Time.time + t));
			else if (obj is GameObject)
				((GameObject)obj).destroy ();
			else if (obj is Component && obj) {
				((Component)obj).destroyed = true;
				((Component)obj).gameObject.components.Remove ((Component)obj);
			}
		}
	}

	public class GameObject : Object {
		internal List<Component> components = new List<Component> ();
		public Transform transform { get; }
		public string tag = "Untagged";
		public bool activeSelf { get; internal set; } = true;
		public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
		public Animation animation => GetComponent<Animation> ();
		public GameObject gameObject => this;

		/// <summary>Registers the object in the scene.</summary>
		public GameObject (string name) {
			this.name = name;
			transform = (Transform)add (new Transform ());
			Engine.objects.Add (this);
		}

		internal Component add (Component c) {
			c.gameObject = this;
			components.Add (c);
			return c;
		}

		internal Component AddComponent (Type type) {
			foreach (RequireComponent r in type.GetCustomAttributes (typeof(RequireComponent), true))
				if (GetComponent (r.type) == null)
					AddComponent (r.type);
			return add ((Component)Activator.CreateInstance (type));
		}

		public T AddComponent<T> () where T : Component => (T)AddComponent (typeof(T));

		Component GetComponent (Type type) => components.Find (type.IsInstanceOfType);
		public T GetComponent<T> () where T : Component => (T)GetComponent (typeof(T));

		/// <summary>Searches this object and its children, active ones only.</summary>
		public T GetComponentInChildren<T> () where T : Component {
			T found = activeInHierarchy ? GetComponent<T> () : null;
			for (int i = 0; found == null && i < transform.childCount; i++)
				found = transform.GetChild (i).gameObject.GetComponentInChildren<T> ();
			return found;
		}

		public T GetComponentInParent<T> () where T : Component {
			T found = GetComponent<T> ();
			return found != null || transform.parent == null ? found : transform.parent.gameObject.GetComponentInParent<T> ();
		}

		/// <summary>Calls the method of that name on every script of this object.</summary>
		public void SendMessage (string methodName) {
			send (methodName, null);
		}

		internal void send (string message, object arg) {
			foreach (Component c in components.ToArray ())
				if (c is MonoBehaviour)
					Engine.Send ((MonoBehaviour)c, message, arg);
		}

		public void SetActive (bool value) {
			if (activeSelf == value)
				return;
			bool was = activeInHierarchy;
			activeSelf = value;
			if (was == activeInHierarchy)
				return;
			foreach (MonoBehaviour b in behaviours ()) {
				if (value && !b.awoken)
					b.wake ();
				else if (b.awoken && b.enabled)
					Engine.Send (b, value ? "OnEnable" : "OnDisable");
			}
			if (!value)
				Engine.routines.RemoveAll (r => !r.owner.gameObject.activeInHierarchy);
		}

		/// <summary>The scripts of this object and of its children that are active themselves.</summary>
		internal List<MonoBehaviour> behaviours () {
			List<MonoBehaviour> list = new List<MonoBehaviour> ();
			foreach (Component c in components)
				if (c is MonoBehaviour)
					list.Add ((MonoBehaviour)c);
			foreach (Transform child in transform.children)
				if (child.gameObject.activeSelf)
					list.AddRange (child.gameObject.behaviours ());
			return list;
		}

		internal void destroy () {
			if (destroyed)
				return;
			foreach (Transform child in transform.children.ToArray ())
				child.gameObject.destroy ();
			foreach (MonoBehaviour b in components.FindAll (c => c is MonoBehaviour)) {
				if (b.awoken && b.enabled && activeInHierarchy)
					Engine.Send (b, "OnDisable");
				if (b.awoken)
					Engine.Send (b, "OnDestroy");
			}
			destroyed = true;
			components.ForEach (c => c.destroyed = true);
			transform.parent = null;
			Engine.objects.Remove (this);
		}

		public static GameObject Find (string name) => Engine.objects.Find (g => g.name == name && g.activeInHierarchy);
		public static GameObject FindGameObjectWithTag (string tag) => Engine.objects.Find (g => g.tag == tag && g.activeInHierarchy);
	}

	public class Component : Object {
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;
		public override string name { get => gameObject.name; set => gameObject.name = value; }
		public string tag { get => gameObject.tag; set => gameObject.tag = value; }
		public T GetComponent<T> () where T : Component => gameObject.GetComponent<T> ();
		public T GetComponentInParent<T> () where T : Component => gameObject.GetComponentInParent<T> ();

		internal virtual Component copy () => (Component)MemberwiseClone ();
	}

	public class Behaviour : Component {
		bool isEnabled = true;

		/// <summary>A script that is switched on or off gets OnEnable or OnDisable while its object is active.</summary>
		public bool enabled {
			get => isEnabled;
			set {
				if (isEnabled == value)
					return;
				isEnabled = value;
				if (this is MonoBehaviour && ((MonoBehaviour)this).awoken && gameObject.activeInHierarchy)
					Engine.Send ((MonoBehaviour)this, value ? "OnEnable" : "OnDisable");
			}
		}
	}

	public class MonoBehaviour : Behaviour {
		internal bool awoken, started;

		internal void wake () {
			awoken = true;
			Engine.Send (this, "Awake");
			if (enabled)
				Engine.Send (this, "OnEnable");
		}

		internal override Component copy () {
			MonoBehaviour b = (MonoBehaviour)base.copy ();
			b.awoken = b.started = false;
			return b;
		}

		/// <summary>Runs to the first yield now; the engine resumes it once its wait is over.</summary>
		public void StartCoroutine (IEnumerator routine) {
			Engine.Routine r = new Engine.Routine { owner = this, steps = routine };
			if (r.step ())
				Engine.routines.Add (r);
		}
	}

	public class WaitForSeconds {
		internal float seconds;
		public WaitForSeconds (float seconds) { this.seconds = seconds; }
	}

	[AttributeUsage (AttributeTargets.Class, AllowMultiple = true)]
	public class RequireComponent : Attribute {
		internal Type type;
		public RequireComponent (Type type) { this.type = type; }
	}

	/// <summary>Position, rotation and scale relative to the parent; the world values are derived.</summary>
	public class Transform : Component {
		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;
		public Vector3 localScale = Vector3.one;
		Transform parentTransform;
		internal List<Transform> children = new List<Transform> ();

		/// <summary>Setting it keeps the local values.</summary>
		public Transform parent {
			get => parentTransform;
			// Unity's setter keeps the world position instead; Level.make relies on the local
			// position being kept.
			set {
				if (parentTransform != null)
					parentTransform.children.Remove (this);
				parentTransform = value;
				if (value != null)
					value.children.Add (this);
			}
		}

		public int childCount => children.Count;
		public Transform GetChild (int index) => children [index];

		public Vector3 position {
			get => parent == null ? localPosition : parent.TransformPoint (localPosition);
			set => localPosition = parent == null ? value : parent.InverseTransformPoint (value);
		}

		public Quaternion rotation {
			get => parent == null ? localRotation : parent.rotation * localRotation;
			set => localRotation = parent == null ? value : Quaternion.Inverse (parent.rotation) * value;
		}

		public Vector3 forward => rotation * Vector3.forward;

		public Vector3 TransformPoint (Vector3 p) {
			Vector3 q = localPosition + localRotation * Vector3.Scale (localScale, p);
			return parent == null ? q : parent.TransformPoint (q);
		}

		internal Vector3 InverseTransformPoint (Vector3 p) {
			Vector3 q = Quaternion.Inverse (localRotation) * ((parent == null ? p : parent.InverseTransformPoint (p)) - localPosition);
			return new Vector3 (q.x / localScale.x, q.y / localScale.y, q.z / localScale.z);
		}

		public Vector3 TransformDirection (Vector3 direction) => rotation * direction;
		public Vector3 TransformDirection (float x, float y, float z) => TransformDirection (new Vector3 (x, y, z));

		/// <summary>Turns by Euler degrees about the object's own axes.</summary>
		public void Rotate (Vector3 eulers) { localRotation = localRotation * Quaternion.Euler (eulers); }
		public void Rotate (float x, float y, float z) { Rotate (new Vector3 (x, y, z)); }
	}
}
