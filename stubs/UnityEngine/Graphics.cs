// Stand-in for the engine's rendering, audio, animation and GUI parts. Nothing is drawn or heard:
// renderers, materials, lights, particles, sounds and GUI elements keep the state that callers and
// the host read. Cameras cast screen rays; Animation plays named clips on the frame clock; Mesh
// checks its triangles against its vertices as the engine does.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Texture : Object
	{
		public int width, height;
	}

	public class Texture2D : Texture
	{
		public Texture2D(int width, int height) { this.width = width; this.height = height; }
	}

	public class Material : Object
	{
		public Color color = Color.white;
		public Texture mainTexture;
		Dictionary<string, Vector2> offsets = new Dictionary<string, Vector2>();
		public Material() {}
		/// <summary>
		/// Copies only name, color and main texture, so offsets set with SetTextureOffset are lost;
		/// the engine's copy constructor copies every property.
		/// </summary>
		public Material(Material source) {
			name = source.name;
			color = source.color;
			mainTexture = source.mainTexture;
		}
		public void SetTextureOffset(string propertyName, Vector2 offset) { offsets[propertyName] = offset; }
		public Vector2 GetTextureOffset(string propertyName) { Vector2 v; return offsets.TryGetValue(propertyName, out v) ? v : Vector2.zero; }
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		public Material sharedMaterial;
		bool instanced;
		/// <summary>Like the engine, the first read gives this renderer its own copy of the material.</summary>
		public Material material {
			get {
				if (!instanced) {
					sharedMaterial = sharedMaterial == null ? new Material() : new Material(sharedMaterial);
					instanced = true;
				}
				return sharedMaterial;
			}
			set { sharedMaterial = value; instanced = true; }
		}
		public Material[] materials { get { return new Material[] { material }; } }
		public Material[] sharedMaterials { get { return sharedMaterial == null ? new Material[0] : new Material[] { sharedMaterial }; } }
	}

	public class MeshRenderer : Renderer {}

	public class SkinnedMeshRenderer : Renderer
	{
		public Mesh sharedMesh;
	}

	public class Mesh : Object
	{
		Vector3[] verts = new Vector3[0];
		int[] tris = new int[0];
		public Vector3[] normals = new Vector3[0];
		public Vector2[] uv = new Vector2[0];
		public Color[] colors = new Color[0];
		public Color32[] colors32 = new Color32[0];
		/// <summary>
		/// The getter hands back the stored array itself, so writing into it changes the mesh; the
		/// engine's getter returns a copy.
		/// </summary>
		public Vector3[] vertices { get { return verts; } set { verts = value; } }
		/// <summary>One submesh, as every mesh made here has.</summary>
		public int subMeshCount { get { return 1; } }
		/// <summary>Like the engine, triangles that index past the vertices are refused with an error.</summary>
		public int[] triangles {
			get { return tris; }
			set {
				foreach (int i in value) {
					if (i < 0 || i >= verts.Length) {
						Debug.LogError("Mesh.triangles is out of bounds. The supplied triangle array has an index out of range.");
						return;
					}
				}
				tris = value;
			}
		}
		/// <summary>
		/// The submesh argument is ignored; every index gives all triangles.
		/// </summary>
		public int[] GetTriangles(int submesh) { return tris; }
	}

	public class MeshFilter : Component
	{
		public Mesh sharedMesh;
		public Mesh mesh {
			// Hands back the shared mesh itself; the engine's mesh getter first gives the filter
			// its own copy.
			get { if (sharedMesh == null) sharedMesh = new Mesh(); return sharedMesh; }
			set { sharedMesh = value; }
		}
	}

	public enum LightShadows { None, Hard, Soft }

	public class Light : Behaviour
	{
		public LightShadows shadows = LightShadows.Soft;
	}

	public class ParticleSystem : Component
	{
		public bool loop = true;
		public bool isPlaying;
		public void Play() { isPlaying = true; }
		public void Stop() { isPlaying = false; }
	}

	/// <summary>A camera that sees one world unit a pixel, straight ahead of it (orthographic).</summary>
	public class Camera : Behaviour
	{
		public float farClipPlane = 1000f;
		public int cullingMask = -1;
		public static Camera main {
			get {
				GameObject go = GameObject.FindWithTag("MainCamera");
				return go == null ? null : go.GetComponent<Camera>();
			}
		}
		public Ray ScreenPointToRay(Vector3 p) {
			Vector3 origin = transform.position + transform.right * (p.x - Screen.width / 2f) + transform.up * (p.y - Screen.height / 2f);
			return new Ray(origin, transform.forward);
		}
		public Vector3 WorldToScreenPoint(Vector3 p) {
			Vector3 local = transform.InverseTransformDirection(p - transform.position);
			return new Vector3(local.x + Screen.width / 2f, local.y + Screen.height / 2f, local.z);
		}
	}

	public class GUIText : Behaviour
	{
		public string text = "";
	}

	public class GUITexture : Behaviour
	{
		public Texture texture;
		public Rect pixelInset;
	}

	/// <summary>Immediate-mode buttons: a button reports a click that the host queued with Click.</summary>
	public static class GUI
	{
		static List<string> clicks = new List<string>();
		public static void Click(string text) { clicks.Add(text); }
		/// <summary>
		/// Position is ignored: a queued click with the same text counts wherever the button is,
		/// and each click is used once.
		/// </summary>
		public static bool Button(Rect position, string text) { return clicks.Remove(text); }
	}

	public static class Gizmos
	{
		public static Color color;
		public static void DrawSphere(Vector3 center, float radius) {}
		public static void DrawWireSphere(Vector3 center, float radius) {}
	}

	public class TextAsset : Object
	{
		public string text;
		public TextAsset(string text) { this.text = text; }
	}

	public class AudioClip : Object
	{
		public AudioClip(string name) { this.name = name; }
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		/// <summary>
		/// playOnAwake starts nothing here, while the engine plays such a source when it awakes.
		/// </summary>
		public bool loop, playOnAwake = true, mute, isPlaying;
		public float volume = 1f;
		public void Play() { isPlaying = true; }
		public void Stop() { isPlaying = false; }
	}

	public static class AudioListener
	{
		public static bool pause;
	}

	public enum WrapMode { Default = 0, Once = 1, Loop = 2, PingPong = 4, ClampForever = 8 }

	public class AnimationClip : Object
	{
		public float length;
		public WrapMode wrapMode;
		public AnimationClip(string name, float length, WrapMode wrapMode = WrapMode.Once) {
			this.name = name;
			this.length = length;
			this.wrapMode = wrapMode;
		}
	}

	public class AnimationState : Object
	{
		public AnimationClip clip;
		public float time, speed = 1f;
		public WrapMode wrapMode;
		public bool enabled;
		public float length { get { return clip.length; } }
		public float normalizedTime {
			get { return length > 0 ? time / length : 0; }
			set { time = value * length; }
		}
	}

	/// <summary>Clips added with a name and length play on the frame clock.</summary>
	public class Animation : Behaviour, IEnumerable
	{
		List<AnimationState> states = new List<AnimationState>();
		public AnimationClip clip;

		public void AddClip(AnimationClip clip, string newName) {
			states.Add(new AnimationState { clip = clip, name = newName, wrapMode = clip.wrapMode });
			if (this.clip == null) this.clip = clip;
		}
		public AnimationState this[string name] {
			get { foreach (AnimationState s in states) if (s.name == name) return s; return null; }
		}
		public AnimationClip GetClip(string name) { AnimationState s = this[name]; return s == null ? null : s.clip; }
		public IEnumerator GetEnumerator() { return states.ToArray().GetEnumerator(); }
		public bool isPlaying { get { foreach (AnimationState s in states) if (s.enabled) return true; return false; } }
		public bool IsPlaying(string name) { AnimationState s = this[name]; return s != null && s.enabled; }
		public bool Play() { return clip != null && Play(clip.name); }
		public bool Play(string name) {
			AnimationState s = this[name];
			if (s == null) return false;
			foreach (AnimationState other in states) if (other != s) other.enabled = false;
			if (!s.enabled) s.time = s.speed < 0 ? s.length : 0f;
			s.enabled = true;
			return true;
		}
		/// <summary>
		/// Switches at once with no blend; the engine fades over a short time.
		/// </summary>
		public void CrossFade(string name) { Play(name); }
		public void Stop() { foreach (AnimationState s in states) { s.enabled = false; s.time = 0; } }
		public void Stop(string name) { AnimationState s = this[name]; if (s != null) { s.enabled = false; s.time = 0; } }

		internal void Advance(float dt) {
			foreach (AnimationState s in states) {
				if (!s.enabled) continue;
				s.time += s.speed * dt;
				if (s.wrapMode == WrapMode.Loop) {
					if (s.length > 0) s.time = Mathf.Repeat(s.time, s.length);
				} else if (s.wrapMode == WrapMode.ClampForever) {
					s.time = Mathf.Clamp(s.time, 0, s.length);
				} else if ((s.speed > 0 && s.time >= s.length) || (s.speed < 0 && s.time <= 0)) {
					s.enabled = false;
					s.time = 0;
				}
			}
		}
		internal override void CopyState(Component original) {
			base.CopyState(original);
			Animation a = (Animation)original;
			states.Clear();
			foreach (AnimationState s in a.states) {
				states.Add(new AnimationState { clip = s.clip, name = s.name, wrapMode = s.wrapMode, speed = s.speed });
			}
		}
	}
}
