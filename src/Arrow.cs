/*
 * A projectile that flies in a straight line toward an aimed point, damages things by direct hit,
 * splash or a continuous line effect, then destroys itself. Awake gathers the shared manager
 * components; Init must be called next to set the type, owner, target and per-step velocity.
 * FixedUpdate then advances it each physics step unless the game is paused, tracking which circle
 * it is in so its visual follows that circle's discovery state. A carried thing is hidden during
 * flight and placed at the arrow's position by Remove. ArrowData turns a live arrow into plain
 * indices and numbers for serialization.
 */
using UnityEngine;
using System.Collections.Generic;

public class Arrow : MonoBehaviour {

	public Arrow arrow ;
	public GameObject visual;
	public SpriteRenderer spriteRenderer;

	public Vector2 currentPos;
	public float realSpeed;
	private Vector2 unitVector;
	private Circle previousUpdateCircle;

	private GameObject manager;
	public ManageContent manageContent;
	public GenerateMap generateMap;
	public General general;
	public ManageUI manageUI;
	public ManageSound manageSound;
	
	ParticleSystem particles;
	AudioSource audioSource;
	
	Vector3 visualRotation;

	public ThingType thingType;
	public float vspeed;
	public float hspeed;
	public Vector2 targetPos;
	public Thing targetThing;
	public Circle circle;
	public Circle previousCircle;
	public Player player;
	public Thing shootingThing;
	public Thing wasTransportingThing;
	
	void Awake () {
		manager = GameObject.Find ("Manager");
		
		arrow = GetComponent<Arrow>();
		manageContent = manager.GetComponent<ManageContent>();
		generateMap = manager.GetComponent<GenerateMap>();
		general = manager.GetComponent<General>();
		manageUI = manager.GetComponent<ManageUI>();
		manageSound = general.manageSound;

		visual = transform.FindChild("Visual").gameObject;
		spriteRenderer = visual.GetComponent<SpriteRenderer>();
		
		particles = visual.GetComponent<ParticleSystem> ();
		audioSource = GetComponent<AudioSource>();

		hspeed = 0;
		vspeed = 0;
		visualRotation = Vector3.forward;
	}
	
	/// <summary>
	/// Aims where the target will be one step later, adds scatter, and turns arrowSpeed into an
	/// hspeed/vspeed velocity that MoveAround adds once per physics step.
	/// </summary>
	public void Init (ThingType tthingType, Circle tcircle, Player tplayer, Thing ttargetThing, Thing tshootingThing, Thing twasTransportingThing) {
		wasTransportingThing = twasTransportingThing;
		thingType = tthingType;
		circle = tcircle;
		
		player = tplayer;
				
		spriteRenderer.sprite = thingType.arrowSprite;
		
		targetThing = ttargetThing;
		shootingThing = tshootingThing;
		currentPos = new Vector2 (transform.position.x, transform.position.y);		
		
		float x = targetThing.transform.position.x + targetThing.hspeed;
		float y = targetThing.transform.position.y + targetThing.vspeed;
		
		// Scatter grows linearly with distance (the power of 1 leaves it unchanged). For example,
		// accuracyLack 0.05 at distance 20 gives scatter 1, so each axis is shifted by up to plus
		// or minus 1.
		float scatter = Mathf.Pow (thingType.accuracyLack * Vector2.Distance(currentPos, new Vector2(x,y)),1);
		
		x += Random.Range (-scatter,scatter);
		y += Random.Range (-scatter,scatter);
		
		targetPos = new Vector2 (x, y);
		realSpeed = thingType.arrowSpeed;
		
		unitVector = targetPos - currentPos;
		
		// Avoids dividing by a zero length. The arrow then stays still and resolves its hit on the
		// first step, because a distance of 0 is within realSpeed.
		if (unitVector.magnitude == 0) {
			hspeed = 0;
			vspeed = 0;
		}
		else {
			unitVector /= unitVector.magnitude;
			
			hspeed = realSpeed * unitVector.x;
			vspeed = realSpeed * unitVector.y;
		}
		
		
		// Rotates only the child visual, using the scattered aim point, so the sprite points along
		// the actual flight path.
		Vector3 differenceVector = new Vector3(x,y,transform.position.z) - transform.position;
		float rotationAngle = Mathf.Atan2(differenceVector.y, differenceVector.x) * Mathf.Rad2Deg;		
		visual.transform.rotation = Quaternion.AngleAxis(rotationAngle, visualRotation);

		// Types without particles lose the component, so Update's null check skips pause handling
		// for them.
		if (thingType.arrowParticles == 0 ) {
			Destroy (particles);
		}
		
		if (circle.isDiscovered == 0 ) {
			visual.SetActive(false);
		}
		
		// A carried thing rides the arrow as a half-scale copy of its own sprite while the real
		// thing stays hidden.
		if ( wasTransportingThing != null ) {
			
			wasTransportingThing.HideVisual();
			
			spriteRenderer.sprite = wasTransportingThing.thingType.sprite;
			visual.transform.localScale = new Vector3(0.5f,0.5f,0.5f);
		}
	}

