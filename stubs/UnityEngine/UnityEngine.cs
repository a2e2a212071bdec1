// A plain stand-in for the Unity engine, not Unity itself: only the members that the game's scripts in
// src/ and the start in example/ call, so that the scripts run here. Nothing is drawn: what a person would
// see or hear is printed, one line each. Engine does the host's part of running frames, as Unity's loop would.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine {

public struct Vector3 {
	public float x, y, z;
	public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
	public static Vector3 up => new Vector3(0, 1, 0);
	public static Vector3 left => new Vector3(-1, 0, 0);
	public static Vector3 forward => new Vector3(0, 0, 1);
	public static Vector3 back => new Vector3(0, 0, -1);
	public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
	public static Vector3 operator -(Vector3 a, Vector3 b) => a + b * -1;
	public static Vector3 operator *(Vector3 a, float f) => new Vector3(a.x * f, a.y * f, a.z * f);
	public static Vector3 Lerp(Vector3 a, Vector3 b, float t) => a + (b - a) * Math.Clamp(t, 0, 1);
}

/// <summary>Holds only the angle about z, in degrees, that Rotate turns.</summary>
public struct Quaternion {
	internal float angle;
}

public record struct Rect(float x, float y, float width, float height) {
	public bool Contains(Vector3 p) => p.x >= x && p.x < x + width && p.y >= y && p.y < y + height;
}

public struct Color {
	public float a;
	public static Color black => new Color { a = 1 };
}

public class Object {
	public string name;

	/// <summary>Copies the object with its children and components into the scene; references to parts
	/// of the original point at their copies.</summary>
	public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) {
		var map = new Dictionary<Object, Object>();
		var copy = Copy((GameObject)original, null, map);
		foreach (var c in map.Values.OfType<Component>())
			for (var t = c.GetType(); t != typeof(Object); t = t.BaseType)
				foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (f.GetValue(c) is Object o && map.TryGetValue(o, out var n)) f.SetValue(c, n);
		copy.transform.position = position;
		copy.transform.rotation = rotation;
		return copy;
	}

	static GameObject Copy(GameObject o, Transform parent, Dictionary<Object, Object> map) {
		var g = new GameObject(o.name) { tag = o.tag };
		g.transform.SetParent(parent);
		g.transform.local = o.transform.local;
		g.transform.rotation = o.transform.rotation;
		map[o] = g;
		map[o.transform] = g.transform;
		foreach (var c in o.components.Where(c => c != o.transform)) {
			var n = (Component)c.MemberwiseClone();
			n.gameObject = g;
			g.components.Add(n);
			map[c] = n;
		}
		foreach (var child in o.transform.children) Copy(child.gameObject, g.transform, map);
		return g;
	}

	/// <summary>Removes the object with its children at the end of the frame.</summary>
	public static void Destroy(Object obj) {
		if (obj is GameObject g) Engine.doomed.Add(g);
	}
}

public class GameObject : Object {
	public string tag = "Untagged";
	public Transform transform { get; }
	internal List<Component> components = new List<Component>();

	public GameObject(string name) {
		this.name = name;
		transform = AddComponent<Transform>();
		Engine.scene.Add(this);
	}

	public Rigidbody rigidbody => GetComponent<Rigidbody>();
	public T AddComponent<T>() where T : Component, new() {
		var c = new T { gameObject = this };
		components.Add(c);
		return c;
	}
	public T GetComponent<T>() where T : Component => components.OfType<T>().FirstOrDefault();
	public T GetComponentInChildren<T>() where T : Component =>
		GetComponent<T>() ?? transform.children.Select(c => c.gameObject.GetComponentInChildren<T>()).FirstOrDefault(c => c != null);
	public static GameObject Find(string name) => Engine.scene.Find(g => g.name == name);
	public static GameObject[] FindGameObjectsWithTag(string tag) => Engine.scene.Where(g => g.tag == tag).ToArray();
}

public class Component : Object {
	public GameObject gameObject { get; internal set; }
	public Transform transform => gameObject.transform;
	public Rigidbody rigidbody => gameObject.rigidbody;
	public AudioSource audio => GetComponent<AudioSource>();
	public Collider collider => GetComponent<Collider>();
	public T GetComponent<T>() where T : Component => gameObject.GetComponent<T>();
}

public class Behaviour : Component { }

