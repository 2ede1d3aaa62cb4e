// Stand-in of the engine (UnityEngine): objects, the scene's game objects and their components.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		internal bool destroyed;
		string objectName = "";

		public virtual string name { get => objectName; set => objectName = value; }

		static bool IsNull(Object o) => ReferenceEquals(o, null) || o.destroyed;
		public static bool operator ==(Object a, Object b) => IsNull(a) || IsNull(b) ? IsNull(a) && IsNull(b) : ReferenceEquals(a, b);
		public static bool operator !=(Object a, Object b) => !(a == b);
		public static implicit operator bool(Object o) => !IsNull(o);
		public override bool Equals(object o) => o is Object other ? this == other : o == null && IsNull(this);
		public override int GetHashCode() => base.GetHashCode();
		public override string ToString() => name;

		/// <summary>The object (a game object with its children, or a component) leaves the scene at the end of the frame.</summary>
		public static void Destroy(Object o) => Engine.toDestroy.Add(o);

		public static Object Instantiate(Object original) => Engine.Clone(original, null, null);
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) => Engine.Clone(original, position, rotation);

		/// <summary>The active objects of the type, in an array of that runtime type.</summary>
		public static Object[] FindObjectsOfType(Type type)
		{
			List<Object> found = type == typeof(GameObject)
				? Engine.objects.Where(g => g.active).ToList<Object>()
				: Engine.Components<Component>().Where(type.IsInstanceOfType).ToList<Object>();
			var array = (Object[])Array.CreateInstance(type, found.Count);
			found.CopyTo(array);
			return array;
		}

		internal Object Copy() => (Object)MemberwiseClone();
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		bool activeSelf = true;
		public string tag = "Untagged";
		public int layer;
		public Transform transform { get; }
		public GameObject gameObject => this;

		public GameObject(string name)
		{
			this.name = name;
			transform = new Transform();
			Attach(transform);
			Engine.objects.Add(this);
		}

		/// <summary>Active in the hierarchy: itself and all its parents active.</summary>
		public bool active
		{
			get => activeSelf && !destroyed && (transform.parent == null || transform.parent.gameObject.active);
			set => SetActive(value);
		}
		/// <summary>
		/// Only the flag changes; Unity also sends OnEnable or OnDisable to the behaviours
		/// affected.
		/// </summary>
		public void SetActive(bool value) => activeSelf = value;
		internal bool ActiveSelf => activeSelf;

		internal Component Attach(Component c)
		{
			c.gameObject = this;
			components.Add(c);
			return c;
		}

		/// <summary>
		/// No Awake or OnEnable is sent to the new component, unlike Unity, which calls both at
		/// once.
		/// </summary>
		public T AddComponent<T>() where T : Component, new() => (T)Attach(new T());
		public Component AddComponent(Type type) => Attach((Component)Activator.CreateInstance(type));
		public Component AddComponent(string className) => AddComponent(Engine.TypeNamed(className));

		public Component GetComponent(Type type) => type == null ? null : components.FirstOrDefault(c => !c.destroyed && type.IsInstanceOfType(c));
		public T GetComponent<T>() where T : Component => (T)GetComponent(typeof(T));
		public Component GetComponent(string className) => GetComponent(Engine.TypeNamed(className));

		/// <summary>This object's components of the type, then its active children's, depth first.</summary>
		public Component[] GetComponentsInChildren(Type type)
		{
			var found = new List<Component>();
			Collect(type, found);
			var array = (Component[])Array.CreateInstance(type, found.Count);
			found.CopyTo(array);
			return array;
		}
		void Collect(Type type, List<Component> found)
		{
			if (!active) return;
			found.AddRange(components.Where(c => !c.destroyed && type.IsInstanceOfType(c)));
			foreach (Transform child in transform.children) child.gameObject.Collect(type, found);
		}
		public T[] GetComponentsInChildren<T>() where T : Component => (T[])GetComponentsInChildren(typeof(T));

		public Renderer renderer => GetComponent<Renderer>();
		public Rigidbody rigidbody => GetComponent<Rigidbody>();
		public Camera camera => GetComponent<Camera>();
		public Animation animation => GetComponent<Animation>();
		public ParticleEmitter particleEmitter => GetComponent<ParticleEmitter>();
		public ParticleSystem particleSystem => GetComponent<ParticleSystem>();
		public GUITexture guiTexture => GetComponent<GUITexture>();
		public Rigidbody2D rigidbody2D => GetComponent<Rigidbody2D>();

		/// <summary>An active object by name, or by a path "a/b/c" of names down the hierarchy.</summary>
		public static GameObject Find(string name)
		{
			string[] path = name.Trim('/').Split('/');
			return Engine.objects.FirstOrDefault(g => g.active && Matches(g.transform, path, path.Length - 1) && (!name.StartsWith("/") || PathRoot(g.transform, path.Length)));
		}
		static bool Matches(Transform t, string[] path, int i) =>
			i < 0 || t != null && t.name == path[i] && Matches(t.parent, path, i - 1);
		static bool PathRoot(Transform t, int depth)
		{
			for (int i = 1; i < depth; i++) t = t.parent;
			return t.parent == null;
		}

		/// <summary>
		/// A tag that was never defined gives null here, and an empty array from
		/// FindGameObjectsWithTag, unlike Unity, which throws.
		/// </summary>
		public static GameObject FindWithTag(string tag) => FindGameObjectsWithTag(tag).FirstOrDefault();
		public static GameObject FindGameObjectWithTag(string tag) => FindWithTag(tag);
		public static GameObject[] FindGameObjectsWithTag(string tag) => Engine.objects.Where(g => g.active && g.tag == tag).ToArray();
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;
		public override string name { get => gameObject.name; set => gameObject.name = value; }
		public string tag { get => gameObject.tag; set => gameObject.tag = value; }

		public Component GetComponent(Type type) => gameObject.GetComponent(type);
		public T GetComponent<T>() where T : Component => gameObject.GetComponent<T>();
		public Component GetComponent(string className) => gameObject.GetComponent(className);
		public Component[] GetComponentsInChildren(Type type) => gameObject.GetComponentsInChildren(type);
		public T[] GetComponentsInChildren<T>() where T : Component => gameObject.GetComponentsInChildren<T>();

		public Renderer renderer => gameObject.renderer;
		public Rigidbody rigidbody => gameObject.rigidbody;
		public Camera camera => gameObject.camera;
		public Animation animation => gameObject.animation;
		public ParticleEmitter particleEmitter => gameObject.particleEmitter;
		public ParticleSystem particleSystem => gameObject.particleSystem;
		public GUITexture guiTexture => gameObject.guiTexture;
		public Rigidbody2D rigidbody2D => gameObject.rigidbody2D;

		/// <summary>Called on the copy that Instantiate makes, to copy what the copy must not share.</summary>
		internal virtual void Cloned() { }
	}

	public class Behaviour : Component
	{
		/// <summary>
		/// A plain field here: setting it sends nothing, where Unity's enabled property calls
		/// OnEnable or OnDisable.
		/// </summary>
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool started;

		/// <summary>Calls the method of that name when game time has gone on by the seconds given.</summary>
		public void Invoke(string methodName, float time) => Engine.invokes.Add((this, methodName, Time.time + time));

		public void StartCoroutine(string methodName) => StartCoroutine(methodName, null);
		/// <summary>
		/// Unity also accepts an IEnumerator and returns a Coroutine; this stub takes only a method
		/// name and returns nothing.
		/// </summary>
		public void StartCoroutine(string methodName, object value)
		{
			MethodInfo m = Engine.Method(GetType(), methodName);
			var routine = (System.Collections.IEnumerator)m.Invoke(this, m.GetParameters().Length == 0 ? null : new[] { value });
			if (routine.MoveNext()) Engine.coroutines.Add((this, routine, Engine.frame));
		}

		internal override void Cloned() => started = false;
	}
}
