/*
 * Holds one faction's state. The constructor finds the Manager object and picks the name, AI
 * strategy and spawn tuning by id. It takes the badge and colour from ManageUI arrays at that id,
 * and sizes the resource and per-thing-type counters from ManageContent. GetResource then updates
 * current and lifetime totals together.
 */
using UnityEngine;
using System.Collections.Generic;

public class Player {
	public Color color;
	public int id;
	public string name;
	public Sprite badge;
	public List <Thing> things = new List<Thing>();
	public List <int> thingsOfType = new List<int>();
	public List <int> resources = new List<int>();
	public List <int> resourcesHarvestedEver = new List<int>();
	public List <int> thingsOfTypeCreatedEver = new List<int>();
	public List <int> thingsOfTypeFraggedEver = new List<int>();
	public int levelsGainedEver;
	public int strategyId;
	public float minSpawnDistanceFromStart;
	public float AIValueBudgetMultiplier;

	public Player (int tid) {
		GameObject obj = GameObject.Find("Manager");
		General general = obj.GetComponent<General>();
		ManageContent manageContent = obj.GetComponent<ManageContent>();

		id = tid;
		strategyId = 0;
		minSpawnDistanceFromStart = -1;
		AIValueBudgetMultiplier = 1;
		badge = general.manageUI.playerBadges[id];

		// Id 1 is the human player. Ids 0, 2 and 3 use strategy 1, and id 4 uses strategy 2.
		switch (id) {
		case 0 :
			name = "Monsters";
			strategyId = 1;
			break;
		case 1 :
			name = "You";
			break;
		case 2 :
			name = "Kingdom";
			strategyId = 1;
			break;
		case 3 :
			name = "Barbarians";
			strategyId = 1;
			minSpawnDistanceFromStart = general.circleSizeInNodes*2.2f;
			AIValueBudgetMultiplier = 0.7f;
			break;
		case 4 :
			name = "Bandits";
			strategyId = 2;
			break;
		default :
			name = "Unknown;";
			break;
		}

		color = GameObject.Find("Manager").GetComponent<ManageUI>().playerColors[id];

		levelsGainedEver = 0;

		//build ressources lists
		for (int i = 0; i < manageContent.resourceTypes.Count; i++) {
			resources.Add(0);
			resourcesHarvestedEver.Add(0);
		}
		// Needs at least four resource types; indices 0..3 take the start wood, food, gold and
		// diamonds.
		resources[0] = general.startWood;
		resources[1] = general.startFood;
		resources[2] = general.startGold;
		resources[3] = general.startDiamonds;

		//build thingsoftype lists
		for (int i = 0; i < manageContent.thingTypes.Count; i++) {
			thingsOfType.Add(0);
			thingsOfTypeCreatedEver.Add(0);
			thingsOfTypeFraggedEver.Add(0);
		}
	}
	
	public void GetResource (int resourceTypeId, int tamount) {
		// A negative amount lowers both the balance and the lifetime total.
		resources[resourceTypeId] += tamount;
		resourcesHarvestedEver[resourceTypeId] += tamount;
	}
}
