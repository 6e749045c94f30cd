using System;
using System.IO;
using UnityEngine;
using Xunit;
using Xunit.Abstractions;

public class ZzSavingScratch {
	readonly ITestOutputHelper o;
	public ZzSavingScratch (ITestOutputHelper to) { o = to; }

	[Fact]
	public void RoundTrip () {
		string dir = Path.Combine(Path.GetTempPath(), "scratchsave");
		Directory.CreateDirectory(dir);
		Engine.SetPersistentDataPath(dir);
		string file = Path.Combine(dir, "savedGame.xml");
		foreach (int seed in new int[] { 4, 5, 6, 7, 8, 9 }) {
			GameHost host = GameHost.Start(seed);
			host.Do("press New game\npress M\npress Hard\npress Next\npress Start\nwait 1");
			for (int round = 0; round < 6; round++) {
				// let monsters fight: move workers around
				host.Do("wait 60"); o.WriteLine("t " + host.general.levelDuration + " fin " + host.general.levelIsFinished + " p1things " + host.general.players[1].things.Count);
				if (host.general.levelIsFinished == 1) { foreach (Thing t in host.general.players[1].things) o.WriteLine("  " + t.thingType.name + " alive " + (t != null) + " circle " + host.general.circles.IndexOf(t.circle) + " disc " + t.circle.isDiscovered + " inCircle " + t.circle.things.Contains(t) + " inAll " + host.general.allThings.Contains(t) + " playerIs1 " + (t.player == host.general.players[1])); foreach (Circle c in host.general.circles) o.WriteLine("  circle " + host.general.circles.IndexOf(c) + " disc " + c.isDiscovered + " owner " + c.owner.name + " things " + c.things.Count + " timer " + c.reUnDiscoverTimer); break; }
				if (Environment.GetEnvironmentVariable("NOLOAD") == "1") continue;
				host.general.saving.Save();
				string a = File.ReadAllText(file);
				host.general.saving.Load();
				host.general.saving.Save();
				string b = File.ReadAllText(file);
				int arrows = host.general.arrows.Count;
				int trans = host.general.allThings.FindAll(t => t.transportingThing != null).Count;
				int boss = host.general.allThings.FindAll(t => t.isBoss == 1).Count;
				o.WriteLine("seed " + seed + " round " + round + " things " + host.general.allThings.Count + " arrows " + arrows + " trans " + trans + " boss " + boss + " same " + (a == b) + " exc " + Engine.exceptions.Count);
				if (a != b) {
					File.WriteAllText("/tmp/scratch/a.xml", a);
					File.WriteAllText("/tmp/scratch/b.xml", b);
				}
				host.Do("wait 1");
			}
			foreach (var e in Engine.exceptions) o.WriteLine(e.ToString());
		}
	}
}
