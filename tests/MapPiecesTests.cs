using System.Collections.Generic;
using System.Globalization;
using UnityEngine;
using Xunit;

/// <summary>
/// Wall points, corpses, orbs, splash effects, particles and audio sources (issue 6; jobs 5, 6, 7
/// and 12), driven through the start program's GameHost.
/// </summary>
public class MapPiecesTests {
	/// <summary>A side of the start circle that has a connection, and the circle beyond it.</summary>
	static int JoinedSide (GameHost host, out Circle neighbour) {
		Circle start = host.general.playerStartCircle;
		for (int dir = 0; dir < 4; dir++) {
			if (start.wallPoints[dir].HasConnection() > 0) {
				neighbour = start.ConnectedCircleInDirection(dir);
				return dir;
			}
		}
		neighbour = null;
		return -1;
	}

	static Thing Create (GameHost host, int ttypeId, Circle tcircle, int tplayer, Vector2 pos) {
		return host.generateMap.CreateThing(pos.x, pos.y, host.manageContent.thingTypes[ttypeId], tcircle, host.general.players[tplayer], null, 0);
	}

	// Job 5: a right click in a joined circle walks the selected worker there through the wall
	// points of the connection.
	[Fact]
	public void WorkerWalksThroughTheConnectionIntoAJoinedCircle () {
		GameHost host = Drive.NewGame(1);
		Circle start = host.general.playerStartCircle;
		int dir = JoinedSide(host, out Circle neighbour);
		Thing worker = host.general.players[1].things.Find(t => t.thingType.name == "Worker");
		Vector2 target = neighbour.wallPoints[dir].attackPointInside;

		host.Do(Drive.Point(worker.currentPos) + "\nclick left\n" + Drive.Point(target) + "\nclick right");

		Assert.Contains(start.wallPoints[dir].attackPointOutside, worker.movementList);
		Assert.Contains(neighbour.wallPoints[host.general.OppositeDirection(dir)].attackPointOutside, worker.movementList);
		// The search's temporary target leaves no distance behind in the points it was linked to.
		foreach (WallPoint w in neighbour.wallPoints) {
			APoint p = host.general.aStar.FindAPointWithPos(w.attackPointInside);
			Assert.Equal(p.neighbours.Count, p.neighbourDistancesOurSide.Count);
		}
		host.Do("wait 15");
		Assert.Equal(neighbour, worker.circle);
	}

	// Job 5: a knight ordered past a hostile wall stops at the wall and attacks it.
	[Fact]
	public void KnightOrderedPastAHostileWallAttacksIt () {
		GameHost host = Drive.NewGame(1);
		Circle start = host.general.playerStartCircle;
		int dir = JoinedSide(host, out Circle neighbour);
		WallPoint facing = neighbour.wallPoints[host.general.OppositeDirection(dir)];
		Thing wall = host.generateMap.CreateThing(0, 0, host.manageContent.thingTypes[92], neighbour, host.general.players[2], facing, 0);
		Thing knight = Create(host, 9, start, 1, start.wallPoints[dir].attackPointInside);

		host.Do(Drive.Point(knight.currentPos) + "\nclick left\n" + Drive.Point(neighbour.wallPoints[dir].attackPointInside) + "\nclick right\nwait 8");

		Assert.Equal(wall, knight.targetThing);
		Assert.True(wall.hp < wall.thingType.hp);
		// It stays in the neighbour's half of the connection, in front of the wall.
		Assert.Equal(neighbour, knight.circle);
		Assert.Equal(facing.circleAreaToSplit, knight.currentCircleArea);
	}

