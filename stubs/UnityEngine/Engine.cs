// Stand-in for the Unity engine's player loop, not the engine: fixed frames of 1/60 s that load the
// scene asked for, call the scripts, step the physics, run coroutines, then destroy objects. Engine is
// what a host program calls to register scenes and run frames.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {
	public static class Engine {
		public static readonly List<GameObject> objects = new List<GameObject>();
		public static string scene;
		public static bool quit;
		internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
		internal static readonly List<Object> doomed = new List<Object>();
		static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		static string nextScene;

		public static void Reset() {
			foreach (GameObject go in objects.ToArray())
				Kill(go);
			coroutines.Clear();
			doomed.Clear();
			scenes.Clear();
			Physics.touching.Clear();
			nextScene = scene = null;
			quit = false;
			Time.time = 0;
		}

		public static void AddScene(string name, Action build) {
			scenes[name] = build;
		}

		// Loaded when the next frame begins.
		public static void LoadScene(string name) {
			nextScene = name;
		}

		// Takes an object and its children out of the running scene, to be copied by Instantiate.
		public static GameObject Prefab(GameObject go) {
			objects.Remove(go);
			foreach (Transform child in go.transform.children)
				Prefab(child.gameObject);
			return go;
		}

		public static void Frame() {
			Time.time += Time.deltaTime;
			if (nextScene != null) {
				foreach (GameObject go in objects.ToArray())
					if (go.transform.parent == null && !go.persistent)
						Kill(go);
				scene = nextScene;
				nextScene = null;
				scenes[scene]();
			}
			foreach (MonoBehaviour b in Behaviours())
				if (!b.awoken) {
					b.awoken = true;
					b.Send("Awake");
				}
			foreach (MonoBehaviour b in Behaviours())
				if (!b.started) {
					b.started = true;
					b.Send("Start");
				}
			// Here FixedUpdate runs exactly once a frame; Unity calls it on its own fixed
			// timestep, zero or more times per frame.
			foreach (MonoBehaviour b in Behaviours())
				b.Send("FixedUpdate");
			Physics.Step(Time.deltaTime);
			foreach (MonoBehaviour b in Behaviours())
				b.Send("Update");
			foreach (Coroutine c in coroutines.ToArray())
				c.Resume();
			coroutines.RemoveAll(c => c.done);
			Input.Clear();
			foreach (Object o in doomed.ToArray())
				Kill(o);
			doomed.Clear();
		}

		internal static void Message(GameObject go, string message, object arg) {
			foreach (MonoBehaviour b in go.components.OfType<MonoBehaviour>().ToArray())
				b.Send(message, arg);
		}

		internal static List<T> Live<T>() {
			return objects.Where(go => go.activeInHierarchy).SelectMany(go => go.components.OfType<T>()).ToList();
		}

		static List<MonoBehaviour> Behaviours() {
			return Live<MonoBehaviour>().FindAll(b => !b.destroyed);
		}

		static void Kill(Object o) {
			if (o.destroyed)
				return;
			o.destroyed = true;
			if (o is Component c) {
				c.gameObject.components.Remove(c);
				return;
			}
			GameObject go = (GameObject)o;
			objects.Remove(go);
			foreach (Component part in go.components)
				part.destroyed = true;
			foreach (Transform child in go.transform.children.ToArray())
				Kill(child.gameObject);
		}
	}

	public static class Time {
		/// <summary>
		/// In this stub the step is fixed and settable; Unity measures deltaTime for each frame and
		/// does not let it be set.
		/// </summary>
		public static float deltaTime = 1f / 60f;
		public static float time;
	}

	public enum KeyCode {
		/// <summary>
		/// Only these two keys exist here; Unity's KeyCode has many more.
		/// </summary>
		None = 0,
		Escape = 27
	}

	// Holds what the host pressed for one frame.
	public static class Input {
		public static Vector3 mousePosition;
		static bool mouseDown;
		static KeyCode keyDown;

		public static bool GetMouseButtonDown(int button) {
			// Only button 0 is ever down in this stub; Unity also reports buttons 1 and 2.
			return button == 0 && mouseDown;
		}

		public static bool GetKeyDown(KeyCode key) {
			return key == keyDown;
		}

		public static void Click(float x, float y) {
			mousePosition = new Vector3(x, y, 0);
			mouseDown = true;
		}

		public static void Press(KeyCode key) {
			keyDown = key;
		}

		internal static void Clear() {
			mouseDown = false;
			keyDown = KeyCode.None;
		}
	}

	public static class Screen {
		public static int width;
		public static int height;
		public static int sleepTimeout;
	}

	public static class SleepTimeout {
		public const int NeverSleep = -1;
	}

	public static class Application {
		public static string persistentDataPath = "";

		public static void Quit() {
			Engine.quit = true;
		}
	}

	public static class RenderSettings {
		public static Material skybox;
	}

	public static class Random {
		static readonly System.Random rng = new System.Random();

		public static int Range(int min, int max) {
			return rng.Next(min, max);
		}
	}
}

namespace UnityEngine.SceneManagement {
	public static class SceneManager {
		public static void LoadScene(string sceneName) {
			Engine.LoadScene(sceneName);
		}
	}
}
