// Engine stand-in (UnityEngine): cameras with a true projection, renderers, materials, text, lights, audio, animation,
// colliders and trigger physics. State holders so a run can be read; nothing is drawn or heard.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Camera : Behaviour
	{
		public float fieldOfView = 60f;
		public bool orthographic;
		public float orthographicSize = 5f;
		public float nearClipPlane = 0.3f;
		public float farClipPlane = 1000f;
		public float depth;
		public int cullingMask = -1;
		public Color backgroundColor = Color.black;
		public Rect rect = new Rect(0, 0, 1, 1);
		float aspectOverride = -1f;

		public static Camera main { get { return allCameras.FirstOrDefault(c => c.CompareTag("MainCamera")); } }
		public static Camera[] allCameras
		{
			get { return Player.objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<Camera>()).Where(c => c.enabled).ToArray(); }
		}

		public Rect pixelRect
		{
			get { return new Rect(rect.x * Screen.width, rect.y * Screen.height, rect.width * Screen.width, rect.height * Screen.height); }
			set { rect = new Rect(value.x / Screen.width, value.y / Screen.height, value.width / Screen.width, value.height / Screen.height); }
		}
		public float pixelWidth { get { return pixelRect.width; } }
		public float pixelHeight { get { return pixelRect.height; } }
		public float aspect
		{
			get { return aspectOverride > 0 ? aspectOverride : pixelHeight > 0 ? pixelWidth / pixelHeight : 1f; }
			set { aspectOverride = value; }
		}
		public void ResetAspect() { aspectOverride = -1f; }

		float HalfHeight(float distance) { return orthographic ? orthographicSize : distance * Mathf.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad); }

		public Vector3 WorldToScreenPoint(Vector3 p)
		{
			Vector3 v = Quaternion.Inverse(transform.rotation) * (p - transform.position);
			float h = HalfHeight(v.z), w = h * aspect;
			Rect r = pixelRect;
			if (h == 0f) return new Vector3(r.x, r.y, v.z);
			return new Vector3(r.x + (0.5f + v.x / w * 0.5f) * r.width, r.y + (0.5f + v.y / h * 0.5f) * r.height, v.z);
		}
		public Vector3 ScreenToWorldPoint(Vector3 s)
		{
			Rect r = pixelRect;
			float h = HalfHeight(s.z), w = h * aspect;
			var v = new Vector3(((s.x - r.x) / r.width - 0.5f) * 2f * w, ((s.y - r.y) / r.height - 0.5f) * 2f * h, s.z);
			return transform.position + transform.rotation * v;
		}
		public Ray ScreenPointToRay(Vector3 s)
		{
			if (orthographic)
				return new Ray(ScreenToWorldPoint(new Vector3(s.x, s.y, nearClipPlane)), transform.forward);
			Vector3 far = ScreenToWorldPoint(new Vector3(s.x, s.y, 1f));
			// The ray starts at the camera's position here, whereas Unity starts a perspective ray
			// on the near clip plane.
			return new Ray(transform.position, far - transform.position);
		}
		public Vector3 WorldToViewportPoint(Vector3 p)
		{
			Vector3 s = WorldToScreenPoint(p); Rect r = pixelRect;
			return new Vector3((s.x - r.x) / r.width, (s.y - r.y) / r.height, s.z);
		}
		public Vector3 ViewportToWorldPoint(Vector3 v)
		{
			Rect r = pixelRect;
			return ScreenToWorldPoint(new Vector3(r.x + v.x * r.width, r.y + v.y * r.height, v.z));
		}
	}

	public class Shader : Object
	{
		/// <summary>
		/// Any name gives a new shader here, unlike Unity, which gives null for a shader it cannot
		/// find.
		/// </summary>
		public static Shader Find(string name) { return new Shader { name = name }; }
	}

	public class Material : Object
	{
		readonly Dictionary<string, Color> colors = new Dictionary<string, Color>();
		readonly Dictionary<string, float> floats = new Dictionary<string, float>();
		readonly Dictionary<string, Texture> textures = new Dictionary<string, Texture>();
		readonly Dictionary<string, Vector2> offsets = new Dictionary<string, Vector2>();
		public Shader shader;

		public Material(Shader shader) { this.shader = shader; colors["_Color"] = Color.white; }
		public Material(Material source)
		{
			name = source.name; shader = source.shader;
			colors = new Dictionary<string, Color>(source.colors); floats = new Dictionary<string, float>(source.floats);
			textures = new Dictionary<string, Texture>(source.textures); offsets = new Dictionary<string, Vector2>(source.offsets);
		}
		/// <summary>
		/// The text is ignored and the shader stays null here, whereas Unity builds the shader from
		/// that source.
		/// </summary>
		public Material(string contents) : this((Shader)null) { }

		public Color color { get { return GetColor("_Color"); } set { SetColor("_Color", value); } }
		public Texture mainTexture { get { return GetTexture("_MainTex"); } set { SetTexture("_MainTex", value); } }
		public Vector2 mainTextureOffset { get { return GetTextureOffset("_MainTex"); } set { SetTextureOffset("_MainTex", value); } }
		public void SetColor(string property, Color c) { colors[property] = c; }
		public Color GetColor(string property) { Color c; return colors.TryGetValue(property, out c) ? c : Color.white; }
		public void SetFloat(string property, float f) { floats[property] = f; }
		public float GetFloat(string property) { float f; return floats.TryGetValue(property, out f) ? f : 0f; }
		public void SetTexture(string property, Texture t) { textures[property] = t; }
		public Texture GetTexture(string property) { Texture t; return textures.TryGetValue(property, out t) ? t : null; }
		public void SetTextureOffset(string property, Vector2 o) { offsets[property] = o; }
		public Vector2 GetTextureOffset(string property) { Vector2 o; return offsets.TryGetValue(property, out o) ? o : Vector2.zero; }
		/// <summary>
		/// True only for properties set on this material, with "_Color" set from the start; Unity
		/// answers from the shader's properties instead.
		/// </summary>
		public bool HasProperty(string property) { return colors.ContainsKey(property) || floats.ContainsKey(property) || textures.ContainsKey(property); }
		internal override Object CloneAsset() { return new Material(this) { name = name + "(Clone)" }; }
	}

	public class Texture : Object
	{
		public virtual int width { get; set; }
		public virtual int height { get; set; }
	}

	public enum TextureFormat { Alpha8 = 1, RGB24 = 3, RGBA32 = 4, ARGB32 = 5 }

	public class Texture2D : Texture
	{
		byte[] data;
		public Texture2D(int width, int height) { this.width = width; this.height = height; }
		public Texture2D(int width, int height, TextureFormat format, bool mipmap) : this(width, height) { }

		/// <summary>Reads the size from a PNG or JPEG header; false when the bytes are neither.</summary>
		public bool LoadImage(byte[] bytes)
		{
			if (bytes == null || bytes.Length < 24) return false;
			if (bytes[0] == 0x89 && bytes[1] == 'P' && bytes[2] == 'N' && bytes[3] == 'G')
			{
				width = bytes[16] << 24 | bytes[17] << 16 | bytes[18] << 8 | bytes[19];
				height = bytes[20] << 24 | bytes[21] << 16 | bytes[22] << 8 | bytes[23];
			}
			else if (bytes[0] == 0xFF && bytes[1] == 0xD8)
			{
				for (int i = 2; i + 8 < bytes.Length;)
				{
					if (bytes[i] != 0xFF) return false;
					byte marker = bytes[i + 1];
					int len = bytes[i + 2] << 8 | bytes[i + 3];
					if (marker >= 0xC0 && marker <= 0xC3) { height = bytes[i + 5] << 8 | bytes[i + 6]; width = bytes[i + 7] << 8 | bytes[i + 8]; break; }
					i += 2 + len;
				}
			}
			else return false;
			data = bytes;
			return true;
		}
		/// <summary>
		/// Gives back the bytes last loaded, or null, rather than encoding pixels as Unity does;
		/// Apply below uploads nothing.
		/// </summary>
		public byte[] EncodeToPNG() { return data; }
		public void Apply() { }
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		public bool castShadows = true;
		public bool receiveShadows = true;
		/// <summary>The mesh's own box, in local space (a unit cube unless the host sets it).</summary>
		public Bounds localBounds = new Bounds(Vector3.zero, Vector3.one);
		Material[] shared = new Material[1];
		bool instanced;

		public Material sharedMaterial { get { return shared.Length > 0 ? shared[0] : null; } set { if (shared.Length == 0) shared = new Material[1]; shared[0] = value; instanced = false; } }
		public Material[] sharedMaterials { get { return shared; } set { shared = value; instanced = false; } }
		/// <summary>Like Unity, the first read gives this renderer its own copy of the shared material.</summary>
		public Material material
		{
			get { Instance(); return sharedMaterial; }
			set { sharedMaterial = value; instanced = true; }
		}
		public Material[] materials { get { Instance(); return shared; } set { shared = value; instanced = true; } }
		void Instance()
		{
			if (instanced) return;
			instanced = true;
			shared = shared.Select(m => m == null ? new Material((Shader)null) : new Material(m) { name = m.name + " (Instance)" }).ToArray();
		}
		public Bounds bounds { get { return Physics.WorldBox(transform, localBounds); } }
		/// <summary>Seen by an enabled camera: its box lies at least partly in front of the camera and inside its view.</summary>
		public bool isVisible
		{
			get
			{
				if (!enabled || !gameObject.activeInHierarchy) return false;
				Bounds b = bounds;
				foreach (Camera c in Camera.allCameras)
				{
					float xMin = float.MaxValue, yMin = float.MaxValue, xMax = float.MinValue, yMax = float.MinValue, zMax = float.MinValue;
					for (int i = 0; i < 8; i++)
					{
						Vector3 v = c.WorldToViewportPoint(new Vector3((i & 1) == 0 ? b.min.x : b.max.x, (i & 2) == 0 ? b.min.y : b.max.y, (i & 4) == 0 ? b.min.z : b.max.z));
						xMin = Math.Min(xMin, v.x); xMax = Math.Max(xMax, v.x); yMin = Math.Min(yMin, v.y); yMax = Math.Max(yMax, v.y); zMax = Math.Max(zMax, v.z);
					}
					if (zMax > c.nearClipPlane && xMax >= 0f && xMin <= 1f && yMax >= 0f && yMin <= 1f) return true;
				}
				return false;
			}
		}
		internal bool wasVisible;

		/// <summary>OnBecameVisible and OnBecameInvisible, once a frame, to the scripts beside a renderer whose visibility changed.</summary>
		internal static void UpdateVisibility()
		{
			foreach (GameObject go in Player.objects.ToArray())
			{
				Renderer r = go.destroyed ? null : go.GetComponent<Renderer>();
				if (r == null) continue;
				bool visible = r.isVisible;
				if (visible == r.wasVisible) continue;
				r.wasVisible = visible;
				if (!go.activeInHierarchy) continue;
				foreach (MonoBehaviour mb in go.components.OfType<MonoBehaviour>().ToArray())
					Player.Message(mb, visible ? "OnBecameVisible" : "OnBecameInvisible", null, false);
			}
		}
		internal override void OnCloned() { instanced = false; wasVisible = false; }
	}

	public class MeshRenderer : Renderer { }
	public class TrailRenderer : Renderer
	{
		public float time = 5f, startWidth = 1f, endWidth = 1f;
		public bool autodestruct;
	}

	public class Font : Object
	{
		public Material material;
	}

	public enum TextAlignment { Left = 0, Center = 1, Right = 2 }
	public enum TextAnchor { UpperLeft, UpperCenter, UpperRight, MiddleLeft, MiddleCenter, MiddleRight, LowerLeft, LowerCenter, LowerRight }
	public enum FontStyle { Normal, Bold, Italic, BoldAndItalic }

	public class TextMesh : Component
	{
		public string text = string.Empty;
		public Font font;
		public int fontSize;
		public FontStyle fontStyle;
		public float characterSize = 1f, lineSpacing = 1f, offsetZ;
		public TextAnchor anchor;
		public TextAlignment alignment;
		public Color color = Color.white;
		public bool richText = true;
	}

	public enum LightType { Spot, Directional, Point }

	public class Light : Behaviour
	{
		public float intensity = 1f, range = 10f, spotAngle = 30f;
		public Color color = Color.white;
		public LightType type = LightType.Point;
	}

	public class AudioClip : Object
	{
		public AudioClip(string name, float length) { this.name = name; this.length = length; }
		public float length { get; private set; }
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1f, pitch = 1f;
		public bool mute, loop, playOnAwake = true;
		bool playing, paused;
		float startedAt, pausedAt;

		/// <summary>Plays until Stop, or until the clip's length has passed in real time unless it loops.</summary>
		public bool isPlaying
		{
			get
			{
				if (!playing || paused) return false;
				if (loop || clip == null || clip.length <= 0f) return true;
				return Time.realtimeSinceStartup - startedAt < clip.length / Math.Max(pitch, 0.01f);
			}
		}
		public float time { get { return playing ? (paused ? pausedAt : Time.realtimeSinceStartup) - startedAt : 0f; } }
		public void Play()
		{
			if (paused) { startedAt += Time.realtimeSinceStartup - pausedAt; paused = false; }
			else startedAt = Time.realtimeSinceStartup;
			playing = true;
		}
		/// <summary>
		/// The delay is ignored and play starts at once, unlike Unity, which waits that many
		/// samples.
		/// </summary>
		public void Play(ulong delay) { Play(); }
		/// <summary>
		/// Both one-shot calls play nothing here, whereas Unity plays the clip through this source.
		/// </summary>
		public void PlayOneShot(AudioClip c) { }
		public void PlayOneShot(AudioClip c, float volumeScale) { }
		public void Stop() { playing = false; paused = false; }
		public void Pause() { if (isPlaying) { paused = true; pausedAt = Time.realtimeSinceStartup; } }
	}

	public enum WrapMode { Default = 0, Once = 1, Clamp = 1, Loop = 2, PingPong = 4, ClampForever = 8 }
	public enum PlayMode { StopSameLayer = 0, StopAll = 4 }
	public enum QueueMode { CompleteOthers = 0, PlayNow = 2 }
	public enum AnimationPlayMode { Stop = 0, Queue = 1, Mix = 2 }

	public struct Keyframe
	{
		public float time, value;
		public Keyframe(float time, float value) { this.time = time; this.value = value; }
	}

	/// <summary>A curve through keys, linear between them and held at its ends.</summary>
	public class AnimationCurve
	{
		public Keyframe[] keys;
		public AnimationCurve(params Keyframe[] keys) { this.keys = keys; }
		public float Evaluate(float time)
		{
			int i = 0;
			while (i < keys.Length - 1 && keys[i + 1].time < time) i++;
			if (i == keys.Length - 1 || time <= keys[i].time) return keys[i].value;
			// Values follow straight lines between keys here; Unity's curves follow each key's
			// tangents, so values between keys can differ.
			return Mathf.Lerp(keys[i].value, keys[i + 1].value, (time - keys[i].time) / (keys[i + 1].time - keys[i].time));
		}
	}

	public class AnimationClip : Object
	{
		readonly List<(string path, string property, AnimationCurve curve)> curves = new List<(string, string, AnimationCurve)>();
		public AnimationClip(string name, float length) { this.name = name; this.length = length; }
		public float length { get; private set; }
		public WrapMode wrapMode { get; set; }
		/// <summary>Animates a property of the object at relativePath ("" the animated object): Transform localPosition.x, .y or .z.</summary>
		public void SetCurve(string relativePath, Type type, string propertyName, AnimationCurve curve)
		{
			curves.Add((relativePath, propertyName, curve));
		}

		internal void Sample(Transform root, float time)
		{
			foreach (var c in curves)
			{
				Transform t = c.path.Length == 0 ? root : root.Find(c.path);
				if (t == null) continue;
				Vector3 p = t.localPosition;
				float v = c.curve.Evaluate(time);
				if (c.property == "localPosition.x") p.x = v; else if (c.property == "localPosition.y") p.y = v; else if (c.property == "localPosition.z") p.z = v;
				t.localPosition = p;
			}
		}
	}

	public class AnimationState
	{
		internal AnimationClip clipField;
		public string name { get; internal set; }
		public bool enabled { get; set; }
		public float time { get; set; }
		public float speed { get; set; }
		public float weight { get; set; }
		public WrapMode wrapMode { get; set; }
		public int layer { get; set; }
		public AnimationClip clip { get { return clipField; } }
		public float length { get { return clipField.length; } }
		public float normalizedTime { get { return length > 0 ? time / length : 0f; } set { time = value * length; } }
	}

	/// <summary>Legacy Animation: clips by name that play for their length (scaled time) and then stop, or loop; their curves move the animated transforms.</summary>
	public class Animation : Behaviour, IEnumerable
	{
		static readonly List<Animation> active = new List<Animation>();
		readonly List<AnimationState> states = new List<AnimationState>();
		readonly List<string> queue = new List<string>();
		public AnimationClip clip;
		public bool playAutomatically = true;
		public WrapMode wrapMode;

		public AnimationState this[string name] { get { return states.FirstOrDefault(s => s.name == name); } }
		public AnimationClip GetClip(string name) { AnimationState s = this[name]; return s == null ? null : s.clip; }
		public int GetClipCount() { return states.Count; }
		public IEnumerator GetEnumerator() { return states.ToList().GetEnumerator(); }

		public void AddClip(AnimationClip c, string name)
		{
			states.RemoveAll(s => s.name == name);
			states.Add(new AnimationState { clipField = c, name = name, speed = 1f, weight = 1f, wrapMode = c.wrapMode });
			if (clip == null) clip = c;
		}

		public bool isPlaying { get { return states.Any(s => s.enabled); } }
		public bool IsPlaying(string name) { AnimationState s = this[name]; return s != null && s.enabled; }

		public bool Play() { return clip != null && Play(clip.name); }
		public bool Play(PlayMode mode) { return Play(); }
		public bool Play(string name) { return Play(name, PlayMode.StopSameLayer); }
		public bool Play(string name, PlayMode mode)
		{
			AnimationState s = this[name];
			if (s == null) { Debug.LogWarning("The animation state " + name + " could not be played because it couldn't be found!"); return false; }
			foreach (AnimationState o in states) if (o != s && (mode == PlayMode.StopAll || o.layer == s.layer)) { o.enabled = false; o.time = 0f; }
			s.enabled = true;
			if (!active.Contains(this)) active.Add(this);
			return true;
		}
		public bool Play(string name, AnimationPlayMode mode)
		{
			if (mode == AnimationPlayMode.Queue) { PlayQueued(name); return this[name] != null; }
			return Play(name);
		}
		public AnimationState PlayQueued(string name) { return PlayQueued(name, QueueMode.CompleteOthers); }
		public AnimationState PlayQueued(string name, QueueMode mode)
		{
			AnimationState s = this[name];
			if (s == null) return null;
			if (mode == QueueMode.PlayNow || !isPlaying) Play(name);
			else queue.Add(name);
			return s;
		}
		public void CrossFade(string name) { Play(name); }
		/// <summary>
		/// The fade length is ignored here: the clip starts at full weight and the others on its
		/// layer stop at once, whereas Unity blends over that time.
		/// </summary>
		public void CrossFade(string name, float fadeLength) { Play(name); }
		public void Stop() { foreach (AnimationState s in states) { s.enabled = false; s.time = 0f; } queue.Clear(); }
		public void Stop(string name) { AnimationState s = this[name]; if (s != null) { s.enabled = false; s.time = 0f; } }
		public void Rewind() { foreach (AnimationState s in states) s.time = 0f; }
		public void Rewind(string name) { AnimationState s = this[name]; if (s != null) s.time = 0f; }
		/// <summary>
		/// Does nothing here, whereas Unity applies the current states' curves at once; in this
		/// stub, curves are sampled only in StepAll.
		/// </summary>
		public void Sample() { }

		internal static void ResetAll() { active.Clear(); }

		internal static void StepAll(float dt)
		{
			foreach (Animation a in active.ToArray())
			{
				if (a.destroyed) { active.Remove(a); continue; }
				if (!a.enabled || !a.gameObject.activeInHierarchy) continue;
				foreach (AnimationState s in a.states.Where(x => x.enabled).ToArray())
				{
					s.time += dt * s.speed;
					WrapMode w = s.wrapMode != WrapMode.Default ? s.wrapMode : a.wrapMode;
					// The playing clips' curves move their transforms each frame, a clip that ends at its last value.
					s.clip.Sample(a.transform, w == WrapMode.Loop ? Mathf.Repeat(s.time, s.length) : Mathf.Clamp(s.time, 0f, s.length));
					// PingPong plays on here but is sampled clamped, so it holds the last value
					// instead of running back as in Unity.
					if (w == WrapMode.Loop || w == WrapMode.PingPong || w == WrapMode.ClampForever) continue;
					if ((s.speed >= 0 && s.time >= s.length) || (s.speed < 0 && s.time <= 0f)) { s.enabled = false; s.time = 0f; }
				}
				if (!a.isPlaying && a.queue.Count > 0) { string next = a.queue[0]; a.queue.RemoveAt(0); a.Play(next); }
				if (!a.isPlaying) active.Remove(a);
			}
		}
	}

	public class Collider : Component
	{
		public bool enabled = true;
		public bool isTrigger;
		public virtual Bounds bounds { get { return Physics.WorldBox(transform, new Bounds(Vector3.zero, Vector3.one)); } }
		public Rigidbody attachedRigidbody
		{
			get { for (Transform t = transform; t != null; t = t.parent) { Rigidbody r = t.GetComponent<Rigidbody>(); if (r != null) return r; } return null; }
		}
		public bool Raycast(Ray ray, out RaycastHit hit, float distance)
		{
			hit = new RaycastHit();
			float d;
			if (!bounds.IntersectRay(ray, out d) || d > distance) return false;
			// The normal is left zero here, whereas Unity fills in the surface normal.
			hit = new RaycastHit { collider = this, distance = d, point = ray.GetPoint(d) };
			return true;
		}
	}

	public class BoxCollider : Collider
	{
		public Vector3 center = Vector3.zero, size = Vector3.one;
		/// <summary>
		/// A rotated box counts as the axis-aligned box around it, so hits and overlaps can come
		/// where Unity's would miss.
		/// </summary>
		public override Bounds bounds { get { return Physics.WorldBox(transform, new Bounds(center, size)); } }
	}

	public class SphereCollider : Collider
	{
		public Vector3 center = Vector3.zero;
		public float radius = 0.5f;
		/// <summary>
		/// The sphere is treated as its bounding cube, so rays and overlaps near the corners hit
		/// here but not in Unity.
		/// </summary>
		public override Bounds bounds { get { return Physics.WorldBox(transform, new Bounds(center, Vector3.one * radius * 2f)); } }
	}

	public class Rigidbody : Component
	{
		public bool isKinematic, useGravity = true;
		public float mass = 1f;
		/// <summary>
		/// Nothing moves a body here: velocity, angular velocity and gravity have no effect, unlike
		/// in Unity's simulation.
		/// </summary>
		public Vector3 velocity, angularVelocity;
	}

	public struct RaycastHit
	{
		public Collider collider { get; set; }
		public Vector3 point { get; set; }
		public Vector3 normal { get; set; }
		public float distance { get; set; }
		public Transform transform { get { return collider == null ? null : collider.transform; } }
		public Rigidbody rigidbody { get { return collider == null ? null : collider.attachedRigidbody; } }
	}

	/// <summary>Plain axis-aligned boxes: ray casts, and trigger enter and exit in each fixed step.</summary>
	public static class Physics
	{
		static readonly HashSet<Tuple<Collider, Collider>> touching = new HashSet<Tuple<Collider, Collider>>();

		internal static void Reset() { touching.Clear(); }

		/// <summary>The world box around a local box, through the object's position, rotation and scale.</summary>
		internal static Bounds WorldBox(Transform t, Bounds local)
		{
			Vector3 min = local.min, max = local.max;
			var b = new Bounds(t.TransformPoint(local.center), Vector3.zero);
			for (int i = 0; i < 8; i++)
				b.Encapsulate(t.TransformPoint(new Vector3((i & 1) == 0 ? min.x : max.x, (i & 2) == 0 ? min.y : max.y, (i & 4) == 0 ? min.z : max.z)));
			return b;
		}

		static Collider[] Live()
		{
			return Player.objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<Collider>()).Where(c => c.enabled && !c.destroyed).ToArray();
		}

		public static bool Raycast(Ray ray, out RaycastHit hit) { return Raycast(ray, out hit, Mathf.Infinity); }
		/// <summary>
		/// The mask -1 takes every layer, Ignore Raycast included, unlike Unity's default mask,
		/// which leaves that layer out.
		/// </summary>
		public static bool Raycast(Ray ray, out RaycastHit hit, float distance) { return Raycast(ray, out hit, distance, -1); }
		public static bool Raycast(Ray ray, out RaycastHit hit, float distance, int layerMask)
		{
			hit = new RaycastHit();
			bool found = false;
			foreach (Collider c in Live())
			{
				if ((layerMask & (1 << c.gameObject.layer)) == 0) continue;
				RaycastHit h;
				if (c.Raycast(ray, out h, distance) && (!found || h.distance < hit.distance)) { hit = h; found = true; }
			}
			return found;
		}
		public static bool Raycast(Vector3 origin, Vector3 direction, float distance) { RaycastHit h; return Raycast(new Ray(origin, direction), out h, distance); }

		/// <summary>Colliders whose boxes start to overlap get OnTriggerEnter, and OnTriggerExit when they part,
		/// where one is a trigger and one has a Rigidbody, as in Unity.</summary>
		internal static void Step()
		{
			Collider[] all = Live();
			var boxes = all.Select(c => c.bounds).ToArray();
			var now = new HashSet<Tuple<Collider, Collider>>();
			for (int i = 0; i < all.Length; i++)
				for (int j = i + 1; j < all.Length; j++)
				{
					Collider a = all[i], b = all[j];
					if (!(a.isTrigger || b.isTrigger) || !boxes[i].Intersects(boxes[j])) continue;
					Rigidbody ra = a.attachedRigidbody, rb = b.attachedRigidbody;
					if ((ra == null && rb == null) || (ra != null && ra == rb)) continue;
					now.Add(Tuple.Create(a, b));
				}
			// Only enter and exit are sent here; Unity also sends OnTriggerStay in each step while
			// the pair overlaps.
			foreach (var pair in now.Where(p => !touching.Contains(p)).ToArray()) Send(pair, "OnTriggerEnter");
			foreach (var pair in touching.Where(p => !now.Contains(p)).ToArray()) Send(pair, "OnTriggerExit");
			touching.Clear();
			touching.UnionWith(now);
		}

		static void Send(Tuple<Collider, Collider> pair, string message)
		{
			Deliver(pair.Item1, pair.Item2, message);
			Deliver(pair.Item2, pair.Item1, message);
		}

		static void Deliver(Collider self, Collider other, string message)
		{
			if (self.destroyed || other.destroyed) return;
			foreach (MonoBehaviour mb in self.gameObject.components.OfType<MonoBehaviour>().ToArray())
				if (!mb.destroyed) Player.Message(mb, message, other, true);
		}
	}

	public class GUIContent
	{
		public string text = string.Empty;
		public Texture image;
		public GUIContent() { }
		public GUIContent(string text) { this.text = text; }
		public GUIContent(Texture image) { this.image = image; }
	}

	public enum ScaleMode { StretchToFill, ScaleAndCrop, ScaleToFit }

	public static class GUI
	{
		public static Color color = Color.white;
		public static int depth;
		public static bool enabled = true;
		public static void DrawTexture(Rect position, Texture image) { }
		public static void DrawTexture(Rect position, Texture image, ScaleMode mode) { }
		public static void Label(Rect position, string text) { }
	}
}
