// Stand-in for the Unity engine: objects, components, frames, coroutines, messages and input,
// driven by the host through Engine. Prefab views and Resources are in UnityEngine.Prefab.cs.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace UnityEngine
{
	public class Object
	{
		internal bool destroyed;

		public virtual string name { get; set; }

		public static implicit operator bool(Object o) { return !ReferenceEquals(o, null) && !o.destroyed; }
		public static bool operator ==(Object a, Object b) { return a ? ReferenceEquals(a, b) : !b; }
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public override bool Equals(object o) { return this == o as Object; }
		public override int GetHashCode() { return base.GetHashCode(); }

		public static void DestroyImmediate(Object o) { Destroy(o); }
		internal virtual void Kill() { destroyed = true; }

		/// <summary>
		/// Destroy acts at once here, so OnDisable, OnDestroy and removal all happen before it
		/// returns, while Unity defers destruction to the end of the frame.
		/// </summary>
		public static void Destroy(Object o)
		{
			if (o)
				o.Kill();
		}

		// Only prefabs (and objects built from one) can be copied: the copy is rebuilt from the view.
		public static Object Instantiate(Object original)
		{
			// The copy keeps the original's name, whereas Unity's Instantiate adds a "(Clone)"
			// suffix.
			GameObject go = Prefab.Build(((GameObject)original).prefab, original.name);
			GameObject.Wake(go);
			return go;
		}

		public static T Instantiate<T>(T original) where T : Object { return (T)Instantiate((Object)original); }
	}

	public class GameObject : Object
	{
		internal List<Component> comps = new List<Component>();
		internal string[] prefab;

		public Transform transform { get; private set; }
		public bool activeSelf { get; private set; }
		public bool activeInHierarchy { get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }

		public GameObject() : this("New Game Object") { }

		public GameObject(string name)
		{
			this.name = name;
			activeSelf = true;
			transform = new Transform { gameObject = this };
			comps.Add(transform);
			Engine.roots.Add(this);
		}

		/// <summary>
		/// Deactivating sends OnDisable, but activating sends no OnEnable, unlike Unity; activation
		/// here only wakes components that were never awoken.
		/// </summary>
		public void SetActive(bool value)
		{
			if (value == activeSelf)
				return;
			MonoBehaviour[] was = activeInHierarchy ? GetComponentsInChildren<MonoBehaviour>() : null;
			activeSelf = value;
			if (was != null)
			{
				foreach (MonoBehaviour m in was)
				{
					if (m.awoken && m.enabled)
						m.Call("OnDisable");
				}
			}
			else if (activeInHierarchy)
			{
				Wake(this);
			}
		}

		// Awake children first, then the parent, on active objects.
		internal static void Wake(GameObject go)
		{
			if (!go.activeSelf)
				return;
			foreach (Transform t in go.transform.children.ToArray())
				Wake(t.gameObject);
			foreach (Component c in go.comps.ToArray())
			{
				if (c is MonoBehaviour m && m && !m.awoken)
					m.Wake();
			}
		}

		internal override void Kill()
		{
			SetActive(false);
			foreach (MonoBehaviour m in GetComponentsInChildren<MonoBehaviour>(true))
			{
				if (m.awoken)
					m.Call("OnDestroy");
			}
			transform.Unlink();
			foreach (Transform t in GetComponentsInChildren<Transform>(true))
			{
				t.gameObject.destroyed = true;
				t.gameObject.comps.ForEach(c => c.destroyed = true);
			}
		}

		public T GetComponent<T>() { return comps.OfType<T>().FirstOrDefault(); }
		public Component GetComponent(Type type) { return comps.Find(type.IsInstanceOfType); }
		public T GetComponentInChildren<T>() { return GetComponentsInChildren<T>().FirstOrDefault(); }

		// Depth first, self first; inactive objects are left out unless asked for.
		public T[] GetComponentsInChildren<T>(bool includeInactive = false)
		{
			List<T> found = new List<T>();
			Collect(found, includeInactive);
			return found.ToArray();
		}

		void Collect<T>(List<T> found, bool includeInactive)
		{
			if (activeSelf || includeInactive)
			{
				found.AddRange(comps.OfType<T>());
				transform.children.ForEach(t => t.gameObject.Collect(found, includeInactive));
			}
		}

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

		public Component AddComponent(Type type)
		{
			Component c = (Component)Activator.CreateInstance(type);
			c.gameObject = this;
			comps.Add(c);
			// Only Awake is sent here; Unity would also send OnEnable.
			if (c is MonoBehaviour m && !Engine.building && activeInHierarchy)
				m.Wake();
			return c;
		}

		/// <summary>
		/// A missing receiver is skipped silently here, whereas Unity's SendMessage by default
		/// reports an error when no component has the method.
		/// </summary>
		public void SendMessage(string method, object arg = null)
		{
			foreach (MonoBehaviour m in comps.OfType<MonoBehaviour>().ToArray())
			{
				if (m)
					m.Call(method, arg);
			}
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
		public Collider collider { get { return GetComponent<Collider>(); } }

		public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
		public Component GetComponent(Type type) { return gameObject.GetComponent(type); }
		public T GetComponentInChildren<T>() { return gameObject.GetComponentInChildren<T>(); }
		public T[] GetComponentsInChildren<T>(bool includeInactive = false) { return gameObject.GetComponentsInChildren<T>(includeInactive); }
		public void SendMessage(string method, object arg = null) { gameObject.SendMessage(method, arg); }

		internal override void Kill()
		{
			if (this is MonoBehaviour m && m.awoken)
			{
				if (m.enabled && gameObject.activeInHierarchy)
					m.Call("OnDisable");
				m.Call("OnDestroy");
			}
			gameObject.comps.Remove(this);
			destroyed = true;
		}
	}

	public class Behaviour : Component
	{
		/// <summary>
		/// A plain field: setting it sends no OnEnable or OnDisable, unlike Unity, whose enabled
		/// property does.
		/// </summary>
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		static Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
		internal bool awoken, started;

		internal void Wake()
		{
			awoken = true;
			Call("Awake");
		}

		// Calls a message method (public or private, on the type or a base) when there is one.
		internal void Call(string method, object arg = null)
		{
			MethodInfo mi;
			if (!methods.TryGetValue((GetType(), method), out mi))
			{
				for (Type t = GetType(); t != null && mi == null; t = t.BaseType)
				{
					mi = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
						.FirstOrDefault(x => x.Name == method && x.GetParameters().Length < 2);
				}
				methods[(GetType(), method)] = mi;
			}
			// An exception in a message escapes to the caller here, so one failing Update ends the
			// whole Frame; Unity logs it and goes on.
			try
			{
				mi?.Invoke(this, mi.GetParameters().Length == 0 ? null : new object[] { arg });
			}
			catch (TargetInvocationException e)
			{
				ExceptionDispatchInfo.Capture(e.InnerException).Throw();
			}
		}

		public Coroutine StartCoroutine(IEnumerator routine)
		{
			Coroutine c = new Coroutine { owner = this };
			c.stack.Push(routine);
			Engine.coroutines.Add(c);
			c.Step();
			return c;
		}
	}

	public class Transform : Component
	{
		public Vector3 localPosition;
		public Vector3 localScale = Vector3.one;
		internal List<Transform> children = new List<Transform>();
		Transform mParent;

		public int childCount { get { return children.Count; } }
		public Transform GetChild(int index) { return children[index]; }

		public Transform parent
		{
			get { return mParent; }
			// Keeps localPosition and localScale as they were, unlike Unity, whose parent setter
			// keeps the world position and changes the local values.
			set
			{
				Unlink();
				mParent = value;
				if (value != null)
				{
					value.children.Add(this);
				}
				else
				{
					Engine.roots.Add(gameObject);
				}
			}
		}

		internal void Unlink()
		{
			if (mParent != null)
			{
				mParent.children.Remove(this);
			}
			else
			{
				Engine.roots.Remove(gameObject);
			}
		}

		public Transform Find(string path)
		{
			Transform t = this;
			foreach (string n in path.Split('/', StringSplitOptions.RemoveEmptyEntries))
				t = t?.children.Find(c => c.name == n);
			return t;
		}
	}

	public class Collider : Component
	{
		public bool enabled = true;
	}

	public class BoxCollider : Collider
	{
		public Vector3 size;
	}

	public class WaitForSeconds
	{
		internal float seconds;

		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public class Coroutine
	{
		internal MonoBehaviour owner;
		internal Stack<IEnumerator> stack = new Stack<IEnumerator>();
		internal bool finished;
		object wait;
		float until;

		// Runs to the next yield; a yielded IEnumerator runs nested in this coroutine.
		internal void Step()
		{
			while (stack.Count > 0)
			{
				IEnumerator e = stack.Peek();
				if (!e.MoveNext())
				{
					stack.Pop();
				}
				else if (e.Current is IEnumerator inner)
				{
					stack.Push(inner);
				}
				else
				{
					wait = e.Current;
					until = Time.time + (wait is WaitForSeconds w ? w.seconds : 0);
					return;
				}
			}
			finished = true;
			Engine.coroutines.Remove(this);
		}

		internal void Tick()
		{
			// Only a destroyed owner stops the coroutine here; Unity also stops coroutines when
			// the owner's GameObject is deactivated.
			if (!owner)
			{
				Engine.coroutines.Remove(this);
			}
			else if (wait is Coroutine c ? c.finished : Time.time >= until)
			{
				Step();
			}
		}
	}

	public struct Vector2
	{
		public float x, y;
		public static readonly Vector2 zero = new Vector2(0, 0);

		public Vector2(float x, float y) { this.x = x; this.y = y; }
		public static implicit operator Vector3(Vector2 v) { return new Vector3(v.x, v.y, 0); }
		public static implicit operator Vector2(Vector3 v) { return new Vector2(v.x, v.y); }
	}

	public struct Vector3
	{
		public float x, y, z;
		public static readonly Vector3 zero = new Vector3(0, 0, 0);
		public static readonly Vector3 one = new Vector3(1, 1, 1);

		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public static Vector3 operator *(Vector3 v, float f) { return new Vector3(v.x * f, v.y * f, v.z * f); }
		public static Vector3 Lerp(Vector3 a, Vector3 b, float t) { return new Vector3(Mathf.Lerp(a.x, b.x, t), Mathf.Lerp(a.y, b.y, t), Mathf.Lerp(a.z, b.z, t)); }
	}

	public struct Color
	{
		public float r, g, b, a;
		public static readonly Color white = new Color(1, 1, 1);
		public static readonly Color gray = new Color(0.5f, 0.5f, 0.5f);

		public Color(float r, float g, float b, float a = 1) { this.r = r; this.g = g; this.b = b; this.a = a; }
		/// <summary>
		/// The comparison is exact here, while Unity's Color == also counts nearly equal colors as
		/// equal.
		/// </summary>
		public static bool operator ==(Color x, Color y) { return (x.r, x.g, x.b, x.a) == (y.r, y.g, y.b, y.a); }
		public static bool operator !=(Color x, Color y) { return !(x == y); }
		public override bool Equals(object o) { return o is Color c && this == c; }
		public override int GetHashCode() { return (r, g, b, a).GetHashCode(); }
		public static Color Lerp(Color x, Color y, float t) { return new Color(Mathf.Lerp(x.r, y.r, t), Mathf.Lerp(x.g, y.g, t), Mathf.Lerp(x.b, y.b, t), Mathf.Lerp(x.a, y.a, t)); }
	}

	public static class Mathf
	{
		public static float Pow(float f, float p) { return (float)Math.Pow(f, p); }
		public static int FloorToInt(float f) { return (int)Math.Floor(f); }
		public static int CeilToInt(float f) { return (int)Math.Ceiling(f); }
		public static int RoundToInt(float f) { return (int)Math.Round(f); }
		public static float Abs(float f) { return Math.Abs(f); }
		public static int Abs(int i) { return Math.Abs(i); }
		public static float Max(float a, float b) { return Math.Max(a, b); }
		public static int Max(int a, int b) { return Math.Max(a, b); }
		public static float Min(float a, float b) { return Math.Min(a, b); }
		public static int Min(int a, int b) { return Math.Min(a, b); }
		public static float Clamp01(float f) { return Math.Clamp(f, 0, 1); }
		// Exact at both ends, so a finished tween lands on its target.
		public static float Lerp(float a, float b, float t) { t = Clamp01(t); return a * (1 - t) + b * t; }

		public static float MoveTowards(float current, float target, float maxDelta)
		{
			return Math.Abs(target - current) <= maxDelta ? target : current + Math.Sign(target - current) * maxDelta;
		}
	}

	public static class Time
	{
		public static float time { get; internal set; }
		public static float deltaTime { get; internal set; }
	}

	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine("[log] " + message); }
		public static void LogWarning(object message) { Console.WriteLine("[warning] " + message); }
	}

	public class AudioClip : Object
	{
		public AudioClip(string name) { this.name = name; }
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public List<string> played = new List<string>();

		/// <summary>
		/// Records and logs the clip's name instead of playing audio.
		/// </summary>
		public void Play()
		{
			played.Add(clip.name);
			Debug.Log("play " + clip.name);
		}
	}

	// The host's side of the engine: frames, input and the scene's roots.
	public static class Engine
	{
		internal static List<GameObject> roots = new List<GameObject>();
		internal static List<Coroutine> coroutines = new List<Coroutine>();
		internal static bool building;

		public static IEnumerable<GameObject> Roots { get { return roots.ToArray(); } }

		// Start once before the first Update, Update, then the coroutines that were waiting.
		public static void Frame(float dt)
		{
			Time.deltaTime = dt;
			Time.time += dt;
			Coroutine[] waiting = coroutines.ToArray();
			foreach (GameObject root in roots.ToArray())
			{
				foreach (MonoBehaviour m in root.GetComponentsInChildren<MonoBehaviour>())
				{
					if (m && m.enabled && m.gameObject.activeInHierarchy)
					{
						if (!m.started)
						{
							m.started = true;
							m.Call("Start");
						}
						m.Call("Update");
					}
				}
			}
			foreach (Coroutine c in waiting)
			{
				if (!c.finished)
					c.Tick();
			}
		}

		public static void Reset()
		{
			foreach (GameObject root in roots.ToArray())
				Object.Destroy(root);
			coroutines.Clear();
			Time.time = Time.deltaTime = 0;
		}

		// Input reaches only objects active in the hierarchy whose collider, if any, is enabled.
		public static void Press(GameObject go, bool down)
		{
			Send(go, "OnPress", down);
		}

		public static void Click(GameObject go)
		{
			Send(go, "OnPress", true, "OnPress", false, "OnClick", null);
		}

		static void Send(GameObject go, params object[] messages)
		{
			Collider c = go.GetComponent<Collider>();
			for (int i = 0; i < messages.Length && go.activeInHierarchy && (c == null || c.enabled); i += 2)
				go.SendMessage((string)messages[i], messages[i + 1]);
		}
	}
}
