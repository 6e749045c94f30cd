/*
 * Start resets the engine, seeds the random numbers, builds the scene, keeps the Manager's
 * components and runs one frame. After that, Do splits its text into lines and hands each trimmed
 * line to Run, which dispatches on the first word. Pointer, scroll, tap and button commands
 * advance one or two frames so the game's Update sees the input, while hold, release and type
 * advance none. Printed text collects in one buffer that Do clears at its start and returns at its
 * end. Once Engine.quitRequested is set, both Do and Frames stop early.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The host's part: builds the scene, runs frames at the fixed step and turns typed commands into
/// pointer, button, key and wheel input, or prints the screen. The start program and the tests
/// both drive the game through it.
/// </summary>
public class GameHost {
	public General general;
	public ManageUI manageUI;
	public ManageContent manageContent;
	public GenerateMap generateMap;
	public ManageSound manageSound;
	/// <summary>
	/// Shared by every command of one Do call: Print appends to it and Do clears it first, so each
	/// call returns only its own lines.
	/// </summary>
	StringBuilder output = new StringBuilder();

	/// <summary>A fresh scene with the random numbers seeded, after its first frame (the main menu).</summary>
	public static GameHost Start (int tseed) {
		Engine.Reset();
		// Seeding comes before Build, so any random numbers drawn while the scene's components
		// wake follow the seed too.
		UnityEngine.Random.InitState(tseed);
		SceneBuilder.Build();
		GameHost host = new GameHost();
		GameObject manager = GameObject.Find("Manager");
		host.general = manager.GetComponent<General>();
		host.manageUI = manager.GetComponent<ManageUI>();
		host.manageContent = manager.GetComponent<ManageContent>();
		host.generateMap = manager.GetComponent<GenerateMap>();
		host.manageSound = manager.GetComponent<ManageSound>();
		host.Frames(1);
		return host;
	}

	/// <summary>Runs the command lines and returns what they printed.</summary>
	public string Do (string lines) {
		output.Clear();
		// Each line is trimmed before Run, so a trailing \r from Windows line endings and any
		// indentation end up neither in the command word nor in its argument.
		foreach (string line in lines.Split('\n')) {
			// Checked before each line, so once quit is requested the remaining lines are dropped
			// without a message.
			if (Engine.quitRequested) {
				break;
			}
			Run(line.Trim());
		}
		return output.ToString();
	}

	public void Frames (int count) {
		// Stops as soon as quit is requested, so fewer frames than count can run.
		for (int i = 0; i < count && !Engine.quitRequested; i++) {
			Engine.Step();
		}
	}

	void Print (string text) {
		output.Append(text).Append('\n');
	}

	static float Number (string text) {
		// Invariant culture, so "1.5" parses the same whatever the machine's locale; a malformed
		// number throws FormatException.
		return float.Parse(text, CultureInfo.InvariantCulture);
	}

	void Run (string line) {
		// Blank lines and lines starting with # do nothing, so command scripts can hold comments.
		if (line == string.Empty || line.StartsWith("#")) {
			return;
		}
		string[] words = line.Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
		// rest keeps the spacing and case that follow the command word, so labels with spaces
		// survive: "press  New Game" gives "New Game".
		string rest = line.Substring(words[0].Length).Trim();
		switch (words[0].ToLowerInvariant()) {
		case "press":
			PressButton(rest, 1);
			break;
		case "hover":
			PressButton(rest, 0);
			break;
		case "type":
			if (manageUI.newGameNameFieldText.gameObject.activeInHierarchy) {
				manageUI.newGameNameFieldText.text = rest;
			} else {
				Print("No name field is shown");
			}
			break;
		case "point":
			// point takes world coordinates and converts them to screen pixels through the main
			// camera, so where it lands depends on the camera's current position; pointer below
			// takes screen pixels as given.
			Engine.SetMousePosition(Camera.main.WorldToScreenPoint(new Vector3(Number(words[1]), Number(words[2]), 0)));
			Frames(1);
			break;
		case "pointer":
			Engine.SetMousePosition(new Vector3(Number(words[1]), Number(words[2]), 0));
			Frames(1);
			break;
		case "click":
			// With no argument, click uses the left mouse button.
			Tap(Key(words.Length > 1 ? words[1] : "left"));
			break;
		case "key":
			Tap(Key(words[1]));
			break;
		case "hold":
			// hold and release advance no frame, so a key stays down across later commands until
			// released: hold shift, click left, release shift gives a shift-click.
			Engine.Press(Key(words[1]));
			break;
		case "release":
			Engine.Release(Key(words[1]));
			break;
		case "scroll":
			Engine.Scroll(Number(words[1]));
			Frames(1);
			break;
		case "wait":
			// Seconds become a rounded count of fixed steps: with a 0.02 s step, wait 1 runs 50
			// frames, and wait 0.01 gives 0.5, which rounds to even, 0.
			Frames(Mathf.RoundToInt(Number(words[1]) / Time.fixedDeltaTime));
			break;
		case "screen":
			PrintScreen();
			break;
		case "quit":
			Application.Quit();
			Print("Quit");
			break;
		default:
			Print("Unknown command: " + line);
			break;
		}
	}

	/// <summary>Presses a key or mouse button for one frame and lets it go for the next.</summary>
	void Tap (KeyCode tkey) {
		Engine.Press(tkey);
		Frames(1);
		Engine.Release(tkey);
		Frames(1);
	}

	static KeyCode Key (string tname) {
		switch (tname.ToLowerInvariant()) {
		case "left": return KeyCode.Mouse0;
		case "right": return KeyCode.Mouse1;
		case "middle": return KeyCode.Mouse2;
		case "shift": return KeyCode.LeftShift;
		case "ctrl": return KeyCode.LeftControl;
		case "+": return KeyCode.Plus;
		case "-": return KeyCode.Minus;
		}
		// A single digit means a top-row number key: "3" gives KeyCode.Alpha0 + 3, which is
		// Alpha3, because those codes are consecutive.
		if (tname.Length == 1 && char.IsDigit(tname[0])) {
			return KeyCode.Alpha0 + (tname[0] - '0');
		}
		// Anything else must be a KeyCode name, matched ignoring case, such as "space" or
		// "escape"; an unknown name throws ArgumentException.
		return (KeyCode)Enum.Parse(typeof(KeyCode), tname, true);
	}

	static string Label (Button tbutton) {
		// A button with a child named Text is known by that text; any other button is known by its
		// object name.
		Transform textChild = tbutton.transform.Find("Text");
		Text label = textChild == null ? null : textChild.GetComponent<Text>();
		return label == null ? tbutton.name : label.text;
	}

	/// <summary>Moves the pointer onto the shown button with that label and, with click 1, presses it.</summary>
	void PressButton (string tlabel, int click) {
		List<Button> shown = new List<Button>();
		foreach (Transform layer in ShownLayers()) {
			shown.AddRange(layer.GetComponentsInChildren<Button>());
		}
		// The last one is drawn on top.
		shown.Reverse();
		// Labels are compared ignoring case; when two shown buttons share a label, the one from
		// the later layer or later sibling wins because of the reversal.
		foreach (Button b in shown) {
			if (string.Equals(Label(b), tlabel, StringComparison.OrdinalIgnoreCase)) {
				// The button's transform position is used as the screen pointer, the same position
				// that ThingButton.Update tests against its hit box, so hovering shows its
				// tooltip.
				Engine.SetMousePosition(b.transform.position);
				// The scene's event trigger: the pointer entering a menu button.
				MainMenuButtons menuButton = b.GetComponent<MainMenuButtons>();
				if (menuButton != null) {
					menuButton.CustomMouseEnter();
				}
				if (click == 1) {
					// A non-interactable button is not invoked, and the refusal goes into the
					// output instead.
					if (b.interactable) {
						b.onClick.Invoke();
					} else {
						Print("Button " + tlabel + " can't be used now");
					}
				}
				// One frame runs whether or not anything was clicked, so hover effects such as
				// tooltips appear before the command returns.
				Frames(1);
				return;
			}
		}
		// When no label matches, no frame runs and the pointer stays where it was.
		Print("No shown button: " + tlabel);
	}

	static string F (float f) {
		// At most one decimal, with a trailing zero dropped: 1.0 prints "1" and 12.34 prints
		// "12.3".
		return f.ToString("0.#", CultureInfo.InvariantCulture);
	}

	static string Pos (Vector2 v) {
		return "(" + F(v.x) + ", " + F(v.y) + ")";
	}

	/// <summary>Prints the shown UI, the player's resources and selection, and what the camera sees.</summary>
	void PrintScreen () {
		Print("== Screen at " + F(Time.time) + " s" + (general.isPaused != 0 ? ", paused" : string.Empty) + " ==");
		List<Transform> layers = ShownLayers();
		foreach (Transform layer in layers) {
			PrintUI(layer, 0);
		}
		// The world shows behind the in-game UI unless a menu's background covers it.
		if (general.players.Count > 1 && layers.Contains(manageUI.inGameUI.transform)) {
			// The Count check above keeps players[1] from being read before any players exist;
			// resources are listed in resource type order, the order the player's list is indexed
			// by.
			List<string> resources = new List<string>();
			for (int i = 0; i < manageContent.resourceTypes.Count; i++) {
				resources.Add(manageContent.resourceTypes[i].name + " " + general.players[1].resources[i]);
			}
			Print("Resources: " + string.Join(", ", resources));
			List<string> selected = new List<string>();
			foreach (Thing t in manageUI.selectedThings) {
				selected.Add(ThingName(t));
			}
			Print("Selected: " + (selected.Count > 0 ? string.Join(", ", selected) : "nothing"));
			PrintWorld();
		}
		List<string> sounds = new List<string>();
		// Every audio source in the scene is checked, and each one that is playing is listed by
		// its clip's name.
		foreach (AudioSource a in UnityEngine.Object.FindObjectsOfType<AudioSource>()) {
			if (a.isPlaying) {
				sounds.Add(a.clip.name);
			}
		}
		if (sounds.Count > 0) {
			Print("Sounds: " + string.Join(", ", sounds));
		}
	}

	/// <summary>
	/// The canvas's shown children, drawn in order: an opaque background image covers those before it.
	/// </summary>
	static List<Transform> ShownLayers () {
		List<Transform> layers = new List<Transform>();
		// Example: with active children A, B (opaque background) and C, the result is B, C,
		// because B covers A. An inactive child adds nothing and clears nothing, and a background
		// with alpha below 1 counts as see-through.
		foreach (Transform child in GameObject.Find("Canvas").transform) {
			Image background = child.GetComponent<Image>();
			if (child.gameObject.activeSelf && background != null && background.color.a >= 1) {
				layers.Clear();
			}
			if (child.gameObject.activeSelf) {
				layers.Add(child);
			}
		}
		return layers;
	}

	void PrintUI (Transform tobject, int depth) {
		// activeInHierarchy, so anything under an inactive parent is skipped together with its
		// whole subtree.
		if (!tobject.gameObject.activeInHierarchy) {
			return;
		}
		string indent = new string(' ', 2 * depth);
		Button b = tobject.GetComponent<Button>();
		if (b != null) {
			Image image = b.image;
			// A button counts as greyed when it isn't interactable or its image is exactly
			// Color.gray; "(chosen)" is only added for menu buttons whose image is
			// colorHappyGreen.
			int greyed = !b.interactable || (image != null && image.color == Color.gray) ? 1 : 0;
			Print(indent + "[" + Label(b) + "]" + (greyed == 1 ? " (greyed)" : string.Empty)
				+ (tobject.GetComponent<MainMenuButtons>() != null && image != null && image.color == manageUI.colorHappyGreen ? " (chosen)" : string.Empty));
			// A button's children, its label among them, are not printed again.
			return;
		}
		Text text = tobject.GetComponent<Text>();
		if (text != null && text.text != string.Empty) {
			// The indent is repeated after each line break, so multi-line text stays under its
			// parent.
			Print(indent + text.text.Replace("\n", "\n" + indent));
		}
		foreach (Transform child in tobject) {
			PrintUI(child, depth + 1);
		}
	}

	string ThingName (Thing t) {
		// Things are numbered by their index in general.allThings, the same index ThingData
		// stores.
		return "#" + general.allThings.IndexOf(t) + " " + t.thingType.name;
	}

	void PrintWorld () {
		Camera cam = Camera.main;
		Vector2 c = cam.transform.position;
		float h = cam.orthographicSize;
		// The orthographic size is half the visible height, widened by the screen's aspect: a size
		// of 5 on a 1600 by 900 screen gives a view of 17.8 by 10.
		float w = h * Screen.width / Screen.height;
		Rect view = new Rect(c.x - w, c.y - h, 2 * w, 2 * h);
		Print("Camera at " + Pos(c) + ", view " + F(2 * w) + " x " + F(2 * h));
		foreach (Circle circle in general.circles) {
			// Only circles whose centre lies inside the view are listed, and a circle in fog shows
			// neither terrain nor owner.
			if (circle != null && view.Contains(circle.currentPos)) {
				Print("Circle " + general.circles.IndexOf(circle) + " at " + Pos(circle.currentPos) + ": "
					+ (circle.isDiscovered == 1 ? circle.terrainType.name + ", owner " + circle.owner.name : "in fog")
					+ (circle == general.playerStartCircle ? ", start" : string.Empty));
			}
		}
		foreach (Thing t in general.allThings) {
			// Things whose visual group is hidden are left out; hp is shown only for types that
			// can be attacked, against the type's full hp.
			if (t != null && t.visualGroup.activeSelf && view.Contains(t.currentPos)) {
				Print("  " + ThingName(t) + " (" + t.player.name + ") at " + Pos(t.currentPos)
					+ (t.thingType.canBeAttacked == 1 ? " hp " + F(t.hp) + "/" + F(t.thingType.hp) : string.Empty)
					+ (t.isBoss == 1 ? " BOSS" : string.Empty)
					+ (t.selectedStatus == 1 ? " selected" : string.Empty));
			}
		}
	}
}
