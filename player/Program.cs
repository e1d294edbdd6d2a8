// The start: plays the engine's loader and screen. It registers the scenes, loads the first one,
// runs frames and takes typed commands, one a line, from standard input:
//   show | tap NAME | hold NAME X Y | release | tilt X Y Z | key NAME | axis NAME VALUE
//   wait SECONDS | background | foreground | quit
// Options: --width N --height N (screen size), --prefs FILE (PlayerPrefs file), --debug.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using UnityEngine;

namespace Launcher
{
	public static class Program
	{
		static int nextFinger;

		public static int Main(string[] args)
		{
			bool debug = false;
			string prefs = null;
			int width = 1280, height = 720;
			for (int i = 0; i < args.Length; i++)
			{
				if (args[i] == "--debug") debug = true;
				else if (args[i] == "--prefs" && i + 1 < args.Length) prefs = args[++i];
				else if (args[i] == "--width" && i + 1 < args.Length) width = int.Parse(args[++i]);
				else if (args[i] == "--height" && i + 1 < args.Length) height = int.Parse(args[++i]);
				else { Console.Error.WriteLine("usage: player [--width N] [--height N] [--prefs FILE] [--debug]"); return 2; }
			}
			Start(debug, prefs, width, height);
			string line;
			while (!Host.quit && (line = Console.ReadLine()) != null) Execute(line);
			PlayerPrefs.Save();
			return 0;
		}

		// Resets the engine, loads the first scene and runs the frames that bring up the main menu.
		public static void Start(bool debug, string prefs = null, int width = 1280, int height = 720)
		{
			Host.Reset();
			Screen.width = width;
			Screen.height = height;
			PlayerPrefs.Open(prefs);
			Scenes.Register(debug);
			Host.LoadScene(Scenes.First);
			Host.RunFrames(3);
		}

		public static void Execute(string line)
		{
			string[] w = line.Trim().Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
			if (w.Length == 0 || w[0].StartsWith("#")) return;
			Host.log("> " + line.Trim());
			try
			{
				switch (w[0])
				{
					case "show": Host.log(Show()); break;
					case "tap": Tap(w[1]); break;
					case "hold": Hold(w[1], Number(w[2]), Number(w[3])); break;
					case "release": Release(); break;
					case "tilt": Input.acceleration = new Vector3(Number(w[1]), Number(w[2]), Number(w[3])); break;
					case "key": Input.Press(w[1]); Host.RunFrames(2); break;
					case "axis": Input.SetAxis(w[1], Number(w[2])); break;
					case "wait": Host.RunSeconds(Number(w[1])); break;
					case "background": Host.ApplicationPause(true); Host.Frame(); break;
					case "foreground": Host.ApplicationPause(false); Host.Frame(); break;
					case "quit": Host.quit = true; break;
					default: Host.log("unknown command: " + w[0]); break;
				}
			}
			catch (IndexOutOfRangeException) { Host.log("missing argument: " + line.Trim()); }
			catch (FormatException) { Host.log("not a number: " + line.Trim()); }
		}

		static float Number(string s) { return float.Parse(s, CultureInfo.InvariantCulture); }

		// The named element on screen: active, enabled, and of some size.
		public static GUIElement Element(string name)
		{
			foreach (GameObject go in Host.Objects())
			{
				if (go.name != name || !go.activeInHierarchy) continue;
				foreach (GUIElement e in new GUIElement[] { go.GetComponent<GUITexture>(), go.GetComponent<GUIText>() })
					if (e && e.enabled && e.GetScreenRect().width > 0) return e;
			}
			return null;
		}

		public static bool Tap(string name)
		{
			GUIElement e = Element(name);
			if (!e) { Host.log("no element " + name + " on screen"); return false; }
			Rect r = e.GetScreenRect();
			Touch touch = new Touch { fingerId = nextFinger++, position = new Vector2(r.x + r.width / 2, r.y + r.height / 2), phase = TouchPhase.Began };
			Input.touches = Append(Input.touches, touch);
			Host.Frame();
			touch.phase = TouchPhase.Ended;
			Input.touches = Append(Input.touches, touch, touch.fingerId);
			Host.Frame();
			Host.Frame();
			return true;
		}

