// Engine stand-in (UnityEngine): the player loop that a host drives. Scenes come from builders the host registers;
// frames run on a simulated clock, so runs and tests repeat exactly and need no waiting.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Player
	{
		/// <summary>Seconds that one frame advances the clock (before timeScale).</summary>
		public static float FrameStep = 0.02f;
		/// <summary>Where the game's logs and the stand-ins' records go.</summary>
		public static TextWriter Out = Console.Out;
		/// <summary>Errors and exceptions logged since the last reset.</summary>
		public static readonly List<string> Errors = new List<string>();
		/// <summary>What the stand-ins recorded (dialogs, URLs opened, analytics events...) since the last reset.</summary>
		public static readonly List<string> Records = new List<string>();

		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
		internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
		internal static readonly List<InvokeEntry> invokes = new List<InvokeEntry>();
		static readonly List<MonoBehaviour> startQueue = new List<MonoBehaviour>();
		static readonly List<KeyValuePair<Object, float>> destroyQueue = new List<KeyValuePair<Object, float>>();
		static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		static readonly List<Action> frameHooks = new List<Action>();
		static readonly Dictionary<string, MethodInfo> methodCache = new Dictionary<string, MethodInfo>();
		internal static bool buildingAsset;
		static bool loadingScene;
		static readonly List<GameObject> loadedObjects = new List<GameObject>();
		static string pendingScene;

		internal class InvokeEntry
		{
			public MonoBehaviour owner; public string method; public float time, rate;
		}

		/// <summary>Clears every object, scene, queue and setting, for a fresh start.</summary>
		public static void Reset(string dataPath)
		{
			// As when the app quits: every script gets OnDisable and OnDestroy.
			foreach (GameObject go in objects.ToArray()) if (go.transform.parent == null) DestroyNow(go);
			objects.Clear(); behaviours.Clear(); coroutines.Clear(); invokes.Clear(); startQueue.Clear();
			destroyQueue.Clear(); scenes.Clear(); frameHooks.Clear(); Errors.Clear(); Records.Clear(); loadedObjects.Clear();
			pendingScene = null; loadingScene = false; buildingAsset = false;
			Time.Reset(); Input.Reset(); Resources.Reset(); Screen.Reset(); TouchScreenKeyboard.Reset(); Physics.Reset(); Animation.ResetAll();
			// A fixed seed makes every run draw the same numbers, unlike Unity, which seeds Random
			// differently at each start.
			Random.seed = 0;
			Application.Reset(dataPath);
			PlayerPrefs.Load();
		}

		public static void RegisterScene(string name, Action build) { scenes[name] = build; }
		public static bool HasScene(string name) { return scenes.ContainsKey(name); }
		/// <summary>Runs once per frame after the Input update, before the scripts (the host's input feed).</summary>
		public static void AddFrameHook(Action hook) { frameHooks.Add(hook); }

		/// <summary>Builds a prefab: objects made inside are assets, outside the scene, and get no life-cycle calls.</summary>
		public static GameObject CreateAsset(Func<GameObject> build)
		{
			bool was = buildingAsset;
			buildingAsset = true;
			try { return build(); }
			finally { buildingAsset = was; }
		}

		public static void Record(string line)
		{
			Records.Add(line);
			Out.WriteLine("[" + line + "]");
		}

		internal static void Log(string kind, string message)
		{
			if (kind == "Error" || kind == "Exception") Errors.Add(message);
			Out.WriteLine(kind == "Log" ? message : kind + ": " + message);
		}

		// ---------------------------------------------------------------- scenes

		internal static void RequestScene(string name)
		{
			if (!scenes.ContainsKey(name)) { Debug.LogError("Level '" + name + "' couldn't be loaded because it has not been added to the build settings."); return; }
			pendingScene = name;
		}

		/// <summary>Unloads the current scene (all but the objects kept on load) and builds the named one.</summary>
		public static void LoadScene(string name)
		{
			pendingScene = null;
			foreach (GameObject go in objects.ToArray())
				if (go.transform.parent == null && !go.keepOnLoad) DestroyNow(go);
			Application.loadedLevelName = name;
			Time.OnLevelLoad();
			Out.WriteLine("-- scene " + name + " --");
			loadingScene = true;
			loadedObjects.Clear();
			try { scenes[name](); }
			finally { loadingScene = false; }
			foreach (GameObject go in loadedObjects.ToArray())
				if (!go.destroyed && go.activeInHierarchy)
					foreach (MonoBehaviour mb in go.components.OfType<MonoBehaviour>().ToArray()) Activate(mb);
			loadedObjects.Clear();
		}

		// ---------------------------------------------------------------- frames

		public static void Frames(int count) { for (int i = 0; i < count; i++) Frame(); }

		/// <summary>Runs frames until the predicate holds or the limit is reached; true when it held.</summary>
		public static bool RunUntil(Func<bool> done, int maxFrames)
		{
			for (int i = 0; i < maxFrames; i++)
			{
				if (done()) return true;
				Frame();
			}
			return done();
		}

		public static void Frame()
		{
			Time.Advance(FrameStep);
			Input.BeginFrame();
			foreach (Action hook in frameHooks.ToArray()) hook();
			RunStarts();
			while (Time.FixedStepDue())
			{
				Time.inFixedStep = true;
				Broadcast("FixedUpdate");
				Physics.Step();
				Time.inFixedStep = false;
			}
			Broadcast("Update");
			RunInvokes();
			RunCoroutines();
			Animation.StepAll(Time.deltaTime);
			Broadcast("LateUpdate");
			Renderer.UpdateVisibility();
			// OnGUI gets one call per frame here, with no event; Unity calls it at least twice a
			// frame, once for layout and once for repaint, and again for each input event.
			Broadcast("OnGUI");
			RunDestroys();
			if (pendingScene != null) LoadScene(pendingScene);
		}

		static void RunStarts()
		{
			while (startQueue.Count > 0)
			{
				MonoBehaviour[] batch = startQueue.ToArray();
				startQueue.Clear();
				foreach (MonoBehaviour mb in batch)
				{
					mb.startQueued = false;
					if (mb.destroyed || mb.started || !mb.live) continue;
					mb.started = true;
					Message(mb, "Start", null, false);
				}
			}
		}

		/// <summary>
		/// Scripts get each message in the order they were attached; any script execution order set
		/// in Unity's project settings has no effect here.
		/// </summary>
		static void Broadcast(string message)
		{
			foreach (MonoBehaviour mb in behaviours.ToArray())
				if (mb.live && mb.started && !mb.destroyed) Message(mb, message, null, false);
		}

		/// <summary>Sends a message to every live script, such as OnApplicationPause from the host.</summary>
		public static void SendToAll(string message, object value)
		{
			foreach (MonoBehaviour mb in behaviours.ToArray())
				if (mb.live && !mb.destroyed) Message(mb, message, value, true);
		}

		static void RunInvokes()
		{
			foreach (InvokeEntry e in invokes.ToArray())
			{
				if (e.owner.destroyed) { invokes.Remove(e); continue; }
				if (Time.time < e.time || !e.owner.gameObject.activeInHierarchy) continue;
				if (e.rate > 0f) e.time += e.rate; else invokes.Remove(e);
				if (!Message(e.owner, e.method, null, false))
					Debug.LogError("Trying to Invoke method: " + e.owner.GetType().Name + "." + e.method + " couldn't be called.");
			}
		}

		static void RunCoroutines()
		{
			foreach (Coroutine c in coroutines.ToArray())
			{
				if (c.done) continue;
				if (c.owner.destroyed || !c.owner.gameObject.activeInHierarchy) { c.done = true; continue; }
				if (c.steppedFrame != Time.frameCount && c.Ready) c.Step();
			}
			coroutines.RemoveAll(c => c.done);
		}

		static void RunDestroys()
		{
			foreach (var pair in destroyQueue.ToArray())
			{
				if (pair.Value > Time.time) continue;
				destroyQueue.Remove(pair);
				DestroyNow(pair.Key);
			}
		}

		// ---------------------------------------------------------------- life cycle

		internal static void Register(GameObject go)
		{
			if (go.isAsset) return;
			objects.Add(go);
			if (loadingScene) loadedObjects.Add(go);
		}

		internal static Component Attach(GameObject go, Component c)
		{
			c.owner = go;
			go.components.Add(c);
			MonoBehaviour mb = c as MonoBehaviour;
			if (mb == null) return c;
			Serializer.ApplyDefaults(mb);
			if (go.isAsset) return c;
			behaviours.Add(mb);
			if (!loadingScene && go.activeInHierarchy) Activate(mb);
			return c;
		}

		/// <summary>Awake once, then OnEnable when enabled; Start is queued for the next frame.</summary>
		internal static void Activate(MonoBehaviour mb)
		{
			if (mb.destroyed || mb.owner.isAsset || !mb.owner.activeInHierarchy) return;
			if (!mb.awoken)
			{
				mb.awoken = true;
				Message(mb, "Awake", null, false);
				if (mb.destroyed || !mb.owner.activeInHierarchy) return;
			}
			if (!mb.enabledField || mb.live) return;
			mb.live = true;
			Message(mb, "OnEnable", null, false);
			if (!mb.started && !mb.startQueued) { mb.startQueued = true; startQueue.Add(mb); }
		}

		internal static void Deactivate(MonoBehaviour mb)
		{
			if (!mb.live) return;
			mb.live = false;
			Message(mb, "OnDisable", null, false);
		}

		internal static void ActiveChanged(GameObject go, bool before)
		{
			if (go.isAsset || go.activeInHierarchy == before) return;
			if (loadingScene) return;
			foreach (Transform t in Subtree(go.transform))
				foreach (MonoBehaviour mb in t.gameObject.components.OfType<MonoBehaviour>().ToArray())
				{
					if (t.gameObject.activeInHierarchy) Activate(mb);
					else
					{
						Deactivate(mb);
						StopCoroutines(mb, c => true);
					}
				}
		}

		internal static IEnumerable<Transform> Subtree(Transform t)
		{
			yield return t;
			foreach (Transform c in t.children.ToArray())
				foreach (Transform d in Subtree(c)) yield return d;
		}

		internal static void ScheduleDestroy(Object obj, float delay)
		{
			if (ReferenceEquals(obj, null) || obj.destroyed) return;
			destroyQueue.Add(new KeyValuePair<Object, float>(obj, Time.time + delay));
		}

		internal static void DestroyNow(Object obj)
		{
			if (ReferenceEquals(obj, null) || obj.destroyed) return;
			GameObject go = obj as GameObject;
			if (go != null)
			{
				foreach (Transform t in Subtree(go.transform).Reverse().ToArray())
				{
					foreach (Component c in t.gameObject.components.ToArray()) DestroyComponent(c);
					t.gameObject.destroyed = true;
					objects.Remove(t.gameObject);
				}
				if (go.transform.parentField != null) go.transform.parentField.children.Remove(go.transform);
				return;
			}
			Component comp = obj as Component;
			if (comp != null)
			{
				DestroyComponent(comp);
				comp.owner.components.Remove(comp);
				return;
			}
			obj.destroyed = true;
		}

		static void DestroyComponent(Component c)
		{
			MonoBehaviour mb = c as MonoBehaviour;
			if (mb != null)
			{
				Deactivate(mb);
				if (mb.awoken) Message(mb, "OnDestroy", null, false);
				behaviours.Remove(mb);
				StopCoroutines(mb, x => true);
				invokes.RemoveAll(i => i.owner == mb);
			}
			c.destroyed = true;
		}

		// ---------------------------------------------------------------- coroutines and invokes

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string name)
		{
			var c = new Coroutine(owner, routine, name);
			if (!owner.gameObject.activeInHierarchy)
			{
				Debug.LogError("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
				c.done = true;
				return c;
			}
			coroutines.Add(c);
			c.Step();
			return c;
		}

		internal static void StopCoroutines(MonoBehaviour owner, Func<Coroutine, bool> which)
		{
			foreach (Coroutine c in coroutines) if (c.owner == owner && which(c)) c.done = true;
		}

		internal static void AddInvoke(MonoBehaviour owner, string method, float delay, float rate)
		{
			invokes.Add(new InvokeEntry { owner = owner, method = method, time = Time.time + delay, rate = rate });
		}

		// ---------------------------------------------------------------- messages

		/// <summary>Calls a script's method by name, private ones too; an IEnumerator result runs as a coroutine.</summary>
		internal static bool Message(MonoBehaviour mb, string name, object value, bool withValue)
		{
			MethodInfo m = FindMethod(mb.GetType(), name, withValue);
			if (m == null) return false;
			ParameterInfo[] p = m.GetParameters();
			if (p.Length == 1 && value != null && !p[0].ParameterType.IsInstanceOfType(value)) return false;
			object result = Invoke(mb, m, value);
			if (result is IEnumerator && !mb.destroyed) StartCoroutine(mb, (IEnumerator)result, name);
			return true;
		}

		internal static object Invoke(object target, MethodInfo m, object value)
		{
			try
			{
				return m.Invoke(target, m.GetParameters().Length == 0 ? null : new[] { value });
			}
			catch (TargetInvocationException e)
			{
				Debug.LogException(e.InnerException ?? e);
			}
			catch (ArgumentException e)
			{
				Debug.LogException(e);
			}
			return null;
		}

		internal static MethodInfo FindMethod(Type type, string name, bool withValue)
		{
			string key = type.FullName + ":" + name + ":" + withValue;
			MethodInfo found;
			if (methodCache.TryGetValue(key, out found)) return found;
			const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
			for (Type t = type; t != null && found == null; t = t.BaseType)
			{
				MethodInfo[] all = t.GetMethods(flags).Where(x => x.Name == name && x.GetParameters().Length <= 1).ToArray();
				found = all.FirstOrDefault(x => x.GetParameters().Length == (withValue ? 1 : 0)) ?? all.FirstOrDefault();
			}
			methodCache[key] = found;
			return found;
		}

		internal static Type FindType(string name)
		{
			foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies())
			{
				Type t = a.GetTypes().FirstOrDefault(x => x.Name == name && typeof(Component).IsAssignableFrom(x));
				if (t != null) return t;
			}
			throw new ArgumentException("Can't add component because class '" + name + "' doesn't exist!");
		}

		// ---------------------------------------------------------------- Instantiate

		internal static Object Clone(Object original, Vector3? position, Quaternion? rotation)
		{
			if (ReferenceEquals(original, null) || original.destroyed) throw new ArgumentException("The Object you want to instantiate is null.");
			GameObject go = original as GameObject ?? (original is Component ? ((Component)original).gameObject : null);
			if (go == null) return original.CloneAsset();
			var map = new Dictionary<Object, Object>();
			bool wasAsset = buildingAsset;
			buildingAsset = false;
			GameObject copy;
			try
			{
				copy = CloneTree(go.transform, null, map).gameObject;
				foreach (var pair in map.ToArray())
					if (pair.Key is Component && !(pair.Key is Transform)) Serializer.CopyFields((Component)pair.Key, (Component)pair.Value, map);
			}
			finally { buildingAsset = wasAsset; }
			copy.name = go.name + "(Clone)";
			if (position.HasValue) { copy.transform.position = position.Value; copy.transform.rotation = rotation.Value; }
			if (!loadingScene)
				foreach (Transform t in Subtree(copy.transform).ToArray())
					if (t.gameObject.activeInHierarchy)
						foreach (MonoBehaviour mb in t.gameObject.components.OfType<MonoBehaviour>().ToArray()) Activate(mb);
			return original is GameObject ? (Object)copy : map[original];
		}

		static Transform CloneTree(Transform source, Transform parent, Dictionary<Object, Object> map)
		{
			var go = new GameObject(source.name);
			go.tag = source.gameObject.tag;
			go.layer = source.gameObject.layer;
			go.activeSelfField = source.gameObject.activeSelfField;
			Transform t = go.transform;
			if (parent != null) { t.parentField = parent; parent.children.Add(t); }
			t.localPosition = source.localPosition; t.localRotation = source.localRotation; t.localScale = source.localScale;
			map[source.gameObject] = go; map[source] = t;
			foreach (Component c in source.gameObject.components)
			{
				if (c is Transform) continue;
				var cc = (Component)Activator.CreateInstance(c.GetType(), true);
				cc.owner = go;
				go.components.Add(cc);
				if (cc is MonoBehaviour) { behaviours.Add((MonoBehaviour)cc); ((MonoBehaviour)cc).enabledField = ((MonoBehaviour)c).enabledField; }
				map[c] = cc;
			}
			foreach (Transform child in source.children) CloneTree(child, t, map);
			return t;
		}
	}
}
