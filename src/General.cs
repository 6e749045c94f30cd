/*
 * Central game manager component. Awake fills in tuning constants and difficulty levels, builds
 * the circle and aim grids, and caches the sibling managers that the other methods call into.
 * StartGame tears down the previous level, rebuilds the players, relocks thing types, generates
 * the map and then unpauses. Update drives the shared timers: a pending load, the level clock, a
 * victory check every five seconds and a delayed victory, all gated by isPaused. The remaining
 * methods work on the shared circles, players and allThings lists for map lookup, resource
 * accounting, unlocking, direction codes, shuffling and difficulty selection.
 */
using UnityEngine;
using System.Collections.Generic;

public class General : MonoBehaviour {
	public int debug;
	public int cheatMode;
	public int nodeSize;
	public int circleSizeInNodes;
	public float halfConnectionLength;
	public int vspeedLimit;
	public int levelInitDone;
	public int roomWidth;
	public int playersNr;
	public int startWood;
	public int startFood;
	public int startGold;
	public int startDiamonds;
	public int testResources;
	public float workdDistance;
	public float gravityConstant;
	public float circleRefreshTimer;
	public int layerNrBuildings;
	public int layerNrMobiles;
	public float meleeRange;
	public float moveAgainToTargetTimer;
	public float timeBeforeCircleUnDiscoversItself;
	public float difficultyVariationMin;
	public float difficultyVariationMax;
	/// <summary>
	/// Nonzero makes Update return right after the load countdown; it starts at 1, so nothing
	/// advances while the main menu is shown.
	/// </summary>
	public int isPaused;
	public int isInMainMenu;
	public float difficultyProgressionPower;
	public float circleBaseDifficultyMin;
	public float circleBaseRichnessMin;
	public List<Thing> allThings = new List<Thing>();
	public float speedMax;
	public float slowTimer;
	public int levelIsFinished;
	public int levelFinishResult;
	public int harvestingMultiplier;
	public float bossDifficultyMultiplierMax;
	public float knockBackMultiplier;
	public List<float> difficultyLevelMultipliers;
	public List<string> difficultyLevelNames;
	/// <summary>
	/// -999 means no load is pending; any other value is counted down by Update until saving.Load()
	/// runs.
	/// </summary>
	public float loadingDelay;
	public int maxMapSize;
	public Vector2 circleCornerOffset;
	/// <summary>
	/// Indexed by grid column and row in CircleWithPoint; sized maxMapSize+1 so that indices
	/// 0..maxMapSize fit.
	/// </summary>
	public Circle[,] circlesGrid;
	public AimMap[,] aimMaps;
	public ManageUI manageUI;
	public ManageContent manageContent;
	public GenerateMap generateMap;
	public AStar aStar;
	public Saving saving;
	public ManageSound manageSound;
	public ManageAnalytics manageAnalytics;
	public AI ai;
	public float levelDuration;
	public float difficulty;
	public int mapSize;
	public Vector2 startPos;
	public Circle playerStartCircle;
	public Circle bossCircle;
	public float cameraDistance;
	/// <summary>
	/// -999 means no delayed victory is running; otherwise Update counts it down to DeclareVictory.
	/// </summary>
	public float certainVictoryDelay;
	public int soundSetting;
	public string playerName;
	public int victoryCondition;
	public List<Circle> circles = new List<Circle>();
	public List<Arrow> arrows = new List<Arrow>();
	public List<Player> players = new List<Player>();
	public List<Connection> connections = new List<Connection>();
	public List<DeadThing> deadThings = new List<DeadThing>();

