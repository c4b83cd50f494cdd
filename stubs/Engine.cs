// Stand-in for the game engine's player loop, scenes, time, input, platform and storage: no engine here.
// Only EngineHost is the stand-in's own: the settings a host program gives and the call that runs a frame.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.NetworkInformation;
using System.Reflection;

namespace UnityEngine
{
	internal static class Engine
	{
		internal class Timer { public MonoBehaviour owner; public string method; public float due, rate; }
		internal class Routine { public MonoBehaviour owner; public IEnumerator body; public float due; public int frame; }

		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<Component> components = new List<Component>();
		internal static readonly List<Timer> timers = new List<Timer>();
		internal static readonly List<Routine> routines = new List<Routine>();
		internal static readonly List<(Object obj, float due)> destroys = new List<(Object, float)>();
		internal static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		internal static string pendingLevel;
		internal static int building, frame;
		static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

		internal static void Attach(GameObject go, Component c)
		{
			c.gameObject = go;
			go.components.Add(c);
			if (!go.prefab) components.Add(c);
		}

		/// <summary>Awake for each component of an active object, once, unless a scene or clone is still being built.</summary>
		internal static void Wake(GameObject go)
		{
			if (building > 0 || go.prefab || go.destroyed || !go.activeInHierarchy) return;
			foreach (Component c in go.components.ToArray())
				if (!c.awake)
				{
					c.awake = true;
					Send(c, "Awake");
				}
			foreach (Transform child in go.transform) Wake(child.gameObject);
		}

		static MethodInfo Find(Type type, string name)
		{
			if (methods.TryGetValue((type, name), out MethodInfo found)) return found;
			for (Type t = type; t != null && found == null; t = t.BaseType)
				found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly).FirstOrDefault(m => m.Name == name);
			return methods[(type, name)] = found;
		}

		/// <summary>Calls a script message by name; like the engine, an exception is logged and the frame goes on.</summary>
		internal static void Send(Component c, string name, params object[] args)
		{
			MethodInfo m = c is MonoBehaviour ? Find(c.GetType(), name) : null;
			if (m == null) return;
			try { m.Invoke(c, m.GetParameters().Length == 0 ? null : args); }
			catch (TargetInvocationException e) { Debug.LogError(e.InnerException); }
		}

		/// <summary>Runs a handler as the engine dispatches events: an exception is logged and play goes on.</summary>
		internal static void Call(Action handler)
		{
			try { handler(); }
			catch (Exception e) { Debug.LogError(e); }
		}

		static bool Live(Component c) => !c.destroyed && c.gameObject.activeInHierarchy && (!(c is Behaviour b) || b.enabled);

		internal static void SendAll(string name, params object[] args)
		{
			foreach (Component c in components.ToArray())
				if (c.started && Live(c)) Send(c, name, args);
		}

		/// <summary>Runs a coroutine to its next yield; false once it has ended.</summary>
		internal static bool Step(Routine r)
		{
			bool more;
			try { more = r.body.MoveNext(); }
			catch (Exception e) { Debug.LogError(e); return false; }
			r.frame = frame;
			// Only WaitForSeconds delays a coroutine here; any other yielded value, a nested
			// IEnumerator included, just waits one frame, whereas Unity runs a nested coroutine to
			// its end first.
			r.due = Time.time + (r.body.Current is WaitForSeconds w ? w.seconds : 0f);
			return more;
		}

		internal static GameObject Clone(GameObject original, Action<Transform> place)
		{
			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			building++;
			GameObject copy = Copy(original, null, map);
			foreach (KeyValuePair<Object, Object> pair in map)
				if (pair.Key is Component from && !(from is Transform)) CopyFields(from, pair.Value, map);
			copy.name = original.name + "(Clone)";
			place?.Invoke(copy.transform);
			building--;
			Wake(copy);
			return copy;
		}

