// Stand-in for the Unity engine's object model and player loop: objects, components, messages, coroutines, scenes and frames.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	/// <summary>
	/// The host's entry (the Unity player's part): registers and loads scenes, runs frames, pauses, releases keys.
	/// </summary>
	public static class Engine
	{
		public static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		public static string scene;
		internal static readonly List<GameObject> roots = new List<GameObject>();
		internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
		internal static double time;
		internal static long frame;
		internal static KeyCode? keyUp;
		static bool paused;
		static List<Action> later = new List<Action>();
		static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

		/// <summary>Destroys what DontDestroyOnLoad does not keep and builds the named scene.</summary>
		public static void Load(string name)
		{
			foreach (GameObject g in roots.Where(g => !g.kept).ToList())
				Object.Destroy(g);
			scene = name;
			scenes[name]();
		}

		/// <summary>A GameObject outside the scene, as a prefab: nothing on it runs until it is instantiated.</summary>
		public static GameObject Prefab(string name)
		{
			GameObject g = new GameObject(name);
			roots.Remove(g);
			return g;
		}

		public static void Frame(float deltaTime = 1 / 60f)
		{
			if (paused)
				return;
			frame++;
			time += deltaTime;
			List<Action> due = later;
			later = new List<Action>();
			foreach (Action a in due)
				try { a(); } catch (Exception e) { Debug.LogError(e); }
			foreach (MonoBehaviour m in Behaviours())
				if (!m.started && Alive(m)) {
					m.started = true;
					Message(m, "Start");
				}
			Send("Update");
			Resume(false);
			Send("LateUpdate");
			Send("OnGUI");
			Resume(true);
			coroutines.RemoveAll(c => c.done);
			keyUp = null;
		}

		public static void Run(float seconds, float deltaTime = 1 / 60f)
		{
			for (float t = 0; t < seconds; t += deltaTime)
				Frame(deltaTime);
		}

		/// <summary>The app goes to the background (no frames run) or comes back.</summary>
		public static void Pause(bool pause)
		{
			paused = pause;
			foreach (MonoBehaviour m in Behaviours())
				Message(m, "OnApplicationPause", pause);
		}

		/// <summary>The key counts as released in the next frame.</summary>
		public static void Release(KeyCode key)
		{
			keyUp = key;
		}

		/// <summary>Runs the action at the start of the next frame, as a network's or device's answer.</summary>
		public static void Later(Action action)
		{
			later.Add(action);
		}

		internal static IEnumerable<GameObject> Tree(GameObject g, bool activeOnly)
		{
			if (activeOnly && !g.activeSelf)
				return Enumerable.Empty<GameObject>();
			return new[] { g }.Concat(g.transform.children.ToList().SelectMany(t => Tree(t.gameObject, activeOnly)));
		}

		internal static List<GameObject> Live()
		{
			return roots.ToList().SelectMany(g => Tree(g, true)).ToList();
		}

		static List<MonoBehaviour> Behaviours()
		{
			return Live().SelectMany(g => g.components.OfType<MonoBehaviour>()).Where(m => m.enabled).ToList();
		}

		static void Send(string name)
		{
			foreach (MonoBehaviour m in Behaviours())
				if (Alive(m))
					Message(m, name);
		}

		internal static bool Alive(MonoBehaviour m)
		{
			return !m.destroyed && m.gameObject.activeInHierarchy;
		}

		static void Resume(bool endOfFrame)
		{
			foreach (Coroutine c in coroutines.ToList())
				if (!c.done && Alive(c.owner) && c.Ready(endOfFrame))
					c.Step();
		}

		/// <summary>Calls a message method, private or public, as Unity does; an exception is logged.</summary>
		internal static object Message(Component c, string name, params object[] args)
		{
			Type type = c.GetType();
			if (!methods.TryGetValue((type, name), out MethodInfo m))
				methods[(type, name)] = m = type.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
					.FirstOrDefault(x => x.Name == name && x.GetParameters().Length == args.Length);
			try {
				return m == null ? null : m.Invoke(c, args);
			} catch (TargetInvocationException e) {
				Debug.LogError(e.InnerException);
				return null;
			}
		}

		internal static void Activate(GameObject g, bool on)
		{
			foreach (MonoBehaviour m in g.components.OfType<MonoBehaviour>().ToList())
				if (on)
					Wake(m);
				else
					Disable(m);
			foreach (Transform t in g.transform.children.ToList())
				if (t.gameObject.activeSelf)
					Activate(t.gameObject, on);
		}

		internal static void Wake(Component c)
		{
			if (!(c is MonoBehaviour m))
				return;
			if (!m.awake) {
				m.awake = true;
				Message(m, "Awake");
			}
			if (Alive(m)) {
				m.enabledNow = true;
				Message(m, "OnEnable");
			}
		}

		/// <summary>OnDisable only after an OnEnable; the coroutines stop.</summary>
		internal static void Disable(MonoBehaviour m)
		{
			if (m.enabledNow) {
				m.enabledNow = false;
				Message(m, "OnDisable");
			}
			Stop(m);
		}

		/// <summary>OnDestroy, to a script that had its Awake.</summary>
		internal static void Destroyed(Component c)
		{
			if (c is MonoBehaviour m && m.awake)
				Message(m, "OnDestroy");
		}

		internal static void Stop(Component c)
		{
			foreach (Coroutine k in coroutines.Where(k => k.owner == c))
				k.done = true;
		}
	}

	/// <summary>
	/// Object has no == operator here, so a destroyed object still compares unequal to null;
	/// Unity's Object overloads == so that a destroyed one equals null.
	/// </summary>
	public class Object
	{
		internal bool destroyed;

		public virtual string name { get; set; }

		public static void Destroy(Object obj)
		{
			// All of this happens at once, whereas Unity's Object.Destroy puts off the actual
			// destruction until after the current Update loop.
			if (obj is Component c) {
				if (c is MonoBehaviour m)
					Engine.Disable(m);
				c.gameObject.components.Remove(c);
				Engine.Destroyed(c);
			} else if (obj is GameObject g) {
				if (g.activeInHierarchy)
					Engine.Activate(g, false);
				Transform parent = g.transform.parent;
				if (parent != null)
					parent.children.Remove(g.transform);
				Engine.roots.Remove(g);
				foreach (GameObject d in Engine.Tree(g, false)) {
					d.destroyed = true;
					foreach (Component k in d.components.ToList())
						Engine.Destroyed(k);
				}
			}
			obj.destroyed = true;
		}

		/// <summary>Given a component, keeps its GameObject.</summary>
		public static void DontDestroyOnLoad(Object target)
		{
			(target as GameObject ?? ((Component)target).gameObject).kept = true;
		}

		/// <summary>Copies the hierarchy and its components; references inside the copy point at the copies.</summary>
		public static GameObject Instantiate(GameObject original)
		{
			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			GameObject copy = Copy(original, null, map);
			copy.name = original.name + "(Clone)";
			foreach (Component c in map.Values.OfType<Component>())
				for (Type t = c.GetType(); t != typeof(Component); t = t.BaseType)
					foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
						if (f.GetValue(c) is Object v && map.TryGetValue(v, out Object n))
							f.SetValue(c, n);
			Engine.roots.Add(copy);
			if (copy.activeInHierarchy)
				Engine.Activate(copy, true);
			return copy;
		}

		static GameObject Copy(GameObject original, Transform parent, Dictionary<Object, Object> map)
		{
			GameObject g = (GameObject)original.MemberwiseClone();
			map[original] = g;
			g.components = original.components.Select(c => {
				// MemberwiseClone copies every field, private ones included, and leaves lists and
				// arrays shared with the original. Unity's Instantiate copies serialized fields
				// and gives the copy its own lists.
				Component k = (Component)c.MemberwiseClone();
				k.gameObject = g;
				if (k is MonoBehaviour m)
					m.awake = m.started = m.enabledNow = false;
				map[c] = k;
				return k;
			}).ToList();
			g.transform.parent = parent;
			g.transform.children = new List<Transform>();
			if (parent != null)
				parent.children.Add(g.transform);
			foreach (Transform t in original.transform.children)
				Copy(t.gameObject, g.transform, map);
			return g;
		}
	}

	public sealed class GameObject : Object
	{
		internal List<Component> components = new List<Component>();
		internal bool kept;
		bool active = true;

		/// <summary>Joins the current scene, with a RectTransform as on a UI canvas.</summary>
		public GameObject(string name = "New Game Object")
		{
			this.name = name;
			// Unity gives a new GameObject a plain Transform; here each starts with a
			// RectTransform as its first component, which the transform property relies on.
			components.Add(new RectTransform { gameObject = this });
			Engine.roots.Add(this);
		}

		public Transform transform => (Transform)components[0];

		public bool activeSelf => active;

		public bool activeInHierarchy => active && !destroyed
			&& (transform.parent != null ? transform.parent.gameObject.activeInHierarchy : Engine.roots.Contains(this));

		public T AddComponent<T>() where T : Component
		{
			return (T)AddComponent(typeof(T));
		}

		public Component AddComponent(Type type)
		{
			Component c = (Component)Activator.CreateInstance(type);
			c.gameObject = this;
			components.Add(c);
			if (activeInHierarchy)
				Engine.Wake(c);
			return c;
		}

		public T GetComponent<T>()
		{
			return components.OfType<T>().FirstOrDefault();
		}

		public T[] GetComponents<T>()
		{
			return components.OfType<T>().ToArray();
		}

		/// <summary>This object and its active descendants.</summary>
		public T[] GetComponentsInChildren<T>()
		{
			return Engine.Tree(this, true).SelectMany(g => g.components.OfType<T>()).ToArray();
		}

		public void SetActive(bool value)
		{
			bool was = activeInHierarchy;
			active = value;
			if (was != activeInHierarchy)
				Engine.Activate(this, !was);
		}

		public static GameObject Find(string name)
		{
			// The name is matched whole, so a '/' is literal, whereas Unity's GameObject.Find
			// reads slashes as a path through the hierarchy.
			return Engine.Live().FirstOrDefault(g => g.name == name);
		}

		/// <summary>Calls the method on each script of this object; one that returns IEnumerator runs as a coroutine.</summary>
		public void SendMessage(string methodName, object value = null)
		{
			// A method that no script has is skipped silently, whereas Unity's default
			// SendMessageOptions.RequireReceiver logs an error.
			foreach (MonoBehaviour m in components.OfType<MonoBehaviour>().ToList())
				if ((value == null ? Engine.Message(m, methodName) : Engine.Message(m, methodName, value)) is IEnumerator e)
					m.StartCoroutine(e);
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }

		public Transform transform => gameObject.transform;

		public override string name { get => gameObject.name; set => gameObject.name = value; }

		public T GetComponent<T>()
		{
			return gameObject.GetComponent<T>();
		}

		public T[] GetComponentsInChildren<T>()
		{
			return gameObject.GetComponentsInChildren<T>();
		}
	}

	public class Behaviour : Component
	{
		/// <summary>
		/// A plain field: setting it sends no OnEnable or OnDisable, and Wake sends OnEnable even
		/// when it is false. Unity's enabled property does both the other way.
		/// </summary>
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awake, started, enabledNow;

		public Coroutine StartCoroutine(IEnumerator routine)
		{
			Coroutine c = new Coroutine(this, routine);
			Engine.coroutines.Add(c);
			c.Step();
			return c;
		}

		public void StopAllCoroutines()
		{
			Engine.Stop(this);
		}
	}

	public class ScriptableObject : Object
	{
	}

	public class Transform : Component, IEnumerable
	{
		internal Transform parent;
		internal List<Transform> children = new List<Transform>();
		/// <summary>
		/// position and localPosition are separate fields, never derived from each other or from
		/// the parent, unlike Unity's Transform.
		/// </summary>
		public Vector3 position;
		public Vector3 localPosition;
		public Vector3 localScale = new Vector3(1, 1, 1);

		public void SetParent(Transform p)
		{
			if (parent != null)
				parent.children.Remove(this);
			else
				Engine.roots.Remove(gameObject);
			// No activation change is sent: moving an active object under an inactive parent gives
			// no OnDisable here, where Unity would send one.
			parent = p;
			if (p != null)
				p.children.Add(this);
			else
				Engine.roots.Add(gameObject);
		}

		public IEnumerator GetEnumerator()
		{
			return children.GetEnumerator();
		}
	}

	public class RectTransform : Transform
	{
		public Rect rect;

		public Vector2 offsetMax { get; set; }

		/// <summary>Moves together with position on x and y.</summary>
		public Vector2 anchoredPosition {
			get => new Vector2(position.x, position.y);
			set => position = new Vector3(value.x, value.y, position.z);
		}
	}

	public sealed class Coroutine
	{
		internal readonly MonoBehaviour owner;
		readonly IEnumerator routine;
		internal bool done;
		object wait;
		double until;
		long frame;

		internal Coroutine(MonoBehaviour owner, IEnumerator routine)
		{
			this.owner = owner;
			this.routine = routine;
		}

		internal void Step()
		{
			frame = Engine.frame;
			try {
				done = !routine.MoveNext();
			} catch (Exception e) {
				Debug.LogError(e);
				done = true;
			}
			wait = done ? null : routine.Current;
			if (wait is WaitForSeconds w)
				until = Engine.time + w.seconds;
		}

		internal bool Ready(bool endOfFrame)
		{
			if (wait is WaitForEndOfFrame)
				return endOfFrame;
			if (endOfFrame || frame >= Engine.frame)
				return false;
			return wait is WaitForSeconds ? Engine.time >= until
				: wait is Coroutine c ? c.done
				: wait is WWW www ? www.isDone
				: true;
		}
	}

	public class WaitForSeconds
	{
		internal readonly float seconds;

		public WaitForSeconds(float seconds)
		{
			this.seconds = seconds;
		}
	}

	public class WaitForEndOfFrame
	{
	}
}