	void Awake () {
		debug = 1;
		soundSetting = 1;
		testResources = 0;
		cheatMode = 0;
		nodeSize = 128;
		circleSizeInNodes = 10;
		halfConnectionLength = 0.5f;
		// With nodeSize 128 this is 32.
		vspeedLimit = nodeSize/4;
		levelInitDone = 0;
		gravityConstant = 0.01f;
		roomWidth = 500;
		workdDistance = 1.2f;
		playersNr = 5;
		// testResources is set to 0 above, so it must be assigned before these start amounts read
		// it.
		startWood = 500+testResources;
		startFood = 500+testResources;
		startGold = 0+testResources;
		startDiamonds = 0+testResources;
		circleRefreshTimer = 0.1f;
		layerNrBuildings = 23;
		layerNrMobiles = 26;
		meleeRange = 1.2f;
		moveAgainToTargetTimer = 1.0f;
		timeBeforeCircleUnDiscoversItself = 10.0f;
		levelDuration = 0.0f;
		ListDifficultyLevels();
		// Index 1 is Normal (1.0), so ListDifficultyLevels has to run first.
		difficulty = difficultyLevelMultipliers[1];
		difficultyProgressionPower= 4.0f;
		circleBaseDifficultyMin = 50;
		circleBaseRichnessMin = 250;
		difficultyVariationMin = 0.5f;
		difficultyVariationMax = 1.0f;
		isPaused = 1;
		isInMainMenu = 1;
		mapSize = 4;
		speedMax = 1.0f;
		slowTimer = 0.0f;
		harvestingMultiplier = 2;
		bossDifficultyMultiplierMax = 6.0f;
		knockBackMultiplier = 1.0f;
		loadingDelay = -999;
		certainVictoryDelay = -999;
		playerName = "You";
		maxMapSize = 18;
		victoryCondition = 0;
		circlesGrid = new Circle[maxMapSize+1,maxMapSize+1];

		// circleSizeInNodes/2 is integer division; with 10 nodes this gives 5 + 0.5 = 5.5 on both
		// axes.
		circleCornerOffset = new Vector2(circleSizeInNodes/2+halfConnectionLength
		                                 , circleSizeInNodes/2+halfConnectionLength);
		GetAimMaps();

		// Every manager is fetched from this same GameObject, so each must be attached alongside
		// General.
		manageUI = GetComponent<ManageUI>();
		manageContent = GetComponent<ManageContent>();
		generateMap = GetComponent<GenerateMap>();
		aStar = GetComponent<AStar>();
		saving = GetComponent<Saving>();
		manageSound = GetComponent<ManageSound>();
		manageAnalytics = GetComponent<ManageAnalytics>();
		ai = GetComponent<AI>();
	}
	
	public void StartGame () {
		manageAnalytics.LevelStart();

		// Must come before CreatePlayers, which appends to players. Without the clear, the list
		// would hold old and new players together, and indices 0..4 would still point at the old
		// ones.
		CleanLastGameStuff();
		manageUI.UpdateIntroText();
		manageSound.PlaySoundOnScreen(manageSound.ambientBirdsSound, 0.07f, true);
		levelDuration=0;
		levelIsFinished = 0;
		levelFinishResult = 0;
		certainVictoryDelay = -999;
		CreatePlayers();
		// Resets build history before generation, so unlocks from a previous map do not carry
		// over.
		LockThingTypes();
		generateMap.GenerationProcess();
		manageUI.SwitchToButtonsGroup(0,null);
		manageUI.HideAllMenus();
		manageUI.inGameUI.SetActive(true);
		manageUI.CameraDistanceReset();
		// Unpausing last means levelDuration starts counting only once setup is finished.
		isPaused = 0;
		manageUI.UpdateDifficultyName();
		ai.StarAIs();
	}

	private void CleanLastGameStuff () {
		manageUI.RemoveAllCreatedUI();
		generateMap.RemoveAllGameObjects();
		RemovePlayers();
		manageSound.DestroyAllAudioSources();
		ai.CleanLastGameAI();
	}
	
	// Update is called once per frame
	void Update () {
		// The load countdown runs before the pause check, so a load started while paused still
		// fires after its delay. Resetting to -999 before Load makes it fire once.
		if (loadingDelay != -999) {
			loadingDelay -= Time.deltaTime;
			if (loadingDelay <= 0) {
				loadingDelay = -999;
				saving.Load();
			}
		}
		
		//check for pause (done in update in stead of fixedupdate to have more acurate response time)
		if (isPaused != 0) {
			return;
		}
		// levelDuration grows only while unpaused; the loss and victory checks use it as a grace
		// period for map generation.
		levelDuration += Time.deltaTime;
		slowTimer += Time.deltaTime;
		// Victory is polled every 5 seconds of unpaused time rather than every frame.
		if (slowTimer > 5.0f) {
			slowTimer = 0;
			CheckVictoryCondition();
		}
		if (certainVictoryDelay != -999) {
			certainVictoryDelay -= Time.deltaTime;
			// DeclareVictory sets certainVictoryDelay back to -999, so this fires once.
			if (certainVictoryDelay <= 0) {
				DeclareVictory();
			}
		}
	}
	
