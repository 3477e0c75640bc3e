// Stand-in for the Unity engine: its GUI, physics, navigation, sound, settings and Java bridge,
// each doing its plain work with no renderer, sound device or Android device.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {
	public class Rigidbody : Component {
		public float mass = 1;
		public Vector3 velocity;
		public void AddForce(Vector3 force, ForceMode mode = ForceMode.Force) {
			velocity += mode == ForceMode.Impulse ? force / mass : force * Time.deltaTime / mass;
		}
		public void AddForce(float x, float y, float z, ForceMode mode = ForceMode.Force) { AddForce(new Vector3(x, y, z), mode); }
	}

	public enum ForceMode { Force, Impulse }

	// A sphere of radius about its transform's position stands in for every collider shape.
	public class Collider : Component {
		public float radius = .5f;
	}

	public class Collision {
		public GameObject gameObject;
	}

	public struct RaycastHit {
		public Collider collider;
		public Transform transform;
	}

	public static class Physics {
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance) {
			hitInfo = new RaycastHit();
			direction = direction / direction.magnitude;
			foreach (var c in Host.objects.SelectMany(o => o.components.OfType<Collider>())) {
				var m = origin - c.transform.position;
				float b = Vector3.Dot(m, direction), q = Vector3.Dot(m, m) - c.radius * c.radius;
				if (q <= 0 || b * b < q) continue;
				float t = -b - (float)Math.Sqrt(b * b - q);
				if (t >= 0 && t <= maxDistance) {
					maxDistance = t;
					hitInfo.collider = c;
					hitInfo.transform = c.transform;
				}
			}
			return hitInfo.collider != null;
		}
	}

	// Moves its object straight toward the destination: the stand-in for navigation.
	public class NavMeshAgent : Behaviour {
		public float acceleration = 8;
		public float speed = 3.5f;
		public Vector3 destination { get; private set; }
		bool hasPath;
		float current;
		public bool SetDestination(Vector3 target) { destination = target; return hasPath = true; }
		internal void Move() {
			if (!enabled || !hasPath) { current = 0; return; }
			current = Math.Min(current + acceleration * Time.deltaTime, speed);
			var way = destination - transform.position;
			float step = current * Time.deltaTime;
			transform.position += way.magnitude <= step ? way : way * (step / way.magnitude);
		}
	}

	public class AudioClip : Object { }

	// No sound device: keeps the clips it was given, in order, for the host to read.
	public class AudioSource : Component {
		public AudioClip[] played = new AudioClip[0];
		public void PlayOneShot(AudioClip clip) { played = played.Append(clip).ToArray(); }
	}

	public class Texture : Object {
		public int width, height;
		public Texture(int width, int height) { this.width = width; this.height = height; }
	}

	public class GUIStyle {
		public string name;
	}

	// Each call adds what it draws to Host.draws, which stands in for the renderer.
	public static class GUI {
		public static Matrix4x4 matrix;
		public static bool Button(Rect position, string text, GUIStyle style = null) {
			Draw(position, null, text, style);
			return Host.click.HasValue && position.Contains(matrix.InversePoint(Host.click.Value));
		}
		public static void DrawTexture(Rect position, Texture image) { Draw(position, image, null, null); }
		static void Draw(Rect position, Texture image, string text, GUIStyle style) {
			if (!Host.inGUI) throw new ArgumentException("You can only call GUI functions from inside OnGUI.");
			Host.draws.Add((position, image, text, style));
		}
	}

	public static class Screen {
		public static int width = 1280, height = 800;
	}

	public static class PlayerPrefs {
		static Dictionary<string, int> ints = new Dictionary<string, int>();
		public static int GetInt(string key) { return ints.GetValueOrDefault(key); }
		public static void SetInt(string key, int value) { ints[key] = value; }
		public static void DeleteAll() { ints.Clear(); }
	}

	public static class Application {
		public static void LoadLevel(string name) { Host.Load(name); }
		public static void Quit() { Host.quit = true; }
	}

	public static class Time {
		public static float deltaTime = .02f;
		public static float time;
	}

	public static class Debug {
		public static void Log(object message) {
			Console.WriteLine(message);
			Host.log.Add(message.ToString());
		}
		public static void DrawRay(Vector3 start, Vector3 dir, Color color) { }
	}

	// The Java bridge: makes the stand-in of the named Java class and calls its methods by name.
	public class AndroidJavaObject {
		object instance;
		public AndroidJavaObject(string className, params object[] args) { instance = Activator.CreateInstance(Type.GetType(className), args); }
		public void Call(string methodName, params object[] args) { Call<object>(methodName, args); }
		public T Call<T>(string methodName, params object[] args) { return (T)instance.GetType().GetMethod(methodName).Invoke(instance, args); }
	}
}
