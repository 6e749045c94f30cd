using UnityEngine;

/// <summary>
/// The corpse a fallen thing leaves where it fell, lying away from its killer. It is hidden while
/// its circle is undiscovered and stays until the map is cleared.
/// </summary>
public class DeadThing : MonoBehaviour {
	public GameObject visual;
	public SpriteRenderer spriteRenderer;

	void Awake () {
		visual = transform.Find("Visual").gameObject;
		spriteRenderer = visual.GetComponent<SpriteRenderer>();
	}

	public void Init (Circle tcircle, ThingType tthingType, Thing killingThing) {
		spriteRenderer.sprite = tthingType.sprite;
		if (tthingType.spriteWater != null && tcircle.terrainType.isWater == 1) {
			spriteRenderer.sprite = tthingType.spriteWater;
		}
		spriteRenderer.color = new Color(0.5f, 0.5f, 0.5f, 0.8f);
		// Drawn just behind living things at the same height, which sort at -10 per unit of y.
		spriteRenderer.sortingOrder = Mathf.RoundToInt(-10f * transform.position.y) - 1;

		// Falls to the right unless the killer stands to its right.
		float fallAngle = -90f;
		if (killingThing != null && killingThing.transform.position.x > transform.position.x) {
			fallAngle = 90f;
		}
		visual.transform.rotation = Quaternion.Euler(new Vector3(0, 0, fallAngle));

		if (tcircle.isDiscovered == 0) {
			HideVisual();
		}
	}

	public void ShowVisual () {
		visual.SetActive(true);
	}

	public void HideVisual () {
		visual.SetActive(false);
	}
}
