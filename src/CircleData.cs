using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Serialised snapshot of one circle of general.circles: where it is, its terrain and the state a
/// load restores (discovery, owner, created content and respawn caps).
/// </summary>
[System.Serializable]

public class CircleData {
	public int id;
	public float x;
	public float y;
	public int terrainTypeId;
	public float difficulty;
	public float richness;
	public int isDiscovered;
	public int contentIsCreated;
	public int hasEverBeenDiscovered;
	public int hasBeenOwnedMyPlayer1;
	public int ownerId;
	public List <int> maxThingsToSpawn = new List<int>();



	public CircleData (int tid) {
		id = tid;
	}



	public void Refresh () {
		General general = GameObject.Find("Manager").GetComponent<General>();

		// id is an index into general.circles, so it must stay valid until this runs.
		Circle circle = general.circles[id];

		x = circle.transform.position.x;
		y = circle.transform.position.y;
		terrainTypeId = circle.terrainType.id;
		difficulty = circle.difficulty;
		richness = circle.richness;
		isDiscovered = circle.isDiscovered;
		contentIsCreated = circle.contentIsCreated;
		hasEverBeenDiscovered = circle.hasEverBeenDiscovered;
		hasBeenOwnedMyPlayer1 = circle.hasBeenOwnedMyPlayer1;
		ownerId = general.players.IndexOf(circle.owner);
		maxThingsToSpawn = new List<int>(circle.maxThingsToSpawn);
	}
}