	void OnDrawGizmos () {
	}

	/// <summary>
	/// Mathf.RoundToInt rounds halves to the even integer: 2.5 gives 2 and 3.5 gives 4.
	/// </summary>
	public int ToGrid (float t) {
		return Mathf.RoundToInt(t);
	}
	
	//returns the circle that is under a point (if any)
	public Circle CircleWithPoint (float xx, float yy, float padding) {
		// Each grid cell spans circleSizeInNodes + 2*halfConnectionLength = 11 units, and the 5.5
		// shift centres circles on cell origins. For example, xx=5.4 gives 10.9/11, which is cell
		// 0, and xx=5.5 gives 11/11, which is cell 1.
		float gridPosX = (0.5f*circleSizeInNodes+1.0f*halfConnectionLength+xx)/(circleSizeInNodes+2*halfConnectionLength);
		float gridPosY = (0.5f*circleSizeInNodes+1.0f*halfConnectionLength+yy)/(circleSizeInNodes+2*halfConnectionLength);
		int gridX =  Mathf.RoundToInt(Mathf.Floor(gridPosX));
		int gridY =  Mathf.RoundToInt(Mathf.Floor(gridPosY));
		
		// Cells up to mapSize inclusive are valid. A cell outside that range, an empty cell, or a
		// point outside the circle (with padding) all yield null.
		if (gridX < 0 || gridY < 0 || gridX > mapSize || gridY > mapSize) {
			return null;
		}

		Circle t = circlesGrid[gridX,gridY];
		if (t == null) {
			return null;
		}
		
		if (t.PointIsInCircle(xx, yy, padding) == 1) {
			return t;
		}
		
		return null;
	}
	
	//returns the circle that has the closest center point to a point
	public Circle ClosestCircleToPoint (float xx, float yy) {
		// The starting distance caps the search. An empty circles list returns null, and ties keep
		// the first circle found.
		float dist = 9999999.0f;
		float ndist;
		Vector2 P = new Vector2(xx, yy);
		Circle ret = null;
		
		foreach(Circle cc in circles) {
			ndist = Vector2.Distance(cc.currentPos,P);
			if (ndist < dist) {
				dist = ndist;
				ret = cc;
			}
		}
		
		return ret;
	}
	
	public void CreatePlayers () {
		//initiate the player's stuff
		for (int i = 0; i < playersNr; i++) {
			players.Add(new Player(i));
		}
	}

	public void RemovePlayers () {
		// The loops below index players up to playersNr, so they rely on CreatePlayers having
		// added exactly that many.
		if (players.Count <= 0) {
			return;
		}
		
		for (int i = 0; i < playersNr; i++) {
			for (int j = 0; j < manageContent.resourceTypes.Count; j++) {
				players[i].resources.Clear();
			}

			for (int j = 0; j < manageContent.thingTypes.Count; j++) {
				players[i].thingsOfType.Clear();
				players[i].thingsOfTypeCreatedEver.Clear();
				players[i].thingsOfTypeFraggedEver.Clear();
			}
		}
		
		players.Clear();
	}
	
	public int HasResourcesToBuy (Player tplayer, ThingType tthingType) {
		// Price i is compared with resource i, so prices must follow resource type order. For
		// example, resources [500,500,0,0] with prices [100,0,50] fail on index 2 and return 0. An
		// empty price list returns 1.
		for (int i = 0; i < tthingType.prices.Count; i++) {
			if (tplayer.resources[i] < tthingType.prices[i]) {
				return 0;
			}
		}
		return 1;
	}
	