public class MonoBehaviour : Behaviour { }

public class Transform : Component {
	internal Transform parent;
	internal List<Transform> children = new List<Transform>();
	internal Vector3 local;
	public Quaternion rotation;

	/// <summary>World position; children move with their parent.</summary>
	public Vector3 position {
		get => parent == null ? local : parent.position + local;
		set => local = parent == null ? value : value - parent.position;
	}
	public void SetParent(Transform p) {
		var at = position;
		parent?.children.Remove(this);
		parent = p;
		p?.children.Add(this);
		position = at;
	}
	public void Translate(Vector3 v) => position += v;
	public void Rotate(float x, float y, float z) => rotation.angle += z;
}

/// <summary>Mass 1: a force changes the velocity by force times deltaTime; gravity is 9.81 down.</summary>
public class Rigidbody : Component {
	public Vector3 velocity;
	internal float spin;

	public void AddRelativeForce(Vector3 f) {
		double a = transform.rotation.angle * Math.PI / 180;
		velocity += new Vector3((float)(f.x * Math.Cos(a) - f.y * Math.Sin(a)), (float)(f.x * Math.Sin(a) + f.y * Math.Cos(a)), f.z) * Time.deltaTime;
	}
	public void AddRelativeTorque(Vector3 t) => spin += t.z * Time.deltaTime * 57.3F;
}

/// <summary>A box of the given size, centred on the object.</summary>
public class Collider : Component {
	public bool isTrigger;
	public Vector3 size = new Vector3(1, 1, 1);
}

public class Collision {
	public GameObject gameObject;
	public Collider collider;
}

public class Texture2D : Object { }

public class AudioClip : Object { }

public class AudioSource : Behaviour {
	public void PlayOneShot(AudioClip clip, float volumeScale) {
		if (AudioListener.volume * volumeScale > 0) Engine.Print("sound " + clip.name);
	}
}

public static class AudioListener {
	public static float volume = 1;
}

public class Animator : Behaviour {
	public void SetTrigger(string name) => Engine.Print("animation " + name);
}

public class GUIStyleState {
	public Color textColor;
}

public class GUIStyle {
	public GUIStyleState normal = new GUIStyleState();
}

public static class GUI {
	public static void DrawTexture(Rect position, Texture2D image) { }
	public static void Label(Rect position, string text, GUIStyle style) {
		if (Engine.labels.TryGetValue(position, out var was) && was == text) return;
		Engine.labels[position] = text;
		Engine.Print($"label at {position.x},{position.y}: {text}");
	}
	/// <summary>True when this frame's tap falls in the button.</summary>
	public static bool Button(Rect position, Texture2D image, GUIStyle style) => Engine.tap && position.Contains(Engine.point);
}

public static class Physics {
	public static void IgnoreCollision(Collider a, Collider b) {
		Engine.ignored.Add((a, b));
		Engine.ignored.Add((b, a));
	}
}

public static class Debug {
	public static void Log(object message) => Engine.Print("log " + message);
}

public static class Time {
	public static float deltaTime => 0.02F;
	public static float time => Engine.frames * deltaTime;
}

public static class Random {
	static System.Random rng = new System.Random();
	/// <summary>Set for a repeatable run.</summary>
	public static int seed { set { rng = new System.Random(value); } }
	public static int Range(int min, int max) => rng.Next(min, max);
	public static float Range(float min, float max) => min + (max - min) * rng.Next(1000001) / 1000000F;
}

/// <summary>A tap is the mouse button going down and Fire1 in one frame.</summary>
public static class Input {
	public static bool GetMouseButton(int button) => Engine.tap;
	public static bool GetMouseButtonDown(int button) => Engine.tap;
	public static bool GetButtonDown(string buttonName) => Engine.tap;
}

public static class Screen {
	public static int width => 1024;
}

/// <summary>Kept as lines "key=value" in a file in the working folder.</summary>
public static class PlayerPrefs {
	const string path = "PlayerPrefs.txt";
	internal static Dictionary<string, int> prefs;
	static Dictionary<string, int> Prefs => prefs ??= File.Exists(path)
		? File.ReadAllLines(path).Select(l => l.Split('=')).ToDictionary(p => p[0], p => int.Parse(p[1]))
		: new Dictionary<string, int>();

