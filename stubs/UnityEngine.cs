// A plain stand-in for the Unity engine: only what the scripts in src/ call, plus the Engine class
// through which the host (the start and the tests) registers scenes and steps frames.
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using static System.MathF;

namespace UnityEngine {

	public struct Vector3 {
		public float x, y, z;
		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public static Vector3 up => new Vector3(0, 1, 0);
		public float magnitude => Sqrt(x * x + y * y + z * z);
		public Vector3 normalized => magnitude > 0 ? this * (1 / magnitude) : this;
		public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
		public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
	}

	// Held as Euler angles, as the stand-in's Transform keeps its rotation.
	public struct Quaternion {
		public Vector3 eulerAngles;
	}

	public struct Color {
		public float r, g, b, a;
		public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
		public static Color red => new Color(1, 0, 0, 1);
		public static Color yellow => new Color(1, 0.92f, 0.016f, 1);
		public static Color cyan => new Color(0, 1, 1, 1);
	}

	public enum Space { World, Self }

	public enum KeyCode { Escape }

	public struct Ray {
		public Vector3 origin, direction;
		public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction.normalized; }
	}

	public struct RaycastHit {
		public Collider collider;
		public float distance;
	}

	public static class Mathf {
		public static float Lerp(float a, float b, float t) => a + (b - a) * System.Math.Clamp(t, 0f, 1f);
		public static float Max(float a, float b) => a > b ? a : b;
		public static int Min(int a, int b) => a < b ? a : b;

		// Gradient noise: smooth in x and y, about 0 to 1, the same value for the same input.
		public static float PerlinNoise(float x, float y) {
			int xi = (int)Floor(x), yi = (int)Floor(y);
			float fx = x - xi, fy = y - yi, u = Fade(fx);
			float a = Lerp(Grad(xi, yi, fx, fy), Grad(xi + 1, yi, fx - 1, fy), u);
			float b = Lerp(Grad(xi, yi + 1, fx, fy - 1), Grad(xi + 1, yi + 1, fx - 1, fy - 1), u);
			return (Lerp(a, b, Fade(fy)) + 1) / 2;
		}
		static float Fade(float t) => t * t * t * (t * (t * 6 - 15) + 10);
		static float Grad(int x, int y, float dx, float dy) {
			int h = x * 374761393 + y * 668265263;
			h = (h ^ (h >> 13)) * 1274126177;
			return ((h & 1) == 0 ? dx : -dx) + ((h & 2) == 0 ? dy : -dy);
		}
	}

	public static class Time {
		public static float deltaTime, timeSinceLevelLoad;
	}

	public static class Cursor {
		public static bool visible = true;
	}

	public static class Random {
		static System.Random r = new();
		public static Quaternion rotation => new Quaternion { eulerAngles = new Vector3(r.NextSingle(), r.NextSingle(), r.NextSingle()) * 360 };
	}

	public static class Debug {
		public static void LogError(object message) { System.Console.Error.WriteLine(message); Engine.errors.Add(message.ToString()); }
		/// <summary>
		/// Draws nothing in this stub, unlike Unity, where the line shows in the Scene view.
		/// </summary>
		public static void DrawLine(Vector3 start, Vector3 end, Color color) { }
	}

	public static class Input {
		internal static HashSet<string> down = new();
		public static bool GetButtonDown(string buttonName) => down.Contains(buttonName);
		public static bool GetMouseButtonDown(int button) => down.Contains("Mouse" + button);
		public static bool GetKeyDown(KeyCode key) => down.Contains(key.ToString());
	}

	public static class Application {
		internal static string next;
		public static string loadedLevelName { get; internal set; }
		public static int loadedLevel => Engine.scenes.FindIndex(s => s.name == loadedLevelName);
		public static void LoadLevel(string name) => next = name;
		public static void LoadLevel(int index) => next = Engine.scenes[index].name;
		public static void Quit() => Engine.quit = true;
	}

	public class Object {
		public string name;

		public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation) {
			var copy = new GameObject(original.name + "(Clone)") { tag = original.tag, layer = original.layer };
			foreach (var c in original.components.Where(c => !(c is Transform))) {
				var k = (Component)c.MemberwiseClone();
				k.gameObject = copy;
				if (k is MonoBehaviour m) m.started = false;
				copy.components.Add(k);
			}
			copy.transform.position = position;
			copy.transform.localEulerAngles = rotation.eulerAngles;
			return copy;
		}

		public static void DontDestroyOnLoad(GameObject target) => target.kept = true;
	}

	public class GameObject : Object {
		internal List<Component> components = new();
		internal bool kept;
		public string tag = "Untagged";
		public int layer;
		public Transform transform;
		public bool activeSelf { get; private set; } = true;

		public GameObject(string name = "GameObject") { this.name = name; transform = AddComponent<Transform>(); Engine.objects.Add(this); }
		public void SetActive(bool value) => activeSelf = value;
		public T AddComponent<T>() where T : Component, new() { var c = new T { gameObject = this }; components.Add(c); return c; }
		public T GetComponent<T>() where T : Component => (T)components.Find(c => c is T);

		// Calls the method on every component that has it, as the engine does.
		public void SendMessage(string methodName, object value = null) {
			bool found = false;
			foreach (var c in components.ToList()) found |= c.Call(methodName, value);
			if (!found) Debug.LogError("SendMessage " + methodName + " has no receiver!");
		}
	}

	public class Component : Object {
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;
		public string tag { get => gameObject.tag; set => gameObject.tag = value; }
		public T GetComponent<T>() where T : Component => gameObject.GetComponent<T>();
		public void SendMessage(string methodName, object value = null) => gameObject.SendMessage(methodName, value);

		internal bool Call(string methodName, object value) {
			var m = GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			m?.Invoke(this, m.GetParameters().Length == 0 ? null : new[] { value });
			return m != null;
		}
	}

	public class MonoBehaviour : Component {
		internal bool started;
	}

	// No parenting: local values are the world values. Angles add up, which is exact for turns about one axis.
	public class Transform : Component {
		public Vector3 position, localEulerAngles;
		public Vector3 localPosition { get => position; set => position = value; }
		public Vector3 forward => Forward(localEulerAngles.x * PI / 180, localEulerAngles.y * PI / 180);
		static Vector3 Forward(float x, float y) => new Vector3(Sin(y) * Cos(x), -Sin(x), Cos(y) * Cos(x));
		/// <summary>
		/// relativeTo is ignored and the angles just add, unlike Unity, which turns about local
		/// axes for Space.Self and world axes for Space.World.
		/// </summary>
		public void Rotate(Vector3 eulers, Space relativeTo) => localEulerAngles += eulers;
		public void RotateAround(Vector3 axis, float angle) => localEulerAngles += axis.normalized * angle;
	}

	// A sphere of radius around its object.
	public class Collider : Component {
		public float radius = 0.5f;
	}

	public static class Physics {
		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance, int layerMask) {
			hitInfo = default;
			foreach (var c in Engine.objects.Where(o => o.activeSelf && (layerMask & 1 << o.layer) != 0).SelectMany(o => o.components.OfType<Collider>())) {
				Vector3 to = c.transform.position - ray.origin;
				float along = Dot(to, ray.direction), miss = Dot(to, to) - along * along;
				if (miss > c.radius * c.radius) continue;
				float d = along - Sqrt(c.radius * c.radius - miss);
				if (d >= 0 && d <= maxDistance && (hitInfo.collider == null || d < hitInfo.distance))
					hitInfo = new RaycastHit { collider = c, distance = d };
			}
			return hitInfo.collider != null;
		}
		static float Dot(Vector3 a, Vector3 b) => a.x * b.x + a.y * b.y + a.z * b.z;
	}

	public class Mesh : Object { }

	public class MeshFilter : Component {
		public Mesh sharedMesh;
	}

	public class AudioClip : Object { }

	public class AudioSource : Component {
		public AudioClip clip;
		public bool isPlaying { get; private set; }
		/// <summary>
		/// No sound plays, and isPlaying stays true until Stop, unlike Unity, where it turns false
		/// when a non-looping clip ends.
		/// </summary>
		public void Play() => isPlaying = true;
		public void Stop() => isPlaying = false;
	}

	// The engine's own part, for the host: scenes in build order, the loaded objects and the frame step.
	public static class Engine {
		internal static List<(string name, System.Action create)> scenes = new();
		public static List<GameObject> objects = new();
		public static List<string> errors = new();
		public static bool quit;

		// Starts afresh with these scenes in build order and loads the first level.
		public static void Play(string level, params (string name, System.Action create)[] buildOrder) {
			scenes = buildOrder.ToList();
			objects.Clear();
			errors.Clear();
			quit = false;
			Cursor.visible = true;
			Load(level);
		}

		public static void Step(float deltaTime, params string[] inputs) {
			Time.deltaTime = deltaTime;
			Time.timeSinceLevelLoad += deltaTime;
			Input.down = new HashSet<string>(inputs);
			var scripts = objects.SelectMany(o => o.components.OfType<MonoBehaviour>()).ToList();
			foreach (var s in scripts.Where(s => !s.started && s.gameObject.activeSelf)) {
				s.started = true;
				s.Call("Start", null);
			}
			foreach (var method in new[] { "Update", "LateUpdate" })
				foreach (var s in scripts.Where(s => s.started && s.gameObject.activeSelf))
					s.Call(method, null);
			Input.down.Clear();
			if (Application.next != null) Load(Application.next);
		}

		// Every object not kept is gone and deactivated; a name no scene registered loads empty.
		static void Load(string level) {
			Application.next = null;
			foreach (var o in objects.Where(o => !o.kept)) o.SetActive(false);
			objects.RemoveAll(o => !o.kept);
			Application.loadedLevelName = level;
			Time.timeSinceLevelLoad = 0;
			scenes.Find(s => s.name == level).create?.Invoke();
		}
	}
}

namespace UnityEngine.UI {

	public class Text : Component {
		public string text;
	}

	public class RawImage : Component {
		public Color color = new Color(1, 1, 1, 1);
	}
}

namespace UnityEngine.AI {

	public class NavMeshAgent : Component {
		public Vector3 destination;
		/// <summary>
		/// Stores the target and returns true without computing a path, unlike Unity, where the
		/// agent plans a path and the call can return false.
		/// </summary>
		public bool SetDestination(Vector3 target) { destination = target; return true; }
	}
}
