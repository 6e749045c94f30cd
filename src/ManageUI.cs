using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using System; //Exceptions etc.

/// <summary>
/// The game's screens and feedback: menus, in-game texts, selection, control groups, the build and
/// action button bar, tooltips, text bubbles, flying labels and badges. UI objects sit in screen
/// pixels, so anything shown over the world is placed through Camera.main every frame.
/// </summary>
public class ManageUI : MonoBehaviour {
	//Scene objects
	public GameObject startMenu;
	public GameObject newGameStep1Menu;
	public GameObject newGameStep2Menu;
	public GameObject settingsMenu;
	public GameObject inGameMenu;
	public GameObject levelFinishedMenu;
	public GameObject menuBackImage;
	public GameObject menuBackDarken;
	public GameObject inGameUI;
	public GameObject introText;
	public Text newGameNameFieldText;
	public Text difficultyNameText;
	public List<Text> resourceTexts = new List<Text>();
	public Text finishedResultText;
	public Text finishedStatsText;
	public GameObject thingButtonsGroup;
	/// <summary>
	/// Parent of the bubbles, labels, badges, tooltip and marker made during a game.
	/// </summary>
	public GameObject createdUIGroup;

	//Prefabs
	public GameObject prefThingButton;
	public GameObject prefActionButton;
	public GameObject prefTextBubble;
	public GameObject prefFlyingLabel;
	public GameObject prefCircleBadge;
	public GameObject prefEventBadge;
	public GameObject prefToolTip;
	public GameObject prefMovingHere;

	//Sprites
	public List<Sprite> playerBadges = new List<Sprite>();
	public Sprite backSprite;
	public Sprite unloadSprite;
	public Sprite deConstructSprite;
	public Sprite repairSprite;

	//Settings
	public List<Color> playerColors = new List<Color>();
	public List<Color> playerColorsOpaque = new List<Color>();
	public Color colorHappyGreen;
	public Color colorXp;
	public Color colorPoisoned;
	public float flashDuration;
	public float doubleClickDuration;
	public float healthBarWithScale;
	public float xpBarWithScale;
	public float buttonSize;
	public float buttonZoomSpeed;
	public float textBubbleDuration;
	public float flyingLabelDuration;
	public float eventBadgeDuration;
	public float introTextDuration;

	//State
	public CameraMoves cameraMoves;
	/// <summary>
	/// 1 while any menu is shown, else 0; refreshed every frame.
	/// </summary>
	public int activeMenu;
	public Vector2 currentMouseWorldPos;
	public List<Thing> selectedThings = new List<Thing>();
	public int activeButtonsGroup;
	public Thing activeButtonsGroupOwner;
	/// <summary>
	/// The type chosen with a build button; the next left click in an owned circle buys it. Null
	/// when nothing is chosen.
	/// </summary>
	public ThingType buildThingType;
	public List<CircleBadge> circleBadges = new List<CircleBadge>();

	/// <summary>
	/// Index 1 to 9 is the group of that digit key; index 0 is unused.
	/// </summary>
	private List<List<Thing>> controlGroups = new List<List<Thing>>();
	private List<CreatedUI> textBubbles = new List<CreatedUI>();
	private List<CreatedUI> flyingLabels = new List<CreatedUI>();
	private List<CreatedUI> eventBadges = new List<CreatedUI>();
	private GameObject toolTipObject;
	private int toolTipCalled;
	private GameObject movingHereObject;
	private float movingHereTimer;
	private float introTextTimer;
	private KeyCode[] digitKeys = { KeyCode.Alpha1, KeyCode.Alpha2, KeyCode.Alpha3, KeyCode.Alpha4,
		KeyCode.Alpha5, KeyCode.Alpha6, KeyCode.Alpha7, KeyCode.Alpha8, KeyCode.Alpha9 };

	//Managers
	private General general;
	private ManageContent manageContent;
	private GenerateMap generateMap;
	private ManageSound manageSound;
	private ManageAnalytics manageAnalytics;

	/// <summary>
	/// A bubble, label or event badge made during a game: the shown object, the object or world
	/// point it sits on, and how long it stays.
	/// </summary>
	private class CreatedUI {
		public GameObject gameObject;
		public Text text;
		public GameObject followedObject;
		public Vector2 worldPos;
		public float timer;
		public int type;
	}

