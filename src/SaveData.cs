using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Serialised root of the save file: the settings the game depends on and the snapshots of
/// players, circles, connections, things and arrows, each made with its index in General's lists.
/// </summary>
[System.Serializable]

public class SaveData {
	public float difficulty;
	public int mapSize;
	public int victoryCondition;
	public float levelDuration;
	public string playerName;
	public int playerStartCircleId;
	public int bossCircleId;
	public List <PlayerData> players = new List<PlayerData>();
	public List <CircleData> circles = new List<CircleData>();
	public List <ConnectionData> connections = new List<ConnectionData>();
	public List <ThingData> things = new List<ThingData>();
	public List <ArrowData> arrows = new List<ArrowData>();



	public void Refresh () {
		General general = GameObject.Find("Manager").GetComponent<General>();

		difficulty = general.difficulty;
		mapSize = general.mapSize;
		victoryCondition = general.victoryCondition;
		levelDuration = general.levelDuration;
		playerName = general.playerName;
		playerStartCircleId = general.circles.IndexOf(general.playerStartCircle);
		bossCircleId = general.circles.IndexOf(general.bossCircle);

		for (int i = 0; i < general.players.Count; i++) {
			PlayerData pd = new PlayerData(i);
			pd.Refresh();
			players.Add(pd);
		}
		for (int i = 0; i < general.circles.Count; i++) {
			CircleData cd = new CircleData(i);
			cd.Refresh();
			circles.Add(cd);
		}
		for (int i = 0; i < general.connections.Count; i++) {
			ConnectionData cod = new ConnectionData(i);
			cod.Refresh();
			connections.Add(cod);
		}
		for (int i = 0; i < general.allThings.Count; i++) {
			ThingData td = new ThingData(i);
			td.Refresh();
			things.Add(td);
		}
		for (int i = 0; i < general.arrows.Count; i++) {
			// An arrow destroyed by a new game can still be listed; it is not saved.
			if (general.arrows[i] == null) {
				continue;
			}
			ArrowData ad = new ArrowData(i);
			ad.Refresh();
			arrows.Add(ad);
		}
	}
}
