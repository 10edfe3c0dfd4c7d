// Engine stand-in (UnityEngine): Time on a simulated clock, Screen, Input fed by the host, Application with the host's
// scene builders and settings, PlayerPrefs in a file, Resources from the game's Resources folder, Debug, SystemInfo,
// WWW over HttpClient and the on-screen keyboard.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Text;

namespace UnityEngine
{
	public static class Time
	{
		static float scaled, real, levelStart, delta, fixedClock;
		internal static bool inFixedStep;
		public static float timeScale = 1f;
		public static float fixedDeltaTime = 0.02f;
		public static float deltaTime { get { return inFixedStep ? fixedDeltaTime : delta; } }
		/// <summary>
		/// The plain frame delta is returned with no smoothing, unlike Unity, which averages it
		/// over recent frames.
		/// </summary>
		public static float smoothDeltaTime { get { return delta; } }
		public static float unscaledDeltaTime { get; private set; }
		public static float time { get { return scaled; } }
		public static float fixedTime { get { return fixedClock; } }
		public static float timeSinceLevelLoad { get { return scaled - levelStart; } }
		/// <summary>
		/// This counts simulated seconds, FrameStep per frame plus any Sleep, not the wall clock
		/// that Unity reads.
		/// </summary>
		public static float realtimeSinceStartup { get { return real; } }
		public static int frameCount { get; private set; }

		internal static void Reset() { scaled = real = levelStart = delta = fixedClock = 0f; timeScale = 1f; fixedDeltaTime = 0.02f; frameCount = 0; unscaledDeltaTime = 0f; }
		internal static void Advance(float step)
		{
			frameCount++;
			unscaledDeltaTime = step;
			delta = step * timeScale;
			scaled += delta;
			real += step;
		}
		internal static void OnLevelLoad() { levelStart = scaled; }
		/// <summary>Whether a fixed step is due, as Unity runs one per fixedDeltaTime of game time (so fewer in slow motion); moves the fixed clock on.</summary>
		internal static bool FixedStepDue()
		{
			if (fixedClock + fixedDeltaTime > scaled + 0.0001f) return false;
			fixedClock += fixedDeltaTime;
			return true;
		}
		/// <summary>Lets time pass without frames, as when the device sleeps or the app is in the background.</summary>
		public static void Sleep(float seconds) { real += seconds; }
	}

	public static class SleepTimeout { public const int NeverSleep = -1; public const int SystemSetting = -2; }
	public enum ScreenOrientation { Unknown, Portrait, PortraitUpsideDown, LandscapeLeft, LandscapeRight, AutoRotation, Landscape = 3 }

	public static class Screen
	{
		public static int width { get; private set; }
		public static int height { get; private set; }
		/// <summary>
		/// The value is fixed here, unlike Unity, which reports the device's real dpi.
		/// </summary>
		public static float dpi { get { return 160f; } }
		public static int sleepTimeout { get; set; }
		public static bool fullScreen { get; set; }
		public static ScreenOrientation orientation { get; set; }
		public static bool autorotateToPortrait { get; set; }
		public static bool autorotateToLandscapeLeft { get; set; }
		/// <summary>
		/// The new size shows at once here, while Unity switches resolution only after the current
		/// frame ends.
		/// </summary>
		public static void SetResolution(int w, int h, bool full) { width = w; height = h; fullScreen = full; }
		internal static void Reset() { width = 1280; height = 720; sleepTimeout = SleepTimeout.SystemSetting; }
	}

	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public struct Touch
	{
		public int fingerId { get; internal set; }
		public Vector2 position { get; internal set; }
		public Vector2 deltaPosition { get; internal set; }
		public float deltaTime { get; internal set; }
		public int tapCount { get; internal set; }
		public TouchPhase phase { get; internal set; }
	}

	public enum LocationServiceStatus { Stopped, Initializing, Running, Failed }
	public struct LocationInfo
	{
		public float latitude { get; internal set; }
		public float longitude { get; internal set; }
	}

