using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;
using Xunit.Abstractions;

public class ZzSavingScratch2 {
	readonly ITestOutputHelper o;
	public ZzSavingScratch2 (ITestOutputHelper to) { o = to; }

	[Fact]
	public void Rich () {
		string dir = Path.Combine(Path.GetTempPath(), "scratchsave2");
		Directory.CreateDirectory(dir);
		Engine.SetPersistentDataPath(dir);
		string file = Path.Combine(dir, "savedGame.xml");
		foreach (int seed in new int[] { 1, 2, 3, 4 }) {
			GameHost host = GameHost.Start(seed);
			host.Do("press New game\npress M\npress Next\npress Start\nwait 1");
			General g = host.general;
			ManageContent mc = host.manageContent;
			Player p1 = g.players[1];
			int[] types = { 34, 35, 14, 69, 63, 110, 0, 30, 19 };
			foreach (Circle c in new Circle[] { g.bossCircle, g.playerStartCircle.connectedCircles[0] }) {
				foreach (int t in types) host.generateMap.CreateThing(c.currentPos.x, c.currentPos.y, mc.thingTypes[t], c, p1, null, 0);
			}
			// a cart carrying a worker
			Thing cart = host.generateMap.CreateThing(g.playerStartCircle.currentPos.x, g.playerStartCircle.currentPos.y, mc.thingTypes[63], g.playerStartCircle, p1, null, 0);
			Thing w = host.generateMap.CreateThing(g.playerStartCircle.currentPos.x, g.playerStartCircle.currentPos.y, mc.thingTypes[0], g.playerStartCircle, p1, null, 0);
			cart.SetTransportingThing(w);
			for (int round = 0; round < 8; round++) {
				host.Do("wait " + (round % 2 == 0 ? "3" : "1.3"));
				g.saving.Save();
				string a = File.ReadAllText(file);
				int arrowsA = g.arrows.Count;
				g.saving.Load();
				g.saving.Save();
				string b = File.ReadAllText(file);
				int arrows = g.arrows.Count;
				int trans = g.allThings.FindAll(t => t.transportingThing != null).Count;
				int boss = g.allThings.FindAll(t => t.isBoss == 1).Count;
				int frz = g.allThings.FindAll(t => t.freezeDuration > 0).Count;
				int burn = g.allThings.FindAll(t => t.burnDuration > 0).Count;
				int lives = g.allThings.Sum(t => t.extraLives);
				o.WriteLine("seed " + seed + " round " + round + " things " + g.allThings.Count + " arrows " + arrowsA + "/" + arrows + " trans " + trans + " boss " + boss + " frz " + frz + " burn " + burn + " lives " + lives + " same " + (a == b) + " exc " + Engine.exceptions.Count + " fin " + g.levelIsFinished);
				if (a != b) {
					File.WriteAllText("/tmp/scratch/a.xml", a);
					File.WriteAllText("/tmp/scratch/b.xml", b);
				}
			}
			host.Do("wait 30");
			o.WriteLine("after 30 s exc " + Engine.exceptions.Count);
			foreach (var e in Engine.exceptions) o.WriteLine(e.ToString());
		}
	}
}
