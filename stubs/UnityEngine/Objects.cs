// Stand-in for the Unity engine, which hosts the scripts in src/ and is not rebuilt here:
// objects, components, scripts, and Host, the host's controls (not an engine API).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
	public class Object {
		public string name;
		internal bool destroyed;
		public static implicit operator bool(Object o) { return !ReferenceEquals(o, null) && !o.destroyed; }
		/// <summary>
		/// Only the root's components are copied, field by field, and children such as a speed bar
		/// are not. Unity's Instantiate clones the whole hierarchy.
		/// </summary>
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) {
			var from = (GameObject)original;
			var copy = new GameObject(from.name + "(Clone)") { tag = from.tag };
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			copy.transform.localScale = from.transform.localScale;
			foreach (var c in from.components.Where(c => !(c is Transform))) {
				var k = (Component)c.MemberwiseClone();
				k.gameObject = copy;
				copy.components.Add(k);
			}
			foreach (var c in copy.components.ToArray()) c.Call("Awake");
			return copy;
		}
	}

	public class GameObject : Object {
		public string tag = "Untagged";
		public Transform transform;
		internal List<Component> components = new List<Component>();
		public GameObject(string name) {
			this.name = name;
			Host.objects.Add(this);
			transform = AddComponent<Transform>();
		}
		public T AddComponent<T>() where T : Component, new() {
			var c = new T { gameObject = this };
			components.Add(c);
			c.Call("Awake");
			return c;
		}
		public T GetComponent<T>() where T : Component { return components.OfType<T>().FirstOrDefault(); }
		/// <summary>
		/// This matches the exact name over every object in Host.objects. Unity's Find also takes a
		/// path with '/' and skips inactive objects.
		/// </summary>
		public static GameObject Find(string name) { return Host.objects.Find(o => o.name == name); }
		public void SendMessage(string methodName, object value = null) {
			if (!Host.Send(this, methodName, value)) Debug.Log("SendMessage " + methodName + " has no receiver!");
		}
	}

	public class Component : Object {
		public GameObject gameObject;
		public Transform transform { get { return gameObject.transform; } }
		public Rigidbody rigidbody { get { return gameObject.GetComponent<Rigidbody>(); } }
		public AudioSource audio { get { return gameObject.GetComponent<AudioSource>(); } }
		public Component GetComponent(string type) { return gameObject.components.Find(c => c.GetType().Name == type); }
		// Calls a script's method by name, as the engine's messages do; an exception is logged, not thrown.
		internal bool Call(string method, object arg = null) {
			var m = GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (m == null) return false;
			try {
				var r = m.Invoke(this, m.GetParameters().Length == 0 ? null : new[] { arg });
				if (r is IEnumerator e) ((MonoBehaviour)this).StartCoroutine(e);
			} catch (TargetInvocationException x) {
				Debug.Log(x.InnerException.GetType().Name + ": " + x.InnerException.Message);
			}
			return true;
		}
	}

	public class Behaviour : Component {
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour {
		internal bool started;
		/// <summary>
		/// This returns nothing, whereas Unity's StartCoroutine returns a Coroutine.
		/// </summary>
		public void StartCoroutine(IEnumerator routine) { Host.Resume(routine); }
	}

	public class WaitForSeconds {
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public class Transform : Component {
		Transform up;
		Quaternion localRotation = Quaternion.identity;
		public Vector3 localPosition;
		public Vector3 localScale = new Vector3(1, 1, 1);
		public Transform parent {
			get { return up; }
			// World position and rotation are kept, as in Unity, but localScale is left unchanged.
			// Unity adjusts localScale so that the world scale stays the same.
			set { var p = position; var r = rotation; up = value; position = p; rotation = r; }
		}
		public Vector3 position {
			get { return up ? up.TransformPoint(localPosition) : localPosition; }
			set { localPosition = up ? up.InverseTransformPoint(value) : value; }
		}
		public Quaternion rotation {
			get { return up ? up.rotation * localRotation : localRotation; }
			set { localRotation = up ? Quaternion.Inverse(up.rotation) * value : value; }
		}
		public Vector3 eulerAngles { get { return rotation.eulerAngles; } }
		public Vector3 TransformDirection(Vector3 direction) { return rotation * direction; }
		public Vector3 TransformPoint(Vector3 point) {
			point = localPosition + localRotation * Vector3.Scale(localScale, point);
			return up ? up.TransformPoint(point) : point;
		}
		Vector3 InverseTransformPoint(Vector3 point) {
			point = Quaternion.Inverse(localRotation) * ((up ? up.InverseTransformPoint(point) : point) - localPosition);
			return new Vector3(point.x / localScale.x, point.y / localScale.y, point.z / localScale.z);
		}
	}

	// The host's part: levels, frames, input and contacts.
	public static class Host {
		class Routine { public IEnumerator steps; public int frame; public float until; }
		public static List<GameObject> objects = new List<GameObject>();
		static Dictionary<string, Action> builders = new Dictionary<string, Action>();
		static List<Routine> routines = new List<Routine>();
		static int frame;
		static string pending;
		internal static Vector3? click;
		internal static bool inGUI;
		public static string level;
		public static bool quit;
		public static List<string> log = new List<string>();
		public static List<(Rect rect, Texture texture, string text, GUIStyle style)> draws = new List<(Rect, Texture, string, GUIStyle)>();

		public static void Level(string name, Action build) { builders[name] = build; }
		internal static void Load(string name) {
			if (builders.ContainsKey(name)) pending = name;
			else Debug.Log("Level '" + name + "' (-1) couldn't be loaded because it has not been added to the build settings.");
		}
		// Keeps a prefab out of the level; only its copies take part.
		public static GameObject Prefab(GameObject o) { objects.Remove(o); return o; }
		public static void Click(float x, float y) { click = new Vector3(x, y, 0); }
		public static void Collide(GameObject a, GameObject b) {
			Send(a, "OnCollisionEnter", new Collision { gameObject = b });
			Send(b, "OnCollisionEnter", new Collision { gameObject = a });
		}
		public static void Trigger(GameObject a, GameObject b) {
			Send(a, "OnTriggerEnter", b.GetComponent<Collider>());
			Send(b, "OnTriggerEnter", a.GetComponent<Collider>());
		}
		// Calls the method on each script of the object that has it; false when none has.
		internal static bool Send(GameObject o, string method, object arg) {
			bool any = false;
			foreach (var s in o.components.OfType<MonoBehaviour>().ToArray()) any |= s.Call(method, arg);
			return any;
		}
		static MonoBehaviour[] Scripts() { return objects.SelectMany(o => o.components.OfType<MonoBehaviour>()).Where(s => s.enabled).ToArray(); }

		internal static void Resume(IEnumerator steps) {
			if (!steps.MoveNext()) return;
			var wait = steps.Current as WaitForSeconds;
			routines.Add(new Routine { steps = steps, frame = frame, until = Time.time + (wait == null ? 0 : wait.seconds) });
		}

		public static void Frame() {
			foreach (var s in Scripts().Where(s => !s.started)) { s.started = true; s.Call("Start"); }
			foreach (var s in Scripts().Where(s => s.started)) s.Call("Update");
			foreach (var a in objects.SelectMany(o => o.components.OfType<NavMeshAgent>()).ToArray()) a.Move();
			foreach (var r in routines.ToArray())
				if (r.frame < frame && Time.time >= r.until - 1e-4f) { routines.Remove(r); Resume(r.steps); }
			draws.Clear();
			inGUI = true;
			foreach (var s in Scripts().Where(s => s.started)) {
				GUI.matrix = Matrix4x4.TRS(Vector3.zero, Quaternion.identity, new Vector3(1, 1, 1));
				s.Call("OnGUI");
			}
			inGUI = false;
			click = null;
			if (pending != null) {
				foreach (var o in objects) { o.destroyed = true; o.components.ForEach(c => c.destroyed = true); }
				objects.Clear();
				routines.Clear();
				level = pending;
				pending = null;
				builders[level]();
			}
			Time.time += Time.deltaTime;
			frame++;
		}
	}
}
