using System.Collections.Generic;
using System.Linq;
using Launcher;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Drives the start as a person would: boot, touches by element name, frames; keeps the log.
static class Play
{
	public static readonly List<string> log = new List<string>();

	public static void Boot(bool debug = false, string prefs = null)
	{
		log.Clear();
		Host.log = log.Add;
		Program.Start(debug, prefs);
		Host.log = log.Add;
	}

	// Boots with these prefs already saved, as a later run of the game finds them.
	public static void BootWith(params (string key, object value)[] prefs)
	{
		string file = System.IO.Path.GetTempFileName();
		PlayerPrefs.Open(file);
		foreach ((string key, object value) in prefs)
			if (value is int i) PlayerPrefs.SetInt(key, i); else PlayerPrefs.SetString(key, (string)value);
		PlayerPrefs.Save();
		Boot(false, file);
	}

	// A mission chosen as the mission screen chooses it, then the game scene loaded and started.
	public static Settings Mission(int from, int to, int plane = 0, string environment = "day", params (string key, object value)[] prefs)
	{
		BootWith(prefs.Append(("optionenvironment", environment)).ToArray());
		return StartGame(from, to, plane);
	}

	public static Settings StartGame(int from, int to, int plane)
	{
		Game.takeoffAirport = from;
		Game.destinationAirport = to;
		Game.missionReward = 100;
		Game.lastPlaneLocation = false;
		Settings.planeIndex = plane;
		Application.LoadLevel("game");
		Run("wait 0.1");
		return Find<Settings>("Settings");
	}

	public static PlaneMovement Plane { get { return Find<Settings>("Settings").target.GetComponent<PlaneMovement>(); } }

	// Full throttle, off the ground and climbing, then level at about 40 units.
	public static void TakeOff() { Run("hold joystick1 0 1", "release", "wait 6", "hold joystick2 0 -0.3", "wait 1", "release", "wait 5"); }

	public static void Tap(string name) { Assert.True(Program.Tap(name), name + " is not on screen"); }
	public static bool Shown(string name) { return Program.Element(name); }
	public static void Run(params string[] commands) { foreach (string c in commands) Program.Execute(c); }
	public static T Find<T>(string name) where T : Component { return Host.Objects().First(go => go.name == name).GetComponent<T>(); }
	public static Locks Locks { get { return Find<Locks>("Locks"); } }
	public static string Level { get { return Application.loadedLevelName; } }
	public static void NoErrors() { Assert.Empty(Host.errors); }
}