	public class LocationService
	{
		/// <summary>Whether the player allowed location; off unless the host turns it on.</summary>
		public bool isEnabledByUser { get; set; }
		public LocationServiceStatus status { get; private set; }
		/// <summary>The position the device reports once started (set by the host).</summary>
		public LocationInfo lastData { get; private set; }
		public void SetPosition(float latitude, float longitude) { lastData = new LocationInfo { latitude = latitude, longitude = longitude }; }
		/// <summary>
		/// The status jumps straight to Running or Failed, where Unity passes through Initializing
		/// first; the accuracy and distance of the other overload are ignored.
		/// </summary>
		public void Start() { status = isEnabledByUser ? LocationServiceStatus.Running : LocationServiceStatus.Failed; }
		public void Start(float accuracy, float distance) { Start(); }
		public void Stop() { status = LocationServiceStatus.Stopped; }
	}

	/// <summary>One pointer (mouse and first touch together, as on a device) plus tilt and axes, fed by the host.</summary>
	public static class Input
	{
		static bool held, wasHeld, down, up;
		static Vector2 pointer, lastPointer;
		static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
		public static Vector3 acceleration { get; set; }
		public static LocationService location { get; private set; }
		public static bool multiTouchEnabled { get; set; }

		internal static void Reset()
		{
			held = wasHeld = down = up = false; pointer = lastPointer = Vector2.zero; axes.Clear();
			// A device at rest, lying flat face up, measures gravity only: (0, 0, -1).
			acceleration = new Vector3(0, 0, -1); location = new LocationService();
		}

		/// <summary>Puts the finger down (or moves it) at a screen point, pixels from the bottom left.</summary>
		public static void Press(Vector2 screenPoint) { held = true; pointer = screenPoint; }
		public static void Release() { held = false; }
		public static void SetAxis(string name, float value) { axes[name] = value; }

		internal static void BeginFrame()
		{
			down = held && !wasHeld;
			up = !held && wasHeld;
			wasHeld = held;
			if (!down) lastPointer = pointer;
		}

		public static Vector3 mousePosition { get { return new Vector3(pointer.x, pointer.y, 0f); } }
		public static bool GetMouseButtonDown(int button) { return button == 0 && down; }
		public static bool GetMouseButton(int button) { return button == 0 && held; }
		public static bool GetMouseButtonUp(int button) { return button == 0 && up; }
		public static float GetAxis(string name) { float v; return axes.TryGetValue(name, out v) ? v : 0f; }
		/// <summary>
		/// GetAxis and GetAxisRaw both return the host's value as set, with no smoothing, whereas
		/// Unity smooths GetAxis for keys and joysticks.
		/// </summary>
		public static float GetAxisRaw(string name) { return GetAxis(name); }

		/// <summary>
		/// At most one touch is ever reported, with tapCount always 1, and only mouse button 0
		/// responds, unlike Unity, which tracks several fingers, counts taps and reads other
		/// buttons.
		/// </summary>
		public static int touchCount { get { return held || up ? 1 : 0; } }
		public static Touch[] touches { get { return touchCount == 0 ? new Touch[0] : new[] { GetTouch(0) }; } }
		public static Touch GetTouch(int index)
		{
			if (index >= touchCount) throw new ArgumentException("Index out of bounds.");
			Vector2 delta = down ? Vector2.zero : pointer - lastPointer;
			TouchPhase phase = down ? TouchPhase.Began : up ? TouchPhase.Ended : delta == Vector2.zero ? TouchPhase.Stationary : TouchPhase.Moved;
			return new Touch { fingerId = 0, position = pointer, deltaPosition = delta, deltaTime = Time.deltaTime, tapCount = 1, phase = phase };
		}
	}

	public enum NetworkReachability { NotReachable = 0, ReachableViaCarrierDataNetwork = 1, ReachableViaLocalAreaNetwork = 2 }
	public enum RuntimePlatform { OSXEditor = 0, WindowsEditor = 7, IPhonePlayer = 8, Android = 11 }

