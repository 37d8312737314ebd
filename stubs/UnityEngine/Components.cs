// Stand-in for the game engine's built-in components: rendering (Renderer, Material, Texture,
// Camera, GUITexture, GUIText, TextMesh), physics (Collider, BoxCollider, Physics), sound
// (AudioSource, AudioClip) and Animation. Nothing is drawn or heard; their state is kept.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Texture : Object { }

	public class Material : Object
	{
		public Color color = Color.white;
		public Texture mainTexture;
		public Vector2 mainTextureScale = new Vector2(1, 1);
		public Vector2 mainTextureOffset;
		public Material() { }
		public Material(Material source)
		{
			name = source.name; color = source.color; mainTexture = source.mainTexture;
			mainTextureScale = source.mainTextureScale; mainTextureOffset = source.mainTextureOffset;
		}
	}

	/// <summary>Draws a unit quad in the object's x-y plane; bounds is its world box.</summary>
	public class Renderer : Component
	{
		public bool enabled = true;
		public Material sharedMaterial;
		private Material instance;
		public Material material {
			get {
				if (instance == null) {
					instance = sharedMaterial == null ? new Material() : new Material(sharedMaterial);
					instance.name = (sharedMaterial == null ? "" : sharedMaterial.name) + " (Instance)";
					sharedMaterial = instance;
				}
				return instance;
			}
			set { sharedMaterial = instance = value; }
		}
		public Bounds bounds {
			get {
				Vector3 min = new Vector3(float.MaxValue, float.MaxValue, float.MaxValue), max = -min;
				for (int i = 0; i < 4; i++) {
					Vector3 p = transform.TransformPoint(new Vector3(i % 2 - 0.5f, i / 2 - 0.5f, 0));
					min = Vector3.Min(min, p); max = Vector3.Max(max, p);
				}
				return new Bounds((min + max) / 2, max - min);
			}
		}
		internal override void CloneFrom(Component src) { instance = null; }
	}

	public class Collider : Component
	{
		static int nextId;
		internal static Dictionary<int, Collider> byId = new Dictionary<int, Collider>();
		internal int id;
		public bool enabled = true;
		public Collider() { id = ++nextId; byId[id] = this; }
		public virtual Bounds bounds { get { return new Bounds(transform.position, Vector3.zero); } }
		internal override void CloneFrom(Component src) { id = ++nextId; byId[id] = this; }
	}

	/// <summary>A box of size around center, in the object's space.</summary>
	public class BoxCollider : Collider
	{
		public Vector3 center;
		public Vector3 size = Vector3.one;
		public override Bounds bounds {
			get {
				Vector3 min = new Vector3(float.MaxValue, float.MaxValue, float.MaxValue), max = -min;
				for (int i = 0; i < 8; i++) {
					Vector3 corner = center + Vector3.Scale(size, new Vector3((i & 1) - 0.5f, ((i >> 1) & 1) - 0.5f, ((i >> 2) & 1) - 0.5f));
					Vector3 p = transform.TransformPoint(corner);
					min = Vector3.Min(min, p); max = Vector3.Max(max, p);
				}
				return new Bounds((min + max) / 2, max - min);
			}
		}
	}

	public struct RaycastHit
	{
		public Collider collider { get; internal set; }
		public Transform transform { get { return collider == null ? null : collider.transform; } }
		public Vector3 point { get; internal set; }
		public float distance { get; internal set; }
	}

	public static class Physics
	{
		/// <summary>As the engine's, a collider that the ray starts inside is not hit.</summary>
		public static RaycastHit[] RaycastAll(Ray ray, float distance)
		{
			List<RaycastHit> hits = new List<RaycastHit>();
			foreach (GameObject go in Engine.objects.ToArray())
				if (go.activeSelf)
					foreach (Component c in go.components) {
						Collider col = c as Collider;
						float d;
						// Each collider is tested by its world axis-aligned bounds box, so a
						// rotated box collider is hit over a larger area than in Unity, which
						// tests the collider's actual shape.
						if (col != null && col.enabled && !col.bounds.Contains(ray.origin) && col.bounds.IntersectRay(ray, out d) && d <= distance)
							hits.Add(new RaycastHit { collider = col, distance = d, point = ray.GetPoint(d) });
					}
			// Hits are sorted nearest first here; Unity makes no promise about the order of
			// RaycastAll results, so callers should not rely on it.
			hits.Sort((a, b) => a.distance.CompareTo(b.distance));
			return hits.ToArray();
		}
		public static RaycastHit[] RaycastAll(Vector3 origin, Vector3 direction, float distance) { return RaycastAll(new Ray(origin, direction), distance); }
		public static bool Raycast(Ray ray, out RaycastHit hit) { return Raycast(ray, out hit, float.PositiveInfinity); }
		public static bool Raycast(Ray ray, out RaycastHit hit, float distance)
		{
			RaycastHit[] hits = RaycastAll(ray, distance);
			hit = hits.Length > 0 ? hits[0] : new RaycastHit();
			return hits.Length > 0;
		}
	}

	public class Camera : Behaviour
	{
		public bool orthographic;
		public float orthographicSize = 5;
		public float fieldOfView = 60;
		public float aspect { get { return (float)Screen.width / Screen.height; } }

		/// <summary>The active, enabled camera tagged MainCamera.</summary>
		public static Camera main {
			get {
				foreach (GameObject go in Engine.objects)
					if (go.activeSelf && !go.destroyed && go.tag == "MainCamera") {
						Camera c = go.camera;
						if (c != null && c.enabled) return c;
					}
				return null;
			}
		}

		float HalfHeight(float distance)
		{
			return orthographic ? orthographicSize : distance * (float)Math.Tan(fieldOfView * Mathf.Deg2Rad / 2);
		}
		public Vector3 ScreenToWorldPoint(Vector3 p)
		{
			float h = HalfHeight(p.z), w = h * aspect;
			Vector3 local = new Vector3((p.x / Screen.width * 2 - 1) * w, (p.y / Screen.height * 2 - 1) * h, p.z);
			return transform.position + transform.rotation * local;
		}
		public Vector3 WorldToScreenPoint(Vector3 p)
		{
			Vector3 local = Quaternion.Inverse(transform.rotation) * (p - transform.position);
			float h = HalfHeight(local.z), w = h * aspect;
			return new Vector3((local.x / w + 1) / 2 * Screen.width, (local.y / h + 1) / 2 * Screen.height, local.z);
		}
		public Ray ScreenPointToRay(Vector3 p)
		{
			if (orthographic) return new Ray(ScreenToWorldPoint(new Vector3(p.x, p.y, 0)), transform.forward);
			return new Ray(transform.position, ScreenToWorldPoint(new Vector3(p.x, p.y, 1)) - transform.position);
		}
	}

	public class GUIElement : Behaviour
	{
		/// <summary>True when the screen point falls on the element.</summary>
		public virtual bool HitTest(Vector3 screenPosition) { return false; }
	}
	public class GUITexture : GUIElement
	{
		public Texture texture;
		public Color color = new Color(0.5f, 0.5f, 0.5f, 0.5f);
		public Rect pixelInset;
		public override bool HitTest(Vector3 p)
		{
			Vector3 o = transform.position;
			// The transform's scale is ignored here; in Unity a GUITexture's x and y scale add
			// that fraction of the screen to its pixelInset size.
			return new Rect(o.x * Screen.width + pixelInset.x, o.y * Screen.height + pixelInset.y, pixelInset.width, pixelInset.height).Contains(p);
		}
	}
	/// <summary>
	/// GUIText keeps the base HitTest, so it never reports a hit in this stub, whereas Unity tests
	/// the text's screen rectangle.
	/// </summary>
	public class GUIText : GUIElement
	{
		public string text = "";
		public Vector2 pixelOffset;
	}
	public class TextMesh : Component
	{
		public string text = "";
	}

	public sealed class AudioClip : Object
	{
		/// <summary>The stand-in's own: a silent clip of the given length.</summary>
		public AudioClip(string name, float length) { this.name = name; this.length = length; }
		public float length { get; private set; }
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1;
		public bool loop;
		private float startedAt = -1;
		public void Play() { startedAt = Time.time; }
		public void Stop() { startedAt = -1; }
		/// <summary>
		/// Playback is timed with scaled Time.time, so a timeScale of 0 keeps a one-shot clip
		/// playing forever; Unity's audio runs on its own clock and ignores timeScale.
		/// </summary>
		public bool isPlaying { get { return startedAt >= 0 && clip != null && (loop || Time.time - startedAt < clip.length); } }
	}

	public enum WrapMode { Once = 1, Loop = 2, PingPong = 4, Default = 0, ClampForever = 8 }

	public sealed class AnimationClip : Object
	{
		/// <summary>The stand-in's own: a clip that moves nothing and lasts length seconds.</summary>
		public AnimationClip(float length) { this.length = length; }
		public float length { get; private set; }
	}

	public sealed class AnimationState
	{
		public string name;
		public float length;
		public WrapMode wrapMode;
	}

	/// <summary>Clips by name; Play marks one as playing, its length counted in scaled time.</summary>
	public class Animation : Behaviour
	{
		Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();
		string current;
		float startedAt;
		public WrapMode wrapMode;

		public void AddClip(AnimationClip clip, string newName)
		{
			states[newName] = new AnimationState { name = newName, length = clip.length, wrapMode = wrapMode };
		}
		public AnimationState this[string name] { get { AnimationState s; states.TryGetValue(name, out s); return s; } }
		public bool Play(string name)
		{
			if (!states.ContainsKey(name)) return false;
			current = name; startedAt = Time.time;
			return true;
		}
		public void Stop() { current = null; }
		public bool isPlaying {
			get {
				if (current == null) return false;
				AnimationState s = states[current];
				return s.wrapMode == WrapMode.Loop || s.wrapMode == WrapMode.PingPong || s.wrapMode == WrapMode.ClampForever || Time.time - startedAt < s.length;
			}
		}
		/// <summary>The stand-in's own: the clip played last, for the host.</summary>
		public string currentClip { get { return current; } }
		internal override void CloneFrom(Component src)
		{
			states = new Dictionary<string, AnimationState>();
			foreach (var p in ((Animation)src).states)
				states[p.Key] = new AnimationState { name = p.Key, length = p.Value.length, wrapMode = p.Value.wrapMode };
		}
	}
}
