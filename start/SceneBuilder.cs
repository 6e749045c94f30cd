/*
 * Build creates the manager, the camera and the canvas inactive, adds their components, fills in
 * their fields and activates them only at the end, so each Awake runs with sibling components, UI
 * and prefabs already in place. The prefab helpers create each prefab with Engine.CreatePrefab and
 * give it the named children and components its scripts look up. FillPlaceholders uses reflection
 * to give empty sprite and clip fields a blank asset named after the field. Objects looked up by
 * name, such as Manager and Canvas, are created with exactly those names.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

/// <summary>
/// Builds in code what the game's scene would hold: the managers, the camera, the audio parents,
/// the prefabs with the children each Awake looks up by name, and blank placeholder art and clips.
/// The UI is built by BuildUI (SceneUI.cs).
/// </summary>
public static partial class SceneBuilder {

	public static void Build () {
		new GameObject("WorldAudioSources");
		new GameObject("ScreenAudioSources");
		new GameObject("SkyBackground");
		GameObject thingsGroup = new GameObject("ThingsGroup");

		GameObject manager = new GameObject("Manager");
		// AddComponent on an inactive object defers Awake, so General and the other managers don't
		// wake before the prefabs and blank assets below are assigned.
		manager.SetActive(false);
		General general = manager.AddComponent<General>();
		ManageContent manageContent = manager.AddComponent<ManageContent>();
		GenerateMap generateMap = manager.AddComponent<GenerateMap>();
		manager.AddComponent<AStar>();
		manager.AddComponent<Saving>();
		ManageSound manageSound = manager.AddComponent<ManageSound>();
		manager.AddComponent<ManageAnalytics>();
		manager.AddComponent<AI>();
		ManageUI manageUI = manager.AddComponent<ManageUI>();
		manager.AddComponent<AudioSource>();

		GameObject cameraObject = new GameObject("Main Camera");
		// The camera also stays inactive until the end, so CameraMoves wakes only once the scene
		// is complete.
		cameraObject.SetActive(false);
		cameraObject.tag = "MainCamera";
		cameraObject.transform.position = new Vector3(0, 0, -10);
		cameraObject.AddComponent<Camera>();
		Child(cameraObject, "Listener");
		cameraObject.AddComponent<CameraMoves>();

		GameObject canvas = new GameObject("Canvas");
		canvas.SetActive(false);
		// The canvas is built while inactive, so the menus and their buttons wake only when it is
		// activated.
		BuildUI(canvas, manageUI);

		// Runs after BuildUI, so only the fields still empty by then get a blank asset; a sprite
		// or clip already set is never replaced.
		FillPlaceholders(manageContent);
		FillPlaceholders(manageSound);
		FillPlaceholders(manageUI);
		generateMap.thingsGroup = thingsGroup;
		generateMap.prefThing = ThingPrefab();
		generateMap.prefCircle = CirclePrefab();
		generateMap.prefDead = VisualPrefab<DeadThing>("DeadThing", "DeadThing");
		generateMap.prefOrb = VisualPrefab<Orb>("Orb", "Untagged");
		generateMap.prefSplashEffect = VisualPrefab<SplashEffect>("SplashEffect", "Untagged");
		generateMap.prefParticlesSparkles = ParticlesPrefab("ParticlesSparkles");
		generateMap.prefParticlesDust = ParticlesPrefab("ParticlesDust");
		generateMap.prefParticlesBlood = ParticlesPrefab("ParticlesBlood");
		generateMap.prefParticlesFireWorks = ParticlesPrefab("ParticlesFireWorks");
		generateMap.prefParticlesResurrect = ParticlesPrefab("ParticlesResurrect");
		manageSound.prefWorldAudioSource = AudioSourcePrefab<WorldAudioSource>("WorldAudioSource");
		manageSound.prefScreenAudioSource = AudioSourcePrefab<ScreenAudioSource>("ScreenAudioSource");

		// Activation order: the manager wakes first, then the camera, then the canvas, so the
		// managers' Awake runs before CameraMoves and the UI wake.
		manager.SetActive(true);
		cameraObject.SetActive(true);
		canvas.SetActive(true);
	}

	/// <summary>A child object, parented before it gets components so nothing wakes early.</summary>
	public static GameObject Child (GameObject tparent, string tname) {
		GameObject go = new GameObject(tname);
		// worldPositionStays is false, so the child sits at its parent's origin with a local
		// position of zero.
		go.transform.SetParent(tparent.transform, false);
		return go;
	}

	static GameObject SpriteChild (GameObject tparent, string tname) {
		GameObject go = Child(tparent, tname);
		go.AddComponent<SpriteRenderer>();
		return go;
	}

	/// <summary>Every empty Sprite and AudioClip field gets a blank placeholder named after it; each clip list gets one.</summary>
	public static void FillPlaceholders (MonoBehaviour tcomponent) {
		// Only public instance fields are looked at; private fields and properties keep whatever
		// they hold.
		foreach (FieldInfo f in tcomponent.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public)) {
			if (f.FieldType == typeof(Sprite) && f.GetValue(tcomponent) == null) {
				f.SetValue(tcomponent, new Sprite { name = f.Name });
			} else if (f.FieldType == typeof(AudioClip) && f.GetValue(tcomponent) == null) {
				f.SetValue(tcomponent, new AudioClip { name = f.Name });
			} else if (f.FieldType == typeof(List<AudioClip>)) {
				List<AudioClip> clips = (List<AudioClip>)f.GetValue(tcomponent);
				if (clips.Count == 0) {
					// A list field named X that is empty gets a single clip named X0; a list that
					// already holds clips is left alone.
					clips.Add(new AudioClip { name = f.Name + "0" });
				}
			}
		}
	}

	static GameObject ThingPrefab () {
		GameObject root = Engine.CreatePrefab("Thing");
		GameObject visualGroup = Child(root, "VisualGroup");
		GameObject visual = SpriteChild(visualGroup, "Visual");
		visual.AddComponent<Animator>();
		SpriteChild(visualGroup, "Shadow");
		SpriteChild(visualGroup, "Weapon");
		SpriteChild(visualGroup, "OwnerSprite");
		// BossFakeText, the burn and freeze visuals and Selection start inactive; the other
		// children start active.
		Child(visualGroup, "BossFakeText").SetActive(false);
		SpriteChild(visualGroup, "VisualBurn").SetActive(false);
		SpriteChild(visualGroup, "VisualFreeze").SetActive(false);
		SpriteChild(visualGroup, "Selection").SetActive(false);
		SpriteChild(Child(visualGroup, "HealthBarGroup"), "HealthBarFront");
		GameObject xpBarGroup = Child(visualGroup, "XpBarGroup");
		SpriteChild(xpBarGroup, "XpBarFront");
		SpriteChild(xpBarGroup, "XpBarBack");
		root.AddComponent<AudioSource>();
		root.AddComponent<CircleCollider2D>();
		// One wall shape a side (0 right, 1 up, 2 left, 3 down): a bar across the connection.
		for (int i = 0; i < 4; i++) {
			PolygonCollider2D wallCollider = root.AddComponent<PolygonCollider2D>();
			// Even sides (right, left) get a bar 0.6 wide and 2 tall, and odd sides (up, down) a
			// bar 2 wide and 0.6 tall, spanning the connection's 2-unit width.
			float w = i % 2 == 0 ? 0.3f : 1f;
			float h = i % 2 == 0 ? 1f : 0.3f;
			wallCollider.points = new Vector2[] { new Vector2(-w, -h), new Vector2(w, -h), new Vector2(w, h), new Vector2(-w, h) };
			// All four shapes start disabled, and they are added in side order, so the order of
			// the PolygonCollider2D components follows the side numbers.
			wallCollider.enabled = false;
		}
		Thing thing = root.AddComponent<Thing>();
		thing.flashMaterial = new Material { name = "Flash" };
		thing.flashHealMaterial = new Material { name = "FlashHeal" };
		// Each thing prefab carries the arrow prefab, and Saving.Load takes prefArrow from this
		// prefab when it rebuilds arrows.
		thing.prefArrow = ArrowPrefab();
		return root;
	}

	static GameObject ArrowPrefab () {
		GameObject root = Engine.CreatePrefab("Arrow");
		root.tag = "Arrow";
		GameObject visual = SpriteChild(root, "Visual");
		visual.AddComponent<ParticleSystem>();
		root.AddComponent<AudioSource>();
		root.AddComponent<Arrow>();
		return root;
	}

	static GameObject CirclePrefab () {
		GameObject root = Engine.CreatePrefab("Circle");
		foreach (string part in new string[] { "VisualCircle", "VisualCircleEdge", "VisualConnectionRight", "VisualConnectionRightEdge",
			"VisualConnectionUp", "VisualConnectionLeft", "VisualConnectionLeftEdge", "VisualConnectionDown", "NotDiscoveredMark" }) {
			SpriteChild(root, part);
		}
		GameObject flagGroup = Child(root, "FlagGroup");
		// The pole is raised half a unit; the flag and its shadow stay at the group's origin.
		SpriteChild(flagGroup, "FlagPole").transform.localPosition = new Vector3(0, 0.5f, 0);
		SpriteChild(flagGroup, "FlagFlag");
		SpriteChild(flagGroup, "FlagShadow");
		GameObject cloudsGroup = Child(root, "CloudsGroup");
		// Four clouds, named Cloud0 to Cloud3.
		for (int i = 0; i < 4; i++) {
			SpriteChild(cloudsGroup, "Cloud" + i);
		}
		root.AddComponent<Circle>();
		return root;
	}

	static GameObject VisualPrefab<T> (string tname, string ttag) where T : MonoBehaviour {
		GameObject root = Engine.CreatePrefab(tname);
		// The tag is set per prefab: DeadThing for dead things, and Untagged for orbs and splash
		// effects.
		root.tag = ttag;
		SpriteChild(root, "Visual");
		root.AddComponent<T>();
		return root;
	}

	static GameObject ParticlesPrefab (string tname) {
		GameObject root = Engine.CreatePrefab(tname);
		root.AddComponent<ParticleSystem>();
		root.AddComponent<ParticlesInWorld>();
		return root;
	}

	static GameObject AudioSourcePrefab<T> (string tname) where T : MonoBehaviour {
		GameObject root = Engine.CreatePrefab(tname);
		// Both audio source prefabs carry the same tag, so both kinds can be found together by
		// tag.
		root.tag = "AudioSourceGameObject";
		root.AddComponent<AudioSource>();
		root.AddComponent<T>();
		return root;
	}
}