	void Awake () {
		general = GetComponent<General>();
		manageContent = GetComponent<ManageContent>();
		generateMap = GetComponent<GenerateMap>();
		manageSound = GetComponent<ManageSound>();
		manageAnalytics = GetComponent<ManageAnalytics>();

		// One colour per player id: 0 monsters, 1 the human player, 2 Kingdom, 3 Barbarians, 4 Bandits.
		playerColorsOpaque.Clear();
		playerColorsOpaque.Add(HexToColor("8c8c8c"));
		playerColorsOpaque.Add(HexToColor("3a9be8"));
		playerColorsOpaque.Add(HexToColor("e8c33a"));
		playerColorsOpaque.Add(HexToColor("d83a2a"));
		playerColorsOpaque.Add(HexToColor("8a3ad8"));
		playerColors.Clear();
		foreach (Color c in playerColorsOpaque) {
			playerColors.Add(new Color(c.r, c.g, c.b, 0.7f));
		}
		colorHappyGreen = HexToColor("7fcf20");
		colorXp = HexToColor("55ffc6");
		colorPoisoned = HexToColor("9be36b");
		flashDuration = 0.1f;
		doubleClickDuration = 0.4f;
		healthBarWithScale = 1f;
		xpBarWithScale = 1f;
		buttonSize = 80;
		buttonZoomSpeed = 0.5f;
		textBubbleDuration = 2.5f;
		flyingLabelDuration = 1.5f;
		eventBadgeDuration = 5f;
		introTextDuration = 10f;

		activeMenu = 1;
		activeButtonsGroup = 0;
		activeButtonsGroupOwner = null;
		buildThingType = null;
		controlGroups.Clear();
		for (int i = 0; i < 10; i++) {
			controlGroups.Add(new List<Thing>());
		}
	}

	/// <summary>
	/// The camera is woken after the Manager, so its CameraMoves is fetched here unless the scene
	/// already set it.
	/// </summary>
	void Start () {
		if (cameraMoves == null && Camera.main != null) {
			cameraMoves = Camera.main.GetComponent<CameraMoves>();
		}
	}

	/// <summary>
	/// Runs before the things' Update (the Manager's components come first), so the pointer's world
	/// position is current when they read it.
	/// </summary>
	void Update () {
		activeMenu = MenuIsShown();
		if (Camera.main != null) {
			currentMouseWorldPos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
		}

		// A tooltip stays only while someone asks for it every frame.
		if (toolTipCalled == 0 && toolTipObject != null) {
			toolTipObject.SetActive(false);
		}
		toolTipCalled = 0;

		if (movingHereObject != null && movingHereObject.activeSelf) {
			movingHereTimer -= Time.deltaTime;
			if (movingHereTimer <= 0) {
				movingHereObject.SetActive(false);
			}
		}

		if (introText != null && introText.activeSelf) {
			introTextTimer -= Time.deltaTime;
			if (introTextTimer <= 0) {
				introText.SetActive(false);
			}
		}

		UpdateTextBubbles();
		UpdateFlyingLabels();
		UpdateEventBadges();
		UpdateCircleBadges();
		UpdateResources();

		if (general.isPaused != 0) {
			return;
		}
		selectedThings.RemoveAll(t => t == null);
		ControlGroupKeys();
		BuildClicks();
	}

	//-------------
	//Menus and screens
	//-------------

	private int MenuIsShown () {
		if (startMenu.activeSelf || newGameStep1Menu.activeSelf || newGameStep2Menu.activeSelf
		    || settingsMenu.activeSelf || inGameMenu.activeSelf || levelFinishedMenu.activeSelf) {
			return 1;
		}
		return 0;
	}

	public void HideAllMenus () {
		startMenu.SetActive(false);
		newGameStep1Menu.SetActive(false);
		newGameStep2Menu.SetActive(false);
		settingsMenu.SetActive(false);
		inGameMenu.SetActive(false);
		levelFinishedMenu.SetActive(false);
		menuBackImage.SetActive(false);
		menuBackDarken.SetActive(false);
		activeMenu = 0;
	}

	public void ShowInGameMenu () {
		inGameMenu.SetActive(true);
		menuBackDarken.SetActive(true);
		activeMenu = 1;
	}