	/// <summary>
	/// No affordability check is made here, so callers check before spending.
	/// </summary>
	public void SpendResourcesList (Player tplayer, List<int> prices) {
		for (int i = 0; i < prices.Count; i++) {
			tplayer.resources[i] -= prices[i];
		}
	}
	
	/// <summary>
	/// Same subtraction as SpendResourcesList, using the type's own prices; pair it with
	/// HasResourcesToBuy.
	/// </summary>
	public void RemoveResourcesForBuying (Player tplayer, ThingType tthingType) {
		for (int i = 0; i < tthingType.prices.Count; i++) {
			tplayer.resources[i] -= tthingType.prices[i];
		}
	}
	
	public void LockThingTypes () {
		foreach(ThingType tt in manageContent.thingTypes) {
			tt.hasBeenBuiltInThisMap = 0;
			// Only types that have requirements are locked; types without requirements keep their
			// current locked value.
			if (tt.unlockRequirements.Count > 0) {
				tt.locked = 1;
			}
		}
	}
	
	public void UnLockThingsFromNewThing (ThingType tthingType) {
		int didUnlock = 0;

		foreach(ThingType tt in manageContent.thingTypesInUiOrder) {
			// Each locked buildable type unlocks once every type in its unlockRequirements has
			// been built on this map.
			if (tt.locked == 1 && tt.isBuildable == 1 && tt.unlockRequirements.Count > 0) {
				int aReqNotMet = 0;
				foreach(ThingType req in tt.unlockRequirements) {
					if (req.hasBeenBuiltInThisMap == 0) {
						aReqNotMet = 1;
						break;
					}
				}
				if (aReqNotMet == 0) {
					if (tt.locked == 1) {
						tt.locked = 0;
						if (tt.isBuildable == 1) {
							didUnlock = 1;
						}
					}
				}
			}
		}
		
		// Rebuilding the active button group shows newly unlocked types; it is skipped when
		// nothing changed.
		if (didUnlock == 1) {
			manageUI.SwitchToButtonsGroup(manageUI.activeButtonsGroup,manageUI.activeButtonsGroupOwner);
		}
	}
	
	/// <summary>
	/// Returns an offset of length distance along p1-&gt;p2, not a position. For example,
	/// (0,0)-&gt;(3,4) with distance 10 gives (6,8); a zero distance gives Vector2.zero.
	/// </summary>
	public static Vector2 TranslateTowardsPoint (Vector2 p1, Vector2 p2, float distance) {
		if (distance == 0) {
			return Vector2.zero;
		}
		
		//normalize to 1
		Vector2 V = p2-p1;
		Vector2 N = (V/V.magnitude);
		
		return N*distance;
	}
	
	/// <summary>
	/// Codes: 2 when the target is to the left; otherwise 1 above, 3 below, and 0 at the same
	/// height. x is checked first, so (0,0)-&gt;(-1,5) gives 2.
	/// </summary>
	public static int PointDirection (float x1, float y1, float x2, float y2) {
		int ret = 0;
		
		//either left or rith
		if (x2 < x1) {
			ret = 2;
		}else if (y2 > y1) {
			ret = 1;
		}else if (y2 < y1) {
			ret = 3;
		}
		
		return ret;
	}

	public List<Vector2> DoAstar (Vector2 startV2, Vector2 targetV2, Player tplayer) {
		return aStar.Search(startV2, targetV2, tplayer);
	}
	
	public void CheckLossCondition () {
		if (levelDuration < 2) { //give enough time ofr map to generate enough so it can be checked for any circle
			return;
		}
		
		if (levelIsFinished == 1) {
			return;
		}

		if (saving.loadingIsInProgress == 1) {
			return;
		}

		//check if there is still any circle found by the player
		int noCirclesFound = 1;
		// Loss means the player has no discovered circle left.
		foreach(Circle c in circles) {
			if (c.isDiscovered == 1) {
				noCirclesFound = 0;
				break;
			}
		}
		
		if (noCirclesFound == 1) {
			manageAnalytics.LevelLost();
			levelIsFinished = 1;
			levelFinishResult = 0;
			Debug.Log ("Loss!");
			// Pausing stops Update, so no victory check or delayed victory can follow a loss.
			Pause();
			manageUI.ShowFinished();
		}
	}
	
