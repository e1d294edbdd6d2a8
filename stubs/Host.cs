// Stand-in for the Unity engine's player loop, with a small host API that is not Unity's: the
// start and the tests reset the engine, register scene builders and assets, set input and the
// screen, and run frames. A frame runs Start for new scripts, FixedUpdate at 0.02 s steps of
// scaled time (trigger checks after each), Update, coroutines, LateUpdate, then the destroys and
// the level load that the frame asked for. Time is simulated: a frame is a fixed step.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace UnityEngine
{
	public static class Host
	{
		public static float frameStep = 0.02f;
		public static Action<string> log = Console.WriteLine;
		public static readonly List<string> errors = new List<string>();
		public static bool quit;

		static readonly List<GameObject> objects = new List<GameObject>();
		static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		static readonly Dictionary<string, Object> assets = new Dictionary<string, Object>();
		static readonly List<Coroutine> coroutines = new List<Coroutine>();
		static readonly List<KeyValuePair<Object, float>> toDestroy = new List<KeyValuePair<Object, float>>();
		static readonly List<KeyValuePair<float, Action>> later = new List<KeyValuePair<float, Action>>();
		static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
		static string levelToLoad;
		static float fixedAccumulator;
		internal static bool building;

		// Host API -------------------------------------------------------------------------

		public static void Reset()
		{
			foreach (GameObject go in objects.ToArray())
				if (go.transform.parent == null) DestroyNow(go);
			objects.Clear(); scenes.Clear(); assets.Clear(); coroutines.Clear(); toDestroy.Clear(); later.Clear();
			errors.Clear();
			levelToLoad = null; fixedAccumulator = 0; building = false; quit = false;
			Time.Reset();
			Input.Reset();
			Screen.width = 1280; Screen.height = 720;
			Application.loadedLevelName = null;
			PlayerPrefs.Open(null);
			QualitySettings.names = new string[0]; QualitySettings.level = 0;
			RenderSettings.Reset();
			AudioListener.pause = false;
			Random.generator = new System.Random(0);
			Physics.Reset();
		}

		public static void RegisterScene(string name, Action builder) { scenes[name] = builder; }

		// Assets are made inside this call, so that their scripts do not wake.
		public static void BuildAssets(Action build)
		{
			bool was = building;
			building = true;
			try { build(); }
			finally { building = was; }
		}

		public static void RegisterAsset(string name, Object asset)
		{
			if (asset is GameObject go) MarkAsset(go);
			assets[name] = asset;
		}

		static void MarkAsset(GameObject go)
		{
			go.isAsset = true;
			objects.Remove(go);
			foreach (Transform child in go.transform.children) MarkAsset(child.gameObject);
		}

		internal static Object Asset(string name) { Object o; return assets.TryGetValue(name, out o) ? o : null; }

		// Builds the named scene now, as the first scene of the player is loaded.
		public static void LoadScene(string name)
		{
			if (!scenes.ContainsKey(name))
			{
				Debug.LogError("Level '" + name + "' couldn't be loaded because it has not been added to the build settings.");
				return;
			}
			foreach (GameObject go in objects.ToArray())
				if (go.transform.parent == null && !go.transform.root.gameObject.keep) DestroyNow(go);
			Application.loadedLevelName = name;
			Time.levelLoadTime = Time.time;
			log("Loaded level " + name);
			int first = objects.Count;
			building = true;
			try { scenes[name](); }
			finally { building = false; }
			foreach (GameObject go in objects.GetRange(first, objects.Count - first).ToArray())
				if (go.transform.parent == null && go.activeInHierarchy) Activate(go);
		}

		public static void RunFrames(int count) { for (int i = 0; i < count && !quit; i++) Frame(); }
		public static void RunSeconds(float seconds) { RunFrames((int)Math.Round(seconds / frameStep)); }

		public static void Frame()
		{
			Time.BeginFrame(frameStep);
			List<KeyValuePair<float, Action>> due = later.FindAll(p => p.Key <= Time.realtimeSinceStartup + 1e-5f);
			later.RemoveAll(due.Contains);
			foreach (KeyValuePair<float, Action> p in due) Guard(p.Value);

			List<MonoBehaviour> scripts = Live();
			foreach (MonoBehaviour mb in scripts)
				if (IsLive(mb) && !mb.started) { mb.started = true; Call(mb, "Start"); }

			fixedAccumulator += Time.deltaTime;
			// This loop runs as many fixed steps as the accumulated time gives. Unity caps the
			// scaled time a frame can feed to fixed steps at Time.maximumDeltaTime.
			while (fixedAccumulator >= Time.fixedDeltaTime - 1e-5f)
			{
				fixedAccumulator -= Time.fixedDeltaTime;
				Time.fixedTime += Time.fixedDeltaTime;
				foreach (MonoBehaviour mb in scripts) if (IsLive(mb) && mb.started) Call(mb, "FixedUpdate");
				Physics.CheckTriggers(objects);
			}
			foreach (MonoBehaviour mb in scripts) if (IsLive(mb) && mb.started) Call(mb, "Update");
			foreach (Coroutine c in coroutines.ToArray())
				if (coroutines.Contains(c) && c.resumeFrame <= Time.frameCount && Time.time >= c.resumeTime - 1e-5f) Advance(c);
			foreach (MonoBehaviour mb in scripts) if (IsLive(mb) && mb.started) Call(mb, "LateUpdate");

			DestroyDue();
			if (levelToLoad != null)
			{
				string level = levelToLoad;
				levelToLoad = null;
				LoadScene(level);
			}
			Input.EndFrame();
		}

		// Runs an action at the start of the first frame that much real time later: how a plug-in answers.
		public static void Later(float seconds, Action action) { later.Add(new KeyValuePair<float, Action>(Time.realtimeSinceStartup + seconds, action)); }

		public static void ApplicationPause(bool pause)
		{
			foreach (MonoBehaviour mb in Live()) if (IsLive(mb)) Call(mb, "OnApplicationPause", pause);
		}

		public static IEnumerable<GameObject> Objects() { return objects.ToArray(); }

		// Engine internals -----------------------------------------------------------------

		internal static void Register(GameObject go) { if (!go.isAsset) objects.Add(go); }
		internal static void RequestLevel(string name) { levelToLoad = name; }

		static List<MonoBehaviour> Live()
		{
			List<MonoBehaviour> list = new List<MonoBehaviour>();
			foreach (GameObject go in objects)
				foreach (Component c in go.components)
					if (c is MonoBehaviour mb && mb.live) list.Add(mb);
			return list;
		}

		static bool IsLive(MonoBehaviour mb) { return mb.live && !mb.destroyed && mb.gameObject.activeInHierarchy; }

		internal static void Activate(GameObject go)
		{
			if (building || go.isAsset || !go.activeInHierarchy) return;
			foreach (Component c in go.components.ToArray())
				if (c is MonoBehaviour mb && !mb.awake && !mb.destroyed) Wake(mb);
				else if (c is MonoBehaviour m && m.enabled && !m.live) SetLive(m, true);
			foreach (Transform child in go.transform.children.ToArray())
				if (child.gameObject.activeSelf) Activate(child.gameObject);
		}

		internal static void Wake(MonoBehaviour mb)
		{
			mb.awake = true;
			Call(mb, "Awake");
			if (mb.enabled && mb.gameObject.activeInHierarchy && !mb.destroyed) SetLive(mb, true);
		}

		internal static void Deactivate(GameObject go)
		{
			foreach (Transform child in go.transform.children.ToArray()) Deactivate(child.gameObject);
			foreach (Component c in go.components.ToArray())
				if (c is MonoBehaviour mb && mb.live) SetLive(mb, false);
		}

		internal static void SetLive(MonoBehaviour mb, bool value)
		{
			mb.live = value;
			if (value) Call(mb, "OnEnable");
			else
			{
				if (!mb.gameObject.activeInHierarchy || mb.destroyed) coroutines.RemoveAll(c => c.owner == mb);
				Call(mb, "OnDisable");
			}
		}

		internal static void QueueDestroy(Object obj, float delay) { toDestroy.Add(new KeyValuePair<Object, float>(obj, Time.time + delay)); }

		static void DestroyDue()
		{
			for (int guard = 0; guard < 100; guard++)
			{
				List<KeyValuePair<Object, float>> due = toDestroy.FindAll(p => p.Value <= Time.time + 1e-5f);
				if (due.Count == 0) return;
				toDestroy.RemoveAll(p => p.Value <= Time.time + 1e-5f);
				foreach (KeyValuePair<Object, float> p in due) DestroyNow(p.Key);
			}
		}

		static void DestroyNow(Object obj)
		{
			if (!obj) return;
			if (obj is GameObject go)
			{
				if (go.activeInHierarchy) Deactivate(go);
				foreach (Transform child in go.transform.children.ToArray()) DestroyNow(child.gameObject);
				foreach (Component c in go.components.ToArray())
				{
					if (c is MonoBehaviour mb && mb.awake) Call(mb, "OnDestroy");
					c.destroyed = true;
				}
				go.destroyed = true;
				go.transform.SetParentRaw(null);
				objects.Remove(go);
			}
			else if (obj is Transform t) DestroyNow(t.gameObject);
			else if (obj is Component c)
			{
				if (c is MonoBehaviour mb)
				{
					if (mb.live) { mb.destroyed = true; SetLive(mb, false); }
					if (mb.awake) Call(mb, "OnDestroy");
				}
				c.destroyed = true;
				c.gameObject.components.Remove(c);
			}
			else obj.destroyed = true;
			coroutines.RemoveAll(c => c.owner.destroyed);
		}

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
		{
			Coroutine c = new Coroutine { owner = owner, routine = routine };
			coroutines.Add(c);
			Advance(c);
			return c;
		}

		static void Advance(Coroutine c)
		{
			bool more = false;
			Guard(() => more = c.routine.MoveNext());
			if (!more) { coroutines.Remove(c); return; }
			c.resumeFrame = Time.frameCount + 1;
			// Every yield other than WaitForSeconds resumes in the next frame, including a yielded
			// Coroutine. Unity waits for a yielded coroutine to finish before it resumes.
			c.resumeTime = c.routine.Current is WaitForSeconds w ? Time.time + w.seconds : 0;
		}

		internal static bool Send(GameObject go, string method, object value)
		{
			if (!go.activeInHierarchy) return true;
			bool received = false;
			foreach (Component c in go.components.ToArray())
				if (c is MonoBehaviour mb && Find(mb.GetType(), method) != null)
				{
					received = true;
					Call(mb, method, value);
				}
			return received;
		}

		static void Call(MonoBehaviour mb, string method, object value = null)
		{
			MethodInfo m = Find(mb.GetType(), method);
			if (m == null) return;
			Guard(() =>
			{
				object result = Invoke(mb, m, value);
				// Here any message method that returns IEnumerator runs as a coroutine, Update
				// included. Unity does this only for Start and some event messages, and it rejects
				// Update as a coroutine.
				if (result is IEnumerator routine) StartCoroutine(mb, routine);
			});
		}

		static object Invoke(MonoBehaviour mb, MethodInfo m, object value)
		{
			try { return m.Invoke(mb, m.GetParameters().Length == 0 ? null : new object[] { value }); }
			catch (TargetInvocationException e) { ExceptionDispatchInfo.Capture(e.InnerException).Throw(); throw; }
		}

		// Unity logs an exception in a script and goes on with the frame.
		static void Guard(Action action)
		{
			try { action(); }
			catch (Exception e)
			{
				errors.Add(e.ToString());
				log(e.GetType().Name + ": " + e.Message + "\n" + e.StackTrace);
			}
		}

		static MethodInfo Find(Type type, string name)
		{
			MethodInfo found;
			if (methods.TryGetValue((type, name), out found)) return found;
			for (Type t = type; t != null && found == null; t = t.BaseType)
				foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (m.Name == name && m.GetParameters().Length <= 1) { found = m; break; }
			methods[(type, name)] = found;
			return found;
		}

		// Points the fields of a copied component at the copies of what they referenced.
		internal static void Remap(Component copy, Dictionary<Object, Object> map)
		{
			for (Type t = copy.GetType(); t != typeof(Component) && t != typeof(Behaviour) && t != typeof(MonoBehaviour); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					object v = f.GetValue(copy);
					Object mapped;
					if (v is Object o && map.TryGetValue(o, out mapped)) f.SetValue(copy, mapped);
					else if (v is Object[] array && Array.Exists(array, e => e != null && map.ContainsKey(e)))
					{
						Array copyArray = (Array)array.Clone();
						for (int i = 0; i < array.Length; i++)
							if (array[i] != null && map.TryGetValue(array[i], out mapped)) copyArray.SetValue(mapped, i);
						f.SetValue(copy, copyArray);
					}
				}
		}
	}
}
