using UnityEngine;

/// <summary>
/// Plays one clip on the screen, at the same loudness wherever the camera is. It goes when the clip
/// ends, unless it loops (the ambient birds loop until ManageSound.DestroyAllAudioSources).
/// </summary>
public class ScreenAudioSource : MonoBehaviour {
	private AudioSource audioSource;

	void Awake () {
		audioSource = GetComponent<AudioSource>();
	}

	public void PlaySound (AudioClip clip, float volume, bool loop) {
		audioSource.spatialBlend = 0f;
		audioSource.clip = clip;
		audioSource.volume = volume;
		audioSource.loop = loop;
		audioSource.Play();
		if (!loop) {
			Destroy(gameObject, clip.length);
		}
	}
}
