using System;
using System.Globalization;
using System.IO;
using UnityEngine;
using Xunit;

// The engine stand-in is static (one scene at a time), so the tests run one after another.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// What every test class drives the game with: a new game through the menus, pointer commands
/// and the captured log.
/// </summary>
static class Drive {

	/// <summary>Starts the program and a new game; tchoices holds extra step-1 presses.</summary>
	public static GameHost NewGame (int tseed, string tchoices = "") {
		GameHost host = GameHost.Start(tseed);
		host.Do("press New game\n" + tchoices + "press Next\npress Start\nwait 0.5");
		return host;
	}

	public static string Point (Vector2 v) {
		return "point " + v.x.ToString(CultureInfo.InvariantCulture) + " " + v.y.ToString(CultureInfo.InvariantCulture);
	}

	/// <summary>Runs the action with the console's error stream (Debug and analytics) captured.</summary>
	public static string Log (Action taction) {
		TextWriter old = Console.Error;
		StringWriter log = new StringWriter();
		Console.SetError(log);
		try {
			taction();
		} finally {
			Console.SetError(old);
		}
		return log.ToString();
	}
}