	public static class Application
	{
		public static string loadedLevelName { get; internal set; }
		public static string persistentDataPath { get; private set; }
		/// <summary>
		/// Both paths are the same folder here, where Unity gives the cache its own location.
		/// </summary>
		public static string temporaryCachePath { get { return persistentDataPath; } }
		public static string dataPath { get { return AppContext.BaseDirectory; } }
		/// <summary>Online or not, as the host's setting says.</summary>
		public static NetworkReachability internetReachability { get; set; }
		public static RuntimePlatform platform { get { return RuntimePlatform.Android; } }
		public static bool isEditor { get { return false; } }
		public static bool isPlaying { get { return true; } }
		public static bool isMobilePlatform { get { return true; } }
		public static bool runInBackground { get; set; }
		public static int targetFrameRate { get; set; }
		public static bool isQuitRequested { get; private set; }

		internal static void Reset(string dataPath)
		{
			Directory.CreateDirectory(dataPath);
			persistentDataPath = dataPath;
			loadedLevelName = string.Empty;
			isQuitRequested = false;
		}

		/// <summary>Loads the scene at the end of the frame, through the builder the host registered.</summary>
		public static void LoadLevel(string name) { Player.RequestScene(name); }
		/// <summary>
		/// Nothing closes here: the request is only flagged and recorded, while in a built Unity
		/// player the app quits.
		/// </summary>
		public static void Quit() { isQuitRequested = true; Player.Record("Application.Quit"); }
		/// <summary>
		/// The URL is only recorded, never opened in a browser as Unity does.
		/// </summary>
		public static void OpenURL(string url) { Player.Record("Application.OpenURL " + url); }
	}

	public static class PlayerPrefs
	{
		static readonly Dictionary<string, object> values = new Dictionary<string, object>();
		static string FilePath { get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt"); } }

		internal static void Load()
		{
			values.Clear();
			if (!File.Exists(FilePath)) return;
			foreach (string line in File.ReadAllLines(FilePath))
			{
				string[] p = line.Split('\t');
				if (p.Length != 3) continue;
				string key = Uri.UnescapeDataString(p[1]), v = Uri.UnescapeDataString(p[2]);
				if (p[0] == "i") values[key] = int.Parse(v, CultureInfo.InvariantCulture);
				else if (p[0] == "f") values[key] = float.Parse(v, CultureInfo.InvariantCulture);
				else values[key] = v;
			}
		}

		public static void Save()
		{
			File.WriteAllLines(FilePath, values.Select(kv =>
				(kv.Value is int ? "i" : kv.Value is float ? "f" : "s") + "\t" + Uri.EscapeDataString(kv.Key) + "\t" +
				Uri.EscapeDataString(Convert.ToString(kv.Value, CultureInfo.InvariantCulture))));
		}

		/// <summary>
		/// Every set or delete writes the file at once, where Unity writes its prefs only on Save
		/// or when the app quits.
		/// </summary>
		static void Set(string key, object value) { values[key] = value; Save(); }
		public static void SetInt(string key, int value) { Set(key, value); }
		public static void SetFloat(string key, float value) { Set(key, value); }
		public static void SetString(string key, string value) { Set(key, value); }
		public static int GetInt(string key) { return GetInt(key, 0); }
		public static int GetInt(string key, int defaultValue) { object v; return values.TryGetValue(key, out v) && v is int ? (int)v : defaultValue; }
		public static float GetFloat(string key) { return GetFloat(key, 0f); }
		public static float GetFloat(string key, float defaultValue) { object v; return values.TryGetValue(key, out v) && v is float ? (float)v : defaultValue; }
		public static string GetString(string key) { return GetString(key, string.Empty); }
		public static string GetString(string key, string defaultValue) { object v; return values.TryGetValue(key, out v) && v is string ? (string)v : defaultValue; }
		public static bool HasKey(string key) { return values.ContainsKey(key); }
		public static void DeleteKey(string key) { values.Remove(key); Save(); }
		public static void DeleteAll() { values.Clear(); Save(); }
	}

