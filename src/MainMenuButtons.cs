/*
 * Handles the main-menu and in-game menu buttons, with one public method per menu action. These
 * methods switch ManageUI's panels on and off, write settings such as difficulty, map size,
 * victory condition, player name and sound into General, and start, load, save or quit games.
 * Buttons that share a tag form a choice group, in which chosen buttons are tinted green and the
 * rest white. The navigation methods set General.isInMainMenu, and the settings, back and sound
 * methods read it to pick the background or to decide whether to start ambient sound.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using System; //Exceptions etc.

public class MainMenuButtons : MonoBehaviour {
	//Managers
	private GameObject manager;
	private General general;
	private ManageUI manageUI;

	private Image image;
	private Button button;

	/// <summary>
	/// A value above 0 silences the hover and press sounds and blocks both load methods. Awake
	/// resets it to 0.
	/// </summary>
	public int disabled;
	/// <summary>
	/// A value of 1 marks the button that is shown as chosen when its Start runs.
	/// </summary>
	public int active;
	/// <summary>
	/// For difficulty buttons, an index into General.difficultyLevelMultipliers; for game-mode
	/// buttons, the victoryCondition value they stand for.
	/// </summary>
	public int nr;

	void Awake () {
		manager = GameObject.Find("Manager");
		general = manager.GetComponent<General>();
		manageUI = manager.GetComponent<ManageUI>();

		image = GetComponent<Image>();
		button = GetComponent<Button>();

		disabled = 0;
	}

	void Start () {
		// Grouped options start white, and the preselected one then turns green. Each button only
		// recolours itself, so the order in which their Start methods run does not matter.
		if (tag == "DifficultyOption") {
			SetPassive();
		}
		if (tag == "MapSizeOption") {
			SetPassive();
		}
		if (tag == "VictoryConditionOption") {
			SetPassive();
		}

		if (active == 1) {
			SetActive();
		}
	}

	public void CustomMouseEnter () {
		if (disabled > 0) {
			return;
		}
		general.manageSound.PlaySound(general.manageSound.moverSound);
	}

	public void CustomMouseDown () {
		if (disabled > 0) {
			return;
		}
		general.manageSound.PlaySound(general.manageSound.clickSound);
	}

	public void SetPassive () {
		image.color = Color.white;
	}

	public void SetActive () {
		image.color = manageUI.colorHappyGreen;
	}

	public void SetSameTagObjectsPassive () {
		SetTagObjectsPassive(tag);
	}

	/// <summary>
	/// Whitens every object with the given tag, each of which is expected to carry a
	/// MainMenuButtons component.
	/// </summary>
	public void SetTagObjectsPassive (string ttag) {
		List<GameObject> others = new List<GameObject>(GameObject.FindGameObjectsWithTag(ttag));

		foreach (GameObject other in others) {
			MainMenuButtons otherMenuButton = other.GetComponent<MainMenuButtons>();
			otherMenuButton.SetPassive();
		}
	}

	/// <summary>
	/// Opens the first new-game step and recolours the difficulty and game-mode groups from
	/// General's current values, so the settings still held from an earlier game show as chosen.
	/// </summary>
	public void NewGameStep1 () {
		general.isInMainMenu = 1;
		manageUI.newGameStep1Menu.SetActive(true);
		manageUI.startMenu.SetActive(false);
		RefreshAllDifficultyButtonsActivity();
		RefreshAllGameModeButtonsActivity();
		manageUI.newGameStep2Menu.SetActive(false);
		manageUI.menuBackImage.SetActive(true);
	}

	/// <summary>
	/// Like NewGameStep1, but it closes the level-finished panel and leaves isInMainMenu unchanged.
	/// </summary>
	public void NewGameStep1FromLevelFinishedScreen() {
		manageUI.newGameStep1Menu.SetActive(true);
		RefreshAllDifficultyButtonsActivity();
		RefreshAllGameModeButtonsActivity();
		manageUI.levelFinishedMenu.SetActive(false);
		manageUI.menuBackImage.SetActive(true);
	}

	public void NewGameStep2 () {
		general.isInMainMenu = 1;
		manageUI.newGameStep2Menu.SetActive(true);
		manageUI.newGameStep1Menu.SetActive(false);
		RefreshNewGameStep2();
		manageUI.menuBackImage.SetActive(true);
	}

	/// <summary>
	/// StartGame is called before StartLoading. The intro text is hidden only when ManageUI has
	/// one.
	/// </summary>
	public void LoadFromMainMenu() {
		if (disabled > 0) {
			return;
		}
		general.isInMainMenu = 0;
		general.StartGame();

		if (manageUI.introText != null) {
			manageUI.introText.SetActive(false);
		}

		general.StartLoading(); //Loads the savefile
	}

	public void SettingsFromMainOrIngameMenu () {
		manageUI.settingsMenu.SetActive(true);
		manageUI.startMenu.SetActive(false);
		manageUI.inGameMenu.SetActive(false);
		// The main menu shows the back image, and the in-game menu shows the darkening overlay.
		if (general.isInMainMenu == 1) {
			manageUI.menuBackImage.SetActive(true);
		} else {
			manageUI.menuBackDarken.SetActive(true);
		}
	}

	public void RestartLevel () {
		general.RestartLevel();
	}

	public void QuitApplication () {
		Application.Quit();
	}

	public void ShowIngameMenu () {
		general.Pause();
		manageUI.ShowInGameMenu();
	}

	public void ContinueGame () {
		general.UnPause();
		manageUI.HideAllMenus();
	}

	/// <summary>
	/// Saving also resumes play and closes all menus in the same click.
	/// </summary>
	public void SaveGame () {
		general.saving.Save();
		general.UnPause();
		manageUI.HideAllMenus();
	}

	public void LoadGame () {
		if (disabled > 0) {
			return;
		}

		general.StartLoading();
		general.UnPause();
		manageUI.HideAllMenus();
	}

	public void QuitToMainMenu () {
		general.isInMainMenu = 1;
		manageUI.inGameMenu.SetActive(false);
		manageUI.levelFinishedMenu.SetActive(false);
		manageUI.startMenu.SetActive(true);
		manageUI.menuBackImage.SetActive(true);
	}

	public void QuitAndShowFinish () {
		// levelFinishResult 0 means the level is not yet won or lost. A quit is therefore recorded
		// and reported only once, and it never overwrites a win or a loss.
		if (general.levelFinishResult == 0) { //if not already lost or won
			general.levelFinishResult = 2; //quitted
			general.manageAnalytics.LevelQuitted();
		}

		manageUI.inGameMenu.SetActive(false);
		manageUI.menuBackDarken.SetActive(false);
		manageUI.menuBackImage.SetActive(true);
		general.Pause();
		manageUI.ShowFinished();
	}

	/// <summary>
	/// The whole group is whitened, and then each button turns green if General's difficulty equals
	/// the multiplier at its nr.
	/// </summary>
	public void RefreshAllDifficultyButtonsActivity () {
		SetTagObjectsPassive("DifficultyOption");
		List<GameObject> others = new List<GameObject>(GameObject.FindGameObjectsWithTag("DifficultyOption"));
		foreach (GameObject other in others) {
			MainMenuButtons otherMenuButton = other.GetComponent<MainMenuButtons>();
			otherMenuButton.RefreshThisDifficultyButtonActivity();
		}
	}

	public void RefreshNewGameStep2 () {
		manageUI.newGameNameFieldText.text = general.playerName;
	}

	public void RefreshThisDifficultyButtonActivity () {
		// The comparison is by value, so any two entries holding the same multiplier both light
		// up.
		if (general.difficulty == general.difficultyLevelMultipliers[nr]) {
			SetActive();
		}
	}

	/// <summary>
	/// DifficultyA to DifficultyF store multipliers 0 to 5 and then recolour the group from the
	/// stored value, instead of marking the clicked button directly.
	/// </summary>
	public void DifficultyA () {
		general.difficulty = general.difficultyLevelMultipliers[0];
		RefreshAllDifficultyButtonsActivity();
	}

	public void DifficultyB () {
		general.difficulty = general.difficultyLevelMultipliers[1];
		RefreshAllDifficultyButtonsActivity();
	}
	public void DifficultyC () {
		general.difficulty = general.difficultyLevelMultipliers[2];
		RefreshAllDifficultyButtonsActivity();
	}
	public void DifficultyD () {
		general.difficulty = general.difficultyLevelMultipliers[3];
		RefreshAllDifficultyButtonsActivity();
	}
	public void DifficultyE () {
		general.difficulty = general.difficultyLevelMultipliers[4];
		RefreshAllDifficultyButtonsActivity();
	}
	public void DifficultyF () {
		general.difficulty = general.difficultyLevelMultipliers[5];
		RefreshAllDifficultyButtonsActivity();
	}

	/// <summary>
	/// Size buttons mark themselves as chosen directly and write 2, 3, 4, 5, 7, 12 or
	/// General.maxMapSize as the map size.
	/// </summary>
	public void SizeXXS () {
		SetSameTagObjectsPassive();
		SetActive();
		general.mapSize = 2;
	}
	public void SizeXS () {
		SetSameTagObjectsPassive();
		SetActive();
		general.mapSize = 3;
	}
	public void SizeS () {
		SetSameTagObjectsPassive();
		SetActive();
		general.mapSize = 4;
	}
	public void SizeM () {
		SetSameTagObjectsPassive();
		SetActive();
		general.mapSize = 5;
	}
	public void SizeL () {
		SetSameTagObjectsPassive();
		SetActive();
		general.mapSize = 7;
	}
	public void SizeXL () {
		SetSameTagObjectsPassive();
		SetActive();
		general.mapSize = 12;
	}
	public void SizeXXL () {
		SetSameTagObjectsPassive();
		SetActive();
		general.mapSize = general.maxMapSize;
	}

	public void NewGameActualStart () {
		// An empty name field falls back to the name You.
		if (manageUI.newGameNameFieldText.text != string.Empty) {
			general.playerName = manageUI.newGameNameFieldText.text;
		} else {
			general.playerName = "You";
		}
		general.isInMainMenu = 0;
		general.StartGame();
	}

	/// <summary>
	/// Easier and Harder start at once with the difficulty General derives from the current one,
	/// skipping the setup menus.
	/// </summary>
	public void NewGameEasier () {
		general.difficulty = general.EasierDifficulty();
		general.isInMainMenu = 0;
		general.StartGame();
	}

	public void NewGameHarder () {
		general.difficulty = general.HarderDifficulty();
		general.isInMainMenu = 0;
		general.StartGame();
	}

	public void BackToMainMenuStart () {
		general.isInMainMenu = 1;
		manageUI.startMenu.SetActive(true);
		manageUI.newGameStep1Menu.SetActive(false);
		manageUI.inGameMenu.SetActive(false);
		manageUI.settingsMenu.SetActive(false);
		manageUI.levelFinishedMenu.SetActive(false);
		manageUI.menuBackImage.SetActive(true);
	}

	/// <summary>
	/// Both zoom buttons pass the same speed and differ only in its sign.
	/// </summary>
	public void ZoomPlus () {
		manageUI.cameraMoves.ChangeZoom(manageUI.buttonZoomSpeed);
	}
	public void ZoomMinus () {
		manageUI.cameraMoves.ChangeZoom(-manageUI.buttonZoomSpeed);
	}

	/// <summary>
	/// The panel that reopens depends on isInMainMenu, in the same way as in
	/// SettingsFromMainOrIngameMenu.
	/// </summary>
	public void BackToMainOrIngameMenu () {
		if (general.isInMainMenu == 1) {
			manageUI.startMenu.SetActive(true);
			manageUI.newGameStep1Menu.SetActive(false);
			manageUI.inGameMenu.SetActive(false);
			manageUI.settingsMenu.SetActive(false);
			manageUI.menuBackImage.SetActive(true);
		} else {
			manageUI.inGameMenu.SetActive(true);
			manageUI.settingsMenu.SetActive(false);
			manageUI.menuBackDarken.SetActive(true);
		}
	}

	public void ToggleSoundSetting () {
		// Switching sound on starts the ambient bird sound only while a game is running. Switching
		// it off destroys all audio sources through ManageSound.
		if (general.soundSetting == 0) {
			general.soundSetting = 1;
			if (general.isInMainMenu == 0) {
				general.manageSound.PlaySoundOnScreen(general.manageSound.ambientBirdsSound, 0.07f, true);
			}
		} else {
			general.soundSetting = 0;
			general.manageSound.DestroyAllAudioSources();
		}
	}

	public void RefreshAllGameModeButtonsActivity () {
		SetTagObjectsPassive("VictoryConditionOption");
		List<GameObject> others = new List<GameObject>(GameObject.FindGameObjectsWithTag("VictoryConditionOption"));
		foreach (GameObject other in others) {
			MainMenuButtons otherMenuButton = other.GetComponent<MainMenuButtons>();
			otherMenuButton.RefreshThisGameModeButtonActivity();
		}
	}

	/// <summary>
	/// Game-mode buttons compare nr directly to victoryCondition; VictoryBoss sets 0 and
	/// VictoryConquest sets 1.
	/// </summary>
	public void RefreshThisGameModeButtonActivity () {
		if (general.victoryCondition == nr) {
			SetActive();
		}
	}

	public void VictoryBoss () {
		SetSameTagObjectsPassive();
		SetActive();
		general.victoryCondition = 0;
	}
	public void VictoryConquest () {
		SetSameTagObjectsPassive();
		SetActive();
		general.victoryCondition = 1;
	}
}
