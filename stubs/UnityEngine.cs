// A plain stand-in for the Unity engine, not the real one: only the types and members that the
// game's scripts call, and what a host needs to drive them (the level, the frame loop, input,
// contacts and the labels that GUI draws).
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {

public class Object {
	public virtual string name { get; set; }
	internal bool destroyed;

	// A destroyed or missing object tests false.
	public static implicit operator bool(Object o) => !ReferenceEquals(o, null) && !o.destroyed;

	public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) {
		var source = (GameObject)original;
		var clone = new GameObject(source.name);
		clone.transform.position = position;
		clone.transform.rotation = rotation;
		foreach (var c in source.components) {
			var copy = (Component)c.MemberwiseClone();
			copy.gameObject = clone;
			clone.components.Add(copy);
		}
		return clone;
	}

	public static void Destroy(Object obj) {
		obj.destroyed = true;
		Engine.objects.Remove(obj as GameObject);
	}
}

public class GameObject : Object {
	public readonly List<Component> components = new List<Component>();
	public readonly Transform transform;

	// A new object stands in the level, as in the engine.
	public GameObject(string name) {
		this.name = name;
		transform = new Transform { gameObject = this };
		Engine.objects.Add(this);
	}

	public T AddComponent<T>() where T : Component, new() {
		var c = new T { gameObject = this };
		components.Add(c);
		return c;
	}

	public Component GetComponent(System.Type type) => components.FirstOrDefault(type.IsInstanceOfType);
}

public class Component : Object {
	public GameObject gameObject { get; internal set; }
	public Transform transform => gameObject.transform;
	public override string name { get => gameObject.name; set => gameObject.name = value; }
}

public class Transform : Component {
	public Vector3 position;
	public Vector3 eulerAngles;
	// The stand-in's Quaternion keeps the Euler angles that it stands for.
	public Quaternion rotation { get => new Quaternion { eulerAngles = eulerAngles }; set => eulerAngles = value.eulerAngles; }
}

public class Collider : Component { }

public class MonoBehaviour : Component { }

public struct Vector2 {
	public float x, y;
	public Vector2(float x, float y) { this.x = x; this.y = y; }
}

public struct Vector3 {
	public float x, y, z;
	public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
	public static float Distance(Vector3 a, Vector3 b) => System.MathF.Sqrt((a.x - b.x) * (a.x - b.x) + (a.y - b.y) * (a.y - b.y) + (a.z - b.z) * (a.z - b.z));
}

public struct Quaternion {
	public Vector3 eulerAngles;
	public static Quaternion identity => new Quaternion();
}

public struct Rect {
	public float x, y, width, height;
	public Vector2 center { get => new Vector2(x + width / 2, y + height / 2); set { x = value.x - width / 2; y = value.y - height / 2; } }
}

public struct Color {
	public float r, g, b, a;
	public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
}

public enum TextAnchor { UpperCenter, LowerLeft, LowerCenter, LowerRight }

public enum KeyCode { Space, Return, Escape, A, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z }

public class GUIStyleState {
	public Color textColor;
}

public class GUIStyle {
	public GUIStyleState normal = new GUIStyleState();
	public int fontSize;
	public TextAnchor alignment;
}

public static class Mathf {
	public static float Min(float a, float b) => a < b ? a : b;
}

// Stands in for the renderer: keeps the labels drawn in the current frame.
public static class GUI {
	public static readonly List<(string text, int fontSize, Color color)> labels = new List<(string, int, Color)>();
	public static void Label(Rect position, string text, GUIStyle style) => labels.Add((text, style.fontSize, style.normal.textColor));
}

public static class Time {
	public static float timeScale = 1;
	public static float deltaTime => Engine.frameTime * timeScale;
}

public static class Input {
	public static bool anyKey => Engine.keys.Count > 0;
	public static bool GetKeyDown(KeyCode key) => Engine.keys.Contains(key);
	public static float GetAxis(string axisName) => Engine.axes.TryGetValue(axisName, out var value) ? value : 0;
}

public struct Resolution {
	public int width, height;
}

public static class Screen {
	public static int width = 640, height = 480;
	public static bool fullScreen, showCursor = true, lockCursor;
	public static readonly Resolution[] resolutions = {
		new Resolution { width = 640, height = 480 }, new Resolution { width = 1280, height = 720 }, new Resolution { width = 1920, height = 1080 } };

	public static void SetResolution(int width, int height, bool fullscreen) {
		Screen.width = width;
		Screen.height = height;
		fullScreen = fullscreen;
	}
}

public static class Application {
	public static int loadedLevel;
	public static bool isWebPlayer, runInBackground;

	public static void LoadLevel(int index) {
		loadedLevel = index;
		Engine.loadRequested = true;
	}

	public static void Quit() => Engine.quitRequested = true;
}

// The engine's own part, which the host drives: the level, its frame loop, input and contacts.
public static class Engine {
	public static readonly List<GameObject> objects = new List<GameObject>();
	public static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>();
	public static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
	public static System.Action levelBuilder;
	public static bool quitRequested;
	internal static bool loadRequested;
	internal static float frameTime;
	static readonly HashSet<MonoBehaviour> started = new HashSet<MonoBehaviour>();

	// Empties the level and builds it again with the host's builder.
	public static void Load() {
		foreach (var o in objects) o.destroyed = true;
		objects.Clear();
		started.Clear();
		levelBuilder();
	}

	// One frame: Start for each script new to the level, then Update, then OnGUI; the keys and
	// axes fed for the frame are used up, and a requested level load happens at its end.
	public static void Frame(float seconds) {
		frameTime = seconds;
		var scripts = objects.SelectMany(o => o.components).OfType<MonoBehaviour>().ToList();
		foreach (var s in scripts) if (started.Add(s)) Call(s, "Start");
		foreach (var s in scripts) if (s.gameObject) Call(s, "Update");
		GUI.labels.Clear();
		foreach (var s in scripts) if (s.gameObject) Call(s, "OnGUI");
		keys.Clear();
		axes.Clear();
		if (loadRequested) {
			loadRequested = false;
			Load();
		}
	}

	// The host reports that two objects' colliders met: each side's scripts get OnTriggerEnter.
	public static void Touch(GameObject a, GameObject b) {
		Enter(a, b);
		Enter(b, a);
	}

	static void Enter(GameObject o, GameObject other) {
		foreach (var s in o.components.OfType<MonoBehaviour>().ToList()) Call(s, "OnTriggerEnter", other.GetComponent(typeof(Collider)));
	}

	// The scripts declare these methods as their own, so they are found by name, as the engine does.
	static void Call(MonoBehaviour script, string method, params object[] args) {
		var m = script.GetType().GetMethod(method);
		if (m != null) m.Invoke(script, args);
	}
}

}
