/*
 * Checks the start program end to end by typing commands into a GameHost, as a player would.
 * Drive.NewGame starts a game and runs the given commands, here a map size button. host.Do runs
 * lines such as press, hold, release, wait, pointer and scroll and returns the printed output, and
 * Drive.Log captures the log written during a block. Each test then reads the game state, the main
 * camera, the sound manager or the captured log. The map and long-run tests also require
 * Engine.exceptions to stay empty.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

/// <summary>
/// The start program's own jobs: start and quit, a new map of every size, the camera, sound,
/// analytics, and a long run without exceptions; driven by typed commands.
/// </summary>
public class GameTests {

	[Fact]
	public void StartShowsMainMenuAndQuitSendsEvent () {
		GameHost host = null;
		string output = null;
		string log = Drive.Log(() => {
			host = GameHost.Start(1);
			output = host.Do("screen\npress Quit");
		});
		Assert.Contains("[New game]", output);
		Assert.Contains("[Load]", output);
		Assert.True(Engine.quitRequested);
		Assert.Contains("Analytics event: applicationStart", log);
		Assert.Contains("Analytics event: applicationQuit", log);
	}

	[Fact]
	public void NewMapOfEverySizeHasStartAndBoss () {
		foreach (string size in new string[] { "XXS", "XS", "S", "M", "L", "XL", "XXL" }) {
			GameHost host = Drive.NewGame(5, "press " + size + "\n");
			General general = host.general;
			// The map is square: XS, which the analytics test logs as mapSize 3, must give 3 × 3 =
			// 9 circles.
			Assert.Equal(general.mapSize * general.mapSize, general.circles.Count);
			Circle start = general.playerStartCircle;
			Assert.NotNull(general.bossCircle);
			Assert.NotEqual(start, general.bossCircle);
			Assert.Equal(general.players[1], start.owner);
			Assert.Equal(1, start.isDiscovered);
			// The starting circle must hold exactly two things of the first content type, and each
			// of its wall points must carry a thing owned by player 1.
			Assert.Equal(2, start.things.FindAll(t => t.thingType == host.manageContent.thingTypes[0]).Count);
			foreach (WallPoint w in start.wallPoints) {
				Assert.NotNull(w.thing);
				Assert.Equal(general.players[1], w.thing.player);
			}
			// Every circle is found again under its own centre, on the largest maps too.
			foreach (Circle c in general.circles) {
				// The point looked up lies 2 units right of and 2 units below each centre.
				Assert.Equal(c, general.CircleWithPoint(c.currentPos.x + 2, c.currentPos.y - 2, 0));
			}
			Assert.Empty(Engine.exceptions);
		}
	}

	[Fact]
	public void CameraPansZoomsAndDragsOnlyOutsideMenus () {
		GameHost host = Drive.NewGame(5, "press S\n");
		Transform cam = Camera.main.transform;
		Vector3 before = cam.position;
		host.Do("hold d\nwait 1\nrelease d");
		Assert.InRange(cam.position.x - before.x, 30f, 40f);
		float distance = host.general.cameraDistance;
		host.Do("scroll 0.1");
		Assert.True(host.general.cameraDistance < distance);
		distance = host.general.cameraDistance;
		host.Do("press -");
		Assert.True(host.general.cameraDistance > distance);
		before = cam.position;
		// The drag starts at the centre of the default 1920 by 1080 screen. Moving 100 pixels to
		// the left with the middle button held must move the camera to the right.
		host.Do("pointer 960 540\nhold middle\npointer 860 540\nrelease middle");
		Assert.True(cam.position.x > before.x);
		before = cam.position;
		// With the menu open, holding w for half a second must leave the camera where it was.
		host.Do("press Menu\nhold w\nwait 0.5\nrelease w");
		Assert.Equal(before, cam.position);
	}

	[Fact]
	public void SoundsPlayUntilTheSettingSilencesThem () {
		GameHost host = Drive.NewGame(5, "press S\n");
		AudioSource managerSource = host.manageSound.audioSource;
		host.Do("press Menu");
		Assert.Equal(host.manageSound.clickSound, managerSource.clip);
		Assert.True(managerSource.isPlaying);
		Assert.Contains("ambientBirdsSound", host.Do("screen"));
		host.Do("press Settings\npress Sound\npress Back\nwait 2");
		Assert.False(managerSource.isPlaying);
		Assert.DoesNotContain("ambientBirdsSound", host.Do("screen"));
		host.Do("press Continue");
		Assert.False(managerSource.isPlaying);
		Assert.Null(host.manageSound.PlaySoundInWorld(host.manageSound.levelUpSound, Vector2.zero));
		Assert.Contains("ambientBirdsSound", host.Do("press Menu\npress Settings\npress Sound\nscreen"));
	}

	[Fact]
	public void AnalyticsEventsAreLogged () {
		string log = Drive.Log(() => {
			GameHost host = Drive.NewGame(5, "press XS\n");
			host.Do("press Menu\npress Quit");
		});
		Assert.Contains("Analytics event: levelStart {user id: standin-", log);
		Assert.Contains("mapSize: 3", log);
		Assert.Contains("Analytics event: levelQuitted", log);
	}

	[Fact]
	public void FiveMinutesOnSmallAndLargestMapRunWithoutExceptions () {
		foreach (string size in new string[] { "S", "XXL" }) {
			GameHost host = Drive.NewGame(5, "press " + size + "\n");
			host.Do("wait 300");
			Assert.Empty(Engine.exceptions);
			// The level clock must show at least 299 of the 300 waited seconds.
			Assert.True(host.general.levelDuration >= 299);
		}
	}
}
