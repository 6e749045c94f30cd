// The UI part of the scene: every menu, the in-game UI and ManageUI's own prefabs, built in code
// under the "Canvas" root the way the Unity scene holds them. UI positions are screen pixels
// (1920 x 1080, 0,0 bottom-left), as on a Screen Space Overlay canvas.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public static partial class SceneBuilder
{
	/// <summary>
	/// Builds all the UI under the canvas root and assigns ManageUI's scene objects, prefabs and
	/// sprites. Called while the canvas and the Manager are inactive, so nothing wakes yet. At start
	/// only the main menu and its back image are shown.
	/// </summary>
	public static void BuildUI (GameObject canvas, ManageUI manageUI) {
		Transform root = canvas.transform;
		const float cx = 960;

		// Bubbles, labels and badges go first, so everything else draws over them.
		manageUI.createdUIGroup = UIObject("CreatedUI", root, 0, 0);

		// In-game UI: resources, difficulty, intro text, menu and zoom buttons, the button bar.
		GameObject inGameUI = UIObject("InGameUI", root, 0, 0);
		manageUI.inGameUI = inGameUI;
		for (int i = 0; i < 4; i++) {
			manageUI.resourceTexts.Add(UIText("Resource" + i, inGameUI.transform, 100 + 220 * i, 1050, string.Empty));
		}
		manageUI.difficultyNameText = UIText("DifficultyName", inGameUI.transform, 1500, 1050, string.Empty);
		manageUI.introText = UIText("IntroText", inGameUI.transform, cx, 900, string.Empty).gameObject;
		manageUI.introText.SetActive(false);
		MenuButton(inGameUI.transform, "Menu", 1860, 1040, m => m.ShowIngameMenu);
		MenuButton(inGameUI.transform, "+", 1860, 940, m => m.ZoomPlus);
		MenuButton(inGameUI.transform, "-", 1860, 850, m => m.ZoomMinus);
		manageUI.thingButtonsGroup = UIObject("ThingButtons", inGameUI.transform, 50, 50);
		inGameUI.SetActive(false);

		// Backgrounds behind the menus: the full picture for the main menus, a darkening over the game.
		GameObject backImage = UIObject("MenuBackImage", root, cx, 540);
		backImage.AddComponent<Image>();
		manageUI.menuBackImage = backImage;
		GameObject backDarken = UIObject("MenuBackDarken", root, cx, 540);
		backDarken.AddComponent<Image>().color = new Color(0, 0, 0, 0.5f);
		manageUI.menuBackDarken = backDarken;
		backDarken.SetActive(false);

		// Main menu.
		GameObject startMenu = Menu("StartMenu", root, "Main menu");
		MenuButton(startMenu.transform, "New game", cx, 700, m => m.NewGameStep1);
		MenuButton(startMenu.transform, "Load", cx, 600, m => m.LoadFromMainMenu);
		MenuButton(startMenu.transform, "Settings", cx, 500, m => m.SettingsFromMainOrIngameMenu);
		MenuButton(startMenu.transform, "Quit", cx, 400, m => m.QuitApplication);
		manageUI.startMenu = startMenu;

		// New game, step 1: difficulty, map size and victory condition. The defaults of General
		// (Normal, size S, boss) start tinted.
		GameObject step1 = Menu("NewGameStep1Menu", root, "New game");
		UIText("DifficultyTitle", step1.transform, cx, 850, "Difficulty");
		string[] difficultyLabels = { "Easy", "Normal", "Hard", "Extreme", "Nightmare", "Impossible" };
		Func<MainMenuButtons, UnityAction>[] difficultyHandlers = { m => m.DifficultyA, m => m.DifficultyB,
			m => m.DifficultyC, m => m.DifficultyD, m => m.DifficultyE, m => m.DifficultyF };
		for (int i = 0; i < 6; i++) {
			MainMenuButtons option = MenuButton(step1.transform, difficultyLabels[i], 460 + 200 * i, 780, difficultyHandlers[i]);
			Option(option, "DifficultyOption", i, i == 1);
		}
		UIText("MapSizeTitle", step1.transform, cx, 680, "Map size");
		string[] sizeLabels = { "XXS", "XS", "S", "M", "L", "XL", "XXL" };
		Func<MainMenuButtons, UnityAction>[] sizeHandlers = { m => m.SizeXXS, m => m.SizeXS, m => m.SizeS,
			m => m.SizeM, m => m.SizeL, m => m.SizeXL, m => m.SizeXXL };
		for (int i = 0; i < 7; i++) {
			MainMenuButtons option = MenuButton(step1.transform, sizeLabels[i], 360 + 200 * i, 610, sizeHandlers[i]);
			Option(option, "MapSizeOption", i, i == 2);
		}
		UIText("VictoryTitle", step1.transform, cx, 510, "Victory");
		Option(MenuButton(step1.transform, "Boss", cx - 150, 440, m => m.VictoryBoss), "VictoryConditionOption", 0, true);
		Option(MenuButton(step1.transform, "Conquest", cx + 150, 440, m => m.VictoryConquest), "VictoryConditionOption", 1, false);
		MenuButton(step1.transform, "Next", cx + 150, 300, m => m.NewGameStep2);
		MenuButton(step1.transform, "Back", cx - 150, 300, m => m.BackToMainMenuStart);
		manageUI.newGameStep1Menu = step1;

		// New game, step 2: the player's name.
		GameObject step2 = Menu("NewGameStep2Menu", root, "Your name");
		GameObject nameField = UIObject("NameField", step2.transform, cx, 600);
		nameField.AddComponent<Image>();
		manageUI.newGameNameFieldText = UIText("Text", nameField.transform, cx, 600, string.Empty);
		MenuButton(step2.transform, "Start", cx + 150, 450, m => m.NewGameActualStart);
		MenuButton(step2.transform, "Back", cx - 150, 450, m => m.NewGameStep1);
		manageUI.newGameStep2Menu = step2;

		// Settings, from the main menu or the in-game menu.
		GameObject settings = Menu("SettingsMenu", root, "Settings");
		MenuButton(settings.transform, "Sound", cx, 600, m => m.ToggleSoundSetting);
		MenuButton(settings.transform, "Back", cx, 450, m => m.BackToMainOrIngameMenu);
		manageUI.settingsMenu = settings;

		// In-game (pause) menu.
		GameObject inGameMenu = Menu("InGameMenu", root, "Paused");
		MenuButton(inGameMenu.transform, "Continue", cx, 750, m => m.ContinueGame);
		MenuButton(inGameMenu.transform, "Save", cx, 650, m => m.SaveGame);
		MenuButton(inGameMenu.transform, "Load", cx, 550, m => m.LoadGame);
		MenuButton(inGameMenu.transform, "Settings", cx, 450, m => m.SettingsFromMainOrIngameMenu);
		MenuButton(inGameMenu.transform, "Quit", cx, 350, m => m.QuitAndShowFinish);
		manageUI.inGameMenu = inGameMenu;

		// Level finished: result, stats and where to go next.
		GameObject finished = Menu("LevelFinishedMenu", root, null);
		manageUI.finishedResultText = UIText("Result", finished.transform, cx, 950, string.Empty);
		manageUI.finishedStatsText = UIText("Stats", finished.transform, cx, 720, string.Empty);
		MenuButton(finished.transform, "Restart", cx - 400, 400, m => m.RestartLevel);
		MenuButton(finished.transform, "Easier", cx - 200, 400, m => m.NewGameEasier);
		MenuButton(finished.transform, "Harder", cx, 400, m => m.NewGameHarder);
		MenuButton(finished.transform, "New game", cx + 200, 400, m => m.NewGameStep1FromLevelFinishedScreen);
		MenuButton(finished.transform, "Main menu", cx + 400, 400, m => m.QuitToMainMenu);
		manageUI.levelFinishedMenu = finished;

		startMenu.SetActive(true);

		BuildUIPrefabs(manageUI);

		// Placeholder art from the scene.
		for (int i = 0; i < 5; i++) {
			manageUI.playerBadges.Add(new Sprite { name = "playerBadge" + i });
		}
		manageUI.backSprite = new Sprite { name = "backSprite" };
		manageUI.unloadSprite = new Sprite { name = "unloadSprite" };
		manageUI.deConstructSprite = new Sprite { name = "deConstructSprite" };
		manageUI.repairSprite = new Sprite { name = "repairSprite" };
	}

	/// <summary>ManageUI's own prefabs: the two bar buttons and what it shows over the world.</summary>
	static void BuildUIPrefabs (ManageUI manageUI) {
		GameObject thingButton = BarButtonPrefab("ThingButton");
		thingButton.AddComponent<ThingButton>().imageObject = thingButton.transform.Find("Image").gameObject;
		manageUI.prefThingButton = thingButton;

		GameObject actionButton = BarButtonPrefab("ActionButton");
		InGameActionButton action = actionButton.AddComponent<InGameActionButton>();
		action.imageObject = actionButton.transform.Find("Image").gameObject;
		action.buttonSprite = new Sprite { name = "buttonSprite" };
		manageUI.prefActionButton = actionButton;

		manageUI.prefTextBubble = TextPrefab("TextBubble", 1);
		manageUI.prefFlyingLabel = TextPrefab("FlyingLabel", 0);
		manageUI.prefEventBadge = TextPrefab("EventBadge", 1);
		manageUI.prefToolTip = TextPrefab("ToolTip", 1);

		GameObject circleBadge = Engine.CreatePrefab("CircleBadge");
		UIObject("Badge", circleBadge.transform, 0, 0).AddComponent<Image>();
		UIObject("Text", circleBadge.transform, 0, 0).AddComponent<Text>();
		circleBadge.AddComponent<CircleBadge>();
		manageUI.prefCircleBadge = circleBadge;

		GameObject movingHere = Engine.CreatePrefab("MovingHere");
		movingHere.AddComponent<Image>();
		manageUI.prefMovingHere = movingHere;
	}

	/// <summary>A bar button: background Image and Button, children Image, Text and TextShadow.</summary>
	static GameObject BarButtonPrefab (string tname) {
		GameObject prefab = Engine.CreatePrefab(tname);
		prefab.AddComponent<Image>();
		prefab.AddComponent<Button>();
		UIObject("Image", prefab.transform, 0, 0).AddComponent<Image>();
		UIObject("TextShadow", prefab.transform, 0, 0).AddComponent<Text>().color = Color.black;
		UIObject("Text", prefab.transform, 0, 0).AddComponent<Text>();
		return prefab;
	}

	/// <summary>A text on a child "Text", with a background Image on the root when withBack is 1.</summary>
	static GameObject TextPrefab (string tname, int withBack) {
		GameObject prefab = Engine.CreatePrefab(tname);
		if (withBack == 1) {
			prefab.AddComponent<Image>();
		}
		UIObject("Text", prefab.transform, 0, 0).AddComponent<Text>();
		return prefab;
	}

	/// <summary>
	/// An empty UI object under the parent at a screen point. It is parented before anything is
	/// added to it, so nothing wakes while the canvas is inactive or the parent is a prefab.
	/// </summary>
	static GameObject UIObject (string tname, Transform parent, float x, float y) {
		GameObject go = new GameObject(tname);
		go.transform.SetParent(parent);
		go.transform.position = new Vector3(x, y, 0);
		return go;
	}

	static Text UIText (string tname, Transform parent, float x, float y, string text) {
		Text t = UIObject(tname, parent, x, y).AddComponent<Text>();
		t.text = text;
		return t;
	}

	/// <summary>A menu panel, hidden, with its heading when one is given.</summary>
	static GameObject Menu (string tname, Transform parent, string heading) {
		GameObject menu = UIObject(tname, parent, 0, 0);
		if (heading != null) {
			UIText("Heading", menu.transform, 960, 950, heading);
		}
		menu.SetActive(false);
		return menu;
	}

	/// <summary>
	/// A menu button: Image, Button and MainMenuButtons, its label on the child "Text"; a press
	/// plays the click sound and calls the handler.
	/// </summary>
	static MainMenuButtons MenuButton (Transform parent, string label, float x, float y, Func<MainMenuButtons, UnityAction> handler) {
		GameObject go = UIObject(label + "Button", parent, x, y);
		go.AddComponent<Image>();
		Button button = go.AddComponent<Button>();
		MainMenuButtons menuButton = go.AddComponent<MainMenuButtons>();
		UIText("Text", go.transform, x, y, label);
		button.onClick.AddListener(menuButton.CustomMouseDown);
		button.onClick.AddListener(handler(menuButton));
		return menuButton;
	}

	/// <summary>An option button of a group: its tag, its nr, and whether it starts chosen.</summary>
	static void Option (MainMenuButtons option, string ttag, int nr, bool chosen) {
		option.tag = ttag;
		option.nr = nr;
		option.active = chosen ? 1 : 0;
	}
}
