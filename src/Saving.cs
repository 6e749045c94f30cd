using UnityEngine;
using System.Collections.Generic;
using System.IO;
using System.Runtime.Serialization;

/// <summary>
/// Writes the running game to one save file and rebuilds it from there through the game's own
/// creation code. loadingIsInProgress is 1 while a load restores the game.
/// </summary>
public class Saving : MonoBehaviour {
	public int loadingIsInProgress;

	private General general;
	private List<MainMenuButtons> loadButtons = new List<MainMenuButtons>();
	private int saveFileExists;

	void Awake () {
		general = GetComponent<General>();
		loadingIsInProgress = 0;
	}

	/// <summary>
	/// The Load buttons of the main and the in-game menu; the menu builder names each menu button
	/// after its label, so both are "LoadButton". Inactive menus are searched too.
	/// </summary>
	void Start () {
		List<MainMenuButtons> buttons = new List<MainMenuButtons>(general.manageUI.startMenu.GetComponentsInChildren<MainMenuButtons>(true));
		buttons.AddRange(general.manageUI.inGameMenu.GetComponentsInChildren<MainMenuButtons>(true));
		foreach (MainMenuButtons button in buttons) {
			if (button.gameObject.name == "LoadButton") {
				loadButtons.Add(button);
			}
		}
		if (File.Exists(SaveFilePath())) {
			saveFileExists = 1;
		}
	}

	/// <summary>
	/// While no save file exists, the Load buttons do nothing. A menu's buttons wake, and clear
	/// their disabled flag, only when the menu is first shown, so the flag is set every frame.
	/// </summary>
	void Update () {
		foreach (MainMenuButtons button in loadButtons) {
			if (saveFileExists == 1) {
				button.disabled = 0;
			} else {
				button.disabled = 1;
			}
		}
	}

	public void Save () {
		SaveData data = new SaveData();
		data.Refresh();

		DataContractSerializer serializer = new DataContractSerializer(typeof(SaveData));
		using (FileStream file = File.Create(SaveFilePath())) {
			serializer.WriteObject(file, data);
		}
		Debug.Log ("Saved: " + SaveFilePath());

		saveFileExists = 1;
		general.manageAnalytics.LevelSaved();
	}