	// Job 6: a fight spends an extra life (its orb goes, the resurrect particles play and go),
	// shows splash effects that go, and leaves a corpse that stays.
	[Fact]
	public void FightSpendsExtraLivesAndLeavesCorpses () {
		GameHost host = Drive.NewGame(1);
		JoinedSide(host, out Circle field);
		Thing zombie = Create(host, 5, field, 0, field.currentPos + new Vector2(-2, 2));
		zombie.GetExtraLives(1, field.currentPos);
		Orb orb = zombie.GetComponentInChildren<Orb>();
		Create(host, 19, field, 1, field.currentPos + new Vector2(2, -2));

		host.Do("wait 0.3");
		Assert.True(Vector2.Distance(orb.transform.position, zombie.transform.position) < 1f);
		List<Object> seen = new List<Object>();
		int lifeSpentWhileAlive = 0;
		Vector3 fell = zombie.transform.position;
		for (int i = 0; i < 1500 && zombie != null; i++) {
			fell = zombie.transform.position;
			host.Do("wait 0.02");
			seen.AddRange(Object.FindObjectsOfType<SplashEffect>());
			seen.AddRange(System.Array.FindAll(Object.FindObjectsOfType<ParticlesInWorld>(), x => x.name.StartsWith("ParticlesResurrect")));
			if (zombie != null && zombie.extraLives == 0 && orb == null) {
				lifeSpentWhileAlive = 1;
			}
		}
		Assert.True(zombie == null && lifeSpentWhileAlive == 1);
		Assert.Contains(seen, x => x is SplashEffect);
		Assert.Contains(seen, x => x is ParticlesInWorld);
		host.Do("wait 1.5");
		Assert.All(seen, x => Assert.True(x == null));
		DeadThing corpse = field.deadThings.Find(d => Vector3.Distance(d.transform.position, fell) < 0.2f);
		Assert.Equal("DeadThing", corpse.tag);
		Assert.True(corpse.visual.activeInHierarchy);
	}

	// Job 6: a thing hit twice in one frame dies once, a wiped circle keeps none of its things, and
	// a killing splash reaches every thing in its radius.
	[Fact]
	public void KillingHitsCountOnceAndSplashReachesAll () {
		GameHost host = Drive.NewGame(1);
		JoinedSide(host, out Circle field);
		Player monsters = host.general.players[0];
		Thing zombie = Create(host, 5, field, 0, field.currentPos + new Vector2(-2, 2));
		int zombies = monsters.thingsOfType[5];
		int corpses = field.deadThings.Count;
		zombie.hp = 1;
		zombie.TakeDamage(5, null, 0, 1, Vector2.zero, 0);
		zombie.TakeDamage(5, null, 0, 1, Vector2.zero, 0);
		Assert.Equal(zombies - 1, monsters.thingsOfType[5]);
		Assert.Equal(corpses + 1, field.deadThings.Count);

		field.WipeOutEverything();
		Assert.Empty(field.things);
		Thing golem = Create(host, 6, field, 1, field.currentPos);
		List<Thing> near = new List<Thing>();
		foreach (Vector2 offset in new Vector2[] { new Vector2(1.1f, 0), new Vector2(-1.1f, 0), new Vector2(0, -1.1f) }) {
			Thing dummy = Create(host, 40, field, 0, field.currentPos + offset);
			dummy.hp = 1;
			near.Add(dummy);
		}
		host.Do(Drive.Point(golem.currentPos) + "\nclick left\n" + Drive.Point(near[0].currentPos) + "\nclick right");
		for (int i = 0; i < 500 && near.TrueForAll(t => t != null); i++) {
			host.Do("wait 0.02");
		}
		Assert.All(near, t => Assert.True(t == null));
	}

	// Job 7: the start circle's four walls and the AI's walls stand on their wall points, each with
	// its side's collider under the pointer; a destroyed wall frees its point.
	[Fact]
	public void WallsStandOnTheirWallPoints () {
		GameHost host = Drive.NewGame(1);
		host.general.circles.ForEach(c => c.Discover(0));
		List<Thing> walls = host.general.allThings.FindAll(t => t.thingType.isWall == 1);
		foreach (Thing wall in walls) {
			Assert.Same(wall, wall.wallPoint.thing);
			Assert.Same(wall.wallPoint, wall.circle.wallPoints[wall.wallPoint.circleAreaToSplit]);
			Assert.Equal(wall.wallPoint.currentPos, wall.currentPos);
			Assert.True(wall.collidersPolygon[wall.wallPoint.circleAreaToSplit].enabled);
		}
		Assert.Equal(4, walls.FindAll(t => t.circle == host.general.playerStartCircle).Count);
		Assert.Contains(walls, t => t.player != host.general.players[1]);

		Thing own = walls.Find(t => t.player == host.general.players[1]);
		WallPoint point = own.wallPoint;
		host.Do(Drive.Point(point.currentPos + new Vector2(0.1f, 0.1f)));
		Assert.Equal(own, host.manageUI.GetThingUnderMouse());
		own.DestroySimple(null, 1);
		Assert.Null(point.thing);
	}

