using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

/// <summary>
/// One build button in the in-game button bar: shows a buildable type with its tooltip, is greyed
/// out while players[1] can't pay, and when pressed chooses the type for the next click on the map.
/// </summary>
public class ThingButton : MonoBehaviour {
	public ThingType thingType;

	public GameObject imageObject;
	public Image image;

	public GameObject textObject;
	public GameObject textShadowObject;
	public Text textShadow;
	public Text textComponent;

	public Button button;

	public string toolTip;

	//Managers
	private GameObject manager;
	private General general;
	private ManageUI manageUI;

	void Awake () {
		manager = GameObject.Find("Manager");
		general = manager.GetComponent<General>();
		manageUI = general.manageUI;

		textObject = transform.FindChild("Text").gameObject;
		textShadowObject = transform.FindChild("TextShadow").gameObject;
		textComponent = textObject.GetComponent<Text>();
		textShadow = textShadowObject.GetComponent<Text>();
		image = imageObject.GetComponent<Image>();
		button = GetComponent<Button>();
	}

	/// <summary>
	/// Call once after the button is created.
	/// </summary>
	public void Init (ThingType tthingType) {
		thingType = tthingType;
		image.sprite = thingType.sprite;
		textComponent.text = thingType.name;
		textShadow.text = textComponent.text;
		toolTip = thingType.toolTip;
	}

	/// <summary>
	/// Each frame this shows the tooltip under the pointer, greys the button out while the price
	/// can't be paid and tints the chosen type green.
	/// </summary>
	void Update () {
		if (general.isPaused != 0) {
			return;
		}

		// The same square hit box as InGameActionButton, in screen pixels.
		Rect buttonRect = new Rect(transform.position.x - 0.5f * manageUI.buttonSize,
			transform.position.y - 0.5f * manageUI.buttonSize,
			manageUI.buttonSize,
			manageUI.buttonSize);

		if (buttonRect.Contains(Input.mousePosition)) {
			manageUI.ShowToolTip(transform.position.x - 0.5f * manageUI.buttonSize,
				transform.position.y - 0.5f * manageUI.buttonSize,
				toolTip);
		}

		if (general.HasResourcesToBuy(general.players[1], thingType) == 1) {
			button.interactable = true;
			image.color = Color.white;
		} else {
			button.interactable = false;
			image.color = Color.gray;
		}
		if (manageUI.buildThingType == thingType) {
			button.image.color = manageUI.colorHappyGreen;
		} else {
			button.image.color = Color.white;
		}
	}

	/// <summary>
	/// Chooses this type; ManageUI buys it at the next left click in an own circle.
	/// </summary>
	public void Click () {
		if (general.isPaused != 0) {
			return;
		}
		general.manageSound.PlaySound(general.manageSound.clickSound);
		manageUI.ChooseBuildType(thingType);
	}
}
