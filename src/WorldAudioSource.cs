using UnityEngine;

/// <summary>
/// Plays one clip from its place in the world, so the camera's listener hears it by distance, and
/// goes when the clip ends.
/// </summary>
public class WorldAudioSource : MonoBehaviour {
	private AudioSource audioSource;

	void Awake () {
		audioSource = GetComponent<AudioSource>();
	}

	public void PlaySound (AudioClip clip) {
		audioSource.spatialBlend = 1f;
		audioSource.clip = clip;
		audioSource.Play();
		Destroy(gameObject, clip.length);
	}
}