		public static bool Hold(string name, float x, float y)
		{
			GUIElement e = Element(name);
			if (!e) { Host.log("no element " + name + " on screen"); return false; }
			Rect r = e.GetScreenRect();
			// the far edges lie just outside a rectangle, so an offset of 1 touches just inside them
			Vector2 p = new Vector2(r.x + Mathf.Min((x + 1) / 2 * r.width, r.width - 0.01f), r.y + Mathf.Min((y + 1) / 2 * r.height, r.height - 0.01f));
			Input.touches = Append(Input.touches, new Touch { fingerId = nextFinger++, position = p, phase = TouchPhase.Began });
			Host.Frame();
			return true;
		}

		public static void Release()
		{
			Touch[] touches = Input.touches;
			for (int i = 0; i < touches.Length; i++) touches[i].phase = TouchPhase.Ended;
			Host.Frame();
			Host.Frame();
		}

		static Touch[] Append(Touch[] touches, Touch touch, int replace = -1)
		{
			List<Touch> list = new List<Touch>(touches);
			list.RemoveAll(t => t.fingerId == replace);
			list.Add(touch);
			return list.ToArray();
		}

		// The level, each visible GUI element with its rectangle, and each text.
		public static string Show()
		{
			StringBuilder s = new StringBuilder("level " + Application.loadedLevelName + ", coins " + Locks.coins);
			foreach (GameObject go in Host.Objects())
			{
				if (!go.activeInHierarchy) continue;
				GUITexture t = go.GetComponent<GUITexture>();
				if (t && t.enabled && t.pixelInset.width > 0) s.Append("\n  " + go.name + " " + t.GetScreenRect());
				GUIText text = go.GetComponent<GUIText>();
				if (text && text.enabled && !string.IsNullOrEmpty(text.text)) s.Append("\n  " + go.name + " \"" + text.text + "\"");
			}
			GameObject settings = GameObject.Find("Settings");
			if (settings) s.Append(ShowGame(settings.GetComponent<Settings>()));
			return s.ToString();
		}

		static int Count(string prefab)
		{
			int n = 0;
			foreach (GameObject go in Host.Objects()) if (go.activeInHierarchy && go.name.StartsWith(prefab) && go.name.EndsWith("(Clone)")) n++;
			return n;
		}

		// In the game: the plane, the dials' angles and the camera in use.
		static string ShowGame(Settings settings)
		{
			StringBuilder s = new StringBuilder();
			PlaneMovement plane = settings.target ? settings.target.GetComponent<PlaneMovement>() : null;
			if (plane && plane.gameObject.activeInHierarchy)
				s.Append("\n  plane " + plane.name + " at " + plane.transform.position + " heading " + plane.transform.eulerAngles.y.ToString("F0") + " pitch " + plane.transform.eulerAngles.x.ToString("F0") + " speed " + plane.speed.ToString("F0") + (plane.grounded ? " on the ground" : " in the air"));
			foreach (GameObject dial in new[] { settings.speedScript, settings.altitudeFastScript, settings.altitudeSlowScript, settings.directionScript, settings.missionScript, settings.missionScript2 })
				if (dial.activeInHierarchy) s.Append("\n  dial " + dial.name + " " + dial.transform.localEulerAngles.z.ToString("F0"));
			StormEffect storm = settings.stormEffect;
			s.Append("\n  weather: skybox " + (RenderSettings.skybox ? RenderSettings.skybox.name : "none") + ", ambient " + RenderSettings.ambientLight.r.ToString("F2") + ", fog " + (RenderSettings.fog ? "on" : "off") + (storm.windy ? ", wind " + storm.wind : "") + ", clouds " + Count("StormCloud") + ", fog banks " + Count("FogBank") + ", rain " + Count("Rain"));
			if (settings.crashed) s.Append("\n  crashed");
			foreach (GameObject go in Host.Objects())
				if (go.activeInHierarchy && go.name.EndsWith("Explosion(Clone)")) s.Append("\n  " + go.name + " at " + go.transform.position);
			foreach (GameObject go in Host.Objects())
				if (go.activeInHierarchy && go.GetComponent<Camera>()) s.Append("\n  camera " + go.name + " at " + go.transform.position);
			s.Append("\n  time scale " + Time.timeScale);
			return s.ToString();
		}
	}
}