	public void UpdateIntroText () {
		string text = "Welcome, " + general.playerName + "!\n";
		if (general.victoryCondition == 0) {
			text += "Goal: find the boss and kill it.";
		} else {
			text += "Goal: conquer the world. Discover every circle and leave no hostile alive.";
		}
		introText.GetComponent<Text>().text = text;
		introText.SetActive(true);
		introTextTimer = introTextDuration;
	}

	public void UpdateDifficultyName () {
		difficultyNameText.text = "Difficulty: " + general.DifficultyNameFromMultiplier(general.difficulty);
	}

	private void UpdateResources () {
		if (general.players.Count < 2 || !inGameUI.activeSelf) {
			return;
		}
		for (int i = 0; i < resourceTexts.Count && i < manageContent.resourceTypes.Count; i++) {
			resourceTexts[i].text = manageContent.resourceTypes[i].name + ": " + general.players[1].resources[i];
		}
	}

	/// <summary>
	/// The result and stats of the level that just ended; general.levelFinishResult is 0 lost, 1
	/// won, 2 quitted.
	/// </summary>
	public void ShowFinished () {
		levelFinishedMenu.SetActive(true);
		inGameMenu.SetActive(false);
		settingsMenu.SetActive(false);
		if (!menuBackImage.activeSelf) {
			menuBackDarken.SetActive(true);
		}
		activeMenu = 1;
		buildThingType = null;

		switch (general.levelFinishResult) {
		case 0:
			finishedResultText.text = "Defeat! You lost every circle.";
			break;
		case 1:
			finishedResultText.text = "Victory! Well done, " + general.playerName + "!";
			break;
		default:
			finishedResultText.text = "Level quitted";
			break;
		}

		if (general.players.Count < 2) {
			finishedStatsText.text = string.Empty;
			return;
		}
		Player player = general.players[1];
		int harvested = 0;
		foreach (int amount in player.resourcesHarvestedEver) {
			harvested += amount;
		}
		int seconds = Mathf.FloorToInt(general.levelDuration);
		finishedStatsText.text = "Difficulty: " + general.DifficultyNameFromMultiplier(general.difficulty)
			+ "\nCircles discovered: " + general.CountDiscoveredCircles() + " / " + general.circles.Count
			+ "\nThings created: " + general.PlayerTotalCreatedUnits(player)
			+ "\nThings killed: " + general.PlayerTotalFraggedUnits(player)
			+ "\nLevels gained: " + player.levelsGainedEver
			+ "\nResources harvested: " + harvested
			+ "\nTime: " + (seconds / 60) + ":" + (seconds % 60).ToString("00");
	}

	/// <summary>
	/// Clears what the last game made. The selection is dropped without redrawing the buttons,
	/// since the game that owned them is going away.
	/// </summary>
	public void RemoveAllCreatedUI () {
		ClearCreatedUI(textBubbles);
		ClearCreatedUI(flyingLabels);
		ClearCreatedUI(eventBadges);
		foreach (CircleBadge badge in circleBadges) {
			if (badge != null) {
				Destroy(badge.gameObject);
			}
		}
		circleBadges.Clear();

		if (toolTipObject != null) {
			toolTipObject.SetActive(false);
		}
		if (movingHereObject != null) {
			movingHereObject.SetActive(false);
		}

		foreach (Thing tthing in selectedThings) {
			if (tthing != null) {
				tthing.selectionCircle.SetActive(false);
			}
		}
		selectedThings.Clear();
		foreach (List<Thing> group in controlGroups) {
			group.Clear();
		}
		activeButtonsGroupOwner = null;
		buildThingType = null;
	}

	private void ClearCreatedUI (List<CreatedUI> tcreated) {
		foreach (CreatedUI created in tcreated) {
			Destroy(created.gameObject);
		}
		tcreated.Clear();
	}

	//-------------
	//Camera
	//-------------

	public void CameraToCircle (Circle tcircle) {
		cameraMoves.ToCircle(tcircle);
	}

	public void CameraDistanceReset () {
		cameraMoves.ResetCameraDistance();
	}

	//-------------
	//Feedback
	//-------------

	public static Color HexToColor (string hex) {
		byte r = byte.Parse(hex.Substring(0, 2), System.Globalization.NumberStyles.HexNumber);
		byte g = byte.Parse(hex.Substring(2, 2), System.Globalization.NumberStyles.HexNumber);
		byte b = byte.Parse(hex.Substring(4, 2), System.Globalization.NumberStyles.HexNumber);
		return new Color(r / 255f, g / 255f, b / 255f, 1f);
	}