	void Update () {
	
		if (particles != null) {
			if ( general.isPaused == 1 && particles.isPaused == false ) {
				particles.Pause();
			}
			if ( general.isPaused == 0 && particles.isPaused == true ) {
				particles.Play();
			}
		}
	}
	
	void FixedUpdate () {
		if ( general.isPaused == 0 ) {
			MoveAround();
		}
	}
	
	void MoveAround () {
		currentPos = new Vector2 (transform.position.x, transform.position.y);
		previousUpdateCircle = circle;
		
		previousCircle = circle;
		// If no circle contains the current point, checks two steps ahead. A circle there means
		// the arrow is crossing a gap, so it keeps its previous circle. No circle means it has
		// left the map and is removed.
		circle = general.CircleWithPoint (transform.position.x, transform.position.y, 0);
		if ( circle == null ) {
			circle = general.CircleWithPoint (transform.position.x + 2 * hspeed, transform.position.y + 2 * vspeed, 0);
			if ( circle == null ) {
				Remove ();
				return;
			}
			else {
				circle = previousCircle;
			}
		}

		// Visibility is only re-checked when the arrow moves into a different circle.
		if ( circle != previousUpdateCircle ) {
			if ( circle.isDiscovered == 0 && visual.activeSelf) {
				visual.SetActive (false);
			}
			if ( circle.isDiscovered == 1 && !visual.activeSelf) {
				visual.SetActive (true);
			}
		}
		// Arrival means the remaining distance is at most one step, so the arrow resolves its hit
		// instead of overshooting.
		if ( Vector2.Distance (currentPos, targetPos) <= realSpeed ) {
			int damage = thingType.damage;

			// IF NOT SPLASH:
			
			if ( thingType.splashRadius <= 0 ) {
				// NORMAL HIT		
				
				if ( targetThing != null && targetThing.thingType.canBeAttacked > 0 && Vector2.Distance(currentPos, targetThing.currentPos) < realSpeed * 1.7) {

					// A direct hit needs the target to still exist, be attackable and be within
					// 1.7 steps of the impact point. Otherwise the arrow vanishes without doing
					// damage.
					targetThing.PlaySound( targetThing.manageSound.arrowHitSounds[ Mathf.RoundToInt(Random.Range(0, targetThing.manageSound.arrowHitSounds.Count))] );
					ApplyPoisonsAndOthers( targetThing );
					
					// Knockback originates one step back along the flight path.
					targetThing.TakeDamage(damage, shootingThing, 0, 0, currentPos - realSpeed * unitVector, thingType.knockBackDistance );
				}
			}
			else {

				// The splash visual appears only in discovered circles, while the explosion sound
				// plays regardless. Line-attack types get neither.
				if ( thingType.lineAttackRadius <= 0 && circle.isDiscovered == 1) {
					generateMap.CreateSplashEffect( currentPos.x, currentPos.y, thingType );

				}	
				if ( thingType.lineAttackRadius <= 0) {			
					manageSound.PlaySoundInWorld( manageSound.explosionSounds[ Mathf.RoundToInt(Random.Range(0, manageSound.explosionSounds.Count))], currentPos );
				}
	
				// Loops over a snapshot, so changes to circle.things during TakeDamage cannot
				// break the enumeration. The intended target is hit even if it is not valid for
				// splash damage.
				foreach (Thing tthing in circle.things.ToArray()) {
					if ( tthing.ValidForSplashDamage() == 1 || tthing == targetThing ) {
						if ( tthing.CanBeFoughtByPlayer(player) == 1 && Vector2.Distance(currentPos, tthing.currentPos) <= thingType.splashRadius) {
							ApplyPoisonsAndOthers( tthing );
							
							tthing.TakeDamage(damage, shootingThing, 0, 0, currentPos - realSpeed * unitVector, thingType.knockBackDistance );
						}
					}
				}
				
				// Neighbouring circles are scanned too, because the splash radius can reach past
				// the current circle's things.
				foreach (Circle tempCircle in circle.connectedCircles) {
					foreach (Thing tthing in tempCircle.things.ToArray()) {
						if ( tthing.ValidForSplashDamage() == 1 || tthing == targetThing ) {
							if ( tthing.CanBeFoughtByPlayer(player) == 1 && Vector2.Distance(currentPos, tthing.currentPos) <= thingType.splashRadius) {
								ApplyPoisonsAndOthers( tthing );
								
								tthing.TakeDamage(damage, shootingThing, 0, 0, currentPos - realSpeed * unitVector, thingType.knockBackDistance );
							}
						}
					}
				}
			}
			
			// The arrow is removed after arriving whether or not anything was hit.
			Remove();
		}
		else if (thingType.lineAttackRadius > 0) {
			// LINE ATTACK:

			float damage = thingType.damage * Time.deltaTime;
			
			// Line attacks deal damage on every step while in flight, scaled by the step time so
			// that damage acts as a rate. For example, damage 10 with a 0.02 fixed step deals 0.2
			// per step. Only things whose effectOnFragger is -1 are affected.
			foreach (Thing tthing in circle.things.ToArray()) {
				if ( tthing.thingType.effectOnFragger == -1 && tthing.CanBeFoughtByPlayer(player) == 1 && Vector2.Distance(currentPos, tthing.currentPos) <= thingType.lineAttackRadius) {
					ApplyPoisonsAndOthers( tthing );
					
					tthing.TakeDamage( damage, shootingThing, 0, 0, currentPos - realSpeed * unitVector, thingType.knockBackDistance );
				}
			}
			foreach (Circle tempCircle in circle.connectedCircles) {
				foreach (Thing tthing in tempCircle.things.ToArray()) {
					if ( tthing.thingType.effectOnFragger == -1 && tthing.CanBeFoughtByPlayer(player) == 1 && Vector2.Distance(currentPos, tthing.currentPos) <= thingType.lineAttackRadius) {
						ApplyPoisonsAndOthers( tthing );
						
						tthing.TakeDamage( damage, shootingThing, 0, 0, currentPos - realSpeed * unitVector, thingType.knockBackDistance  );
					}
				}
			}
		}
		
		// Moves by one step of velocity, the same distance the arrival test measures against.
		if ( hspeed != 0 || vspeed != 0 ) {
			Vector3 change = new Vector3 (hspeed, vspeed, 0);
			transform.Translate (change);
		}
	}
	