	/// <summary>
	/// Order matters: players before circles (Circle.Awake sizes its lists from them), circle
	/// content flags before things (a thing of players[1] discovers its circles, and undone content
	/// would spawn again), connections listed once before things (areas and walls use them), and
	/// owners and discovery after the things that Circle.AddThing lets take over a circle.
	/// </summary>
	public void Load () {
		if (!File.Exists(SaveFilePath())) {
			return;
		}
		SaveData data;
		DataContractSerializer serializer = new DataContractSerializer(typeof(SaveData));
		using (FileStream file = File.OpenRead(SaveFilePath())) {
			data = (SaveData)serializer.ReadObject(file);
		}

		loadingIsInProgress = 1;
		ManageContent manageContent = general.manageContent;
		GenerateMap generateMap = general.generateMap;

		//clear the running game
		general.manageUI.RemoveAllCreatedUI();
		generateMap.RemoveAllGameObjects();
		general.arrows.Clear();
		general.deadThings.Clear();
		for (int x = 0; x <= general.maxMapSize; x++) {
			for (int y = 0; y <= general.maxMapSize; y++) {
				general.circlesGrid[x, y] = null;
			}
		}
		general.RemovePlayers();

		//settings
		general.difficulty = data.difficulty;
		general.mapSize = data.mapSize;
		general.victoryCondition = data.victoryCondition;
		general.playerName = data.playerName;
		general.levelIsFinished = 0;
		general.levelFinishResult = 0;
		general.certainVictoryDelay = -999;
		// Zero while rebuilding, as at map generation, so circles taken over on the way make no
		// capture sound; the saved time is set at the end.
		general.levelDuration = 0;

		//players
		general.CreatePlayers();
		foreach (PlayerData pd in data.players) {
			Player player = general.players[pd.id];
			player.resources = new List<int>(pd.resources);
			player.resourcesHarvestedEver = new List<int>(pd.resourcesHarvestedEver);
			player.thingsOfTypeCreatedEver = new List<int>(pd.thingsOfTypeCreatedEver);
			player.thingsOfTypeFraggedEver = new List<int>(pd.thingsOfTypeFraggedEver);
			player.levelsGainedEver = pd.levelsGainedEver;
		}
		general.LockThingTypes();

		//circles
		foreach (CircleData cd in data.circles) {
			Circle circle = generateMap.CreateCircle(cd.x, cd.y, manageContent.terrainTypes[cd.terrainTypeId], cd.difficulty, cd.richness, 0);
			circle.contentIsCreated = cd.contentIsCreated;
			circle.hasEverBeenDiscovered = cd.hasEverBeenDiscovered;
			for (int i = 0; i < cd.maxThingsToSpawn.Count; i++) {
				circle.maxThingsToSpawn[i] = cd.maxThingsToSpawn[i];
			}
		}
		general.playerStartCircle = general.circles[data.playerStartCircleId];
		general.bossCircle = general.circles[data.bossCircleId];
		general.startPos = general.playerStartCircle.currentPos;

		//connections
		foreach (ConnectionData cod in data.connections) {
			generateMap.CreateConnection(general.circles[cod.circle1Id], general.circles[cod.circle2Id], null, general.players[2]);
		}
		generateMap.ListConnectionsForCircles();

		//things, kept in saved order so the stored indices point at them
		List<Thing> things = new List<Thing>();
		foreach (ThingData td in data.things) {
			Circle circle = general.circles[td.circleId];
			WallPoint wallPoint = null;
			if (td.wallPointId >= 0) {
				wallPoint = circle.wallPoints[td.wallPointId];
			}
			Thing thing = generateMap.CreateThing(td.x, td.y, manageContent.thingTypes[td.thingTypeId], circle, general.players[td.playerId], wallPoint, 1);
			things.Add(thing);

			thing.hp = td.hp;
			thing.UpdateHealthBar();
			thing.xp = td.xp;
			// Init gave the type's extra lives; these calls keep the orbs in step.
			while (thing.extraLives < td.extraLives) {
				thing.GetExtraLife(thing.transform.position);
			}
			while (thing.extraLives > td.extraLives) {
				thing.LooseExtraLife();
			}
			if (td.isBoss == 1) {
				thing.MakeBoss();
			}
			if (td.carringResourceTypeId >= 0) {
				thing.carringResourceType = manageContent.resourceTypes[td.carringResourceTypeId];
			}
			thing.carringResourceAmount = td.carringResourceAmount;
			thing.resourceAmountTotal = td.resourceAmountTotal;
			thing.poisonDuration = td.poisonDuration;
			thing.poisonDps = td.poisonDps;
			thing.burnDuration = td.burnDuration;
			thing.burnDps = td.burnDps;
			thing.freezeDuration = td.freezeDuration;
			thing.freezeFactor = td.freezeFactor;
			thing.UpdateVisualsByFreezeEtc();
		}
		foreach (ThingData td in data.things) {
			if (td.transportingThingId >= 0) {
				things[td.id].SetTransportingThing(things[td.transportingThingId]);
			}
		}

		//arrows whose target still exists
		GameObject prefArrow = generateMap.prefThing.GetComponent<Thing>().prefArrow;
		foreach (ArrowData ad in data.arrows) {
			if (ad.targetThingId < 0 || ad.circleId < 0) {
				continue;
			}
			Thing shootingThing = null;
			if (ad.shootingThingId >= 0) {
				shootingThing = things[ad.shootingThingId];
			}
			GameObject arrowGO = Instantiate(prefArrow, new Vector3(ad.x, ad.y, 0), Quaternion.identity) as GameObject;
			arrowGO.transform.SetParent(generateMap.thingsGroup.transform);
			Arrow arrow = arrowGO.GetComponent<Arrow>();
			arrow.Init(manageContent.thingTypes[ad.thingTypeId], general.circles[ad.circleId], general.players[ad.playerId], things[ad.targetThingId], shootingThing, null);
			// Init aims again with a random scatter; the saved flight replaces it.
			arrow.targetPos = new Vector2(ad.targetPosX, ad.targetPosY);
			arrow.hspeed = ad.hspeed;
			arrow.vspeed = ad.vspeed;
			general.arrows.Add(arrow);
		}

		//owners and discovery
		foreach (CircleData cd in data.circles) {
			Circle circle = general.circles[cd.id];
			circle.RefreshOwnerAndTheAIValue(general.players[cd.ownerId]);
			if (cd.isDiscovered == 1) {
				circle.Discover(0);
			} else if (circle.isDiscovered == 1) {
				circle.reUnDiscoverTimer = -999f;
				circle.UnDiscover();
			}
			circle.hasBeenOwnedMyPlayer1 = cd.hasBeenOwnedMyPlayer1;
		}

		general.aStar.Reset();
		general.manageUI.SwitchToButtonsGroup(0, null);
		general.manageUI.UpdateDifficultyName();
		general.manageUI.CameraToCircle(general.playerStartCircle);
		general.levelDuration = data.levelDuration;
		loadingIsInProgress = 0;
		general.manageAnalytics.LevelLoaded();
		Debug.Log ("Loaded: " + SaveFilePath());
	}

	private string SaveFilePath () {
		return Path.Combine(Application.persistentDataPath, "savedGame.xml");
	}
}