	/// <summary>
	/// Each colour channel goes down by amount, not below 0; alpha stays.
	/// </summary>
	public static Color DarkenRgb (Color tcolor, float amount) {
		return new Color(Mathf.Max(0, tcolor.r - amount), Mathf.Max(0, tcolor.g - amount), Mathf.Max(0, tcolor.b - amount), tcolor.a);
	}

	/// <summary>
	/// A bubble over the object that follows it and goes after textBubbleDuration; a newer bubble
	/// replaces the object's older one.
	/// </summary>
	public void CreateTextBubble (string text, GameObject tobject) {
		if (tobject == null) {
			return;
		}
		for (int i = textBubbles.Count - 1; i >= 0; i--) {
			if (textBubbles[i].followedObject == tobject) {
				Destroy(textBubbles[i].gameObject);
				textBubbles.RemoveAt(i);
			}
		}
		CreatedUI bubble = CreateUI(prefTextBubble, text, tobject.transform.position, textBubbleDuration);
		bubble.followedObject = tobject;
		textBubbles.Add(bubble);
		PlaceOverWorldPoint(bubble.gameObject, BubblePoint(tobject));

		manageSound.PlaySoundInWorld(manageSound.textBubbleSound, tobject.transform.position);
	}

	/// <summary>
	/// A label that rises from the world point and goes after flyingLabelDuration.
	/// </summary>
	public void CreateFlyingLabel (float xx, float yy, string text, Color tcolor) {
		CreatedUI label = CreateUI(prefFlyingLabel, text, new Vector2(xx, yy), flyingLabelDuration);
		label.text.color = tcolor;
		flyingLabels.Add(label);
		PlaceOverWorldPoint(label.gameObject, label.worldPos);
	}

	public void ShowToolTipFromWorldPoint (float xx, float yy, string text) {
		Vector3 screenPoint = Camera.main.WorldToScreenPoint(new Vector3(xx, yy, 0));
		ShowToolTip(screenPoint.x, screenPoint.y, text);
	}

	/// <summary>
	/// Shows the tooltip at a screen point for this frame; Update hides it once nobody calls again.
	/// </summary>
	public void ShowToolTip (float xx, float yy, string text) {
		if (toolTipObject == null) {
			toolTipObject = Instantiate(prefToolTip);
			toolTipObject.transform.SetParent(createdUIGroup.transform);
		}
		toolTipObject.SetActive(true);
		toolTipObject.transform.position = new Vector3(xx, yy, 0);
		toolTipObject.GetComponentInChildren<Text>().text = text;
		toolTipCalled = 1;
	}

	/// <summary>
	/// A short marker at the screen point where a move was ordered.
	/// </summary>
	public void ShowMovingHere (Vector2 screenPoint) {
		if (movingHereObject == null) {
			movingHereObject = Instantiate(prefMovingHere);
			movingHereObject.transform.SetParent(createdUIGroup.transform);
		}
		movingHereObject.SetActive(true);
		movingHereObject.transform.position = new Vector3(screenPoint.x, screenPoint.y, 0);
		movingHereTimer = 0.5f;
	}

	public CircleBadge CreateCircleBadge (Circle tcircle) {
		GameObject badgeObject = Instantiate(prefCircleBadge);
		badgeObject.transform.SetParent(createdUIGroup.transform);
		CircleBadge badge = badgeObject.GetComponent<CircleBadge>();
		badge.circle = tcircle;
		badge.RefreshInfo();
		circleBadges.Add(badge);
		PlaceOverWorldPoint(badgeObject, CircleBadgePoint(tcircle));
		return badge;
	}

	/// <summary>
	/// A warning badge for a world point, kept at the screen's edge while the point is out of view.
	/// Type 0: an own circle is attacked.
	/// </summary>
	public void CreateEventBadge (int ttype, Vector2 point) {
		string text = "Under attack!";
		CreatedUI badge = CreateUI(prefEventBadge, text, point, eventBadgeDuration);
		badge.type = ttype;
		eventBadges.Add(badge);
		PlaceEventBadge(badge);
	}