	public void CheckVictoryCondition () {
		if (levelIsFinished != 0) {
			return;
		}
		
		if (levelDuration < 5) { //generation must be fully done
			return;
		}

		// With no circles, the all-discovered loop would pass trivially, so an empty map never
		// counts as a win.
		if (circles.Count <= 0) {
			return;
		}
		
		//check all generated circles are discovered
		foreach(Circle c in circles) {
			if (c.isDiscovered == 0) {
				return;
			}
		}
		
		//check killing player doesn't have units
		foreach(Thing t in allThings) {
			// Any thing owned by players 2..4 blocks victory. A player 0 thing blocks it only if
			// player 1 can fight it and it is not a dummy. Player 1's own things never block.
			if (t.player != players[1]) {
				if (t.player != players[0]) { //monster player does not count; is kept for dead units that still animates
					return;
				}else{
					if (t.CanBeFoughtByPlayer(players[1]) == 1 && t.thingType.isDummy == 0) {
						return;
					}
				}
			}
		}
		
		DeclareVictory();
	}
	
	public void DeclareVictory () {
		manageAnalytics.LevelWon();
		levelIsFinished = 1;
		levelFinishResult = 1;
		// Clearing the delay stops Update from declaring victory a second time.
		certainVictoryDelay = -999;
		Debug.Log ("Victory!");
		Pause();
		manageUI.ShowFinished();
		manageSound.PlaySound(manageSound.levelWinSound);
	}
	
	public void DeclareVictoryWithDelay () {
		// Starts the 2-second countdown only when none is running, so repeated calls do not push
		// victory back.
		if (certainVictoryDelay == -999) {
			certainVictoryDelay = 2;
		}
	}
	
	public void RestartLevel () {
		Debug.Log ("Restart level");
		StartGame();
	}
	
	public void Pause () {
		isPaused = 1;
	}
	
	public void UnPause () {
		isPaused = 0;
	}
	
	public List<Thing> ListThingShuffled (List<Thing> tthings) {
		Thing temp;
		int rand;
		// In-place Fisher-Yates shuffle. Random.Range with int arguments excludes the upper bound,
		// so rand falls in [i, Count-1]. The same list instance is returned.
		for (int i = 0; i < tthings.Count; i++) {
			temp = tthings[i];
			rand = Mathf.RoundToInt(Random.Range(i, tthings.Count));
			tthings[i] = tthings[rand];
			tthings[rand] = temp;
		}
		return tthings;
	}

	public List<ThingType> ListThingTypeShuffled (List<ThingType> ttypes) {
		ThingType temp;
		int rand;
		// Same in-place shuffle as ListThingShuffled.
		for (int i = 0; i < ttypes.Count; i++) {
			temp = ttypes[i];
			rand = Mathf.RoundToInt(Random.Range(i, ttypes.Count));
			ttypes[i] = ttypes[rand];
			ttypes[rand] = temp;
		}
		return ttypes;
	}
	
	public List<Circle> ListCircleShuffled (List<Circle> tlist) {
		Circle temp;
		int rand;
		// Same in-place shuffle as ListThingShuffled.
		for (int i = 0; i < tlist.Count; i++) {
			temp = tlist[i];
			rand = Mathf.RoundToInt(Random.Range(i, tlist.Count));
			tlist[i] = tlist[rand];
			tlist[rand] = temp;
		}
		return tlist;
	}

	private void ListDifficultyLevels () {
		// Names and multipliers are added in matching order, so index i of one list pairs with
		// index i of the other.
		difficultyLevelNames.Add("Easy");
		difficultyLevelMultipliers.Add(0.7f);
		difficultyLevelNames.Add("Normal");
		difficultyLevelMultipliers.Add(1.0f);
		difficultyLevelNames.Add("Hard");
		difficultyLevelMultipliers.Add(2.0f);
		difficultyLevelNames.Add("Extreme");
		difficultyLevelMultipliers.Add(4.0f);
		difficultyLevelNames.Add("Nightmare");
		difficultyLevelMultipliers.Add(20.0f);
		difficultyLevelNames.Add("Impossible");
		difficultyLevelMultipliers.Add(100.0f);
	}
	