	// Job 12: world sounds (here the workers' harvesting at a new storehouse) play from audio source objects that go
	// when their clip ends; the ambient birds loop on the screen until the next game starts.
	[Fact]
	public void WorldSoundsGoWhenDoneAndAmbientLoops () {
		GameHost host = Drive.NewGame(1);
		ScreenAudioSource birds = host.manageSound.screenAudioSources.GetComponentInChildren<ScreenAudioSource>();
		Assert.True(birds.GetComponent<AudioSource>().loop);
		Vector2 spot = host.general.playerStartCircle.currentPos + new Vector2(-3, 2);
		host.Do("press Storehouse\n" + Drive.Point(spot) + "\nclick left");
		WorldAudioSource sound = null;
		for (int i = 0; i < 1500 && sound == null; i++) {
			host.Do("wait 0.02");
			sound = host.manageSound.worldAudioSources.GetComponentInChildren<WorldAudioSource>();
		}
		AudioSource source = sound.GetComponent<AudioSource>();
		Assert.True(source.isPlaying);
		host.Do("wait " + source.clip.length.ToString(CultureInfo.InvariantCulture) + "\nwait 0.1");
		Assert.True(sound == null);
		Assert.True(birds != null && birds.GetComponent<AudioSource>().isPlaying);

		host.Do("press Menu\npress Quit\npress New game\npress Next\npress Start");
		Assert.True(birds == null);
		Assert.Single(host.manageSound.screenAudioSources.GetComponentsInChildren<ScreenAudioSource>());
	}

	// Rule: on every side with a connection the inside attack point lies in the inner disc, the
	// outside one in this circle's half of the connection and outside the disc, both within melee
	// reach of the wall, and the facing circles' outside points further apart than AStar's 0.2.
	[Fact]
	public void WallPointsAgreeWithTheCircleAreas () {
		GameHost host = Drive.NewGame(2);
		int sides = 0;
		foreach (Circle c in host.general.circles) {
			for (int dir = 0; dir < 4; dir++) {
				WallPoint w = c.wallPoints[dir];
				Assert.Equal(dir, w.circleAreaToSplit);
				Assert.Equal(5f, Vector2.Distance(w.currentPos, c.currentPos));
				if (w.HasConnection() == 0) {
					Assert.Null(c.ConnectedCircleInDirection(dir));
					continue;
				}
				sides++;
				Assert.Equal(4, c.AreaWithPoint(w.attackPointInside.x, w.attackPointInside.y, 1));
				Assert.Equal(dir, c.AreaWithPoint(w.attackPointOutside.x, w.attackPointOutside.y, 1));
				Assert.Equal(dir, c.AreaWithPoint(w.currentPos.x, w.currentPos.y, 1));
				Assert.Same(c, host.general.CircleWithPoint(w.attackPointOutside.x, w.attackPointOutside.y, 0));
				Assert.Equal(0, c.PointIsInCircleNoConnections(w.attackPointOutside.x, w.attackPointOutside.y, 0));
				Assert.True(Vector2.Distance(w.currentPos, w.attackPointInside) <= host.general.meleeRange);
				Assert.True(Vector2.Distance(w.currentPos, w.attackPointOutside) <= host.general.meleeRange);
				WallPoint facing = c.ConnectedCircleInDirection(dir).wallPoints[host.general.OppositeDirection(dir)];
				Assert.True(Vector2.Distance(w.attackPointOutside, facing.attackPointOutside) > 0.2f);
			}
		}
		Assert.True(sides > 0);
	}

	// Rule: corpses and orbs hide with their circle or thing, a spent life takes one orb, and the
	// orbs go with their thing.
	[Fact]
	public void CorpsesAndOrbsHideAndGoWithTheirOwners () {
		GameHost host = Drive.NewGame(1);
		JoinedSide(host, out Circle field);
		DeadThing corpse = host.generateMap.CreateDeadThing(field.currentPos.x, field.currentPos.y, field, host.manageContent.thingTypes[5], null);
		Thing zombie = Create(host, 5, field, 0, field.currentPos + new Vector2(1, 1));
		zombie.GetExtraLives(2, zombie.transform.position);
		Orb[] orbs = zombie.GetComponentsInChildren<Orb>();
		Assert.Equal(2, orbs.Length);
		field.UnDiscover();
		Assert.False(corpse.visual.activeInHierarchy);
		Assert.Empty(zombie.GetComponentsInChildren<Orb>());
		field.Discover(1);
		Assert.True(corpse.visual.activeInHierarchy);

		zombie.DestroySimple(null, 0);
		host.Do("wait 0.1");
		Assert.Single(orbs, o => o != null);
		zombie.DestroySimple(null, 0);
		zombie.DestroySimple(null, 0);
		host.Do("wait 0.1");
		Assert.True(zombie == null);
		Assert.All(orbs, o => Assert.True(o == null));
		Assert.True(corpse != null);
	}
}
