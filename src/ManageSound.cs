/*
 * Plays game audio in three ways: through the AudioSource on this object, or by spawning a prefab
 * audio source under either the world or the screen container. Awake finds the Manager's
 * components and both containers by name, so it must run before any play call. Every play method
 * first checks the shared sound setting and does nothing when it is 0. Spawned sources are handed
 * back to the caller. DestroyAllAudioSources clears objects by tag, not by container.
 */
using UnityEngine;
using System.Collections.Generic;


public class ManageSound : MonoBehaviour
{

    // Clips
    public AudioClip circleGetSound;
    public AudioClip levelWinSound;
    public AudioClip createSound;
    public AudioClip moverSound;
    public AudioClip clickSound;
    public AudioClip selectSound;
    public AudioClip levelUpSound;
    public AudioClip textBubbleSound;
    public AudioClip ambientBirdsSound;
    public List<AudioClip> hitSounds = new List<AudioClip>();
    public List<AudioClip> arrowHitSounds = new List<AudioClip>();
    public List<AudioClip> arrowFlySounds = new List<AudioClip>();
    public List<AudioClip> bushHarvestSounds = new List<AudioClip>();
    public List<AudioClip> chopSounds = new List<AudioClip>();
    public List<AudioClip> explosionSounds = new List<AudioClip>();
    public List<AudioClip> freezeSounds = new List<AudioClip>();

    // Audio source prefabs
    public GameObject prefWorldAudioSource;
    public GameObject prefScreenAudioSource;

    // Misc game objects
    public GameObject manager;
    public GameObject worldAudioSources;
    public GameObject screenAudioSources;

    // Scripts
    public GenerateMap generateMap;
    public General general;
    public ManageUI manageUI;

    // Components
    public AudioSource audioSource;

    void Awake()
    {
        manager = GameObject.Find("Manager");
        generateMap = manager.GetComponent<GenerateMap>();
        general = manager.GetComponent<General>();
        manageUI = manager.GetComponent<ManageUI>();
        audioSource = gameObject.GetComponent<AudioSource>();
        worldAudioSources = GameObject.Find("WorldAudioSources");
        screenAudioSources = GameObject.Find("ScreenAudioSources");
    }

    public void PlaySound(AudioClip clip)
    {
        // A setting of 0 means muted, and any other value plays. The single shared source is
        // reused, so a new clip replaces whatever it was playing.
        if (general.soundSetting == 0)
        {
            return;
        }

        audioSource.clip = clip;
        audioSource.Play();
    }

    // routine for playing sounds located in game world, like the active camera can hear that sound from afar
    public WorldAudioSource PlaySoundInWorld(AudioClip clip, Vector2 posV2)
    {
        if (general.soundSetting == 0)
        {
            // Returns null when muted, so callers must null-check the result before touching it.
            return null;
        }

        // The 2D position is placed on the z = 0 plane; for example, (3, -2) becomes (3, -2, 0).
        Vector3 posV3 = new Vector3(posV2.x, posV2.y, 0);

        GameObject sourceGO = Instantiate(prefWorldAudioSource, posV3, Quaternion.identity) as GameObject;
        sourceGO.transform.SetParent(worldAudioSources.transform);

        WorldAudioSource worldSource = sourceGO.GetComponent<WorldAudioSource>();
        worldSource.PlaySound(clip);
        return worldSource;
    }

    public ScreenAudioSource PlaySoundOnScreen(AudioClip clip, float volume, bool loop)
    {
        if (general.soundSetting == 0)
        {
            // Null when muted, like the world variant.
            return null;
        }

        // Screen sources always spawn at the origin, whatever the clip is for.
        Vector3 posV3 = Vector3.zero;

        GameObject sourceGO = Instantiate(prefScreenAudioSource, posV3, Quaternion.identity) as GameObject;
        sourceGO.transform.SetParent(screenAudioSources.transform);
        ScreenAudioSource screenSource = sourceGO.GetComponent<ScreenAudioSource>();
        screenSource.PlaySound(clip, volume, loop);

        return screenSource;
    }

    public void DestroyAllAudioSources()
    {
        // Copying the tagged objects into a list first keeps the loop independent of the
        // destruction. Untagged objects, wherever they are parented, are left alone.
        List<GameObject> objectList = new List<GameObject>(GameObject.FindGameObjectsWithTag("AudioSourceGameObject"));
        for (int i = 0; i < objectList.Count; i++)
        {
            Destroy(objectList[i]);
        }
    }
}
