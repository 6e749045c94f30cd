/*
 * Drives the game through the host with newline-separated commands such as press, point, click,
 * hold, key, type, hover, wait and screen. It checks the game state and the text that screen
 * returns, where buttons appear as [Label] with a (chosen) or (greyed) mark. Each test starts its
 * own host from a seed, and the helpers find player 1's things and aim the pointer at their
 * current positions.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

/// <summary>
/// ManageUI's jobs: new game setup, selection, orders, building, action buttons, bubbles, labels
/// and tooltips, badges, the pause menu, the level's end and control groups; driven by typed
/// commands through the start program's host.
/// </summary>
public class UITests {

	/// <summary>Points at the thing where it is now, then runs the lines.</summary>
	static string At (GameHost host, Thing tthing, string lines) {
		// Reads the position when called, so a thing that has moved since it was found is still
		// the one under the pointer.
		return host.Do(Drive.Point(tthing.currentPos) + "\n" + lines);
	}

	static List<Thing> Own (GameHost host, Predicate<Thing> match) {
		// The null test skips entries that compare equal to null, which for Unity objects includes
		// destroyed ones; only player 1's things pass.
		return host.general.allThings.FindAll(t => t != null && t.player == host.general.players[1] && match(t));
	}

	static Thing Wall (GameHost host) {
		return Own(host, t => t.thingType.isWall == 1)[0];
	}

	/// <summary>A free point of the start circle, away from its things.</summary>
	static Vector2 FreePoint (GameHost host, float dx, float dy) {
		// Nothing checks that the point is free; the tests use diagonal offsets of 2, about 2.8
		// from the centre.
		return host.general.playerStartCircle.currentPos + new Vector2(dx, dy);
	}

	[Fact]
	public void NewGameStepsTakeChoicesAndName () {
		GameHost host = GameHost.Start(1);
		string step1 = host.Do("press New game\npress Hard\npress XS\npress Conquest\nscreen");
		Assert.Contains("[Hard] (chosen)", step1);
		Assert.Contains("[XS] (chosen)", step1);
		Assert.Contains("[Conquest] (chosen)", step1);
		Assert.DoesNotContain("[Normal] (chosen)", step1);
		Assert.DoesNotContain("[S] (chosen)", step1);
		Assert.DoesNotContain("[Boss] (chosen)", step1);
		Assert.Contains("[New game]", host.Do("press Back\nscreen"));

		// Only Next is pressed this time, yet Hard, XS and Conquest still hold (difficulty 2, map
		// size 3, victory condition 1), so step-one choices survive Back.
		string game = host.Do("press New game\npress Next\ntype Ann\npress Start\nscreen");
		Assert.Equal("Ann", host.general.playerName);
		Assert.Equal(2f, host.general.difficulty);
		Assert.Equal(3, host.general.mapSize);
		Assert.Equal(1, host.general.victoryCondition);
		Assert.Contains("Welcome, Ann!", game);
		Assert.Contains("Goal: conquer the world", game);
		Assert.Contains("Difficulty: Hard", game);
		Assert.Contains("Wood: 500", game);
		Assert.Contains("[Storehouse]", game);
		Assert.DoesNotContain("[Next]", game);
	}

	[Fact]
	public void EmptyNameStartsAsYou () {
		GameHost host = GameHost.Start(1);
		// type with no text leaves the name empty, and the game then starts with the name You.
		host.Do("press New game\npress Next\ntype\npress Start");
		Assert.Equal("You", host.general.playerName);
	}

	[Fact]
	public void ClickShiftClickAndDoubleClickSelect () {
		GameHost host = Drive.NewGame(3);
		List<Thing> workers = Own(host, t => t.thingType.isWorker == 1);
		Thing w1 = workers[0], w2 = workers[1];

		At(host, w1, "click");
		Assert.Equal(new List<Thing> { w1 }, host.manageUI.selectedThings);
		Assert.True(w1.selectionCircle.activeSelf);
		// The first shift-click adds w2; the second removes it again and hides its selection
		// circle.
		At(host, w2, "hold shift\nclick\nrelease shift");
		Assert.Equal(2, host.manageUI.selectedThings.Count);
		At(host, w2, "hold shift\nclick\nrelease shift");
		Assert.Equal(new List<Thing> { w1 }, host.manageUI.selectedThings);
		Assert.False(w2.selectionCircle.activeSelf);

		// Two clicks in a row on w1 also select w2.
		At(host, w1, "click\nclick");
		Assert.Contains(w2, host.manageUI.selectedThings);
		Assert.Contains("Selected: #", host.Do("screen"));
	}

	[Fact]
	public void HoldingLeftOnAHostileShowsItsDetails () {
		GameHost host = Drive.NewGame(3);
		Circle start = host.general.playerStartCircle;
		Thing hostile = start.things.Find(t => t.player != host.general.players[1] && t.visualGroup.activeSelf);
		string[] details = hostile.GetDetailsString().Split('\n');
		// The last line of the details is the probe: it must show while left is held and be gone
		// after release, with nothing selected.
		string detail = details[details.Length - 1];
		Assert.Contains(detail, At(host, hostile, "hold left\nwait 0.1\nscreen\nrelease left\nwait 0.1"));
		Assert.Empty(host.manageUI.selectedThings);
		Assert.DoesNotContain(detail, host.Do("screen"));
	}

	[Fact]
	public void RightClickOrdersHarvestAndMovesToNextCircle () {
		GameHost host = Drive.NewGame(2);
		Circle start = host.general.playerStartCircle;
		Thing worker = Own(host, t => t.thingType.isWorker == 1)[0];
		At(host, worker, "click");
		Thing tree = start.things.Find(t => t.thingType.resourceType != null);
		At(host, tree, "click right");
		Assert.Equal(tree, worker.targetThing);

		Circle next = start.connectedCircles.Find(c => c.terrainType.isGround == 1);
		// A right click 1 up and 1 right of the next ground circle's centre spawns the MovingHere
		// marker, named with (Clone) as Unity names instances. Four seconds later the worker
		// stands in that circle.
		host.Do(Drive.Point(next.currentPos + new Vector2(1, 1)) + "\nclick right");
		Assert.True(GameObject.Find("MovingHere(Clone)") != null);
		host.Do("wait 4");
		Assert.Equal(next, worker.circle);
	}

	[Fact]
	public void BuildStorehouseThenUnlockedWorker () {
		GameHost host = Drive.NewGame(3);
		General general = host.general;
		ThingType storehouse = host.manageContent.thingTypes[2];
		string screen = null;
		string log = Drive.Log(() => {
			host.Do("press Storehouse\n" + Drive.Point(FreePoint(host, 2, 2)) + "\nclick");
			screen = host.Do("screen");
		});
		Assert.Single(Own(host, t => t.thingType == storehouse));
		// Starting wood is 500, as the new game screen shows, so the storehouse's first price
		// comes off that.
		Assert.Equal(500 - storehouse.prices[0], general.players[1].resources[0]);
		Assert.Contains("thingTrained", log);
		Assert.Contains("[Worker]", screen);
		// Placing a storehouse ends build mode, unlike placing the worker below.
		Assert.Null(host.manageUI.buildThingType);

		// A worker can be placed again and again until a right click.
		int workers = Own(host, t => t.thingType.isWorker == 1).Count;
		// Two clicks place two workers, the right click ends placing, and the last click adds
		// none, so the count rises by exactly 2.
		host.Do("press Worker\n" + Drive.Point(FreePoint(host, -2, 2)) + "\nclick\n" + Drive.Point(FreePoint(host, -2, -2)) + "\nclick\nclick right\nclick");
		Assert.Equal(workers + 2, Own(host, t => t.thingType.isWorker == 1).Count);
		Assert.Empty(Engine.exceptions);
	}

	[Fact]
	public void NoBuyOutsideOwnCircleNorWithoutResources () {
		GameHost host = Drive.NewGame(3);
		General general = host.general;
		Circle other = general.circles.Find(c => c.owner != general.players[1]);
		int count = general.allThings.Count;
		host.Do("press Storehouse\n" + Drive.Point(other.currentPos) + "\nclick");
		Assert.Equal(count, general.allThings.Count);

		general.players[1].resources[0] = 0;
		// With no wood, the click shows the can't-be-used message and adds nothing, and the button
		// stays greyed.
		Assert.Contains("Storehouse can't be used now", host.Do("wait 0.1\npress Storehouse\n" + Drive.Point(FreePoint(host, 2, 2)) + "\nclick"));
		Assert.Equal(count, general.allThings.Count);
		Assert.Contains("[Storehouse] (greyed)", host.Do("screen"));
	}

	[Fact]
	public void WallShowsItsActionButtons () {
		GameHost host = Drive.NewGame(3);
		Thing wall = Wall(host);
		string shown = At(host, wall, "click\nscreen");
		Assert.Contains("[Back]", shown);
		Assert.Contains("[Repair] (greyed)", shown);
		Assert.Contains("[Upgrade] (greyed)", shown);
		Assert.Contains("[Un-Build]", shown);
		Assert.Equal(6, host.manageUI.activeButtonsGroup);
		Assert.Contains("Fixes all damage", host.Do("hover Repair\nscreen"));

		// After taking 600 hp, resources[1] is raised to 5000 so Repair is no longer greyed;
		// Repair restores the type's full hp.
		wall.hp -= 600;
		host.general.players[1].resources[1] = 5000;
		host.Do("wait 0.1\npress Repair");
		Assert.Equal(wall.thingType.hp, wall.hp);
		int wood = host.general.players[1].resources[0];
		// Un-Build removes the wall and refunds 300 wood, shown as a label that is gone two
		// seconds later.
		string after = host.Do("press Un-Build\nscreen");
		Assert.True(wall == null);
		Assert.Equal(wood + 300, host.general.players[1].resources[0]);
		Assert.Contains("Wood: 300 Food: 300 Gold: 300", after);
		Assert.Contains("[Storehouse]", after);
		Assert.DoesNotContain("Wood: 300 Food", host.Do("wait 2\nscreen"));
		Assert.Empty(Engine.exceptions);
	}

	[Fact]
	public void CartAndBackButtons () {
		GameHost host = Drive.NewGame(3);
		Circle start = host.general.playerStartCircle;
		Vector2 free = FreePoint(host, 2, -2);
		Thing cart = host.generateMap.CreateThing(free.x, free.y, host.manageContent.thingTypes[63], start, host.general.players[1], null, 0);
		string shown = At(host, cart, "click\nscreen");
		Assert.Contains("[Unload] (greyed)", shown);
		Assert.Contains("[Select Cargo] (greyed)", shown);
		Assert.DoesNotContain("[Un-Build]", shown);
		host.Do("press Back");
		Assert.Empty(host.manageUI.selectedThings);
		Assert.Equal(0, host.manageUI.activeButtonsGroup);
	}

	[Fact]
	public void UpgradeKeepsControlGroupAndSpeaks () {
		GameHost host = Drive.NewGame(3);
		Thing wall = Wall(host);
		Thing worker = Own(host, t => t.thingType.isWorker == 1)[0];
		// Ctrl+1 stores the selected wall as control group 1; key 1 alone recalls it after the
		// worker has been selected.
		At(host, wall, "click\nhold ctrl\nkey 1\nrelease ctrl");
		At(host, worker, "click");
		Assert.Equal(new List<Thing> { worker }, host.manageUI.selectedThings);
		host.Do("key 1");
		Assert.Equal(new List<Thing> { wall }, host.manageUI.selectedThings);

		host.general.players[1].resources[0] = 5000;
		string shown = host.Do("wait 0.1\npress Upgrade\nscreen");
		Assert.Contains("Level up!", shown);
		// The upgrade puts a new thing on the same wall point, and the wall variable still holds
		// the old one. Recalling group 1 then selects the new thing, so the group follows the
		// upgrade.
		Thing upgraded = wall.wallPoint.thing;
		Assert.Equal(wall.thingType.nextLevelThingType, upgraded.thingType);
		At(host, worker, "click");
		host.Do("key 1");
		Assert.Equal(new List<Thing> { upgraded }, host.manageUI.selectedThings);
		Assert.DoesNotContain("Level up!", host.Do("wait 3\nscreen"));
		Assert.Empty(Engine.exceptions);
	}

	[Fact]
	public void CircleBadgeShowsOwnerValue () {
		GameHost host = Drive.NewGame(3);
		Circle start = host.general.playerStartCircle;
		CircleBadge badge = start.circleBadge;
		Assert.Equal(host.general.players[1].badge, badge.badgeImage.sprite);
		// The badge text is ownerCombinedAIValue rounded by Mathf.RoundToInt, so 12.4 gives 12; it
		// is checked again after a storehouse is bought.
		Assert.Equal(Mathf.RoundToInt(start.ownerCombinedAIValue).ToString(), badge.textComponent.text);
		host.Do("press Storehouse\n" + Drive.Point(FreePoint(host, 2, 2)) + "\nclick");
		Assert.Equal(Mathf.RoundToInt(start.ownerCombinedAIValue).ToString(), badge.textComponent.text);
		start.UnDiscover();
		host.Do("wait 0.1");
		Assert.True(badge == null);
	}

	[Fact]
	public void AttackFarFromCameraShowsOneEventBadge () {
		GameHost host = Drive.NewGame(3);
		General general = host.general;
		Circle start = general.playerStartCircle;
		Circle from = start.connectedCircles[0];
		Thing attacker = host.generateMap.CreateThing(from.currentPos.x, from.currentPos.y, host.manageContent.thingTypes[7], from, general.players[2], null, 0);
		// SendCircleToAttackCircle is private to AI, so it is invoked through reflection with the
		// circle attacked from, the circle under attack and the attacking player.
		MethodInfo send = typeof(AI).GetMethod("SendCircleToAttackCircle", BindingFlags.Instance | BindingFlags.NonPublic);

		send.Invoke(general.ai, new object[] { from, start, general.players[2] });
		Assert.Equal(1, attacker.ignoreTargetSeekingUntilStop);
		// While the camera is still near the start circle, the attack shows no badge.
		Assert.DoesNotContain("Under attack!", host.Do("screen"));

		// Holding d moves the camera away. Each later send first clears the flag the previous send
		// set. Split yields two pieces for one match, so exactly one Under attack! badge shows,
		// and it is gone after five seconds.
		host.Do("hold d\nwait 1\nrelease d");
		for (int i = 0; i < 2; i++) {
			attacker.ignoreTargetSeekingUntilStop = 0;
			send.Invoke(general.ai, new object[] { from, start, general.players[2] });
		}
		string shown = host.Do("wait 0.1\nscreen");
		Assert.Equal(2, shown.Split("Under attack!").Length);
		Assert.DoesNotContain("Under attack!", host.Do("wait 5\nscreen"));
	}

	[Fact]
	public void PauseMenuAndSettingsFromBothMenus () {
		GameHost host = GameHost.Start(1);
		Assert.Contains("[Sound]", host.Do("press Settings\nscreen"));
		Assert.Contains("[New game]", host.Do("press Back\nscreen"));

		host.Do("press New game\npress Next\npress Start");
		string paused = host.Do("press Menu\nscreen");
		Assert.Contains("paused", paused);
		Assert.Contains("[Continue]", paused);
		Vector3 camera = Camera.main.transform.position;
		// While the game is paused, holding d leaves the camera where it was.
		host.Do("hold d\nwait 0.5\nrelease d");
		Assert.Equal(camera, Camera.main.transform.position);
		host.Do("press Settings\npress Sound");
		Assert.Equal(0, host.general.soundSetting);
		Assert.Contains("[Continue]", host.Do("press Back\nscreen"));
		string running = host.Do("press Continue\nscreen");
		Assert.Equal(0, host.general.isPaused);
		Assert.DoesNotContain("[Continue]", running);
	}

	[Fact]
	public void QuitShowsFinishedAndItsButtonsWork () {
		GameHost host = Drive.NewGame(3);
		string finished = host.Do("press Menu\npress Quit\nscreen");
		Assert.Contains("Level quitted", finished);
		Assert.Contains("Circles discovered: ", finished);
		Assert.Contains("Things created: ", finished);
		foreach (string label in new string[] { "Restart", "Easier", "Harder", "New game", "Main menu" }) {
			Assert.Contains("[" + label + "]", finished);
		}

		// Harder from the default difficulty gives 2 and unpauses the game. Easier from there
		// gives 1, and Restart clears levelFinishResult.
		host.Do("press Harder");
		Assert.Equal(2f, host.general.difficulty);
		Assert.Equal(0, host.general.isPaused);
		host.Do("press Menu\npress Quit\npress Easier");
		Assert.Equal(1f, host.general.difficulty);
		host.Do("press Menu\npress Quit\npress Restart");
		Assert.Equal(0, host.general.levelFinishResult);
		Assert.Contains("[Load]", host.Do("press Menu\npress Quit\npress Main menu\nscreen"));
		// Easy followed by Harder leaves Normal chosen in the next new game setup, so the finished
		// screen's choice carries into step one.
		host.Do("press New game\npress Easy\npress Next\npress Start\npress Menu\npress Quit\npress Harder");
		string step1 = host.Do("press Menu\npress Quit\npress New game\nscreen");
		Assert.Contains("[Next]", step1);
		Assert.Contains("[Normal] (chosen)", step1);
	}

	// Job 6: workers bank what they harvest at a storehouse, and each banking shows a flying label.
	[Fact]
	public void WorkersBankAtAStorehouseWithAFlyingLabel () {
		GameHost host = Drive.NewGame(3);
		host.Do("press Storehouse\n" + Drive.Point(FreePoint(host, 2, 2)) + "\nclick");
		int banked = 0;
		for (int i = 0; i < 120 && banked == 0; i++) {
			// Counts screen lines made of four spaces, a plus and digits, the form of a flying
			// label. It polls every 0.5 s for up to 120 rounds, 60 seconds of game time.
			banked = Regex.Matches(host.Do("wait 0.5\nscreen"), @"^    \+\d+$", RegexOptions.Multiline).Count;
		}
		Assert.True(banked > 0);
		Assert.True(host.general.players[1].resourcesHarvestedEver.Exists(r => r > 0));
	}

	[Fact]
	public void KillingTheBossWins () {
		GameHost host = Drive.NewGame(3);
		General general = host.general;
		general.bossCircle.Discover(0);
		Thing boss = general.allThings.Find(t => t.isBoss == 1);
		// Player 1 kills the boss, and a Restart within the 2.5 s wait must not show Victory! in
		// the new game.
		boss.DestroyDetailed(general.players[1], null, 1, 1);
		// A restart before the victory's delay runs out starts a game that is not won.
		Assert.DoesNotContain("Victory!", host.Do("press Menu\npress Quit\npress Restart\nwait 2.5\nscreen"));
		general.bossCircle.Discover(0);
		boss = general.allThings.Find(t => t.isBoss == 1);
		boss.DestroyDetailed(general.players[1], null, 1, 1);
		string shown = host.Do("wait 2.5\nscreen");
		Assert.Contains("Victory!", shown);
		// Only the kill in this game counts, so the total is 1, and the victory screen leaves the
		// game paused.
		Assert.Contains("Things killed: 1", shown);
		Assert.Equal(1, general.isPaused);
	}

	[Fact]
	public void LosingEveryCircleLoses () {
		GameHost host = Drive.NewGame(3);
		// Every thing of player 1 is destroyed, and twelve seconds later the level ends in defeat.
		foreach (Thing t in Own(host, t => true)) {
			t.DestroySimple(null, 1);
		}
		string shown = host.Do("wait 12\nscreen");
		Assert.Contains("Defeat!", shown);
		Assert.Contains("[Restart]", shown);
	}
}
