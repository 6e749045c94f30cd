using System;
using Xunit;
using Xunit.Abstractions;
public class ZzTypes {
	readonly ITestOutputHelper o;
	public ZzTypes (ITestOutputHelper to) { o = to; }
	[Fact]
	public void List () {
		GameHost host = GameHost.Start(1);
		foreach (ThingType t in host.manageContent.thingTypes) {
			o.WriteLine(t.id + " " + t.name + " mob " + t.isMobile + " att " + t.canAttack + " range " + t.range + " trans " + t.isTransporter + " launch " + t.isThingLauncher + " frz " + t.freezeDuration + " poi " + t.poisonDuration + " burn " + t.burnDuration + " lives " + t.extraLives + " build " + t.isBuildable + " owneriscircle " + t.ownerIsCircleOwner + " worker " + t.isWorker);
		}
	}
}
