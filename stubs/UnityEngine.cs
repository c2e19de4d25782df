// Stand-in for the Unity engine, which is not on these machines: only the members that src/ and host/ call.
// It runs scenes, frames and coroutines as the scripts expect and prints what a player would see or hear,
// one line for each change.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
	public enum KeyCode { Escape, N }

	public class Object {
		public string name;
		/// <summary>
		/// Unity's Destroy takes any Object and destroys at the end of the frame; this stub accepts
		/// only a GameObject and removes it and its children at once.
		/// </summary>
		public static void Destroy(Object obj) {
			var g = (GameObject)obj;
			Engine.objects.RemoveAll(o => o.transform.IsUnder(g.transform));
			Engine.Say(g.name + " destroyed");
		}
	}

	public class GameObject : Object {
		public string tag = "Untagged";
		public Transform transform;
		bool active = true;
		internal List<Component> components = new List<Component>();

		public GameObject(string name) { this.name = name; transform = AddComponent<Transform>(); Engine.objects.Add(this); }
		public bool activeInHierarchy => active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
		public void SetActive(bool value) {
			if (Engine.Set(ref active, value, name + (value ? " shown" : " hidden")) && value) Engine.Wake();
		}
		/// <summary>
		/// Unity calls Awake during AddComponent on an active object; this stub defers Awake to the
		/// end of scene loading or the next SetActive(true).
		/// </summary>
		public T AddComponent<T>() where T : Component, new() {
			var c = new T { gameObject = this };
			components.Add(c);
			return c;
		}
		public T GetComponent<T>() where T : Component => components.OfType<T>().FirstOrDefault();
		public static GameObject Find(string name) => Engine.objects.FirstOrDefault(o => o.name == name && o.activeInHierarchy);
		public static GameObject FindGameObjectWithTag(string tag) => Engine.objects.FirstOrDefault(o => o.tag == tag && o.activeInHierarchy);
	}

	public class Component : Object {
		public GameObject gameObject;
		public Transform transform => gameObject.transform;
		public string tag => gameObject.tag;
		public T GetComponent<T>() where T : Component => gameObject.GetComponent<T>();
	}

	public class Transform : Component {
		public Transform parent;
		public bool IsUnder(Transform t) => this == t || parent != null && parent.IsUnder(t);
		public Transform FindChild(string name) => Engine.objects.FirstOrDefault(o => o.transform.parent == this && o.name == name)?.transform;
	}

	public class Behaviour : Component {
		bool on = true;
		public bool enabled {
			get => on;
			set => Engine.Set(ref on, value, gameObject.name + " " + GetType().Name + (value ? " enabled" : " disabled"));
		}
	}

	public class MonoBehaviour : Behaviour {
		internal bool awoken, started;
		public void StartCoroutine(IEnumerator routine) => Engine.Run(routine);
		public static void print(object message) => Engine.Say(message.ToString());
	}

	public class AudioSource : Component {
		public void Play() => Engine.Say(gameObject.name + " played");
	}

	public class Rigidbody : Component {
		bool kinematic;
		public bool isKinematic { get => kinematic; set => Engine.Set(ref kinematic, value, gameObject.name + " kinematic " + value); }
	}

	public class Collider : Component { }
	public class Collision { public Collider collider; }

	public class WaitForSeconds {
		public float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public static class Time {
		static float scale = 1;
		public static float timeScale { get => scale; set => Engine.Set(ref scale, value, "timescale " + value); }
		public static float deltaTime => Engine.FrameTime * scale;
	}

	public static class AudioListener {
		static float level = 1;
		public static float volume { get => level; set => Engine.Set(ref level, value, "volume " + value); }
	}

	public static class PlayerPrefs {
		/// <summary>
		/// Values live only in memory, unlike Unity's PlayerPrefs, which are saved to disk.
		/// </summary>
		static Dictionary<string, int> saved = new Dictionary<string, int>();
		public static int GetInt(string key) => saved.TryGetValue(key, out var v) ? v : 0;
		public static void SetInt(string key, int value) {
			if (GetInt(key) != value) Engine.Say("pref " + key + " " + value);
			saved[key] = value;
		}
	}

	public static class Input {
		public static bool GetKeyDown(KeyCode key) => Engine.keys.Contains(key);
	}

	public static class Handheld {
		public static void Vibrate() => Engine.Say("vibrate");
	}

	public static class Application {
		public static int loadedLevel;
		public static string loadedLevelName;
		public static void LoadLevel(string name) => Engine.pending = name;
		public static void LoadLevel(int index) => Engine.pending = Engine.scenes[index];
		public static void Quit() { Engine.Say("quit"); Engine.quit = true; }
		/// <summary>
		/// Only prints the address, where Unity opens it.
		/// </summary>
		public static void OpenURL(string url) => Engine.Say("url " + url);
	}

	/// <summary>
	/// The engine's own loop: loads a scene through Build, then each frame starts new behaviours, updates the
	/// enabled ones of active objects and resumes coroutines whose scaled wait is over.
	/// </summary>
	public static class Engine {
		public const float FrameTime = 0.02f;
		public static readonly string[] scenes = new[] { "Splash" }
			.Concat(Enumerable.Range(1, 20).Select(i => "Level" + i))
			.Concat(new[] { "MainMenu", "CarSelection", "LevelsScene" }).ToArray();
		public static Action<string> Build;
		public static bool quit;
		internal static string pending;
		internal static List<GameObject> objects = new List<GameObject>();
		internal static HashSet<KeyCode> keys = new HashSet<KeyCode>();
		static List<(IEnumerator routine, double due)> waiting = new List<(IEnumerator, double)>();
		static bool building;
		static double now;

		public static void Say(string line) { if (!building) Console.WriteLine(line); }

		/// <summary>Changes the field and prints the line only when the value is new; says whether it was.</summary>
		public static bool Set<T>(ref T field, T value, string line) {
			if (Equals(field, value)) return false;
			field = value;
			Say(line);
			return true;
		}

		public static void Press(KeyCode key) => keys.Add(key);

		static List<MonoBehaviour> Live() =>
			objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<MonoBehaviour>()).ToList();

		/// <summary>Calls a script's message, public or not, as Unity does; an error in it is printed and play goes on.</summary>
		public static object Call(MonoBehaviour script, string method, params object[] args) {
			try {
				return script.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(script, args);
			} catch (TargetInvocationException e) {
				Say("error in " + script.GetType().Name + "." + method + ": " + e.InnerException.Message);
				return null;
			}
		}

		internal static void Wake() {
			if (building) return;
			foreach (var b in Live().Where(b => !b.awoken)) { b.awoken = true; Call(b, "Awake"); }
		}

		static void StartNew() {
			List<MonoBehaviour> fresh;
			while ((fresh = Live().Where(b => b.enabled && !b.started).ToList()).Count > 0)
				foreach (var b in fresh) { b.started = true; Call(b, "Start"); }
		}

		public static void Load(string name) {
			objects.Clear();
			waiting.Clear();
			Application.loadedLevelName = name;
			Application.loadedLevel = Array.IndexOf(scenes, name);
			Say("scene " + name);
			building = true;
			Build(name);
			building = false;
			Wake();
			StartNew();
		}

		/// <summary>
		/// A yield of anything but WaitForSeconds is due at once, so a coroutine started in Update
		/// resumes in that same frame, where Unity waits for the next.
		/// </summary>
		internal static void Run(IEnumerator routine) {
			try {
				if (routine.MoveNext()) waiting.Add((routine, now + ((routine.Current as WaitForSeconds)?.seconds ?? 0)));
			} catch (Exception e) {
				Say("error in coroutine: " + e.Message);
			}
		}

		public static void Frame() {
			now += Time.deltaTime;
			StartNew();
			foreach (var b in Live().Where(b => b.enabled && b.started)) Call(b, "Update");
			foreach (var w in waiting.ToList().Where(w => now + 1e-4 >= w.due)) { waiting.Remove(w); Run(w.routine); }
			keys.Clear();
			if (pending == null) return;
			var next = pending;
			pending = null;
			Load(next);
		}
	}
}

namespace UnityEngine.UI {
	public class Text : Component {
		string shown;
		public string text { get => shown; set => Engine.Set(ref shown, value, gameObject.name + " text " + value); }
	}

	public class Button : Component {
		bool on = true;
		public bool interactable { get => on; set => Engine.Set(ref on, value, gameObject.name + " interactable " + value); }
	}

	public class Image : Behaviour { }
}