	public float EasierDifficulty () {
		// Returns the neighbouring multiplier without changing difficulty: 2.0 (index 2) gives
		// 1.0, and 0.7 stays 0.7. A difficulty missing from the list gives IndexOf -1, which
		// clamps to index 0.
		int dif =difficultyLevelMultipliers.IndexOf(difficulty);
		dif = Mathf.Clamp (dif-1, 0, difficultyLevelMultipliers.Count-1);
		return difficultyLevelMultipliers[dif];
	}
	
	public float HarderDifficulty () {
		// 4.0 gives 20.0, and 100 stays 100. A missing difficulty gives -1+1 = 0, which is Easy.
		int dif =difficultyLevelMultipliers.IndexOf(difficulty);
		dif = Mathf.Clamp (dif+1, 0, difficultyLevelMultipliers.Count-1);
		return difficultyLevelMultipliers[dif];
	}

	public string DifficultyNameFromMultiplier (float m) {
		// Uses exact float matching; a multiplier not in the list gives "Not known".
		for (int i = 0; i < difficultyLevelMultipliers.Count; i++) {
			if (difficultyLevelMultipliers[i] == m) {
				return difficultyLevelNames[i];
			}
		}
		return "Not known";
	}
	
	public void StartLoading () {
		Debug.Log ("Start loading");
		// Update counts this down and calls saving.Load() after half a second.
		loadingDelay = 0.5f;
	}

	public int CountDiscoveredCircles () {
		int ret = 0;
		foreach(Circle c in circles) {
			// A circle counts once if either flag is set.
			if (c.isDiscovered == 1 || c.hasBeenOwnedMyPlayer1 == 1) {
				ret ++;
			}
		}
		return ret;
	}

	public int PlayerTotalCreatedUnits (Player tplayer) {
		int ret = 0;
		// Relies on the per-type counters having one entry per thing type, as built in the Player
		// constructor.
		for (int i = 0; i < manageContent.thingTypes.Count; i++) {
			ret += tplayer.thingsOfTypeCreatedEver[i];
		}
		return ret;
	}
	
	public int PlayerTotalFraggedUnits (Player tplayer) {
		int ret = 0;
		for (int i = 0; i < manageContent.thingTypes.Count; i++) {
			ret += tplayer.thingsOfTypeFraggedEver[i];
		}
		return ret;
	}

	public Thing WallBetweenTouchingCircleAreas (Circle tcircle, int ca1, int ca2) {
		// Only pairs that include area 4 have a wall. (4,1) and (1,4) both return
		// wallPoints[1].thing; any pair without a 4 logs an error and returns null.
		if (ca1 == 4) {
			return tcircle.wallPoints[ca2].thing;
		}

		if (ca2 == 4) {
			return tcircle.wallPoints[ca1].thing;
		}
		
		Debug.LogError("WallBetweenTouchingCircleAreas can't be called for non-toucing circle areas: "+ca1 +" and "+ca2);
		
		return null;
	}

	public int OppositeDirection (int directionIn4Ways) {
		int ret = -1;

		// Pairs 0 with 2 and 1 with 3, matching PointDirection's left/right codes; any other input
		// returns -1 with a warning.
		switch (directionIn4Ways) {
		case 0:
			ret = 2;
			break;
		case 1:
			ret = 3;
			break;
		case 2:
			ret = 0;
			break;
		case 3:
			ret = 1;
			break;
		}

		if (ret == -1) {
			Debug.LogWarning("Opposite direction: result = -1");
		}

		return ret;
	}

	private void GetAimMaps () {
		// Fills an AimMap for every X and Y from 0 to 11.
		int aimMapsSize = 12;
		aimMaps = new AimMap[aimMapsSize+1,aimMapsSize+1];

		for (int X = 0; X < aimMapsSize; X++) {
			for (int Y = 0; Y < aimMapsSize; Y++) {
				aimMaps[X, Y] = new AimMap(X,Y);
			}
		}
	}
}
