using UnityEngine;

/// <summary>
/// Shows where a splashing arrow hit: a disc of the type's splashRadius that fades out and goes.
/// </summary>
public class SplashEffect : MonoBehaviour {
	private SpriteRenderer spriteRenderer;
	private float duration;
	private float timeLeft;

	void Awake () {
		spriteRenderer = transform.Find("Visual").GetComponent<SpriteRenderer>();
		duration = 0.5f;
	}

	/// <summary>
	/// The visual is taken to be one unit across, so it is scaled to the splash's diameter.
	/// </summary>
	public void Init (ThingType tthingType) {
		float diameter = 2f * tthingType.splashRadius;
		transform.localScale = new Vector3(diameter, diameter, 1);
		spriteRenderer.sortingOrder = Mathf.RoundToInt(-10f * transform.position.y);
		timeLeft = duration;
		Destroy(gameObject, duration);
	}

	void Update () {
		timeLeft -= Time.deltaTime;
		Color c = spriteRenderer.color;
		c.a = Mathf.Clamp01(timeLeft / duration);
		spriteRenderer.color = c;
	}
}