		static GameObject Copy(GameObject from, Transform parent, Dictionary<Object, Object> map)
		{
			GameObject to = new GameObject(from.name) { tag = from.tag, active = from.active };
			map[from] = to;
			map[from.transform] = to.transform;
			if (parent != null) { to.transform.parent = parent; }
			to.transform.localPosition = from.transform.localPosition;
			to.transform.localRotation = from.transform.localRotation;
			to.transform.localScale = from.transform.localScale;
			foreach (Component c in from.components)
				if (!(c is Transform))
				{
					Component n = (Component)Activator.CreateInstance(c.GetType(), true);
					Attach(to, n);
					map[c] = n;
				}
			foreach (Transform child in from.transform) Copy(child.gameObject, to.transform, map);
			return to;
		}

		/// <summary>The engine's own fields and a script's public or [SerializeField] fields are copied; a reference into the copied hierarchy points at its copy.</summary>
		static void CopyFields(object from, object to, Dictionary<Object, Object> map)
		{
			for (Type t = from.GetType(); t != typeof(Component); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (t.Assembly != typeof(Engine).Assembly && !f.IsPublic && !f.IsDefined(typeof(SerializeField))) continue;
					object value = f.GetValue(from);
					if (value is Object o && map.TryGetValue(o, out Object mapped)) value = mapped;
					else if (value is Object[] array)
					{
						Array fresh = Array.CreateInstance(array.GetType().GetElementType(), array.Length);
						for (int i = 0; i < array.Length; i++)
							fresh.SetValue(array[i] != null && map.TryGetValue(array[i], out Object m) ? m : array[i], i);
						value = fresh;
					}
					else if (value is List<string> list) value = new List<string>(list);
					f.SetValue(to, value);
				}
		}

		internal static void DestroyNow(Object obj)
		{
			if (obj.destroyed) return;
			if (obj is GameObject go)
			{
				foreach (Transform child in go.transform) DestroyNow(child.gameObject);
				go.transform.parent?.children.Remove(go.transform);
				foreach (Component c in go.components) { c.destroyed = true; components.Remove(c); }
				objects.Remove(go);
			}
			else if (obj is Component c)
			{
				c.gameObject.components.Remove(c);
				components.Remove(c);
			}
			obj.destroyed = true;
		}

		/// <summary>
		/// Each frame here runs timers, coroutines, Start, one FixedUpdate, Update and OnGUI once
		/// each; Unity may run FixedUpdate several times or not at all in a frame, calls OnGUI per
		/// event, resumes coroutines after Update, and also sends LateUpdate, which this stub never
		/// sends.
		/// </summary>
		internal static void Frame(float dt)
		{
			frame++;
			EngineHost.LastLabel = null;
			Time.deltaTime = dt * Time.timeScale;
			Time.time += Time.deltaTime;

			foreach (Timer t in timers.OrderBy(t => t.due).ToArray())
			{
				if (t.due > Time.time || !timers.Contains(t)) continue;
				if (t.owner.destroyed) { timers.Remove(t); continue; }
				if (t.rate > 0) t.due += t.rate; else timers.Remove(t);
				Send(t.owner, t.method);
			}
			foreach (Routine r in routines.ToArray())
				if (r.owner.destroyed) routines.Remove(r);
				else if (r.due <= Time.time && r.frame < frame && !Step(r)) routines.Remove(r);

			foreach (Component c in components.ToArray())
				if (!c.started && c.awake && Live(c)) { c.started = true; Send(c, "Start"); }
			SendAll("FixedUpdate");
			Physics.Step(Time.deltaTime);
			SendAll("Update");
			iTween.Step(Time.deltaTime);
			SendAll("OnGUI");

			foreach (var d in destroys.ToArray())
				if (d.due <= Time.time) { destroys.Remove(d); DestroyNow(d.obj); }
			if (pendingLevel != null) Load();
			Input.EndFrame();
		}