	public int EventBadgeOfTypeForPointExists (int ttype, Vector2 point) {
		foreach (CreatedUI badge in eventBadges) {
			if (badge.type == ttype && Vector2.Distance(badge.worldPos, point) < 0.01f) {
				return 1;
			}
		}
		return 0;
	}

	private CreatedUI CreateUI (GameObject prefab, string text, Vector2 worldPos, float duration) {
		CreatedUI created = new CreatedUI();
		created.gameObject = Instantiate(prefab);
		created.gameObject.transform.SetParent(createdUIGroup.transform);
		created.text = created.gameObject.GetComponentInChildren<Text>();
		created.text.text = text;
		created.worldPos = worldPos;
		created.timer = duration;
		return created;
	}

	private Vector2 BubblePoint (GameObject tobject) {
		return new Vector2(tobject.transform.position.x, tobject.transform.position.y + 0.8f);
	}

	private Vector2 CircleBadgePoint (Circle tcircle) {
		return new Vector2(tcircle.currentPos.x, tcircle.currentPos.y + 0.5f * general.circleSizeInNodes);
	}

	/// <summary>
	/// Moves a UI object to the screen point of a world point; it is shown only while that point is
	/// on the screen.
	/// </summary>
	private void PlaceOverWorldPoint (GameObject tobject, Vector2 worldPos) {
		Vector3 screenPoint = Camera.main.WorldToScreenPoint(new Vector3(worldPos.x, worldPos.y, 0));
		tobject.transform.position = new Vector3(screenPoint.x, screenPoint.y, 0);
		int onScreen = 0;
		if (screenPoint.x >= 0 && screenPoint.x <= Screen.width && screenPoint.y >= 0 && screenPoint.y <= Screen.height) {
			onScreen = 1;
		}
		tobject.SetActive(onScreen == 1);
	}

	private void PlaceEventBadge (CreatedUI badge) {
		Vector3 screenPoint = Camera.main.WorldToScreenPoint(new Vector3(badge.worldPos.x, badge.worldPos.y, 0));
		float margin = buttonSize;
		badge.gameObject.transform.position = new Vector3(Mathf.Clamp(screenPoint.x, margin, Screen.width - margin),
			Mathf.Clamp(screenPoint.y, margin, Screen.height - margin), 0);
	}

	private void UpdateTextBubbles () {
		for (int i = textBubbles.Count - 1; i >= 0; i--) {
			CreatedUI bubble = textBubbles[i];
			bubble.timer -= Time.deltaTime;
			if (bubble.timer <= 0 || bubble.followedObject == null) {
				Destroy(bubble.gameObject);
				textBubbles.RemoveAt(i);
				continue;
			}
			PlaceOverWorldPoint(bubble.gameObject, BubblePoint(bubble.followedObject));
			// A thing hidden in the fog hides its bubble too.
			Thing tthing = bubble.followedObject.GetComponent<Thing>();
			if (tthing != null && !tthing.visualGroup.activeSelf) {
				bubble.gameObject.SetActive(false);
			}
		}
	}

	private void UpdateFlyingLabels () {
		for (int i = flyingLabels.Count - 1; i >= 0; i--) {
			CreatedUI label = flyingLabels[i];
			label.timer -= Time.deltaTime;
			if (label.timer <= 0) {
				Destroy(label.gameObject);
				flyingLabels.RemoveAt(i);
				continue;
			}
			label.worldPos.y += 0.7f * Time.deltaTime;
			PlaceOverWorldPoint(label.gameObject, label.worldPos);
		}
	}

	private void UpdateEventBadges () {
		for (int i = eventBadges.Count - 1; i >= 0; i--) {
			CreatedUI badge = eventBadges[i];
			badge.timer -= Time.deltaTime;
			if (badge.timer <= 0) {
				Destroy(badge.gameObject);
				eventBadges.RemoveAt(i);
				continue;
			}
			PlaceEventBadge(badge);
		}
	}

	private void UpdateCircleBadges () {
		for (int i = circleBadges.Count - 1; i >= 0; i--) {
			CircleBadge badge = circleBadges[i];
			if (badge == null || badge.circle == null) {
				if (badge != null) {
					Destroy(badge.gameObject);
				}
				circleBadges.RemoveAt(i);
				continue;
			}
			PlaceOverWorldPoint(badge.gameObject, CircleBadgePoint(badge.circle));
		}
	}

