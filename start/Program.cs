using System;
using UnityEngine;

/// <summary>
/// The start program: builds the scene, shows the main menu and runs typed commands from standard
/// input, one a line, until quit or the end of input. An optional first argument seeds the random
/// numbers.
/// </summary>
public static class Program {
	public static int Main (string[] args) {
		int seed = args.Length > 0 ? int.Parse(args[0]) : Environment.TickCount;
		GameHost host = GameHost.Start(seed);
		Console.Write(host.Do("screen"));
		string line;
		while (!Engine.quitRequested && (line = Console.ReadLine()) != null) {
			Console.Write(host.Do(line));
		}
		return 0;
	}
}
