// Stand-in for the Unity engine (UnityEngine): objects, game objects, components and behaviours.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public enum HideFlags { DontSaveInEditor = 8 }

	/// <summary>Unity's base object: a destroyed object equals null and is false.</summary>
	public class Object
	{
		string objectName = "";
		internal bool destroyed;
		public virtual string name { get => objectName; set => objectName = value; }
		public HideFlags hideFlags { get; set; }

		internal static bool IsNull(Object o) => ReferenceEquals(o, null) || o.destroyed;
		public static implicit operator bool(Object o) => !IsNull(o);
		public static bool operator ==(Object a, Object b) => IsNull(a) || IsNull(b) ? IsNull(a) && IsNull(b) : ReferenceEquals(a, b);
		public static bool operator !=(Object a, Object b) => !(a == b);
		public override bool Equals(object o) => o is Object other ? this == other : o == null && IsNull(this);
		public override int GetHashCode() => System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this);
		public override string ToString() => IsNull(this) ? "null" : name + " (" + GetType().FullName + ")";

		/// <summary>Takes effect at the end of the frame.</summary>
		public static void Destroy(Object obj) { if (obj) Scene.pendingDestroy.Add(obj); }
		public static void DestroyImmediate(Object obj) { if (obj) Scene.DestroyNow(obj); }
		public static void DontDestroyOnLoad(Object target)
		{
			GameObject go = target as GameObject ?? (target as Component)?.gameObject;
			if (go) go.transform.root.gameObject.keepOnLoad = true;
		}

		public static Object Instantiate(Object original) => Scene.Clone(original, null, null);
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) => Scene.Clone(original, position, rotation);

		/// <summary>The active objects of the asked type, in an array of that type.</summary>
		public static Object[] FindObjectsOfType(Type type)
		{
			var found = new List<Object>();
			foreach (GameObject go in Scene.objects.ToArray())
			{
				if (!go.activeInHierarchy) continue;
				if (type.IsAssignableFrom(typeof(GameObject))) found.Add(go);
				else found.AddRange(go.components.Where(type.IsInstanceOfType));
			}
			var array = System.Array.CreateInstance(type, found.Count);
			for (int i = 0; i < found.Count; i++) array.SetValue(found[i], i);
			return (Object[])array;
		}
	}

	public class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool keepOnLoad;
		internal bool self = true;
		public Transform transform { get; }
		public GameObject gameObject => this;
		public string tag { get; set; } = "Untagged";
		public int layer { get; set; }

		public GameObject() : this("New Game Object") { }
		public GameObject(string name) : this(name, true) { }

		internal GameObject(string name, bool inScene)
		{
			this.name = name;
			transform = (Transform)Attach(new Transform());
			if (inScene) Scene.objects.Add(this);
		}

		public bool activeSelf => self;
		public bool activeInHierarchy => !destroyed && self && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
		public bool active { get => activeInHierarchy; set => SetActive(value); }

		public void SetActive(bool value)
		{
			self = value;
			if (activeInHierarchy) Scene.AwakeTree(this);
		}

		public void SetActiveRecursively(bool state)
		{
			self = state;
			foreach (Transform child in transform) child.gameObject.SetActiveRecursively(state);
			if (activeInHierarchy) Scene.AwakeTree(this);
		}

		internal Component Attach(Component c)
		{
			c.gameObject = this;
			components.Add(c);
			return c;
		}

		public Component AddComponent(Type type)
		{
			var c = Attach((Component)Activator.CreateInstance(type));
			Serializer.FillDefaults(c);
			if (c is MonoBehaviour mb) Scene.behaviours.Add(mb);
			if (activeInHierarchy) Scene.Awake(c);
			return c;
		}

		public Component AddComponent(string className) => AddComponent(Scene.FindType(className));
		public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

		public Component GetComponent(Type type) => components.FirstOrDefault(c => !c.destroyed && type.IsInstanceOfType(c));
		/// <summary>By name: the component whose class has that name.</summary>
		public Component GetComponent(string type) => components.FirstOrDefault(c => !c.destroyed && c.GetType().Name == type);
		public T GetComponent<T>() where T : Component => (T)GetComponent(typeof(T));

		public Component GetComponentInChildren(Type type)
		{
			if (!activeInHierarchy) return null;
			Component c = GetComponent(type);
			foreach (Transform child in transform)
				c = c ?? child.gameObject.GetComponentInChildren(type);
			return c;
		}

		/// <summary>Calls the method on every behaviour that has it; a method that returns IEnumerator starts as a coroutine.</summary>
		public void SendMessage(string methodName, object value = null)
		{
			// When no behaviour has the method, nothing happens here, whereas Unity's SendMessage
			// by default logs an error that the message has no receiver.
			if (!activeInHierarchy) return;
			foreach (MonoBehaviour mb in components.OfType<MonoBehaviour>().ToArray())
			{
				MethodInfo m = Scene.Method(mb.GetType(), methodName);
				if (m != null && !mb.destroyed) Scene.Call(mb, m, value);
			}
		}

		/// <summary>
		/// Matches the whole name only, whereas Unity's GameObject.Find treats a name containing
		/// '/' as a path through the hierarchy.
		/// </summary>
		public static GameObject Find(string name) => Scene.objects.FirstOrDefault(o => o.name == name && o.activeInHierarchy);
		/// <summary>
		/// A tag that is not defined gives null in this stub, unlike Unity, which throws for an
		/// undefined tag.
		/// </summary>
		public static GameObject FindGameObjectWithTag(string tag) => Scene.objects.FirstOrDefault(o => o.tag == tag && o.activeInHierarchy);
		/// <summary>
		/// A tag that is not defined gives an empty array in this stub, unlike Unity, which throws
		/// for an undefined tag.
		/// </summary>
		public static GameObject[] FindGameObjectsWithTag(string tag) => Scene.objects.Where(o => o.tag == tag && o.activeInHierarchy).ToArray();

		public Animation animation => GetComponent<Animation>();
		public AudioSource audio => GetComponent<AudioSource>();
		public Renderer renderer => GetComponent<Renderer>();
		public Rigidbody rigidbody => GetComponent<Rigidbody>();
		public Collider collider => GetComponent<Collider>();
		public Camera camera => GetComponent<Camera>();
		public ParticleEmitter particleEmitter => GetComponent<ParticleEmitter>();
	}

	public class Component : Object
	{
		internal bool awoken;
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;
		public override string name { get => gameObject.name; set => gameObject.name = value; }
		public string tag { get => gameObject.tag; set => gameObject.tag = value; }
		public bool active { get => gameObject.active; set => gameObject.active = value; }

		public Component GetComponent(Type type) => gameObject.GetComponent(type);
		public Component GetComponent(string type) => gameObject.GetComponent(type);
		public T GetComponent<T>() where T : Component => gameObject.GetComponent<T>();
		public Component GetComponentInChildren(Type type) => gameObject.GetComponentInChildren(type);
		public void SendMessage(string methodName, object value = null) => gameObject.SendMessage(methodName, value);

		public Animation animation => gameObject.animation;
		public AudioSource audio => gameObject.audio;
		public Renderer renderer => gameObject.renderer;
		public Rigidbody rigidbody => gameObject.rigidbody;
		public Collider collider => gameObject.collider;
		public Camera camera => gameObject.camera;
		public ParticleEmitter particleEmitter => gameObject.particleEmitter;

		/// <summary>Engine components copy their own state into a clone.</summary>
		internal virtual void CopyTo(Component clone) { }
		/// <summary>What the engine does for the component each frame, after Update.</summary>
		internal virtual void EngineUpdate() { }
	}

	public class Behaviour : Component
	{
		/// <summary>
		/// A plain property in this stub, so changing it calls no OnEnable or OnDisable, as Unity
		/// does when a behaviour is enabled or disabled.
		/// </summary>
		public bool enabled { get; set; } = true;
		internal override void CopyTo(Component clone) => ((Behaviour)clone).enabled = enabled;
	}

	public class YieldInstruction { }

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public sealed class Coroutine : YieldInstruction
	{
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal object waitFor;
		internal float resumeAt;
		internal int steppedFrame;
		internal bool done;
	}

	public class MonoBehaviour : Behaviour
	{
		public static void print(object message) => Debug.Log(message);

		public Coroutine StartCoroutine(IEnumerator routine) => Scene.StartCoroutine(this, routine);
		public Coroutine StartCoroutine_Auto(IEnumerator routine) => StartCoroutine(routine);
		public Coroutine StartCoroutine(string methodName) => StartCoroutine(methodName, null);

		public Coroutine StartCoroutine(string methodName, object value)
		{
			MethodInfo m = Scene.Method(GetType(), methodName);
			var routine = (IEnumerator)m.Invoke(this, m.GetParameters().Length == 0 ? null : new[] { value });
			return Scene.StartCoroutine(this, routine);
		}

		public void Invoke(string methodName, float time) => Scene.invokes.Add(new Scene.Pending { owner = this, method = methodName, at = Time.time + time, repeat = -1 });
		public void InvokeRepeating(string methodName, float time, float repeatRate) => Scene.invokes.Add(new Scene.Pending { owner = this, method = methodName, at = Time.time + time, repeat = repeatRate });
		public void CancelInvoke(string methodName) => Scene.invokes.RemoveAll(p => p.owner == (object)this && p.method == methodName);
	}

	/// <summary>What AddComponent does as Unity's serializer would: empty strings, arrays and serializable classes.</summary>
	static class Serializer
	{
		internal static IEnumerable<FieldInfo> Serialized(Type t) =>
			t.GetFields(BindingFlags.Public | BindingFlags.Instance).Where(f => !f.IsDefined(typeof(NonSerializedAttribute)) && !f.IsInitOnly);

		internal static void FillDefaults(Component c)
		{
			foreach (FieldInfo f in Serialized(c.GetType()))
			{
				if (f.GetValue(c) != null) continue;
				Type t = f.FieldType;
				if (t == typeof(string)) f.SetValue(c, "");
				else if (t.IsArray) f.SetValue(c, System.Array.CreateInstance(t.GetElementType(), 0));
				else if (t.IsClass && t != typeof(object) && t.IsDefined(typeof(SerializableAttribute), false) && !typeof(Object).IsAssignableFrom(t) && !t.IsAbstract && t.GetConstructor(Type.EmptyTypes) != null)
					f.SetValue(c, Activator.CreateInstance(t));
			}
		}
	}
}
