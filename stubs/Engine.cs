// Stand-in of the engine (UnityEngine): the player loop that runs the scripts frame by frame,
// with time, Invoke, coroutines, level loading and the other services of the host.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	/// <summary>The host's part: whoever plays the engine builds the scene and calls Frame.</summary>
	public static class Engine
	{
		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<Object> toDestroy = new List<Object>();
		internal static readonly List<(MonoBehaviour target, string method, float time)> invokes = new List<(MonoBehaviour, string, float)>();
		internal static readonly List<(MonoBehaviour owner, IEnumerator routine, int startFrame)> coroutines = new List<(MonoBehaviour, IEnumerator, int)>();
		internal static int frame;
		static readonly Dictionary<string, Type> types = new Dictionary<string, Type>();
		static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

		/// <summary>Empties the scene and resets time, input and the engine's other state.</summary>
		public static void Reset()
		{
			Clear();
			frame = 0;
			Time.time = 0;
			Time.deltaTime = 0;
			Input.Reset();
			Application.loadedLevel = -1;
			Application.quitRequested = false;
			Physics.gravity = new Vector3(0, -9.81f, 0);
		}

		internal static void Clear()
		{
			objects.ForEach(MarkDestroyed);
			objects.Clear();
			toDestroy.Clear();
			invokes.Clear();
			coroutines.Clear();
		}

		/// <summary>Runs one frame of the given length, in the engine's order.</summary>
		public static void Frame(float deltaTime = 0.02f)
		{
			Time.deltaTime = deltaTime;
			Time.time += deltaTime;
			frame++;
			// Start is the only start-up message sent here; Unity also sends Awake and OnEnable,
			// which this stub never calls.
			foreach (MonoBehaviour b in Running())
				if (!b.started && b.enabled && b.gameObject.active) { b.started = true; Send(b, "Start"); }
			// FixedUpdate runs once a frame here; Unity runs it on a fixed timestep, zero or more
			// times a frame.
			Broadcast("FixedUpdate");
			Physics.Step(deltaTime);
			Broadcast("Update");
			foreach (var c in coroutines.ToList())
			{
				// Yielded values are ignored, so every yield waits one frame; in Unity a
				// WaitForSeconds waits its seconds.
				if (c.startFrame == frame) continue;
				if (!c.owner || !c.owner.gameObject.active || !c.routine.MoveNext()) coroutines.Remove(c);
			}
			foreach (var i in invokes.OrderBy(i => i.time).ToList())
				if (i.time <= Time.time + 1e-4f)
				{
					invokes.Remove(i);
					if (i.target) Send(i.target, i.method);
				}
			foreach (Animation a in Components<Animation>()) a.Advance(deltaTime);
			Broadcast("LateUpdate");
			Broadcast("OnGUI");
			RemoveDestroyed();
			Input.EndFrame();
		}

		public static void Frames(int count, float deltaTime = 0.02f)
		{
			for (int i = 0; i < count; i++) Frame(deltaTime);
		}

		/// <summary>Calls a message (Start, Update, OnTriggerEnter ...) on a behaviour, found by name, public or private.</summary>
		public static void Send(MonoBehaviour b, string message, params object[] args)
		{
			MethodInfo m = Method(b.GetType(), message);
			if (m != null) m.Invoke(b, m.GetParameters().Length == 0 ? null : args);
		}

		/// <summary>Calls the message on every enabled behaviour of the active object, as the engine does for a trigger or particle hit.</summary>
		public static void SendMessage(GameObject g, string message, params object[] args)
		{
			foreach (MonoBehaviour b in g.components.OfType<MonoBehaviour>().ToList())
				if (b.enabled && !b.destroyed && g.active) Send(b, message, args);
		}

		static void Broadcast(string message)
		{
			foreach (MonoBehaviour b in Running())
				if (b.started && !b.destroyed && b.enabled && b.gameObject.active) Send(b, message);
		}

		static List<MonoBehaviour> Running() => Components<MonoBehaviour>().Where(b => b.enabled).ToList();

		internal static List<T> Components<T>() where T : Component =>
			objects.ToList().Where(g => g.active).SelectMany(g => g.components.OfType<T>()).Where(c => !c.destroyed).ToList();

		internal static MethodInfo Method(Type type, string name)
		{
			if (!methods.TryGetValue((type, name), out MethodInfo m))
			{
				for (Type t = type; m == null && t != null; t = t.BaseType)
					m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly).FirstOrDefault(x => x.Name == name);
				methods[(type, name)] = m;
			}
			return m;
		}

		/// <summary>An engine or script class by its name.</summary>
		internal static Type TypeNamed(string name)
		{
			if (!types.TryGetValue(name, out Type type))
			{
				type = AppDomain.CurrentDomain.GetAssemblies().SelectMany(a => { try { return a.GetTypes(); } catch (ReflectionTypeLoadException e) { return e.Types.Where(t => t != null); } })
					.FirstOrDefault(t => t.Name == name && typeof(Component).IsAssignableFrom(t));
				types[name] = type;
			}
			return type;
		}

		static void RemoveDestroyed()
		{
			foreach (Object o in toDestroy.ToList())
			{
				if (o is GameObject g) Destroy(g);
				else if (o is Component c && !(c is Transform)) { c.destroyed = true; c.gameObject.components.Remove(c); }
				else o.destroyed = true;
			}
			toDestroy.Clear();
		}

		static void Destroy(GameObject g)
		{
			foreach (Transform child in g.transform.children.ToList()) Destroy(child.gameObject);
			g.transform.parent?.children.Remove(g.transform);
			MarkDestroyed(g);
			objects.Remove(g);
		}

		static void MarkDestroyed(GameObject g)
		{
			g.destroyed = true;
			g.components.ForEach(c => c.destroyed = true);
		}

		internal static Object Clone(Object original, Vector3? position, Quaternion? rotation)
		{
			GameObject source = original is Component oc ? oc.gameObject : (GameObject)original;
			GameObject copy = Copy(source, null);
			copy.name = source.name + "(Clone)";
			if (position.HasValue) copy.transform.position = position.Value;
			if (rotation.HasValue) copy.transform.rotation = rotation.Value;
			return original is Component c ? copy.components[source.components.IndexOf(c)] : copy;
		}

		static GameObject Copy(GameObject source, Transform parent)
		{
			var copy = new GameObject(source.name) { tag = source.tag, layer = source.layer };
			copy.SetActive(source.ActiveSelf);
			Transform t = copy.transform, s = source.transform;
			if (parent != null) { t.parent = parent; }
			t.localPosition = s.localPosition;
			t.localRotation = s.localRotation;
			t.localScale = s.localScale;
			foreach (Component c in source.components.Where(c => !(c is Transform)))
			{
				// A shallow copy: fields that point into the original hierarchy still do, whereas
				// Unity's Instantiate points them at the clone.
				var k = (Component)c.Copy();
				k.Cloned();
				copy.Attach(k);
			}
			foreach (Transform child in s.children.ToList()) Copy(child.gameObject, t);
			return copy;
		}
	}

	public static class Time
	{
		public static float time;
		public static float deltaTime;
	}

	public static class Application
	{
		/// <summary>The level now loaded; the host builds it after LoadLevel.</summary>
		public static int loadedLevel = -1;
		/// <summary>True once Quit has been asked for.</summary>
		public static bool quitRequested;

		public static void LoadLevel(int index)
		{
			// Objects are dropped at once and nothing is loaded; Unity loads the saved level
			// itself, so the host here must build it afterwards.
			Engine.Clear();
			loadedLevel = index;
		}
		public static void Quit() => quitRequested = true;
	}

	public static class Debug
	{
		public static void Log(object message) => Console.WriteLine(message);
	}

	public static class Random
	{
		static readonly System.Random generator = new System.Random();

		/// <summary>An int from min up to max, the maximum excluded.</summary>
		public static int Range(int min, int max) => max <= min ? min : generator.Next(min, max);
		public static float Range(float min, float max) => min + (float)generator.NextDouble() * (max - min);
		public static float value => (float)generator.NextDouble();
		public static Vector2 insideUnitCircle
		{
			get
			{
				double a = generator.NextDouble() * 2 * Math.PI, r = Math.Sqrt(generator.NextDouble());
				return new Vector2((float)(r * Math.Cos(a)), (float)(r * Math.Sin(a)));
			}
		}
	}

	public static class Resources
	{
		/// <summary>A new object of the type named after the file Resources/path.* beside the assemblies, or null.</summary>
		public static Object Load(string path, Type type)
		{
			// Only the file's name is used, and a blank object of the type is returned; Unity
			// loads the asset built from a Resources folder.
			string dir = Path.Combine(AppContext.BaseDirectory, "Resources", Path.GetDirectoryName(path) ?? "");
			string file = Directory.Exists(dir) ? Directory.GetFiles(dir, Path.GetFileName(path) + ".*").FirstOrDefault() : null;
			if (file == null) return null;
			var o = (Object)Activator.CreateInstance(type);
			o.name = Path.GetFileNameWithoutExtension(file);
			return o;
		}
	}
}
