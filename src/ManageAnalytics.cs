/*
 * Reports gameplay events to Unity Analytics as custom events, each carrying the device's unique
 * identifier, which Awake also registers as the analytics user id. An application-start event goes
 * out from Start and an application-quit event from OnApplicationQuit. The level and training
 * events are public methods for other code to call at the matching moment; QuitAndShowFinish, for
 * instance, calls LevelQuitted. Apart from the start event, each event reads its values from the
 * General component on the same object at the moment it is sent. These values include the current
 * difficulty, map size and level duration, plus player 1's resources for finished levels.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

using UnityEngine.Analytics;

public class ManageAnalytics : MonoBehaviour {

	private General general;
	private string deviceId;

	void Awake () {
		general = GetComponent<General>();
		// The identifier is read once and reused as the user id parameter of every event.
		deviceId = UnityEngine.SystemInfo.deviceUniqueIdentifier;
		UnityEngine.Analytics.Analytics.SetUserId(deviceId);
	}

	/// <summary>
	/// Sent from Start, after Awake has set the user id.
	/// </summary>
	void Start () {
		StartApplication();
	}

	private void StartApplication () {
		string eventName = "applicationStart";

		Dictionary<string, object> eventParameters = new Dictionary<string, object> {
			{"user id", deviceId},
		};

		Analytics.CustomEvent(eventName, eventParameters);
	}

	private void OnApplicationQuit() {
		// Reports the difficulty, map size and duration still held in General at exit, under keys
		// prefixed with last.
		float difficulty = general.difficulty;
		int mapSize = general.mapSize;
		// The duration is rounded to a whole number, so 125.6 is sent as 126.
		float levelDuration = Mathf.Round(general.levelDuration);

		string eventName = "applicationQuit";
		Dictionary<string, object> eventParameters = new Dictionary<string, object> {
			{"user id", deviceId},
			{"lastDifficulty", difficulty},
			{"lastMapSize", mapSize},
			{"lastLevelDuration", levelDuration}
		};

		Analytics.CustomEvent(eventName, eventParameters);
	}

	public void LevelStart () {
		float difficulty = general.difficulty;
		int mapSize = general.mapSize;

		string eventName = "levelStart";
		Dictionary<string, object> eventParameters = new Dictionary<string, object> {
			{"user id", deviceId},
			{"difficulty", difficulty},
			{"mapSize", mapSize}
		};

		Analytics.CustomEvent(eventName, eventParameters);
	}

	public void LevelLost () {
		float difficulty = general.difficulty;
		int mapSize = general.mapSize;
		float levelDuration = Mathf.Round(general.levelDuration);
		// Resource indexes 0 to 3 of player 1 are sent as wood, food, gold and diamonds, so that
		// player needs at least four resource entries.
		int endWood = general.players[1].resources[0];
		int endFood = general.players[1].resources[1];
		int endGold = general.players[1].resources[2];
		int endDiamonds = general.players[1].resources[3];

		string eventName = "levelLost";
		Dictionary<string, object> eventParameters = new Dictionary<string, object> {
			{"user id", deviceId},
			{"difficulty", difficulty},
			{"mapSize", mapSize},
			{"levelDuration", levelDuration}, 
			{"endWood", endWood},
			{"endFood", endFood},
			{"endGold", endGold},
			{"endDiamonds", endDiamonds}
		};

		Analytics.CustomEvent(eventName, eventParameters);
	}

	public void LevelWon () {
		float difficulty = general.difficulty;
		int mapSize = general.mapSize;
		float levelDuration = Mathf.Round(general.levelDuration);
		int endWood = general.players[1].resources[0];
		int endFood = general.players[1].resources[1];
		int endGold = general.players[1].resources[2];
		int endDiamonds = general.players[1].resources[3];

		string eventName = "levelWon";
		Dictionary<string, object> eventParameters = new Dictionary<string, object> {
			{"user id", deviceId},
			{"difficulty", difficulty},
			{"mapSize", mapSize},
			{"levelDuration", levelDuration},
			{"endWood", endWood},
			{"endFood", endFood},
			{"endGold", endGold},
			{"endDiamonds", endDiamonds}
		};

		Analytics.CustomEvent(eventName, eventParameters);
	}

	public void LevelQuitted () {
		float difficulty = general.difficulty;
		int mapSize = general.mapSize;
		float levelDuration = Mathf.Round(general.levelDuration);
		int endWood = general.players[1].resources[0];
		int endFood = general.players[1].resources[1];
		int endGold = general.players[1].resources[2];
		int endDiamonds = general.players[1].resources[3];

		string eventName = "levelQuitted";
		Dictionary<string, object> eventParameters = new Dictionary<string, object> {
			{"user id", deviceId},
			{"difficulty", difficulty},
			{"mapSize", mapSize},
			{"levelDuration", levelDuration},
			{"endWood", endWood},
			{"endFood", endFood},
			{"endGold", endGold},
			{"endDiamonds", endDiamonds}
		};

		Analytics.CustomEvent(eventName, eventParameters);
	}
		
	/// <summary>
	/// Save and load events carry only the settings and the rounded duration, with no resource
	/// totals.
	/// </summary>
	public void LevelSaved () {
		float difficulty = general.difficulty;
		int mapSize = general.mapSize;
		float levelDuration = Mathf.Round(general.levelDuration);

		string eventName = "levelSaved";
		Dictionary<string, object> eventParameters = new Dictionary<string, object> {
			{"user id", deviceId},
			{"difficulty", difficulty},
			{"mapSize", mapSize},
			{"levelDuration", levelDuration}, 
		};

		Analytics.CustomEvent(eventName, eventParameters);
	}

	public void LevelLoaded () {
		float difficulty = general.difficulty;
		int mapSize = general.mapSize;
		float levelDuration = Mathf.Round(general.levelDuration);

		string eventName = "levelLoaded";
		Dictionary<string, object> eventParameters = new Dictionary<string, object> {
			{"user id", deviceId},
			{"difficulty", difficulty},
			{"mapSize", mapSize},
			{"levelDuration", levelDuration}
		};

		Analytics.CustomEvent(eventName, eventParameters);
	}

	/// <summary>
	/// Also sends the thing type's name, the xx and yy passed in, and the duration at that moment
	/// under levelDurationAtm.
	/// </summary>
	public void ThingTrained (ThingType thingType, float xx, float yy) {
		float difficulty = general.difficulty;
		int mapSize = general.mapSize;
		string thingName = thingType.name;
		float levelDuration = Mathf.Round(general.levelDuration);

		string eventName = "thingTrained";
		Dictionary<string, object> eventParameters = new Dictionary<string, object> {
			{"user id", deviceId},
			{"difficulty", difficulty},
			{"mapSize", mapSize},
			{"thingType", thingName},
			{"x", xx},
			{"y", yy},
			{"levelDurationAtm", levelDuration}
		};

		Analytics.CustomEvent(eventName, eventParameters);
	}
}
