using UnityEngine;

/// <summary>
/// A one-off particle burst in the world (sparkles, dust, blood, fireworks, resurrection): it plays
/// at once and the object goes when no particle is left.
/// </summary>
public class ParticlesInWorld : MonoBehaviour {
	private ParticleSystem particles;

	void Awake () {
		particles = GetComponent<ParticleSystem>();
		particles.Play();
	}

	void Update () {
		if (!particles.IsAlive()) {
			Destroy(gameObject);
		}
	}
}