	public class TextAsset : Object
	{
		public TextAsset(string name, byte[] bytes) { this.name = name; this.bytes = bytes; }
		public byte[] bytes { get; private set; }
		public string text { get { return new UTF8Encoding(false).GetString(bytes).TrimStart('\uFEFF'); } }
	}

	public static class Resources
	{
		static readonly Dictionary<string, Object> assets = new Dictionary<string, Object>();
		static readonly string[] textExtensions = { ".txt", ".xml", ".json", ".bytes", ".csv", ".html", ".htm", ".yaml" };
		/// <summary>The game's Resources folder; by default the one copied beside the program.</summary>
		public static string Root = Path.Combine(AppContext.BaseDirectory, "Resources");

		internal static void Reset() { assets.Clear(); }
		/// <summary>Prefabs and art that the host provides under a Resources path.</summary>
		public static void Register(string path, Object asset) { assets[path] = asset; }

		public static Object Load(string path) { return Load(path, typeof(Object)); }
		public static T Load<T>(string path) where T : Object { return (T)Load(path, typeof(T)); }
		public static Object Load(string path, Type type)
		{
			Object found;
			if (!assets.TryGetValue(path, out found))
			{
				// Only text files with these extensions are found on disk; other asset types load
				// only if the host registered them, unlike Unity, which loads any asset type.
				string file = textExtensions.Select(e => Path.Combine(Root, path + e)).FirstOrDefault(File.Exists);
				if (file == null) return null;
				found = new TextAsset(Path.GetFileName(path), File.ReadAllBytes(file));
				assets[path] = found;
			}
			return type.IsInstanceOfType(found) ? found : null;
		}
		/// <summary>
		/// The operation is done at once and frees nothing, unlike Unity's.
		/// </summary>
		public static AsyncOperation UnloadUnusedAssets() { return new AsyncOperation { isDone = true }; }
	}

	public static class Debug
	{
		/// <summary>
		/// This is always true, unlike Unity, where only development builds report true.
		/// </summary>
		public static bool isDebugBuild { get { return true; } }
		public static void Log(object message) { Player.Log("Log", Convert.ToString(message)); }
		public static void Log(object message, Object context) { Log(message); }
		public static void LogWarning(object message) { Player.Log("Warning", Convert.ToString(message)); }
		public static void LogWarning(object message, Object context) { LogWarning(message); }
		public static void LogError(object message) { Player.Log("Error", Convert.ToString(message)); }
		public static void LogError(object message, Object context) { LogError(message); }
		public static void LogException(Exception e) { Player.Log("Exception", e.GetType().Name + ": " + e.Message + "\n" + e.StackTrace); }
		public static void DrawLine(Vector3 start, Vector3 end) { }
		public static void DrawRay(Vector3 start, Vector3 dir) { }
	}

	public enum DeviceType { Unknown, Handheld, Console, Desktop }

	/// <summary>The stand-in device's details.</summary>
	public static class SystemInfo
	{
		public static string deviceModel { get { return "Stand-in device"; } }
		public static string deviceName { get { return Environment.MachineName; } }
		public static DeviceType deviceType { get { return DeviceType.Handheld; } }
		public static string deviceUniqueIdentifier { get { return "stand-in-device"; } }
		public static string operatingSystem { get { return Environment.OSVersion.ToString(); } }
		public static int systemMemorySize { get { return (int)(GC.GetGCMemoryInfo().TotalAvailableMemoryBytes / (1024 * 1024)); } }
		public static string processorType { get { return System.Runtime.InteropServices.RuntimeInformation.ProcessArchitecture.ToString(); } }
		public static int processorCount { get { return Environment.ProcessorCount; } }
		public static string graphicsDeviceName { get { return "Stand-in renderer"; } }
		public static string graphicsDeviceVersion { get { return "none"; } }
		public static int graphicsMemorySize { get { return 0; } }
		public static int graphicsPixelFillrate { get { return 0; } }
		public static int graphicsShaderLevel { get { return 0; } }
		public static int maxTextureSize { get { return 4096; } }
		public static bool supportsComputeShaders { get { return false; } }
		public static bool supports3DTextures { get { return false; } }
		public static bool supportsShadows { get { return false; } }
	}

