using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

/// <summary>
/// The badge over a discovered circle: its owner's badge and the owner's combined AI value there.
/// ManageUI places it over the circle every frame.
/// </summary>
public class CircleBadge : MonoBehaviour {
	public Circle circle;

	public GameObject badgeObject;
	public Image badgeImage;
	public GameObject textObject;
	public Text textComponent;

	//Managers
	private GameObject manager;
	private ManageUI manageUI;

	void Awake () {
		manager = GameObject.Find("Manager");
		manageUI = manager.GetComponent<ManageUI>();

		badgeObject = transform.FindChild("Badge").gameObject;
		badgeImage = badgeObject.GetComponent<Image>();
		textObject = transform.FindChild("Text").gameObject;
		textComponent = textObject.GetComponent<Text>();
	}

	/// <summary>
	/// A circle without an owner shows no badge, only its value.
	/// </summary>
	public void RefreshInfo () {
		if (circle.owner == null) {
			badgeObject.SetActive(false);
		} else {
			badgeObject.SetActive(true);
			badgeImage.sprite = circle.owner.badge;
			badgeImage.color = manageUI.playerColorsOpaque[circle.owner.id];
		}
		textComponent.text = Mathf.RoundToInt(circle.ownerCombinedAIValue).ToString();
	}

	public void Destroy () {
		manageUI.circleBadges.Remove(this);
		Destroy(gameObject);
	}
}
