// Stand-in for the Unity engine (UnityEngine): objects, components, scenes and a frame loop that
// calls the scripts' messages by name. Nothing is drawn and there is no physics: the host feeds
// triggers, collisions, keys and the mouse.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		internal bool destroyed;
		public virtual string name { get; set; }
		internal virtual bool Dead { get { return destroyed; } }

		static bool Gone(Object o) { return (object)o == null || o.Dead; }
		public static bool operator ==(Object a, Object b) { return Gone(a) || Gone(b) ? Gone(a) && Gone(b) : ReferenceEquals(a, b); }
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public static implicit operator bool(Object o) { return !Gone(o); }
		public override bool Equals(object o) { return o is Object b ? this == b : o == null && Gone(this); }
		public override int GetHashCode() { return base.GetHashCode(); }

		/// <summary>
		/// Destroy acts at once here and never sends OnDestroy. Unity waits until the end of the
		/// current frame and then sends OnDisable and OnDestroy.
		/// </summary>
		public static void Destroy(Object o) { Engine.Destroy(o); }
		public static void DontDestroyOnLoad(Object o) { (o as GameObject ?? ((Component)o).gameObject).kept = true; }

		/// <summary>Every live object of type T (game objects and their components).</summary>
		public static T[] FindObjectsOfType<T>(bool includeInactive) where T : Object
		{
			return Engine.objects.Where(g => includeInactive || g.activeInHierarchy)
				.SelectMany(g => g.components.Cast<Object>().Prepend(g)).OfType<T>().ToArray();
		}
	}

	public class GameObject : Object
	{
		public string tag = "Untagged";
		internal bool active = true, kept;
		internal readonly List<Component> components = new List<Component>();
		public Transform transform { get; private set; }

		public GameObject(string name)
		{
			this.name = name;
			transform = AddComponent<Transform>();
			Engine.objects.Add(this);
		}

		public bool activeInHierarchy { get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }

		public void SetActive(bool value)
		{
			if (active == value)
				return;
			active = value;
			if (transform.parent == null || transform.parent.gameObject.activeInHierarchy)
				Toggle(value);
		}

		void Toggle(bool on)
		{
			foreach (Component c in components.ToArray())
				if (on) Engine.Wake(c); else Engine.Sleep(c);
			foreach (Transform child in transform.children.ToArray())
				if (child.gameObject.active)
					child.gameObject.Toggle(on);
		}

		public T GetComponent<T>() { return components.OfType<T>().FirstOrDefault(); }
		public T[] GetComponents<T>() { return components.OfType<T>().ToArray(); }
		public T AddComponent<T>() where T : Component { return AddComponent((T)Activator.CreateInstance(typeof(T))); }

		/// <summary>Attaches a component that the host built, for classes with no parameterless constructor.</summary>
		public T AddComponent<T>(T component) where T : Component
		{
			component.gameObject = this;
			components.Add(component);
			if (component is MonoBehaviour b)
				Engine.behaviours.Add(b);
			if (transform != null && activeInHierarchy)
				Engine.Wake(component);
			return component;
		}

		public void SendMessage(string methodName, object value) { SendMessage(methodName, value, SendMessageOptions.RequireReceiver); }
		public void SendMessage(string methodName, object value, SendMessageOptions options)
		{
			bool received = false;
			foreach (MonoBehaviour b in GetComponents<MonoBehaviour>())
				received |= Engine.Call(b, methodName, value);
			if (!received && options == SendMessageOptions.RequireReceiver)
				Debug.Log("SendMessage " + methodName + " has no receiver!");
		}

		public static GameObject Find(string name)
		{
			return Engine.objects.FirstOrDefault(g => g.name == name && g.activeInHierarchy);
		}
	}

	public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
		public string tag { get { return gameObject.tag; } }
		internal override bool Dead { get { return destroyed || ((object)gameObject != null && gameObject.destroyed); } }
		public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, started;
		public Coroutine StartCoroutine(IEnumerator routine) { return Engine.Run(this, routine); }
		public static void print(object message) { Debug.Log(message); }
	}

	public sealed class Coroutine
	{
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal double wakeAt;
		internal int frame;
		internal bool dead;
	}

	public class WaitForSeconds
	{
		internal readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	/// <summary>The host's side of the engine: the frame loop and the message calls.</summary>
	public static class Engine
	{
		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
		static readonly List<Coroutine> routines = new List<Coroutine>();
		static readonly Dictionary<(Type, string), MethodInfo[]> methods = new Dictionary<(Type, string), MethodInfo[]>();
		static double now;
		static int frame;

		/// <summary>One frame of step seconds: Start and Update in creation order, coroutines, tweens, then a scene load.</summary>
		public static void Frame(float step)
		{
			frame++;
			Time.deltaTime = step * Time.timeScale;
			now += Time.deltaTime;
			Time.time = (float)now;
			foreach (MonoBehaviour b in behaviours.ToArray())
			{
				if (!b || !b.enabled || !b.gameObject.activeInHierarchy)
					continue;
				if (!b.started)
				{
					b.started = true;
					Call(b, "Start", null);
				}
				if (b && b.gameObject.activeInHierarchy)
					Call(b, "Update", null);
			}
			foreach (Coroutine r in routines.ToArray())
				if (!r.dead && r.frame < frame && now >= r.wakeAt)
					Step(r);
			routines.RemoveAll(r => r.dead);
			iTween.Tick(Time.deltaTime);
			Input.held.Clear();
			Application.LoadPending();
		}

		internal static Coroutine Run(MonoBehaviour owner, IEnumerator routine)
		{
			Coroutine r = new Coroutine { owner = owner, routine = routine };
			routines.Add(r);
			Step(r);
			return r;
		}

		static void Step(Coroutine r)
		{
			bool more = false;
			try { more = r.routine.MoveNext(); }
			catch (Exception e) { Debug.Log(e); }
			r.dead |= !more;
			r.frame = frame;
			r.wakeAt = now + (r.routine.Current is WaitForSeconds w ? w.seconds : 0);
		}

		/// <summary>Calls a method of the script by name, whatever its access; false when it has none.</summary>
		internal static bool Call(object target, string name, object arg)
		{
			Type type = target.GetType();
			if (!methods.TryGetValue((type, name), out MethodInfo[] found))
			{
				List<MethodInfo> list = new List<MethodInfo>();
				for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
					list.AddRange(t.GetMethods(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static | BindingFlags.DeclaredOnly).Where(m => m.Name == name));
				methods[(type, name)] = found = list.ToArray();
			}
			MethodInfo method = found.FirstOrDefault(m => m.GetParameters().Length == (arg == null ? 0 : 1)) ?? found.FirstOrDefault(m => m.GetParameters().Length == 0);
			if (method == null)
				return false;
			try { method.Invoke(method.IsStatic ? null : target, method.GetParameters().Length == 0 ? null : new[] { arg }); }
			catch (TargetInvocationException e) { Debug.Log(e.InnerException); }
			return true;
		}

		/// <summary>
		/// Only Awake is sent here, never OnEnable. Unity sends OnEnable each time a script becomes
		/// active, while this stub still sends OnDisable when one stops.
		/// </summary>
		internal static void Wake(Component c)
		{
			if (c is Animation a)
				a.startTime = Time.time;
			if (c is MonoBehaviour b && !b.awoken)
			{
				b.awoken = true;
				Call(b, "Awake", null);
			}
		}

		internal static void Sleep(Component c)
		{
			if (c is MonoBehaviour b && b.awoken && !b.destroyed)
			{
				if (b.enabled)
					Call(b, "OnDisable", null);
				routines.ForEach(r => r.dead |= r.owner == b);
			}
		}

		internal static void Destroy(Object o)
		{
			if (o is GameObject g && !g.destroyed)
			{
				foreach (Transform child in g.transform.children.ToArray())
					Destroy(child.gameObject);
				bool on = g.activeInHierarchy;
				foreach (Component c in g.components.ToArray())
					Destroy(c, on);
				g.destroyed = true;
				g.transform.parent = null;
				objects.Remove(g);
			}
			else if (o is Component c && !c.Dead)
			{
				Destroy(c, c.gameObject.activeInHierarchy);
				c.gameObject.components.Remove(c);
			}
		}

		static void Destroy(Component c, bool active)
		{
			if (active)
				Sleep(c);
			c.destroyed = true;
			if (c is MonoBehaviour b)
				behaviours.Remove(b);
		}
	}

	public class Transform : Component
	{
		Transform parentTransform;
		internal readonly List<Transform> children = new List<Transform>();
		public Vector3 localPosition;
		public Quaternion localRotation;
		public Vector3 localScale = new Vector3(1, 1, 1);

		public Transform parent
		{
			get { return parentTransform; }
			// The local position is kept, so the world position moves with the new parent. Setting
			// parent in Unity keeps the world position instead.
			set
			{
				parentTransform?.children.Remove(this);
				parentTransform = value;
				value?.children.Add(this);
			}
		}

		// A parent's rotation and scale are ignored: a position is the parent's plus the local one.
		public Vector3 position
		{
			get { return parent == null ? localPosition : parent.position + localPosition; }
			set { localPosition = parent == null ? value : value - parent.position; }
		}
		public Quaternion rotation { get { return localRotation; } set { localRotation = value; } }
		public Vector3 eulerAngles { get { return localRotation.eulerAngles; } set { localRotation.eulerAngles = value; } }

		public Transform GetChild(int index) { return children[index]; }
		public void Rotate(Vector3 eulers) { eulerAngles = eulerAngles + eulers; }
		public void Rotate(float x, float y, float z) { Rotate(new Vector3(x, y, z)); }
		public void Translate(Vector3 translation) { localPosition = localPosition + translation; }

		public void LookAt(Transform target)
		{
			Vector3 d = target.position - position;
			double flat = Math.Sqrt(d.x * d.x + d.z * d.z);
			eulerAngles = new Vector3((float)(-Math.Atan2(d.y, flat) * 180 / Math.PI), (float)(Math.Atan2(d.x, d.z) * 180 / Math.PI), 0);
		}
	}

	public static class Time
	{
		public static float time;
		public static float deltaTime;
		public static float timeScale = 1;
	}

	public static class Application
	{
		static readonly List<(string name, Action build)> scenes = new List<(string, Action)>();
		static int pending = -1;
		public static int loadedLevel { get; private set; }
		/// <summary>Set by Quit; the host ends the run.</summary>
		public static bool hasQuit { get; private set; }

		/// <summary>The host registers the scenes in build order.</summary>
		public static void AddScene(string name, Action build) { scenes.Add((name, build)); }

		public static void LoadLevel(int index) { pending = index; }
		/// <summary>
		/// An unknown name gives -1, which LoadPending treats as "nothing pending", so nothing
		/// happens and nothing is printed. Unity logs an error that the scene is not in the build.
		/// </summary>
		public static void LoadLevel(string name) { pending = scenes.FindIndex(s => s.name == name); }
		public static void LoadLevelAsync(int index) { LoadLevel(index); }
		public static void OpenURL(string url) { Console.WriteLine("OpenURL " + url); }
		public static void Quit() { hasQuit = true; Console.WriteLine("Quit"); }

		internal static void LoadPending()
		{
			int index = pending;
			pending = -1;
			if (index == -1)
				return;
			if (index < 0 || index >= scenes.Count)
			{
				Console.WriteLine("Scene " + index + " couldn't be loaded: it is not in the build");
				return;
			}
			foreach (GameObject g in Engine.objects.ToArray())
				if (g.transform.parent == null && !g.kept)
					Object.Destroy(g);
			loadedLevel = index;
			Console.WriteLine("[scene] " + index + " " + scenes[index].name);
			scenes[index].build();
		}
	}

	/// <summary>Integer preferences kept in a file, so that progress stays after a restart.</summary>
	public static class PlayerPrefs
	{
		/// <summary>The file: a setting of the host.</summary>
		public static string path = "playerprefs.txt";
		static Dictionary<string, int> values;

		static Dictionary<string, int> Values
		{
			get
			{
				return values ??= !File.Exists(path) ? new Dictionary<string, int>() : File.ReadAllLines(path)
					.Where(l => l.Contains('=')).Select(l => l.Split('=')).ToDictionary(p => p[0], p => int.Parse(p[1]));
			}
		}

		public static int GetInt(string key) { return Values.TryGetValue(key, out int v) ? v : 0; }

		/// <summary>
		/// Every SetInt rewrites the whole file at once. Unity's PlayerPrefs keeps changes in
		/// memory until Save or quit.
		/// </summary>
		public static void SetInt(string key, int value)
		{
			Values[key] = value;
			File.WriteAllLines(path, values.Select(p => p.Key + "=" + p.Value));
		}
	}

	public enum KeyCode { Escape }

	public static class Input
	{
		internal static readonly HashSet<KeyCode> held = new HashSet<KeyCode>();
		public static Vector3 mousePosition;
		public static bool GetKey(KeyCode key) { return held.Contains(key); }
		/// <summary>The host holds a key for the next frame.</summary>
		public static void Hold(KeyCode key) { held.Add(key); }
	}

	public static class Cursor
	{
		public static bool visible = true;
	}

	public static class AudioListener
	{
		public static bool pause;
	}

	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine(message); }
	}
}
