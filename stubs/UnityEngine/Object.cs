// Stand-in for the Unity engine's object model: Object, GameObject, Component, Behaviour,
// MonoBehaviour and the message calls the engine makes on scripts. Not the engine: a plain
// in-memory scene that the host (example/ and tests/) drives through Engine.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		static int nextId = 1;
		internal int id = nextId++;
		internal bool destroyed;
		public string name = "";

		public static bool operator ==(Object a, Object b) {
			bool aNull = ReferenceEquals(a, null) || a.destroyed;
			bool bNull = ReferenceEquals(b, null) || b.destroyed;
			if (aNull || bNull) return aNull && bNull;
			return ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public static implicit operator bool(Object o) { return !(o == null); }
		public override bool Equals(object other) { return ReferenceEquals(this, other) || (other == null && destroyed); }
		public override int GetHashCode() { return id; }
		public override string ToString() { return name; }

		public static void Destroy(Object o) {
			if (o == null) return;
			if (o is GameObject) Scene.DestroyObject((GameObject)o);
			else if (o is Component) Scene.DestroyComponent((Component)o);
			else o.destroyed = true;
		}
		/// <summary>
		/// Marks the root of the object's hierarchy, so calling it on a child keeps the whole tree;
		/// Unity honours it only on root objects and warns otherwise.
		/// </summary>
		public static void DontDestroyOnLoad(Object o) {
			GameObject go = o is Component ? ((Component)o).gameObject : o as GameObject;
			if (go != null) go.transform.root.gameObject.keepOnLoad = true;
		}
		public static Object Instantiate(Object original) {
			if (original is Component) {
				Component c = (Component)original;
				return Scene.Clone(c.gameObject, c.transform.position, c.transform.rotation, c);
			}
			GameObject go = (GameObject)original;
			return Scene.Clone(go, go.transform.position, go.transform.rotation, null);
		}
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) {
			if (original is Component) return Scene.Clone(((Component)original).gameObject, position, rotation, (Component)original);
			return Scene.Clone((GameObject)original, position, rotation, null);
		}
		public static Object FindObjectOfType(Type type) {
			foreach (Component c in Scene.ActiveComponents(type)) return c;
			return null;
		}
		public static Object[] FindObjectsOfType(Type type) {
			return Scene.ActiveComponents(type).ToArray();
		}
	}

	public sealed class GameObject : Object
	{
		internal List<Component> components = new List<Component>();
		internal bool activeSelf_ = true;
		internal bool keepOnLoad;
		public string tag = "Untagged";
		public int layer;
		public Transform transform;

		public GameObject() : this("New Game Object") {}
		public GameObject(string name) {
			this.name = name;
			transform = new Transform();
			Attach(transform);
			Scene.objects.Add(this);
		}

		internal void Attach(Component c) {
			c.gameObject = this;
			c.name = name;
			components.Add(c);
		}

		public bool activeSelf { get { return activeSelf_; } }
		public bool activeInHierarchy {
			get { return !destroyed && activeSelf_ && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}
		public void SetActive(bool value) {
			if (activeSelf_ == value) return;
			List<Behaviour> before = Scene.LiveBehaviours(this);
			activeSelf_ = value;
			Scene.Refresh(before, this);
		}

		public T GetComponent<T>() where T : class { return GetComponent(typeof(T)) as T; }
		public Component GetComponent(Type type) {
			foreach (Component c in components) if (!c.destroyed && type.IsInstanceOfType(c)) return c;
			return null;
		}
		public Component GetComponent(string type) {
			foreach (Component c in components) if (!c.destroyed && c.GetType().Name == type) return c;
			return null;
		}
		public T[] GetComponents<T>() where T : class { return Gather<T>(false, true).ToArray(); }
		public T GetComponentInChildren<T>() where T : class {
			List<T> list = Gather<T>(true, false);
			return list.Count > 0 ? list[0] : null;
		}
		public T[] GetComponentsInChildren<T>() where T : class { return Gather<T>(true, false).ToArray(); }
		public T[] GetComponentsInChildren<T>(bool includeInactive) where T : class { return Gather<T>(true, includeInactive).ToArray(); }
		public Component[] GetComponentsInChildren(Type type) {
			List<Component> list = new List<Component>();
			Collect(type, list, true, false);
			return list.ToArray();
		}

		List<T> Gather<T>(bool children, bool includeInactive) where T : class {
			List<Component> list = new List<Component>();
			Collect(typeof(T), list, children, includeInactive);
			List<T> result = new List<T>();
			foreach (Component c in list) result.Add(c as T);
			return result;
		}
		internal void Collect(Type type, List<Component> list, bool children, bool includeInactive) {
			foreach (Component c in components) if (!c.destroyed && type.IsInstanceOfType(c)) list.Add(c);
			if (!children) return;
			foreach (Transform child in transform.children) {
				if (child.gameObject.activeSelf_ || includeInactive) child.gameObject.Collect(type, list, true, includeInactive);
			}
		}

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
		public Component AddComponent(string type) { return AddComponent(Scene.FindType(type)); }
		public Component AddComponent(Type type) {
			Component c = (Component)Activator.CreateInstance(type);
			Attach(c);
			if (type == typeof(Transform)) return c;
			if (c is Behaviour) Scene.Register((Behaviour)c);
			if (!Scene.building && activeInHierarchy) Scene.Wake(c);
			return c;
		}

		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public Collider collider { get { return GetComponent<Collider>(); } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }
		public Animation animation { get { return GetComponent<Animation>(); } }

		/// <summary>Calls the named method, public or private, on every script of an active object;
		/// a method that returns an IEnumerator runs as a coroutine of its script.</summary>
		public void SendMessage(string methodName) { SendMessage(methodName, null); }
		public void SendMessage(string methodName, object value) {
			if (!activeInHierarchy) return;
			foreach (Component c in components.ToArray()) {
				if (c.destroyed) continue;
				IEnumerator routine = Scene.Call(c, methodName, value) as IEnumerator;
				if (routine != null && c is MonoBehaviour) ((MonoBehaviour)c).StartCoroutine(routine);
			}
		}

		/// <summary>
		/// Matches the whole name exactly; Unity also reads a name containing '/' as a path through
		/// the hierarchy.
		/// </summary>
		public static GameObject Find(string name) {
			foreach (GameObject go in Scene.objects.ToArray()) if (go.name == name && go.activeInHierarchy) return go;
			return null;
		}
		/// <summary>
		/// A tag that was never defined gives null in this stub, whereas Unity throws.
		/// </summary>
		public static GameObject FindWithTag(string tag) {
			foreach (GameObject go in Scene.objects.ToArray()) if (go.tag == tag && go.activeInHierarchy) return go;
			return null;
		}
		public static GameObject FindGameObjectWithTag(string tag) { return FindWithTag(tag); }
	}

	public class Component : Object
	{
		public GameObject gameObject;
		public Transform transform { get { return gameObject.transform; } }
		public string tag { get { return gameObject.tag; } set { gameObject.tag = value; } }
		public T GetComponent<T>() where T : class { return gameObject.GetComponent<T>(); }
		public Component GetComponent(Type type) { return gameObject.GetComponent(type); }
		public Component GetComponent(string type) { return gameObject.GetComponent(type); }
		public T GetComponentInChildren<T>() where T : class { return gameObject.GetComponentInChildren<T>(); }
		public T[] GetComponentsInChildren<T>() where T : class { return gameObject.GetComponentsInChildren<T>(); }
		public T[] GetComponentsInChildren<T>(bool includeInactive) where T : class { return gameObject.GetComponentsInChildren<T>(includeInactive); }
		public Component[] GetComponentsInChildren(Type type) { return gameObject.GetComponentsInChildren(type); }
		public T[] GetComponents<T>() where T : class { return gameObject.GetComponents<T>(); }
		public Rigidbody rigidbody { get { return gameObject.rigidbody; } }
		public Renderer renderer { get { return gameObject.renderer; } }
		public Collider collider { get { return gameObject.collider; } }
		public AudioSource audio { get { return gameObject.audio; } }
		public Animation animation { get { return gameObject.animation; } }
		public void SendMessage(string methodName, object value = null) { gameObject.SendMessage(methodName, value); }

		/// <summary>Lets an engine part copy the state that field copying can't (Instantiate).</summary>
		internal virtual void CopyState(Component original) {}
	}

	public class Behaviour : Component
	{
		internal bool enabled_ = true;
		internal bool awoken, started, live;
		public bool enabled {
			get { return enabled_; }
			set {
				if (enabled_ == value) return;
				enabled_ = value;
				if (!Scene.building && gameObject.activeInHierarchy && awoken) Scene.SetLive(this, value);
			}
		}
		internal override void CopyState(Component original) { enabled_ = ((Behaviour)original).enabled_; }
	}

	public class MonoBehaviour : Behaviour
	{
		public void Invoke(string methodName, float time) { Scene.invokes.Add(new Scene.Pending { target = this, method = methodName, at = Time.time + time }); }
		public Coroutine StartCoroutine(IEnumerator routine) {
			Coroutine c = new Coroutine { owner = this, routine = routine };
			Scene.coroutines.Add(c);
			c.Step();
			return c;
		}
		public Coroutine StartCoroutine(string methodName) {
			MethodInfo m = GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			return StartCoroutine((IEnumerator)m.Invoke(this, null));
		}
	}

	/// <summary>A running coroutine: resumed each frame, waiting on a yielded WWW until it is done.</summary>
	public class Coroutine
	{
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal bool finished;
		internal void Step() {
			if (finished) return;
			// Only an unfinished WWW holds the coroutine back; any other yielded value, a nested
			// Coroutine included, lets it resume on the next Step, whereas Unity waits for a
			// yielded coroutine to finish.
			WWW wait = routine.Current as WWW;
			if (wait != null && !wait.isDone) return;
			if (!routine.MoveNext()) finished = true;
		}
	}

	[AttributeUsage(AttributeTargets.Class)]
	public class AddComponentMenu : Attribute { public AddComponentMenu(string menuName) {} }

	/// <summary>
	/// The required type is ignored, so AddComponent here never adds it, unlike Unity, which adds
	/// required components along with the script.
	/// </summary>
	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public class RequireComponent : Attribute { public RequireComponent(Type type) {} }
}
