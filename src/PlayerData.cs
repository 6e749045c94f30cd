/*
 * Serializable snapshot of a Player's counters for saving. Refresh finds the Player with the same
 * id in General.players and copies its fields.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]

public class PlayerData {
	public int id;
	public List <int> resources = new List<int>();
	public List <int> resourcesHarvestedEver = new List<int>();
	public List <int> thingsOfTypeCreatedEver = new List<int>();
	public List <int> thingsOfTypeFraggedEver = new List<int>();
	public int levelsGainedEver;



	public PlayerData (int tid) {
		id = tid;
	}



	public void Refresh () {
		General general = GameObject.Find("Manager").GetComponent<General>();

		Player player = general.players[id];

		levelsGainedEver = player.levelsGainedEver;
		// Lists are assigned by reference, so later changes to the Player show up here without
		// another Refresh.
		resources = player.resources;
		resourcesHarvestedEver = player.resourcesHarvestedEver;
		thingsOfTypeCreatedEver = player.thingsOfTypeCreatedEver;
		thingsOfTypeFraggedEver = player.thingsOfTypeFraggedEver;
	}
}
