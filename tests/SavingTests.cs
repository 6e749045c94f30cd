/*
 * Exercises saving and loading through the menus, keeping the save file in a folder unique to each
 * test class instance, since xUnit builds a new instance per test. The constructor points the
 * persistent data path at that folder before any host starts, and Dispose deletes it with its
 * contents. State renders the game as text, and WaitForLoad runs frames until the loaded level
 * time returns. The tests compare a snapshot from before a save with one after a load, or
 * snapshots from before and after a load with no file.
 */
using System;
using System.Globalization;
using System.IO;
using System.Text;
using UnityEngine;
using Xunit;

/// <summary>
/// Save and load (job 14) through the menus, with the save file in a temporary folder.
/// </summary>
public class SavingTests : IDisposable {
	/// <summary>
	/// The N format writes the GUID as 32 hex digits without hyphens, so separate instances get
	/// separate folders.
	/// </summary>
	readonly string folder = Path.Combine(Path.GetTempPath(), "SavingTests-" + Guid.NewGuid().ToString("N"));

	public SavingTests () {
		Engine.SetPersistentDataPath(folder);
	}

	public void Dispose () {
		Directory.Delete(folder, true);
	}

	/// <summary>
	/// Rounds to at most three decimals, with a dot and no trailing zeros: 2.5f gives 2.5 and
	/// 1.23456f gives 1.235. This keeps tiny float drift out of the snapshot comparison.
	/// </summary>
	static string F (float f) {
		return f.ToString("0.###", CultureInfo.InvariantCulture);
	}

	/// <summary>Circles, connections, owners, things, resources and counters, one line each.</summary>
	static string State (General g) {
		StringBuilder s = new StringBuilder();
		s.Append("start " + g.circles.IndexOf(g.playerStartCircle) + " boss " + g.circles.IndexOf(g.bossCircle)
			+ " size " + g.mapSize + " difficulty " + F(g.difficulty) + "\n");
		foreach (Circle c in g.circles) {
			s.Append("circle " + F(c.currentPos.x) + " " + F(c.currentPos.y) + " " + c.terrainType.name + " owner " + c.owner.id
				+ " discovered " + c.isDiscovered + " things " + c.things.Count + "\n");
		}
		foreach (Connection c in g.connections) {
			s.Append("connection " + g.circles.IndexOf(c.circle1) + " " + g.circles.IndexOf(c.circle2) + "\n");
		}
		foreach (Thing t in g.allThings) {
			s.Append(t.thingType.name + " of " + t.player.id + " at " + F(t.currentPos.x) + " " + F(t.currentPos.y)
				+ " hp " + F(t.hp) + " xp " + F(t.xp) + " lives " + t.extraLives + " boss " + t.isBoss + "\n");
		}
		foreach (Player p in g.players) {
			s.Append("player " + p.id + ": " + string.Join(",", p.resources) + " / " + string.Join(",", p.resourcesHarvestedEver)
				+ " / " + string.Join(",", p.thingsOfTypeCreatedEver)
				+ " / " + string.Join(",", p.thingsOfTypeFraggedEver) + " / " + p.levelsGainedEver + "\n");
		}
		return s.ToString();
	}

	/// <summary>Runs frames until the load has put the level time back to the saved one.</summary>
	static void WaitForLoad (GameHost host, float tsavedTime) {
		// Gives up after 100 frames, so a load that never comes within 0.03 of the saved time
		// shows up as a failed State comparison.
		for (int i = 0; i < 100 && Mathf.Abs(host.general.levelDuration - tsavedTime) > 0.03f; i++) {
			host.Frames(1);
		}
	}

	[Fact]
	public void SaveThenLoadFromInGameAndMainMenuRestoresTheGame () {
		string log = Drive.Log(() => {
			GameHost host = Drive.NewGame(5);
			General g = host.general;
			Vector2 start = g.playerStartCircle.currentPos;
			Func<float, string> build = dy => "press Storehouse\npoint " + F(start.x + 2) + " " + F(start.y + dy) + "\nclick\n";
			host.Do(build(1) + "wait 30\npress Menu");
			// The snapshot and the level time are taken with the menu open, just before Save, so
			// they describe the saved game.
			string saved = State(g);
			float savedTime = g.levelDuration;
			host.Do("press Save");
			Assert.True(File.Exists(Path.Combine(folder, "savedGame.xml")));

			// Change the game: another storehouse is bought and the workers harvest on.
			host.Do(build(-2) + "wait 20");
			// Proves the game really changed, so equality after Load shows that the load restored
			// it.
			Assert.NotEqual(saved, State(g));

			host.Do("press Menu\npress Load");
			WaitForLoad(host, savedTime);
			Assert.Equal(saved, State(g));
			Assert.Equal(0, g.saving.loadingIsInProgress);

			// Quit to the main menu, start another kind of game and load from the main menu.
			host.Do("wait 5\npress Menu\npress Quit\npress Main menu\npress New game\npress XS\npress Hard\npress Next\npress Start\nwait 3");
			host.Do("press Menu\npress Quit\npress Main menu\npress Load");
			WaitForLoad(host, savedTime);
			Assert.Equal(saved, State(g));
			Assert.Empty(Engine.exceptions);
		});
		Assert.Contains("Analytics event: levelSaved", log);
		Assert.Contains("Analytics event: levelLoaded", log);
	}

	[Fact]
	public void LoadDoesNothingWithoutASaveFile () {
		GameHost host = GameHost.Start(5);
		General g = host.general;
		host.Do("press Load\nwait 1");
		Assert.Equal(1, g.isInMainMenu);
		Assert.Empty(g.circles);

		host.Do("press New game\npress Next\npress Start\nwait 1\npress Menu");
		string before = State(g);
		string output = host.Do("press Load\nwait 1\nscreen");
		Assert.Equal(before, State(g));
		Assert.Contains("Paused", output);
		Assert.Contains("[Continue]", output);
		Assert.Empty(Engine.exceptions);
	}
}