	//-------------
	//Selection
	//-------------

	public void SelectAdd (Thing tthing) {
		if (tthing == null || selectedThings.Contains(tthing)) {
			return;
		}
		selectedThings.Add(tthing);
		tthing.selectedStatus = 1;
		tthing.selectionCircle.SetActive(true);
		if (tthing.thingType.ownsButtonGroup > -1) {
			SwitchToButtonsGroup(tthing.thingType.ownsButtonGroup, tthing);
		}
	}

	/// <summary>
	/// With tresetButtonsGroup 1, removing the thing whose button group is shown brings back
	/// group 0.
	/// </summary>
	public void SelectRemove (Thing tthing, int tresetButtonsGroup) {
		if (ReferenceEquals(tthing, null)) {
			return;
		}
		selectedThings.Remove(tthing);
		tthing.selectedStatus = 0;
		if (tthing.selectionCircle != null) {
			tthing.selectionCircle.SetActive(false);
		}
		if (tresetButtonsGroup == 1 && ReferenceEquals(activeButtonsGroupOwner, tthing)) {
			SwitchToButtonsGroup(0, null);
		}
	}

	public void SelectOnly (Thing tthing) {
		SelectRemoveAll();
		SelectAdd(tthing);
		manageSound.PlaySound(manageSound.selectSound);
	}

	public void SelectRemoveAll () {
		List<Thing> oldSelection = new List<Thing>(selectedThings);
		foreach (Thing tthing in oldSelection) {
			SelectRemove(tthing, 1);
		}
	}

	public int IsSelected (Thing tthing) {
		if (selectedThings.Contains(tthing)) {
			return 1;
		}
		return 0;
	}

	public Thing FirstSelectedTransportWithThing () {
		foreach (Thing tthing in selectedThings) {
			if (tthing != null && tthing.thingType.isTransporter == 1 && tthing.transportingThing != null) {
				return tthing;
			}
		}
		return null;
	}

	/// <summary>
	/// The thing whose collider is under the pointer: the one that gets OnMouseOver.
	/// </summary>
	public Thing GetThingUnderMouse () {
		Vector2 point = Camera.main.ScreenToWorldPoint(Input.mousePosition);
		Collider2D collider = Physics2D.OverlapPoint(point);
		if (collider == null) {
			return null;
		}
		return collider.GetComponent<Thing>();
	}

	/// <summary>
	/// 1 while the pointer is over a shown menu or a shown in-game button, so clicks there give no
	/// orders.
	/// </summary>
	public int ClickedOnUI () {
		if (MenuIsShown() == 1) {
			return 1;
		}
		Vector3 pointer = Input.mousePosition;
		foreach (Button button in inGameUI.GetComponentsInChildren<Button>()) {
			Vector3 pos = button.transform.position;
			if (Mathf.Abs(pointer.x - pos.x) <= 0.5f * buttonSize && Mathf.Abs(pointer.y - pos.y) <= 0.5f * buttonSize) {
				return 1;
			}
		}
		return 0;
	}

	//-------------
	//Control groups
	//-------------

	/// <summary>
	/// Ctrl with a digit keeps the selection as that group; the digit alone selects the group again.
	/// </summary>
	private void ControlGroupKeys () {
		for (int i = 0; i < digitKeys.Length; i++) {
			if (!Input.GetKeyDown(digitKeys[i])) {
				continue;
			}
			List<Thing> group = controlGroups[i + 1];
			group.RemoveAll(t => t == null);
			if (Input.GetKey(KeyCode.LeftControl) || Input.GetKey(KeyCode.RightControl)) {
				group.Clear();
				group.AddRange(selectedThings);
			} else if (group.Count > 0) {
				SelectRemoveAll();
				foreach (Thing tthing in group) {
					SelectAdd(tthing);
				}
				manageSound.PlaySound(manageSound.selectSound);
			}
		}
	}

	public void AddThingToControlGroupsWithThing (Thing newThing, Thing oldThing) {
		foreach (List<Thing> group in controlGroups) {
			if (group.Contains(oldThing) && !group.Contains(newThing)) {
				group.Add(newThing);
			}
		}
	}

	//-------------
	//Button groups and building
	//-------------

