// Stand-in for the Unity engine's object model, not the engine: objects, components and scripts with
// the members the game's scripts call, and Unity's rule that a destroyed object compares equal to null.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine {
	public class Object {
		public string name;
		internal bool destroyed;

		public static bool operator ==(Object a, Object b) {
			bool aNull = ReferenceEquals(a, null) || a.destroyed;
			bool bNull = ReferenceEquals(b, null) || b.destroyed;
			return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b) {
			return !(a == b);
		}

		/// <summary>
		/// In this stub, Equals is plain reference equality, so a destroyed object is not Equals
		/// null, unlike Unity, where Equals gives the same answer as ==.
		/// </summary>
		public override bool Equals(object other) {
			return ReferenceEquals(this, other);
		}

		public override int GetHashCode() {
			return base.GetHashCode();
		}

		// Destroyed at the end of the frame, as in Unity.
		public static void Destroy(Object obj) {
			if (obj != null)
				Engine.doomed.Add(obj);
		}

		public static void DontDestroyOnLoad(Object target) {
			// In this stub, an object with a parent makes its root persistent, while Unity accepts
			// only root objects and otherwise warns and does nothing.
			Transform t = target is GameObject go ? go.transform : ((Component)target).transform;
			while (t.parent != null)
				t = t.parent;
			t.gameObject.persistent = true;
		}

		// Copies a GameObject with its children and components; the children keep their offsets.
		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object {
			// In this stub, only a GameObject may be passed, unlike Unity, which also copies from
			// a component and returns the copy's component.
			GameObject source = original as GameObject;
			GameObject copy = source.Copy(null);
			copy.Shift(position - source.transform.position);
			// Only the root's rotation is set here, so children keep their unrotated offsets,
			// unlike Unity, which turns the whole hierarchy.
			copy.transform.rotation = rotation;
			return (T)(Object)copy;
		}
	}

	public class GameObject : Object {
		public string tag = "Untagged";
		public readonly Transform transform;
		internal bool active = true;
		internal bool persistent;
		internal readonly List<Component> components = new List<Component>();

		public GameObject(string name) {
			this.name = name;
			transform = AddComponent<Transform>();
			Engine.objects.Add(this);
		}

		public bool activeSelf => active;
		public bool activeInHierarchy => active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

		public void SetActive(bool value) {
			active = value;
		}

		public T AddComponent<T>() where T : Component, new() {
			T c = new T();
			c.gameObject = this;
			components.Add(c);
			return c;
		}

		public T GetComponent<T>() {
			foreach (Component c in components)
				if (c is T found)
					return found;
			return default(T);
		}

		// Looks at this object first, then its children depth first.
		public T GetComponentInChildren<T>() {
			T found = GetComponent<T>();
			foreach (Transform child in transform.children)
				if (found == null)
					found = child.gameObject.GetComponentInChildren<T>();
			return found;
		}

		// Active objects only; ones destroyed this frame are still found until the frame ends.
		public static GameObject[] FindGameObjectsWithTag(string tag) {
			return Engine.objects.FindAll(go => go.tag == tag && go.activeInHierarchy).ToArray();
		}

		internal GameObject Copy(Transform parent) {
			GameObject copy = new GameObject(name) { tag = tag, active = active };
			copy.transform.position = transform.position;
			copy.transform.eulerAngles = transform.eulerAngles;
			copy.transform.localScale = transform.localScale;
			copy.transform.SetParent(parent);
			foreach (Component c in components) {
				if (c is Transform)
					continue;
				Component k = c.Clone();
				k.gameObject = copy;
				copy.components.Add(k);
			}
			foreach (Transform child in transform.children)
				child.gameObject.Copy(copy.transform);
			return copy;
		}

		internal void Shift(Vector3 offset) {
			transform.position += offset;
			foreach (Transform child in transform.children)
				child.gameObject.Shift(offset);
		}
	}

	public class Component : Object {
		public GameObject gameObject;
		public Transform transform => gameObject.transform;
		public string tag {
			get { return gameObject.tag; }
			set { gameObject.tag = value; }
		}

		public T GetComponent<T>() {
			return gameObject.GetComponent<T>();
		}

		public T GetComponentInChildren<T>() {
			return gameObject.GetComponentInChildren<T>();
		}

		internal virtual Component Clone() {
			return (Component)MemberwiseClone();
		}
	}

	// Positions are kept in world space; rotation is kept as Euler angles.
	public class Transform : Component {
		public Vector3 position;
		public Vector3 eulerAngles;
		public Vector3 localScale = new Vector3(1, 1, 1);
		internal readonly List<Transform> children = new List<Transform>();

		public Transform parent { get; private set; }

		public Quaternion rotation {
			get { return Quaternion.Euler(eulerAngles); }
			set { eulerAngles = value.eulerAngles; }
		}

		public void SetParent(Transform newParent) {
			parent?.children.Remove(this);
			parent = newParent;
			newParent?.children.Add(this);
		}
	}

	// Scripts: the engine finds Awake, Start, FixedUpdate, Update and OnTriggerEnter by name.
	public class MonoBehaviour : Component {
		internal bool awoken;
		internal bool started;
		static readonly Dictionary<(Type, string), MethodInfo> messages = new Dictionary<(Type, string), MethodInfo>();

		public Coroutine StartCoroutine(IEnumerator routine) {
			Coroutine c = new Coroutine(routine, this);
			if (!c.done)
				Engine.coroutines.Add(c);
			return c;
		}

		internal void Send(string message, params object[] args) {
			if (!messages.TryGetValue((GetType(), message), out MethodInfo m))
				messages[(GetType(), message)] = m = GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			try {
				m?.Invoke(this, args);
			} catch (TargetInvocationException e) {
				Console.Error.WriteLine(e.InnerException);
			}
		}
	}

	public class Coroutine {
		readonly IEnumerator routine;
		readonly MonoBehaviour owner;
		object wait;
		internal bool done;

		internal Coroutine(IEnumerator routine, MonoBehaviour owner) {
			this.routine = routine;
			this.owner = owner;
			Step();
		}

		void Step() {
			if (routine.MoveNext())
				wait = routine.Current;
			else
				done = true;
		}

		// Runs on once what it waits for is over: another coroutine, some seconds, or the next frame.
		internal void Resume() {
			// In this stub, a coroutine ends only when its owner is destroyed, unlike Unity, which
			// also stops it when the object is deactivated.
			if (owner == null) {
				done = true;
				return;
			}
			bool ready = true;
			if (wait is Coroutine inner)
				ready = inner.done;
			else if (wait is WaitForSeconds pause)
				ready = Time.time >= pause.end;
			if (ready)
				Step();
		}
	}

	public class WaitForSeconds {
		internal readonly float end;

		public WaitForSeconds(float seconds) {
			end = Time.time + seconds;
		}
	}
}