	/// <summary>
	/// Each status effect is applied only when its duration on the arrow's type is positive. The
	/// shooter is passed along as the source of the effect.
	/// </summary>
	void ApplyPoisonsAndOthers ( Thing tthing) {
		if ( thingType.poisonDuration > 0 ) {
			tthing.ApplyPoison ( thingType.poisonDuration, thingType.poisonDps, shootingThing);
		}
		if ( thingType.burnDuration > 0 ) {
			tthing.ApplyBurn ( thingType.burnDuration, thingType.burnDps, shootingThing);
		}
		if ( thingType.freezeDuration > 0 ) {
			tthing.ApplyFreeze ( thingType.freezeDuration, thingType.freezeFactor, shootingThing);
		}
	}
	
	/// <summary>
	/// Drops any carried thing at the position from the start of this step. The arrow then
	/// unregisters from general.arrows before its object is destroyed.
	/// </summary>
	public void Remove () {
		if ( wasTransportingThing != null ) {
			wasTransportingThing.JumpToPoint( currentPos );
			
			// Units of players[1] are always shown again; other units only when their area is
			// discovered.
			if ( wasTransportingThing.player == general.players[1] || wasTransportingThing.circle.isDiscovered == 1) {
				wasTransportingThing.ShowVisual();
			}
		}

		general.arrows.Remove ( arrow );
		Destroy (gameObject);
	}
	
	
	public void PlaySound ( AudioClip clip  ) {
		// A soundSetting of 0 mutes the arrow.
		if (general.soundSetting == 0 ) {
			return;
		}
		
		audioSource.clip = clip;
		audioSource.Play();
	}
}

[System.Serializable]
public class ArrowData
{
	public int id;
	public float x, y;
	
	public int thingTypeId;
	public float vspeed, hspeed;
	public float targetPosX, targetPosY;
	public int targetThingId;
	public int circleId;
	public int playerId;
	public int shootingThingId;
	
	/// <summary>
	/// The id is the arrow's index in general.arrows and is what Refresh reads.
	/// </summary>
	public ArrowData (int tid) {
		id = tid;
	}
	/// <summary>
	/// Copies the arrow's state, turning object references into list indices; IndexOf yields -1 for
	/// a reference not in its list. Nothing changes if that slot holds no arrow.
	/// </summary>
	public void Refresh () {

		General general = GameObject.Find ("Manager").GetComponent<General>();
		Arrow tarrow =  general.arrows [id];
		if ( tarrow != null ) {
			x = tarrow.transform.position.x;
			y = tarrow.transform.position.y;
			thingTypeId = tarrow.thingType.id;
			vspeed = tarrow.vspeed;
			hspeed = tarrow.hspeed;
			targetPosX = tarrow.targetPos.x;
			targetPosY = tarrow.targetPos.y;
			targetThingId = general.allThings.IndexOf (tarrow.targetThing);
			circleId = general.circles.IndexOf (tarrow.circle);
			playerId = general.players.IndexOf (tarrow.player);
			shootingThingId = general.allThings.IndexOf (tarrow.shootingThing);
		}
	}
}
