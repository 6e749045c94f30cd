using UnityEngine;

/// <summary>
/// Shows one extra life (type 0) of a thing. It starts where the life came from, glides to a spot
/// above the thing and then moves, hides and goes with it; Remove takes it away when the life is
/// spent.
/// </summary>
public class Orb : MonoBehaviour {
	public int type;
	private Thing targetThing;
	private SpriteRenderer spriteRenderer;
	private Vector3 restingPos;

	void Awake () {
		spriteRenderer = transform.Find("Visual").GetComponent<SpriteRenderer>();
	}

	/// <summary>
	/// The orb becomes a child of the thing's visual group, so it is hidden with the thing and
	/// destroyed with it.
	/// </summary>
	public void Init (Thing ttargetThing, int ttype) {
		targetThing = ttargetThing;
		type = ttype;
		transform.SetParent(targetThing.visualGroup.transform, true);
		// A random spot above the thing keeps several orbs apart.
		restingPos = new Vector3(Random.Range(-0.4f, 0.4f), Random.Range(0.6f, 0.9f), 0);
		if (type == 0) {
			spriteRenderer.color = new Color32(0x55, 0xff, 0xc6, 0xff);
		}
	}

	void Update () {
		if (targetThing == null) {
			Remove();
			return;
		}
		// Closes a fifth of the gap each frame.
		transform.localPosition += 0.2f * (restingPos - transform.localPosition);
		spriteRenderer.sortingOrder = targetThing.spriteRenderer.sortingOrder + 1;
	}

	public void Remove () {
		Destroy(gameObject);
	}
}