	public static bool HasKey(string key) => Prefs.ContainsKey(key);
	public static int GetInt(string key) => Prefs.GetValueOrDefault(key);
	public static void SetInt(string key, int value) => Prefs[key] = value;
	public static void Save() => File.WriteAllLines(path, Prefs.Select(p => p.Key + "=" + p.Value));
}

/// <summary>The host's part: the scene, and frames run as Unity's loop runs them.</summary>
public static class Engine {
	internal static List<GameObject> scene = new List<GameObject>(), doomed = new List<GameObject>();
	internal static HashSet<(Collider, Collider)> ignored = new HashSet<(Collider, Collider)>();
	internal static Dictionary<Rect, string> labels = new Dictionary<Rect, string>();
	static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();
	static HashSet<MonoBehaviour> started = new HashSet<MonoBehaviour>();
	internal static int frames;
	internal static bool tap;
	internal static Vector3 point;

	/// <summary>Empties the scene and starts time, sound and PlayerPrefs afresh, as a new start of the program.</summary>
	public static void Clear() {
		scene.Clear();
		doomed.Clear();
		ignored.Clear();
		labels.Clear();
		touching.Clear();
		started.Clear();
		frames = 0;
		AudioListener.volume = 1;
		PlayerPrefs.prefs = null;
	}

	/// <summary>Takes an object and its children out of the scene, to serve as a prefab for Instantiate.</summary>
	public static void Prefab(GameObject obj) {
		scene.Remove(obj);
		foreach (var c in obj.transform.children) Prefab(c.gameObject);
	}

	public static void Print(string line) => Console.WriteLine($"{Time.time:0.00} {line}");

	/// <summary>One frame, deltaTime on from the last, with or without a tap at the screen point x, y (GUI coordinates).</summary>
	public static void Frame(bool tap, float x, float y) {
		frames++;
		Engine.tap = tap;
		point = new Vector3(x, y, 0);
		var scripts = scene.SelectMany(g => g.components).OfType<MonoBehaviour>().ToList();
		foreach (var s in scripts) if (started.Add(s)) Call(s, "Start");
		foreach (var s in scripts) Call(s, "Update");
		foreach (var r in scene.Select(g => g.rigidbody).Where(r => r != null).ToList()) {
			r.velocity += Vector3.up * (-9.81F * Time.deltaTime);
			r.transform.position += r.velocity * Time.deltaTime;
			r.transform.rotation.angle += r.spin * Time.deltaTime;
		}
		Contacts();
		foreach (var s in scripts) Call(s, "OnGUI");
		doomed.ForEach(Prefab);
		doomed.Clear();
	}

	/// <summary>Boxes that come to overlap: a trigger on either side sends OnTriggerEnter, else
	/// OnCollisionEnter, to the scripts on both objects.</summary>
	static void Contacts() {
		var cols = scene.Select(g => g.GetComponent<Collider>()).Where(c => c != null).ToList();
		var at = cols.Select(c => c.transform.position).ToList();
		var now = new HashSet<(Collider, Collider)>();
		for (int i = 0; i < cols.Count; i++)
			for (int j = i + 1; j < cols.Count; j++) {
				Collider a = cols[i], b = cols[j];
				Vector3 d = at[i] - at[j], reach = (a.size + b.size) * 0.5F;
				if (Math.Abs(d.x) >= reach.x || Math.Abs(d.y) >= reach.y || ignored.Contains((a, b))) continue;
				now.Add((a, b));
				if (touching.Contains((a, b))) continue;
				if (a.isTrigger || b.isTrigger) {
					Send(a, "OnTriggerEnter", b);
					Send(b, "OnTriggerEnter", a);
				} else {
					Send(a, "OnCollisionEnter", new Collision { gameObject = b.gameObject, collider = b });
					Send(b, "OnCollisionEnter", new Collision { gameObject = a.gameObject, collider = a });
				}
			}
		touching = now;
	}

	static void Send(Collider to, string message, object arg) {
		foreach (var s in to.gameObject.components.OfType<MonoBehaviour>().ToList()) Call(s, message, arg);
	}

	/// <summary>Calls a message by name, private ones too; an exception is printed in one line, as Unity logs it.</summary>
	static void Call(MonoBehaviour s, string message, params object[] args) {
		try {
			s.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(s, args);
		} catch (TargetInvocationException e) {
			Print(e.InnerException.GetType().Name + ": " + e.InnerException.Message);
		}
	}
}
}
