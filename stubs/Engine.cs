// Stand-in for the Unity engine's static services the scripts call: Time (simulated), Application
// (level loads at the end of the frame), Input and Screen (set by the host each frame),
// PlayerPrefs (kept in a file the host names), Resources (assets the host registers), SystemInfo
// (read from this machine), QualitySettings, RenderSettings, and the Android bridge, which throws
// as it does off a device.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Runtime.InteropServices;

namespace UnityEngine
{
	public static class Time
	{
		public static float deltaTime, time, fixedTime, realtimeSinceStartup, timeScale = 1, fixedDeltaTime = 0.02f;
		public static int frameCount;
		internal static float levelLoadTime;
		public static float timeSinceLevelLoad { get { return time - levelLoadTime; } }

		internal static void Reset() { deltaTime = time = fixedTime = realtimeSinceStartup = levelLoadTime = 0; timeScale = 1; fixedDeltaTime = 0.02f; frameCount = 0; }
		internal static void BeginFrame(float step)
		{
			frameCount++;
			realtimeSinceStartup += step;
			deltaTime = step * timeScale;
			time += deltaTime;
		}
	}

	public static class Application
	{
		public static string loadedLevelName;
		public static void LoadLevel(string name) { Host.RequestLevel(name); }
		public static void Quit() { PlayerPrefs.Save(); Host.quit = true; Host.log("Application.Quit"); }
		/// <summary>
		/// This stub only logs the address, whereas Unity opens it with the system's browser.
		/// </summary>
		public static void OpenURL(string url) { Host.log("OpenURL " + url); }
	}

	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public struct Touch
	{
		public int fingerId;
		public Vector2 position;
		public TouchPhase phase;
	}

	public enum KeyCode { None, C, L, P, Space }

	public static class Input
	{
		public static Touch[] touches = new Touch[0];
		public static Vector3 acceleration;
		static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
		static readonly HashSet<string> down = new HashSet<string>();

		/// <summary>
		/// GetKey is true only in the frame after Press, just as GetKeyDown is. Unity's GetKey
		/// stays true for as long as the key is held.
		/// </summary>
		public static bool GetKey(KeyCode key) { return down.Contains(key.ToString()); }
		public static bool GetKeyDown(KeyCode key) { return down.Contains(key.ToString()); }
		public static bool GetButtonDown(string name) { return down.Contains(name); }
		public static float GetAxis(string name) { float v; return axes.TryGetValue(name, out v) ? v : 0; }

		// Host API: a key or button is down for the next frame; an axis keeps its value.
		public static void Press(string name) { down.Add(name); }
		public static void SetAxis(string name, float value) { axes[name] = value; }

		internal static void Reset() { touches = new Touch[0]; acceleration = Vector3.zero; axes.Clear(); down.Clear(); }
		internal static void EndFrame()
		{
			down.Clear();
			List<Touch> held = new List<Touch>();
			foreach (Touch t in touches)
				if (t.phase != TouchPhase.Ended && t.phase != TouchPhase.Canceled)
					held.Add(new Touch { fingerId = t.fingerId, position = t.position, phase = TouchPhase.Stationary });
			touches = held.ToArray();
		}
	}

	public enum SleepTimeout { NeverSleep = -1 }

	public static class Screen
	{
		public static int width = 1280, height = 720;
		public static SleepTimeout sleepTimeout;
	}

	public static class PlayerPrefs
	{
		static readonly Dictionary<string, string> values = new Dictionary<string, string>();
		static string file;

		// Host API: prefs are read from and saved to this file; null keeps them in memory.
		public static void Open(string path)
		{
			file = path;
			values.Clear();
			if (path == null || !File.Exists(path)) return;
			foreach (string line in File.ReadAllLines(path))
			{
				int tab = line.IndexOf('\t');
				if (tab > 0) values[line.Substring(0, tab)] = line.Substring(tab + 1);
			}
		}

