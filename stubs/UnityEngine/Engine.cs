// Stand-in for the Unity player loop and its services: the scene list, script messages in the
// engine's order, the frame driver (Engine) that the host calls once a frame, scene loading, Time,
// Input set by the host, Application, PlayerPrefs in memory, Debug, QualitySettings, Screen,
// Handheld and Random. Services only keep the state that a caller or the host reads.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	/// <summary>The host's side of the engine: scene builders and the frame driver.</summary>
	public static class Engine
	{
		internal static Dictionary<string, Action> builders = new Dictionary<string, Action>();
		internal static Dictionary<int, string> sceneNames = new Dictionary<int, string>();
		internal static string pendingLevel;

		public static void RegisterScene(string name, int index, Action build) {
			builders[name] = build;
			sceneNames[index] = name;
		}

		/// <summary>Clears every object, saved preference and clock: a fresh install.</summary>
		public static void Reset() {
			foreach (GameObject go in Scene.objects.ToArray()) Scene.DestroyObject(go);
			Scene.objects.Clear();
			Scene.behaviours.Clear();
			Scene.invokes.Clear();
			Scene.coroutines.Clear();
			Physics.contacts.Clear();
			PlayerPrefs.DeleteAll();
			Time.Reset();
			Input.Reset();
			Application.Reset();
			Debug.log.Clear();
			Debug.exceptions.Clear();
			Random.state = new System.Random(7);
			QualitySettings.SetQualityLevel(3);
			AudioListener.pause = false;
			Handheld.vibrations = 0;
			pendingLevel = null;
		}

		/// <summary>Loads a scene at once, as the player does with the first scene.</summary>
		public static void Load(string name) {
			pendingLevel = name;
			FinishLoad();
		}

		/// <summary>Runs one frame of dt seconds of real time.</summary>
		public static void Frame(float dt = 0.02f) {
			Time.frameCount++;
			Time.realtimeSinceStartup += dt;
			Time.deltaTime = dt * Time.timeScale;
			Time.time += Time.deltaTime;
			Scene.RunStarts();
			Time.fixedAccumulator += Time.deltaTime;
			float frameDelta = Time.deltaTime;
			// Neither deltaTime nor the number of fixed steps is capped here, whereas the engine
			// limits both with Time.maximumDeltaTime; a frame with dt 1 and timeScale 1 puts 1 in
			// the accumulator and runs 50 FixedUpdates of 0.02.
			while (Time.fixedAccumulator >= Time.fixedDeltaTime - 0.0001f) {
				Time.fixedAccumulator -= Time.fixedDeltaTime;
				// Time.time is not switched to a fixed clock, so FixedUpdate reads the frame's
				// already advanced time, while in the engine it reads Time.fixedTime.
				Time.deltaTime = Time.fixedDeltaTime;
				Scene.Broadcast("FixedUpdate");
				Physics.Step(Time.fixedDeltaTime);
				Scene.RunStarts();
			}
			Time.deltaTime = frameDelta;
			Scene.RunInvokes();
			Scene.Broadcast("Update");
			Scene.RunCoroutines();
			foreach (Animation a in Scene.AllOf<Animation>()) a.Advance(Time.deltaTime);
			Scene.Broadcast("LateUpdate");
			Scene.Broadcast("OnGUI");
			Input.EndFrame();
			if (pendingLevel != null) FinishLoad();
		}

		public static void Run(float seconds, float dt = 0.02f) {
			for (float t = 0; t < seconds - 0.0001f; t += dt) Frame(dt);
		}

		/// <summary>Sends a message (OnApplicationPause, OnMouseEnter ...) to every live script.</summary>
		public static void Broadcast(string message, object value = null) { Scene.Broadcast(message, value, false); }

		static void FinishLoad() {
			string name = pendingLevel;
			pendingLevel = null;
			if (!builders.ContainsKey(name)) {
				Debug.LogError("Level '" + name + "' couldn't be loaded");
				return;
			}
			foreach (GameObject go in Scene.objects.ToArray()) {
				if (go.transform.parent == null && !go.keepOnLoad) Scene.DestroyObject(go);
			}
			Physics.contacts.Clear();
			Application.loadedLevelName = name;
			Scene.building = true;
			try { builders[name](); }
			finally { Scene.building = false; }
			foreach (Behaviour b in Scene.behaviours.ToArray()) {
				if (!b.destroyed && b.gameObject.activeInHierarchy) Scene.Wake(b);
			}
		}
	}

	/// <summary>The objects of the running scene and the calls that the engine makes on them.</summary>
	internal static class Scene
	{
		internal static List<GameObject> objects = new List<GameObject>();
		internal static List<Behaviour> behaviours = new List<Behaviour>();
		internal static bool building;
		internal class Pending { public MonoBehaviour target; public string method; public float at; }
		internal static List<Pending> invokes = new List<Pending>();
		internal static List<Coroutine> coroutines = new List<Coroutine>();
		static Dictionary<string, MethodInfo[]> methods = new Dictionary<string, MethodInfo[]>();

		internal static void Register(Behaviour b) { behaviours.Add(b); }

		internal static List<Component> ActiveComponents(Type type) {
			List<Component> list = new List<Component>();
			foreach (GameObject go in objects) {
				if (!go.activeInHierarchy) continue;
				foreach (Component c in go.components) if (!c.destroyed && type.IsInstanceOfType(c)) list.Add(c);
			}
			return list;
		}
		internal static List<T> AllOf<T>() where T : Component {
			List<T> list = new List<T>();
			foreach (Component c in ActiveComponents(typeof(T))) list.Add((T)c);
			return list;
		}

		internal static Type FindType(string name) {
			foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies()) {
				foreach (Type t in a.GetTypes()) if (t.Name == name && typeof(Component).IsAssignableFrom(t)) return t;
			}
			return null;
		}

		static MethodInfo[] Methods(Type type, string name) {
			string key = type.FullName + ":" + name;
			MethodInfo[] found;
			if (!methods.TryGetValue(key, out found)) {
				List<MethodInfo> list = new List<MethodInfo>();
				for (Type t = type; t != null && t != typeof(Component); t = t.BaseType) {
					foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
						if (m.Name == name && m.GetParameters().Length <= 1) list.Add(m);
					}
					if (list.Count > 0) break;
				}
				found = list.ToArray();
				methods[key] = found;
			}
			return found;
		}

		/// <summary>Calls a script method by name; an exception is logged and the frame goes on, as in the engine.</summary>
		internal static object Call(Component c, string name, object value) {
			MethodInfo[] found = Methods(c.GetType(), name);
			if (found.Length == 0) return null;
			MethodInfo m = found[0];
			foreach (MethodInfo candidate in found) {
				if ((candidate.GetParameters().Length == 1) == (value != null)) m = candidate;
			}
			object[] args = m.GetParameters().Length == 1 ? new object[] { value } : null;
			try {
				return m.Invoke(c, args);
			}
			catch (TargetInvocationException e) {
				Debug.exceptions.Add(e.InnerException);
				Debug.LogError(c.GetType().Name + "." + name + ": " + e.InnerException);
				return null;
			}
		}

		internal static void Wake(Component c) {
			Behaviour b = c as Behaviour;
			if (b == null || b.destroyed) return;
			if (!b.awoken) {
				b.awoken = true;
				Call(b, "Awake", null);
			}
			if (b.enabled_ && !b.live && b.gameObject.activeInHierarchy) SetLive(b, true);
		}

		internal static void SetLive(Behaviour b, bool live) {
			if (b.live == live) return;
			b.live = live;
			Call(b, live ? "OnEnable" : "OnDisable", null);
		}

		internal static List<Behaviour> LiveBehaviours(GameObject go) {
			List<Component> list = new List<Component>();
			go.Collect(typeof(Behaviour), list, true, true);
			return list.ConvertAll(c => (Behaviour)c);
		}

		/// <summary>After an object turns on or off, wakes or disables the scripts beneath it.</summary>
		internal static void Refresh(List<Behaviour> subtree, GameObject root) {
			if (building) return;
			foreach (Behaviour b in subtree) {
				if (b.destroyed) continue;
				if (b.gameObject.activeInHierarchy) Wake(b);
				else if (b.live) SetLive(b, false);
			}
		}

		internal static void RunStarts() {
			for (int pass = 0; pass < 10; pass++) {
				bool any = false;
				foreach (Behaviour b in behaviours.ToArray()) {
					if (!b.destroyed && b.live && !b.started && b.gameObject.activeInHierarchy) {
						b.started = true;
						any = true;
						Call(b, "Start", null);
					}
				}
				if (!any) break;
			}
			if (behaviours.Count > 64 && behaviours.Count > 2 * objects.Count) behaviours.RemoveAll(x => x.destroyed);
		}

		internal static void Broadcast(string message, object value = null, bool startedOnly = true) {
			foreach (Behaviour b in behaviours.ToArray()) {
				if (!b.destroyed && b.live && (b.started || !startedOnly) && b.gameObject.activeInHierarchy) Call(b, message, value);
			}
		}

		internal static void RunInvokes() {
			foreach (Pending p in invokes.ToArray()) {
				if (p.at > Time.time) continue;
				invokes.Remove(p);
				if (!p.target.destroyed) Call(p.target, p.method, null);
			}
		}

		internal static void RunCoroutines() {
			foreach (Coroutine c in coroutines.ToArray()) {
				if (c.owner.destroyed || !c.owner.gameObject.activeInHierarchy) c.finished = true;
				else c.Step();
			}
			coroutines.RemoveAll(c => c.finished);
		}

		internal static void DestroyObject(GameObject go) {
			if (go.destroyed) return;
			foreach (Behaviour b in LiveBehaviours(go)) if (b.live) SetLive(b, false);
			if (go.transform.parent != null) go.transform.parent.children.Remove(go.transform);
			MarkDestroyed(go);
		}
		static void MarkDestroyed(GameObject go) {
			go.destroyed = true;
			foreach (Component c in go.components) c.destroyed = true;
			objects.Remove(go);
			foreach (Transform child in go.transform.children.ToArray()) MarkDestroyed(child.gameObject);
		}

		internal static void DestroyComponent(Component c) {
			Behaviour b = c as Behaviour;
			if (b != null && b.live) SetLive(b, false);
			c.destroyed = true;
			c.gameObject.components.Remove(c);
		}

		/// <summary>Instantiate: copies the tree, its components and their fields; references into
		/// the original point at the copy.</summary>
		internal static Object Clone(GameObject original, Vector3 position, Quaternion rotation, Component wanted) {
			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			List<Component[]> pairs = new List<Component[]>();
			bool wasBuilding = building;
			building = true;
			GameObject root = CloneTree(original, map, pairs);
			root.name = original.name + "(Clone)";
			root.transform.localPosition = position;
			root.transform.localRotation = rotation;
			foreach (Component[] pair in pairs) CopyFields(pair[0], pair[1], map);
			building = wasBuilding;
			if (!building) Refresh(LiveBehaviours(root), root);
			return wanted != null ? map[wanted] : root;
		}

		static GameObject CloneTree(GameObject original, Dictionary<Object, Object> map, List<Component[]> pairs) {
			GameObject copy = new GameObject(original.name);
			copy.tag = original.tag;
			copy.layer = original.layer;
			copy.activeSelf_ = original.activeSelf_;
			copy.transform.localPosition = original.transform.localPosition;
			copy.transform.localRotation = original.transform.localRotation;
			copy.transform.localScale = original.transform.localScale;
			map[original] = copy;
			map[original.transform] = copy.transform;
			foreach (Component c in original.components) {
				if (c is Transform || c.destroyed) continue;
				Component n = (Component)Activator.CreateInstance(c.GetType());
				copy.Attach(n);
				if (n is Behaviour) Register((Behaviour)n);
				map[c] = n;
				pairs.Add(new Component[] { c, n });
			}
			foreach (Transform child in original.transform.children) {
				GameObject childCopy = CloneTree(child.gameObject, map, pairs);
				childCopy.transform.parent_ = copy.transform;
				copy.transform.children.Add(childCopy.transform);
			}
			return copy;
		}

		static void CopyFields(Component from, Component to, Dictionary<Object, Object> map) {
			// Every declared field is copied, private and unserialized ones included, whereas the
			// engine's Instantiate copies only serialized fields and leaves the rest at their
			// initial values.
			for (Type t = from.GetType(); t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType) {
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
					f.SetValue(to, CopyValue(f.GetValue(from), f.GetValue(to), map));
				}
			}
			to.CopyState(from);
		}

		static object CopyValue(object value, object fresh, Dictionary<Object, Object> map) {
			if (value == null || value is string || value.GetType().IsValueType) return value;
			Object o = value as Object;
			if (o != null) {
				Object mapped;
				return map.TryGetValue(o, out mapped) ? mapped : o;
			}
			Array array = value as Array;
			if (array != null) {
				Array copy = (Array)array.Clone();
				for (int i = 0; i < copy.Length; i++) copy.SetValue(CopyValue(array.GetValue(i), null, map), i);
				return copy;
			}
			Type type = value.GetType();
			if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>)) {
				System.Collections.IList list = (System.Collections.IList)Activator.CreateInstance(type);
				foreach (object item in (System.Collections.IList)value) list.Add(CopyValue(item, null, map));
				return list;
			}
			// Any other reference, such as a [Serializable] class instance, keeps the copy's own
			// initial object or, when that is null, is shared with the original; the engine clones
			// such serialized objects.
			return fresh ?? value;
		}
	}

	public static class Time
	{
		public static float deltaTime;
		public static float time;
		public static float realtimeSinceStartup;
		public static float timeScale = 1f;
		public static float fixedDeltaTime = 0.02f;
		public static int frameCount;
		internal static float fixedAccumulator;
		internal static void Reset() {
			deltaTime = time = realtimeSinceStartup = fixedAccumulator = 0f;
			timeScale = 1f;
			frameCount = 0;
		}
	}

	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public struct Touch
	{
		public int fingerId;
		public Vector2 position;
		public TouchPhase phase;
	}

	public enum KeyCode { None, Escape, G, Space, Return }

	/// <summary>Input whose keys, axes, mouse, touches and tilt the host sets between frames.</summary>
	public static class Input
	{
		static Dictionary<string, float> axes = new Dictionary<string, float>();
		static HashSet<string> keysUp = new HashSet<string>();
		static bool[] mouse = new bool[3], mouseUp = new bool[3];
		static List<Touch> touchList = new List<Touch>();
		public static Vector3 mousePosition;
		public static Vector3 acceleration;

		public static Touch[] touches { get { return touchList.ToArray(); } }
		public static float GetAxis(string name) { float v; return axes.TryGetValue(name, out v) ? v : 0f; }
		public static bool GetKeyUp(string name) { return keysUp.Contains(name); }
		public static bool GetKeyUp(KeyCode key) { return keysUp.Contains(key.ToString().ToLower()); }
		public static bool GetMouseButton(int button) { return mouse[button]; }
		public static bool GetMouseButtonUp(int button) { return mouseUp[button]; }

		// The host's calls.
		public static void SetAxis(string name, float value) { axes[name] = value; }
		public static void ReleaseKey(string name) { keysUp.Add(name); }
		public static void SetMouseButton(int button, bool down) {
			if (!down && mouse[button]) mouseUp[button] = true;
			mouse[button] = down;
		}
		/// <summary>Puts a finger down (Began) or lifts it (Ended) at a screen point.</summary>
		public static void SetTouch(int fingerId, Vector2 position, bool down) {
			// Touches are only ever Began, Ended or Stationary here; the engine reports Moved when
			// a finger moves.
			touchList.RemoveAll(t => t.fingerId == fingerId);
			touchList.Add(new Touch { fingerId = fingerId, position = position, phase = down ? TouchPhase.Began : TouchPhase.Ended });
		}

		internal static void EndFrame() {
			keysUp.Clear();
			mouseUp = new bool[3];
			touchList.RemoveAll(t => t.phase == TouchPhase.Ended || t.phase == TouchPhase.Canceled);
			for (int i = 0; i < touchList.Count; i++) {
				Touch t = touchList[i];
				t.phase = TouchPhase.Stationary;
				touchList[i] = t;
			}
		}
		internal static void Reset() {
			axes.Clear();
			keysUp.Clear();
			mouse = new bool[3];
			mouseUp = new bool[3];
			touchList.Clear();
			mousePosition = Vector3.zero;
			acceleration = Vector3.zero;
		}
	}

	public enum RuntimePlatform { Android, IPhonePlayer, WindowsPlayer, OSXPlayer, WebGLPlayer }

	public static class Application
	{
		public static string loadedLevelName = "";
		public static RuntimePlatform platform = RuntimePlatform.Android;
		public static bool quitRequested;
		public static string openedURL;
		public static List<string> externalCalls = new List<string>();

		public static void LoadLevel(string name) { Engine.pendingLevel = name; }
		public static void LoadLevel(int index) {
			string name;
			if (Engine.sceneNames.TryGetValue(index, out name)) Engine.pendingLevel = name;
			else Debug.LogError("Level " + index + " couldn't be loaded");
		}
		/// <summary>Every level is local, so it is always fully streamed.</summary>
		public static float GetStreamProgressForLevel(int index) { return 1f; }
		public static float GetStreamProgressForLevel(string name) { return 1f; }
		/// <summary>
		/// Only sets a flag for the host to read; the engine closes the player.
		/// </summary>
		public static void Quit() { quitRequested = true; }
		public static void OpenURL(string url) { openedURL = url; }
		/// <summary>
		/// The arguments are dropped and only the function name is recorded, while the engine
		/// passes them to the page's JavaScript function.
		/// </summary>
		public static void ExternalCall(string function, params object[] args) { externalCalls.Add(function); }
		public static void ExternalEval(string script) { externalCalls.Add(script); }
		internal static void Reset() {
			loadedLevelName = "";
			quitRequested = false;
			openedURL = null;
			externalCalls.Clear();
			platform = RuntimePlatform.Android;
		}
	}

	public static class PlayerPrefs
	{
		static Dictionary<string, object> values = new Dictionary<string, object>();
		public static int GetInt(string key, int defaultValue = 0) { object v; return values.TryGetValue(key, out v) && v is int ? (int)v : defaultValue; }
		public static void SetInt(string key, int value) { values[key] = value; }
		public static string GetString(string key, string defaultValue = "") { object v; return values.TryGetValue(key, out v) && v is string ? (string)v : defaultValue; }
		public static void SetString(string key, string value) { values[key] = value; }
		public static bool HasKey(string key) { return values.ContainsKey(key); }
		public static void DeleteAll() { values.Clear(); }
		/// <summary>
		/// Writes nothing: values live in memory until Engine.Reset clears them, while the engine
		/// stores them on disk.
		/// </summary>
		public static void Save() {}
	}

	public static class Debug
	{
		public static List<string> log = new List<string>();
		public static List<Exception> exceptions = new List<Exception>();
		public static bool echo;
		static void Add(string line) {
			if (log.Count > 2000) log.RemoveRange(0, 1000);
			log.Add(line);
			if (echo) Console.WriteLine("  [log] " + line);
		}
		public static void Log(object message) { Add("" + message); }
		public static void LogWarning(object message) { Add("Warning: " + message); }
		public static void LogError(object message) { Add("Error: " + message); }
	}

	public static class QualitySettings
	{
		public static string[] names = { "Fastest", "Fast", "Simple", "Good", "Beautiful", "Fantastic" };
		static int level = 3;
		public static int GetQualityLevel() { return level; }
		public static void SetQualityLevel(int index) { level = index; }
		public static void SetQualityLevel(int index, bool applyExpensiveChanges) { level = index; }
	}

	public static class Screen
	{
		/// <summary>
		/// A fixed size; the engine reports the display's real resolution.
		/// </summary>
		public static int width = 800;
		public static int height = 480;
		public static bool autorotateToPortrait = true;
		public static bool autorotateToPortraitUpsideDown = true;
	}

	public static class Handheld
	{
		public static int vibrations;
		/// <summary>
		/// Only counts calls; nothing vibrates.
		/// </summary>
		public static void Vibrate() { vibrations++; }
	}

	public static class Random
	{
		/// <summary>
		/// The fixed seed gives the same numbers on every run and after every Engine.Reset; the
		/// engine seeds its generator differently at each start.
		/// </summary>
		internal static System.Random state = new System.Random(7);
		public static int Range(int min, int max) { return max <= min ? min : state.Next(min, max); }
		/// <summary>
		/// NextDouble stays below 1, so max is never returned here; the engine's float Range and
		/// value include both ends.
		/// </summary>
		public static float Range(float min, float max) { return min + (float)state.NextDouble() * (max - min); }
		public static float value { get { return (float)state.NextDouble(); } }
	}
}
