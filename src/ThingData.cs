using UnityEngine;

/// <summary>
/// Serialised snapshot of one thing of general.allThings: what it is, where and whose, and the
/// state a load restores. Other things are stored by their index in general.allThings, -1 for
/// none.
/// </summary>
[System.Serializable]

public class ThingData {
	public int id;
	public float x;
	public float y;
	public int thingTypeId;
	public int circleId;
	public int playerId;
	public int wallPointId;
	public float hp;
	public float xp;
	public int extraLives;
	public int isBoss;
	public int carringResourceTypeId;
	public int carringResourceAmount;
	public int resourceAmountTotal;
	public float poisonDuration;
	public float poisonDps;
	public float burnDuration;
	public float burnDps;
	public float freezeDuration;
	public float freezeFactor;
	public int transportingThingId;



	public ThingData (int tid) {
		id = tid;
	}



	public void Refresh () {
		General general = GameObject.Find("Manager").GetComponent<General>();

		// id is an index into general.allThings, so it must stay valid until this runs.
		Thing thing = general.allThings[id];

		x = thing.transform.position.x;
		y = thing.transform.position.y;
		thingTypeId = thing.thingType.id;
		circleId = general.circles.IndexOf(thing.circle);
		playerId = general.players.IndexOf(thing.player);
		// Only walls hold a wall point; it is stored as its index in the circle's wallPoints.
		wallPointId = -1;
		if (thing.wallPoint != null) {
			wallPointId = thing.circle.wallPoints.IndexOf(thing.wallPoint);
		}
		hp = thing.hp;
		xp = thing.xp;
		extraLives = thing.extraLives;
		isBoss = thing.isBoss;
		carringResourceTypeId = -1;
		if (thing.carringResourceType != null) {
			carringResourceTypeId = thing.carringResourceType.id;
		}
		carringResourceAmount = thing.carringResourceAmount;
		resourceAmountTotal = thing.resourceAmountTotal;
		poisonDuration = thing.poisonDuration;
		poisonDps = thing.poisonDps;
		burnDuration = thing.burnDuration;
		burnDps = thing.burnDps;
		freezeDuration = thing.freezeDuration;
		freezeFactor = thing.freezeFactor;
		transportingThingId = general.allThings.IndexOf(thing.transportingThing);
	}
}