	/// <summary>
	/// Replaces the shown buttons: a build button for each unlocked buildable type of the group, in
	/// ui order, then the action buttons that apply to the owner.
	/// </summary>
	public void SwitchToButtonsGroup (int tgroup, Thing towner) {
		activeButtonsGroup = tgroup;
		activeButtonsGroupOwner = towner;

		foreach (Transform child in thingButtonsGroup.transform) {
			child.gameObject.SetActive(false);
			Destroy(child.gameObject);
		}

		int nr = 0;
		foreach (ThingType tt in manageContent.thingTypesInUiOrder) {
			if (tt.isBuildable == 1 && tt.locked == 0 && tt.inButtonGroups.Contains(tgroup)) {
				GameObject buttonObject = CreateButtonObject(prefThingButton, nr);
				ThingButton thingButton = buttonObject.GetComponent<ThingButton>();
				thingButton.Init(tt);
				thingButton.button.onClick.AddListener(thingButton.Click);
				nr++;
			}
		}

		if (towner == null) {
			return;
		}
		List<int> actions = new List<int>();
		actions.Add(0); //Back
		if (towner.thingType.isTransporter == 1) {
			actions.Add(1); //Unload
			actions.Add(2); //Select cargo
		}
		if (tgroup == 4) { //Life Control's group
			actions.Add(3); //Drop extra lives
		}
		if (towner.thingType.isWall == 1) {
			actions.Add(5); //Repair
			// Upgrade's Init reads the next level, so the last wall tier gets none.
			if (towner.thingType.nextLevelThingType != null) {
				actions.Add(6); //Upgrade
			}
		}
		if (towner.thingType.isBuilding == 1) {
			actions.Add(4); //Un-Build
		}
		foreach (int action in actions) {
			GameObject buttonObject = CreateButtonObject(prefActionButton, nr);
			InGameActionButton actionButton = buttonObject.GetComponent<InGameActionButton>();
			actionButton.Init(action, towner);
			actionButton.button.onClick.AddListener(actionButton.Click);
			nr++;
		}
	}

	/// <summary>
	/// Buttons go in rows from the group's position, left to right, a row per screen width.
	/// </summary>
	private GameObject CreateButtonObject (GameObject prefab, int nr) {
		float step = 1.1f * buttonSize;
		int perRow = Mathf.Max(1, Mathf.FloorToInt((Screen.width - thingButtonsGroup.transform.position.x) / step));
		Vector3 pos = thingButtonsGroup.transform.position + new Vector3((nr % perRow) * step, (nr / perRow) * step, 0);
		GameObject buttonObject = Instantiate(prefab, pos, Quaternion.identity) as GameObject;
		buttonObject.transform.SetParent(thingButtonsGroup.transform);
		return buttonObject;
	}

	/// <summary>
	/// Called by a build button: the next left click on the map buys this type.
	/// </summary>
	public void ChooseBuildType (ThingType tthingType) {
		buildThingType = tthingType;
	}

	private void BuildClicks () {
		if (buildThingType == null) {
			return;
		}
		if (Input.GetMouseButtonDown(1)) {
			buildThingType = null;
			return;
		}
		if (Input.GetMouseButtonDown(0) && ClickedOnUI() == 0) {
			if (BuyAtPoint(buildThingType, currentMouseWorldPos) != null && buildThingType.multiBuild == 0) {
				buildThingType = null;
			}
		}
	}

	/// <summary>
	/// Buys the type at the point when the point is in a circle of players[1]; a wall goes on that
	/// circle's wall point nearest the point, only if it is free. Returns the new thing or null.
	/// </summary>
	private Thing BuyAtPoint (ThingType tthingType, Vector2 point) {
		Circle tcircle = general.CircleWithPoint(point.x, point.y, 0);
		if (tcircle == null || tcircle.IsValidForBuyingForPlayer(general.players[1]) != 1) {
			return null;
		}
		WallPoint wallPoint = null;
		if (tthingType.isWall == 1) {
			wallPoint = tcircle.WallPointClosestToPoint(point.x, point.y);
			if (wallPoint == null || wallPoint.thing != null) {
				return null;
			}
		}
		Thing newThing = generateMap.Buy(point.x, point.y, tthingType, tcircle, wallPoint);
		if (newThing != null) {
			manageAnalytics.ThingTrained(tthingType, point.x, point.y);
		}
		return newThing;
	}
}
