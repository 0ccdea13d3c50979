// Stand-in for the Unity engine (UnityEngine): the player loop, time, input, screen, levels, preferences and resources,
// and the host side (Host, the Input setters) that drives it in place of the engine.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	/// <summary>The host side: runs frames and empties the scene. Not Unity API.</summary>
	public static class Host
	{
		/// <summary>Runs one frame of the given real length.</summary>
		public static void Step(float seconds = 0.02f)
		{
			Scene.frame++;
			Time.deltaTime = seconds * Time.timeScale;
			Scene.time += Time.deltaTime;
			Scene.Frame();
		}

		/// <summary>Runs frames of 0.02 s until that much real time has passed.</summary>
		public static void Run(float seconds)
		{
			for (int i = (int)Math.Ceiling(seconds / 0.02f - 1e-3); i > 0; i--) Step();
		}

		/// <summary>Empties the scene and resets time, input, preferences, the GUI record and the loaded level.</summary>
		public static void Reset()
		{
			foreach (GameObject go in Scene.objects.ToArray()) Scene.DestroyNow(go);
			Scene.behaviours.Clear();
			Scene.coroutines.Clear();
			Scene.invokes.Clear();
			Scene.pendingDestroy.Clear();
			Scene.started.Clear();
			Scene.time = 0;
			Scene.fixedTime = 0;
			Time.timeScale = 1;
			Time.fixedDeltaTime = 0.02f;
			Time.deltaTime = 0;
			Input.Reset();
			PlayerPrefs.DeleteAll();
			GUI.Drawn.Clear();
			Screen.showCursor = true;
			Application.Reset();
		}
	}

	/// <summary>The objects of the running scene and the loop that calls their messages.</summary>
	static class Scene
	{
		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
		internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
		internal static readonly List<Pending> invokes = new List<Pending>();
		internal static readonly List<Object> pendingDestroy = new List<Object>();
		internal static readonly HashSet<MonoBehaviour> started = new HashSet<MonoBehaviour>();
		internal static double time, fixedTime;
		internal static int frame;
		const double Epsilon = 1e-4;

		internal class Pending
		{
			internal MonoBehaviour owner;
			internal string method;
			internal double at;
			internal float repeat;
		}

		internal static void Frame()
		{
			foreach (MonoBehaviour mb in behaviours.ToArray())
				if (Runs(mb) && started.Add(mb)) Message(mb, "Start");
			float delta = Time.deltaTime;
			for (int i = 0; i < 10 && fixedTime + Time.fixedDeltaTime <= time + Epsilon && Time.fixedDeltaTime > 0; i++)
			{
				fixedTime += Time.fixedDeltaTime;
				Time.deltaTime = Time.fixedDeltaTime;
				Broadcast("FixedUpdate");
			}
			Time.deltaTime = delta;
			Broadcast("Update");
			RunInvokes();
			RunCoroutines();
			foreach (GameObject go in objects.ToArray())
				if (go.activeInHierarchy)
					foreach (Component c in go.components.ToArray())
						if (!c.destroyed && (!(c is Behaviour b) || b.enabled)) c.EngineUpdate();
			Broadcast("LateUpdate");
			GUI.Drawn.Clear();
			// OnGUI runs once per frame here, unlike Unity, which calls it several times a frame
			// (for layout, repaint and each input event), and GUI.Drawn is cleared first so it
			// holds only this frame's controls.
			Broadcast("OnGUI");
			Input.EndFrame();
			foreach (Object o in pendingDestroy.ToArray()) DestroyNow(o);
			pendingDestroy.Clear();
			Application.EndFrame();
		}

		static bool Runs(MonoBehaviour mb) => !mb.destroyed && mb.enabled && mb.gameObject.activeInHierarchy;

		static void Broadcast(string message)
		{
			foreach (MonoBehaviour mb in behaviours.ToArray())
				if (Runs(mb) && (message == "Start" || started.Contains(mb)))
				{
					if (message == "OnGUI") GUI.BeginScript();
					Message(mb, message);
				}
		}

		static void Message(MonoBehaviour mb, string message)
		{
			MethodInfo m = Method(mb.GetType(), message);
			if (m != null) Call(mb, m, null);
		}

		static readonly Dictionary<(Type, string), MethodInfo> methodCache = new Dictionary<(Type, string), MethodInfo>();

		internal static MethodInfo Method(Type type, string name)
		{
			if (!methodCache.TryGetValue((type, name), out MethodInfo m))
				methodCache[(type, name)] = m = type.GetMethods(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance)
					.Where(x => x.Name == name && !x.IsGenericMethodDefinition && x.GetParameters().Length <= 1)
					.OrderBy(x => x.GetParameters().Length).FirstOrDefault();
			return m;
		}

		/// <summary>Calls a message; an IEnumerator result runs as a coroutine. Exceptions are logged, as Unity does.</summary>
		internal static void Call(MonoBehaviour mb, MethodInfo m, object argument)
		{
			try
			{
				object result = m.Invoke(mb, m.GetParameters().Length == 0 ? null : new[] { argument });
				if (result is IEnumerator routine) StartCoroutine(mb, routine);
			}
			catch (TargetInvocationException e) { Debug.LogException(e.InnerException); }
		}

		internal static void Awake(Component c)
		{
			if (c.awoken) return;
			c.awoken = true;
			if (c is MonoBehaviour mb) Message(mb, "Awake");
		}

		internal static void AwakeTree(GameObject go)
		{
			foreach (Component c in go.components.ToArray()) if (go.activeInHierarchy) Awake(c);
			foreach (Transform child in go.transform) if (child.gameObject.activeInHierarchy) AwakeTree(child.gameObject);
		}

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
		{
			var c = new Coroutine { owner = owner, routine = routine };
			if (!owner.gameObject.activeInHierarchy)
			{
				Debug.Log("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
				c.done = true;
				return c;
			}
			coroutines.Add(c);
			Advance(c);
			return c;
		}

		static void Advance(Coroutine c)
		{
			c.steppedFrame = frame;
			try
			{
				if (!c.routine.MoveNext()) { c.done = true; return; }
			}
			catch (Exception e)
			{
				Debug.LogException(e);
				c.done = true;
				return;
			}
			c.waitFor = c.routine.Current;
			if (c.waitFor is WaitForSeconds w) c.resumeAt = (float)(time + w.seconds);
		}

		static bool Ready(Coroutine c)
		{
			if (c.steppedFrame == frame) return false;
			switch (c.waitFor)
			{
				case WaitForSeconds _: return time + Epsilon >= c.resumeAt;
				case Coroutine child: return child.done;
				case AsyncOperation op: return op.isDone;
				default: return true;
			}
		}

		static void RunCoroutines()
		{
			foreach (Coroutine c in coroutines.ToArray())
			{
				if (c.done) continue;
				if (c.owner.destroyed || !c.owner.gameObject.activeInHierarchy) c.done = true;
				else if (Ready(c)) Advance(c);
			}
			coroutines.RemoveAll(c => c.done);
		}

		static void RunInvokes()
		{
			foreach (Pending p in invokes.ToArray())
			{
				if (!invokes.Contains(p)) continue;
				if (p.owner.destroyed || !p.owner.gameObject.activeInHierarchy) { invokes.Remove(p); continue; }
				if (time + Epsilon < p.at) continue;
				if (p.repeat < 0) invokes.Remove(p); else p.at += p.repeat;
				MethodInfo m = Method(p.owner.GetType(), p.method);
				if (m != null) Call(p.owner, m, null);
			}
		}

		internal static void DestroyNow(Object o)
		{
			if (o.destroyed) return;
			if (o is GameObject go)
			{
				foreach (Transform child in go.transform) DestroyNow(child.gameObject);
				foreach (Component c in go.components.ToArray()) DestroyNow(c);
				go.transform.parent?.children.Remove(go.transform);
				objects.Remove(go);
			}
			else if (o is Component c)
			{
				c.gameObject.components.Remove(c);
				if (c is MonoBehaviour mb) { behaviours.Remove(mb); started.Remove(mb); }
			}
			o.destroyed = true;
		}

		internal static Type FindType(string name) =>
			AppDomain.CurrentDomain.GetAssemblies().Select(a => a.GetType(name) ?? a.GetType("UnityEngine." + name)).FirstOrDefault(t => t != null);

		/// <summary>Instantiate: clones an object with its components' fields and its children.</summary>
		internal static Object Clone(Object original, Vector3? position, Quaternion? rotation)
		{
			GameObject source = original as GameObject ?? (original as Component)?.gameObject;
			if (source == null) return original;
			var map = new Dictionary<Object, Object>();
			GameObject root = CloneTree(source, null, map);
			root.name = source.name + "(Clone)";
			if (position.HasValue) root.transform.position = position.Value;
			if (rotation.HasValue) root.transform.rotation = rotation.Value;
			foreach (var pair in map)
				if (pair.Value is MonoBehaviour mb)
					foreach (FieldInfo f in Serializer.Serialized(mb.GetType()))
					{
						object value = f.GetValue(mb);
						if (value is Object o && map.TryGetValue(o, out Object copy)) f.SetValue(mb, copy);
						if (value is Object[] array)
							for (int i = 0; i < array.Length; i++)
								if (array[i] != null && map.TryGetValue(array[i], out copy)) array.SetValue(copy, i);
					}
			if (root.activeInHierarchy) AwakeTree(root);
			return map[original];
		}

		static GameObject CloneTree(GameObject source, Transform parent, Dictionary<Object, Object> map)
		{
			var go = new GameObject(source.name) { tag = source.tag, layer = source.layer };
			go.self = source.activeSelf;
			map[source] = go;
			map[source.transform] = go.transform;
			source.transform.CopyTo(go.transform);
			if (parent != null)
			{
				parent.children.Add(go.transform);
				go.transform.SetParentOnly(parent);
			}
			foreach (Component c in source.components.Where(c => !(c is Transform)))
			{
				var copy = go.Attach((Component)Activator.CreateInstance(c.GetType()));
				c.CopyTo(copy);
				if (copy is MonoBehaviour mb)
				{
					foreach (FieldInfo f in Serializer.Serialized(c.GetType()).Where(f => f.FieldType != typeof(object)))
					{
						object value = f.GetValue(c);
						f.SetValue(copy, value is System.Array a ? a.Clone() : value);
					}
					behaviours.Add(mb);
				}
				map[c] = copy;
			}
			foreach (Transform child in source.transform) CloneTree(child.gameObject, go.transform, map);
			return go;
		}
	}

	public static class Time
	{
		public static float deltaTime { get; internal set; }
		public static float time => (float)Scene.time;
		public static float timeScale { get; set; } = 1;
		public static float fixedDeltaTime { get; set; } = 0.02f;
	}

	public static class Debug
	{
		public static void Log(object message) => Console.WriteLine(message == null ? "Null" : message.ToString());
		internal static void LogException(Exception e) => Console.Error.WriteLine(e.GetType().Name + ": " + e.Message + "\n" + e.StackTrace);
		public static void DrawLine(Vector3 start, Vector3 end, Color color) { }
	}

	public static class Screen
	{
		/// <summary>
		/// The size is fixed, unlike Unity, where Screen.width and Screen.height give the real
		/// window size.
		/// </summary>
		public static int width => 1024;
		public static int height => 768;
		public static bool showCursor { get; set; } = true;
	}

	public class AsyncOperation : YieldInstruction
	{
		public bool isDone { get; internal set; }
		public float progress { get; internal set; }
	}

	/// <summary>Levels come from ProjectSettings/scenes.txt; a load takes effect at the end of the frame.</summary>
	public static class Application
	{
		static readonly string[] scenes = File.ReadAllLines(Path.Combine(AppContext.BaseDirectory, "ProjectSettings", "scenes.txt"))
			.Where(l => l.Length > 0).ToArray();
		static int pending = -1;
		static AsyncOperation pendingOperation;

		public static int loadedLevel { get; private set; }
		public static string loadedLevelName => scenes[loadedLevel];
		/// <summary>Set by Quit; not Unity API.</summary>
		public static bool quitRequested { get; private set; }

		public static void LoadLevel(int index)
		{
			if (index < 0 || index >= scenes.Length) Debug.Log("Level " + index + " couldn't be loaded because it has not been added to the build settings.");
			else pending = index;
		}

		public static void LoadLevel(string name)
		{
			int index = System.Array.IndexOf(scenes, name);
			if (index < 0) Debug.Log("Level '" + name + "' couldn't be loaded because it has not been added to the build settings.");
			else pending = index;
		}

		public static AsyncOperation LoadLevelAsync(int index) { LoadLevel(index); return pendingOperation = new AsyncOperation(); }
		public static AsyncOperation LoadLevelAsync(string name) { LoadLevel(name); return pendingOperation = new AsyncOperation(); }
		/// <summary>
		/// Only sets the flag, and the program runs on, unlike a built Unity player, which closes.
		/// </summary>
		public static void Quit() => quitRequested = true;

		/// <summary>Loading a level destroys every object that DontDestroyOnLoad did not keep.</summary>
		internal static void EndFrame()
		{
			if (pending < 0) return;
			foreach (GameObject go in Scene.objects.ToArray())
				if (go.transform.parent == null && !go.keepOnLoad) Scene.DestroyNow(go);
			// The new level's objects are never built: the load only empties the scene and changes
			// the index, unlike Unity, which loads the scene's contents and wakes them.
			loadedLevel = pending;
			pending = -1;
			// The operation completes in the frame the load was asked for, whereas in Unity it
			// finishes over later frames.
			if (pendingOperation != null) { pendingOperation.progress = 1; pendingOperation.isDone = true; }
			pendingOperation = null;
		}

		internal static void Reset()
		{
			loadedLevel = 0;
			pending = -1;
			pendingOperation = null;
			quitRequested = false;
		}
	}

	/// <summary>In memory.</summary>
	public static class PlayerPrefs
	{
		static readonly Dictionary<string, object> values = new Dictionary<string, object>();
		public static int GetInt(string key) => values.TryGetValue(key, out object v) && v is int i ? i : 0;
		public static void SetInt(string key, int value) => values[key] = value;
		public static string GetString(string key) => values.TryGetValue(key, out object v) && v is string s ? s : "";
		public static void SetString(string key, string value) => values[key] = value;
		public static bool HasKey(string key) => values.ContainsKey(key);
		public static void DeleteKey(string key) => values.Remove(key);
		public static void DeleteAll() => values.Clear();
	}

	/// <summary>Loads the blank placeholders in Resources/: a .prefab is a GameObject, a .ttf a Font.</summary>
	public static class Resources
	{
		static readonly Dictionary<string, Object> loaded = new Dictionary<string, Object>();

		public static Object Load(string path)
		{
			if (loaded.TryGetValue(path, out Object asset) && asset) return asset;
			string dir = Path.Combine(AppContext.BaseDirectory, "Resources");
			// Only the file's existence is checked and its contents are never read, so the asset
			// is blank, unlike Unity, which loads what the asset holds.
			if (File.Exists(Path.Combine(dir, path + ".prefab"))) asset = new GameObject(path, false);
			else if (File.Exists(Path.Combine(dir, path + ".ttf"))) asset = new Font { name = path };
			else return null;
			return loaded[path] = asset;
		}
	}

	public enum KeyCode { A, D, H, T, W, Escape, F1, F8, UpArrow, DownArrow, RightArrow, LeftArrow }

	/// <summary>What the host set; Down and Up hold for the frame in which the state changed.</summary>
	public static class Input
	{
		static readonly HashSet<object> held = new HashSet<object>(), before = new HashSet<object>();
		static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
		public static Vector3 mousePosition { get; set; }

		public static void SetKey(KeyCode key, bool down) => Set(key, down);
		public static void SetButton(string button, bool down) => Set("button " + button, down);
		public static void SetMouseButton(int button, bool down) => Set("mouse " + button, down);
		public static void SetAxis(string axis, float value) => axes[axis] = value;

		static void Set(object input, bool down) { if (down) held.Add(input); else held.Remove(input); }
		static bool Down(object input) => held.Contains(input) && !before.Contains(input);
		static bool Up(object input) => !held.Contains(input) && before.Contains(input);

		/// <summary>
		/// The value the host set comes back as it is, without the smoothing Unity applies to
		/// keyboard axes.
		/// </summary>
		public static float GetAxis(string axisName) => axes.TryGetValue(axisName, out float v) ? v : 0;
		public static bool GetButtonDown(string buttonName) => Down("button " + buttonName);
		public static bool GetKey(KeyCode key) => held.Contains(key);
		public static bool GetKeyDown(KeyCode key) => Down(key);
		public static bool GetKeyDown(string name) => Down(Enum.Parse(typeof(KeyCode), name, true));
		public static bool GetKeyUp(KeyCode key) => Up(key);
		public static bool GetMouseButtonDown(int button) => Down("mouse " + button);
		public static bool anyKey => held.Count > 0;
		public static bool anyKeyDown => held.Any(Down);

		internal static void EndFrame()
		{
			before.Clear();
			before.UnionWith(held);
		}

		internal static void Reset()
		{
			held.Clear();
			before.Clear();
			axes.Clear();
			mousePosition = Vector3.zero;
		}
	}
}