	/// <summary>An HTTP request, made at once over HttpClient (the standard proxy setting applies), so it is done when yielded.</summary>
	public class WWW : IDisposable
	{
		static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(20) };
		public string url { get; private set; }
		public byte[] bytes { get; private set; }
		public string error { get; private set; }
		/// <summary>
		/// The request has already finished in the constructor, so this is always true; Unity's WWW
		/// downloads in the background and isDone stays false until it ends.
		/// </summary>
		public bool isDone { get { return true; } }
		public float progress { get { return 1f; } }
		public Dictionary<string, string> responseHeaders { get; private set; }
		public string text { get { return bytes == null ? string.Empty : Encoding.UTF8.GetString(bytes); } }
		public Texture2D texture { get { var t = new Texture2D(2, 2); t.LoadImage(bytes); return t; } }

		public WWW(string url) : this(url, null, null) { }
		public WWW(string url, byte[] postData) : this(url, postData, null) { }
		public WWW(string url, byte[] postData, Dictionary<string, string> headers)
		{
			this.url = url;
			responseHeaders = new Dictionary<string, string>();
			bytes = new byte[0];
			try
			{
				var request = new HttpRequestMessage(postData == null ? HttpMethod.Get : HttpMethod.Post, url);
				if (postData != null)
				{
					request.Content = new ByteArrayContent(postData);
					request.Content.Headers.TryAddWithoutValidation("Content-Type", "application/x-www-form-urlencoded");
				}
				if (headers != null) foreach (var h in headers) request.Headers.TryAddWithoutValidation(h.Key, h.Value);
				using (HttpResponseMessage response = client.Send(request))
				{
					bytes = response.Content.ReadAsByteArrayAsync().GetAwaiter().GetResult();
					foreach (var h in response.Headers) responseHeaders[h.Key.ToUpperInvariant()] = string.Join(",", h.Value);
					if (!response.IsSuccessStatusCode) error = (int)response.StatusCode + " " + response.ReasonPhrase;
				}
			}
			catch (Exception e)
			{
				error = e.InnerException != null ? e.InnerException.Message : e.Message;
			}
		}
		public static string EscapeURL(string s) { return System.Net.WebUtility.UrlEncode(s); }
		public static string UnEscapeURL(string s) { return System.Net.WebUtility.UrlDecode(s); }
		public void Dispose() { }
	}

	public enum TouchScreenKeyboardType { Default, ASCIICapable, NumbersAndPunctuation, URL, NumberPad, PhonePad, NamePhonePad, EmailAddress }

	/// <summary>The on-screen keyboard; the host types into the open one.</summary>
	public class TouchScreenKeyboard
	{
		public static TouchScreenKeyboard Current { get; private set; }
		public static bool hideInput { get; set; }
		public static bool isSupported { get { return true; } }
		public static bool visible { get { return Current != null && Current.active; } }
		public string text { get; set; }
		public bool active { get; set; }
		public bool done { get; private set; }
		public bool wasCanceled { get; private set; }
		public TouchScreenKeyboardType type { get; private set; }
		public bool secure { get; private set; }

		internal static void Reset() { Current = null; hideInput = false; }

		public static TouchScreenKeyboard Open(string text) { return Open(text, TouchScreenKeyboardType.Default); }
		public static TouchScreenKeyboard Open(string text, TouchScreenKeyboardType keyboardType, bool autocorrection = true, bool multiline = false, bool secure = false, bool alert = false, string textPlaceholder = "")
		{
			// Autocorrection, multiline, alert and placeholder are ignored and no keyboard is
			// shown; the host supplies the text through Type.
			Current = new TouchScreenKeyboard { text = text ?? string.Empty, active = true, type = keyboardType, secure = secure };
			return Current;
		}

		/// <summary>The player types text into the open keyboard and presses Done.</summary>
		public static bool Type(string typed)
		{
			if (Current == null || !Current.active) return false;
			Current.text = typed;
			Current.done = true;
			Current.active = false;
			return true;
		}
	}
}