		public static bool HasKey(string key) { return values.ContainsKey(key); }
		public static int GetInt(string key) { return GetInt(key, 0); }
		public static int GetInt(string key, int defaultValue)
		{
			string v; int i;
			// A value stored with SetString is parsed here as well. Unity keeps int and string
			// prefs apart and gives the default for a key that holds a string.
			return values.TryGetValue(key, out v) && int.TryParse(v, NumberStyles.Integer, CultureInfo.InvariantCulture, out i) ? i : defaultValue;
		}
		public static string GetString(string key) { return GetString(key, ""); }
		public static string GetString(string key, string defaultValue) { string v; return values.TryGetValue(key, out v) ? v : defaultValue; }
		public static void SetInt(string key, int value) { values[key] = value.ToString(CultureInfo.InvariantCulture); }
		public static void SetString(string key, string value) { values[key] = value; }
		public static void DeleteAll() { values.Clear(); }

		public static void Save()
		{
			if (file == null) return;
			List<string> lines = new List<string>();
			foreach (KeyValuePair<string, string> pair in values) lines.Add(pair.Key + "\t" + pair.Value);
			File.WriteAllLines(file, lines);
		}
	}

	public static class Resources
	{
		public static Object Load(string path) { return Host.Asset(path); }
		/// <summary>
		/// This does nothing here, whereas Unity unloads assets that are no longer referenced.
		/// </summary>
		public static void UnloadUnusedAssets() { }
	}

	public static class SystemInfo
	{
		public static string operatingSystem { get { return RuntimeInformation.OSDescription; } }
		public static string deviceModel { get { return Read("/sys/class/dmi/id/product_name", RuntimeInformation.OSArchitecture.ToString()); } }
		// This machine has no graphics device, so the name is the one Unity gives without one.
		public static string graphicsDeviceName { get { return "Null Device"; } }

		static string Read(string path, string fallback)
		{
			try { return File.Exists(path) ? File.ReadAllText(path).Trim() : fallback; }
			catch (IOException) { return fallback; }
			catch (UnauthorizedAccessException) { return fallback; }
		}
	}

	public static class QualitySettings
	{
		public static string[] names = new string[0];
		internal static int level;
		public static int GetQualityLevel() { return level; }
		/// <summary>
		/// applyExpensiveChanges is ignored here. Unity uses it to decide whether to apply changes
		/// that can stall, such as anti-aliasing.
		/// </summary>
		public static void SetQualityLevel(int index, bool applyExpensiveChanges) { level = index; }
	}

	public enum FogMode { Linear = 1, Exponential = 2, ExponentialSquared = 3 }

	public static class RenderSettings
	{
		public static Color ambientLight, fogColor;
		public static bool fog;
		public static float fogDensity, fogStartDistance, fogEndDistance;
		public static FogMode fogMode;
		public static Material skybox;

		internal static void Reset()
		{
			ambientLight = new Color(0.2f, 0.2f, 0.2f, 1); fogColor = new Color(0.5f, 0.5f, 0.5f, 1);
			fog = false; fogDensity = 0.01f; fogStartDistance = 0; fogEndDistance = 300; fogMode = FogMode.ExponentialSquared;
			skybox = null;
		}
	}

	// Off a device there is no Android runtime: every call fails, as Unity's does in the editor.
	public class AndroidJavaObject
	{
		public AndroidJavaObject(string className, params object[] args) { throw new InvalidOperationException("no Android runtime: " + className); }
		public T Call<T>(string methodName, params object[] args) { throw new InvalidOperationException("no Android runtime"); }
		public void Call(string methodName, params object[] args) { throw new InvalidOperationException("no Android runtime"); }
		public T Get<T>(string fieldName) { throw new InvalidOperationException("no Android runtime"); }
		public T GetStatic<T>(string fieldName) { throw new InvalidOperationException("no Android runtime"); }
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) : base(className) { }
	}
}