		internal static void Load()
		{
			string level = pendingLevel;
			pendingLevel = null;
			foreach (GameObject go in objects.ToArray())
				if (go.transform.parent == null && !go.kept && !go.prefab) DestroyNow(go);
			Application.loadedLevelName = level;
			building++;
			scenes[level]();
			building--;
			foreach (GameObject go in objects.ToArray())
				if (go.transform.parent == null) Wake(go);
		}
	}

	/// <summary>Stand-in only: what a host program sets, and the call that runs a frame.</summary>
	public static class EngineHost
	{
		public static Action<string> Opened = url => { };
		public static Action<string> IntentStarted = intent => { };
		public static bool QuitRequested { get; internal set; }
		public static string LastLabel { get; internal set; }

		/// <summary>The scene's objects, for the host to show.</summary>
		public static IEnumerable<GameObject> Objects => Engine.objects.ToArray();
		public static IEnumerable<Component> ComponentsOf(GameObject go) => go.components.ToArray();

		public static void RegisterScene(string name, Action build) { Engine.scenes[name] = build; }

		/// <summary>Builds the named scene now, as the engine does at launch.</summary>
		public static void Start(string scene) { Engine.pendingLevel = scene; Engine.Load(); }

		public static void Frame(float seconds = 1f / 60f) { Engine.Frame(seconds); }

		/// <summary>Keeps an object outside the scene, as a prefab: no messages, and Find doesn't see it.</summary>
		public static GameObject MakePrefab(GameObject go)
		{
			go.prefab = true;
			Engine.objects.Remove(go);
			foreach (Component c in go.components) Engine.components.Remove(c);
			foreach (Transform child in go.transform) MakePrefab(child.gameObject);
			return go;
		}

		/// <summary>Forgets every object, timer and setting: a new launch.</summary>
		public static void Reset()
		{
			foreach (GameObject go in Engine.objects.ToArray()) Engine.DestroyNow(go);
			Engine.timers.Clear(); Engine.routines.Clear(); Engine.destroys.Clear(); Engine.scenes.Clear();
			Engine.pendingLevel = null;
			Time.time = 0f; Time.timeScale = 1f;
			QuitRequested = false;
			Network = null;
			Input.touch = null;
			iTween.running.Clear();
		}

		public static void SetScreen(int width, int height) { Screen.width = width; Screen.height = height; }
		public static void SetMobile(bool mobile) { Application.isMobilePlatform = mobile; }
		public static NetworkReachability? Network { get; set; }
		public static void SetPrefsFile(string path) { PlayerPrefs.Load(path); }

		public static void Key(KeyCode key) { Input.down.Add(key); Input.held.Add(key); }
		public static void Tilt(float x) { Input.acceleration = new Vector3(x, 0f, -1f); }
		public static void Touch(Vector2 position, TouchPhase phase) { Input.touch = new Touch { position = position, phase = phase }; }
		public static void TouchUp() { Input.touch = null; }
		public static void Mouse(Vector3 position, bool down, bool up) { Input.mousePosition = position; Input.mouseDown |= down; Input.mouseUp |= up; }

		/// <summary>The app going to the background (true) and back (false).</summary>
		public static void Pause(bool paused) { Engine.SendAll("OnApplicationPause", paused); }
	}

	public static class Time
	{
		public static float deltaTime { get; internal set; }
		/// <summary>
		/// Equal to deltaTime in this stub; Unity smooths it over recent frames.
		/// </summary>
		public static float smoothDeltaTime => deltaTime;
		public static float time { get; internal set; }
		public static float timeScale { get; set; } = 1f;
	}

	public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }

	public static class Application
	{
		public static string loadedLevelName { get; internal set; }
		/// <summary>
		/// True by default here whatever the machine; Unity reports the platform the player runs
		/// on.
		/// </summary>
		public static bool isMobilePlatform { get; internal set; } = true;
		public static void LoadLevel(string name) { Engine.pendingLevel = name; }
		/// <summary>
		/// Only sets a flag for the host here; Unity closes the player.
		/// </summary>
		public static void Quit() { EngineHost.QuitRequested = true; }
		/// <summary>
		/// The URL goes to the host's callback, which does nothing by default; Unity opens it with
		/// the system's handler.
		/// </summary>
		public static void OpenURL(string url) { EngineHost.Opened(url); }
		public static NetworkReachability internetReachability => EngineHost.Network ?? (NetworkInterface.GetAllNetworkInterfaces().Any(n => n.OperationalStatus == OperationalStatus.Up && n.NetworkInterfaceType != NetworkInterfaceType.Loopback)
			? NetworkReachability.ReachableViaLocalAreaNetwork : NetworkReachability.NotReachable);
	}

	public static class SleepTimeout { public const int NeverSleep = -1; }

	public static class Screen
	{
		/// <summary>
		/// Fixed at 1280 by 720 unless the host sets it; Unity reports the real screen or window
		/// size.
		/// </summary>
		public static int width { get; internal set; } = 1280;
		public static int height { get; internal set; } = 720;
		public static int sleepTimeout { get; set; }
	}

	public enum KeyCode { None, Escape, P, R }
	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }
	public struct Touch { public Vector2 position; public TouchPhase phase; }

	public static class Input
	{
		internal static readonly HashSet<KeyCode> held = new HashSet<KeyCode>(), down = new HashSet<KeyCode>();
		internal static bool mouseDown, mouseUp;
		internal static Touch? touch;
		public static Vector3 mousePosition { get; internal set; }
		public static Vector3 acceleration { get; internal set; }
		public static bool GetKey(KeyCode key) => held.Contains(key);
		public static bool GetKeyDown(KeyCode key) => down.Contains(key);
		/// <summary>
		/// Only button 0 can be pressed in this stub; Unity also reports the other mouse buttons.
		/// </summary>
		public static bool GetMouseButtonDown(int button) => button == 0 && mouseDown;
		public static bool GetMouseButtonUp(int button) => button == 0 && mouseUp;
		public static int touchCount => touch == null ? 0 : 1;
		/// <summary>
		/// The index is ignored and at most one touch exists here; Unity returns the touch at that
		/// index.
		/// </summary>
		public static Touch GetTouch(int index) => touch.Value;

		/// <summary>Keys are pressed for one frame; touches that began or moved stand still after it.</summary>
		internal static void EndFrame()
		{
			// Held keys are cleared too, so GetKey is true only in the frame a key is pressed,
			// unlike Unity, where it stays true while the key is down.
			down.Clear(); held.Clear();
			mouseDown = mouseUp = false;
			if (touch is Touch t)
				touch = t.phase == TouchPhase.Ended ? null : new Touch { position = t.position, phase = TouchPhase.Stationary };
		}
	}

	public static class PlayerPrefs
	{
		static readonly Dictionary<string, string> values = new Dictionary<string, string>();
		static string file;

		internal static void Load(string path)
		{
			file = path;
			values.Clear();
			if (path != null && File.Exists(path))
				foreach (string line in File.ReadAllLines(path))
				{
					string[] parts = line.Split('\t');
					values[parts[0]] = parts[1];
				}
		}

		static void Save()
		{
			if (file != null) File.WriteAllLines(file, values.Select(v => v.Key + "\t" + v.Value));
		}

		public static int GetInt(string key) => values.TryGetValue(key, out string v) && int.TryParse(v, out int i) ? i : 0;
		public static float GetFloat(string key) => values.TryGetValue(key, out string v) && float.TryParse(v, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out float f) ? f : 0f;
		/// <summary>
		/// Each set writes the whole file at once here; Unity keeps changes in memory and writes
		/// them on quit or on PlayerPrefs.Save.
		/// </summary>
		public static void SetInt(string key, int value) { values[key] = value.ToString(); Save(); }
		public static void SetFloat(string key, float value) { values[key] = value.ToString("R", System.Globalization.CultureInfo.InvariantCulture); Save(); }
		public static void DeleteAll() { values.Clear(); Save(); }
	}
}
