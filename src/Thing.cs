/*
 * Drives one game object on a map made of connected circles, whether a unit, building, resource
 * node, wall piece or spawned effect, with its ThingType supplying every stat and flag. Awake
 * caches child visuals and the Manager's components, and Init, which reads those caches, applies
 * the type, owner and position. After that, FixedUpdate steps the object along its waypoint list
 * while Update runs cooldowns, status effects, regeneration and target handling. All behaviour
 * goes through the single targetThing field: once in range, the necromancy, work, heal, fight,
 * launch and pickup actions each get a chance to act on it, and while it is empty a randomised
 * timer searches for one. Other things are changed only through their public methods such as
 * TakeDamage, GainXp and DestroyDetailed, which keeps the circle, player and global lists in step.
 * general.players[1] is taken throughout as the human player.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using System.Linq;

public class Thing : MonoBehaviour {
	//visual
	public GameObject visualGroup;
	public GameObject visual;
	public GameObject shadow;
	public GameObject weapon;
	public GameObject ownerSprite;
	public GameObject bossFakeTextObject;
	public GameObject visualBurn;
	public GameObject visualFreeze;
	public GameObject selectionCircle;
	public GameObject healthBarGroup;
	public GameObject healthBarFront;
	public GameObject xpBarGroup;
	public GameObject xpBarFront;
	public GameObject xpBarBack;
	public CircleCollider2D colliderCircle;
	public List<PolygonCollider2D> collidersPolygon;
	/// <summary>
	/// One orb per extra life, added by GetExtraLife; LooseExtraLife removes the first orb of type
	/// 0.
	/// </summary>
	private List<Orb> orbs = new List<Orb>();
	public SpriteRenderer spriteRenderer;
	public SpriteRenderer shadowRenderer;
	public SpriteRenderer weaponRenderer;
	public SpriteRenderer ownerSpriteRenderer;
	public SpriteRenderer bossAuraSpriteRenderer;
	//movement
	public List<Vector2> movementList = new List<Vector2>();
	/// <summary>
	/// Distance moved per fixed step, because MoveTheTransform translates by hspeed and vspeed
	/// directly; Update recomputes it every frame and sets it to 0 for things that are not mobile.
	/// </summary>
	public float realSpeed;
	public float realRegen;
	public Vector2 currentPos;
	/// <summary>
	/// Area index from circle.AreaWithPoint for currentPos, refreshed after every move;
	/// MoveToRandomNearbyPoint treats area 4 as being outside the own circle.
	/// </summary>
	public int currentCircleArea;
	/// <summary>
	/// Largest random step per retry in JumpToFreeLocation, along each axis.
	/// </summary>
	public float locationFixingSpeed;
	//refs etc
	public Thing thing;
	public GameObject prefArrow;
	private GameObject manager;
	public ManageContent manageContent;
	public GenerateMap generateMap;
	public General general;
	public ManageUI manageUI;
	public ManageSound manageSound;
	public Material defaultMaterial;
	public Material flashMaterial;
	public Material flashHealMaterial;
	/// <summary>
	/// Counts down to restoring defaultMaterial after a damage or heal flash; -999 means no flash
	/// is pending.
	/// </summary>
	public float removeFlashTimer;
	/// <summary>
	/// Time left in which a second left click counts as a double click; set in OnMouseOver and
	/// reduced in DoubleClicksOnThis.
	/// </summary>
	public float doubleClickTimer;
	/// <summary>
	/// Copied from manageUI.IsSelected at the start of each Update; the code compares it with 0 and
	/// 1.
	/// </summary>
	public int selectedStatus;
	public float selectionCircleFlashTimer;
	public Color defaultSpriteColor;
	/// <summary>
	/// Pause before a knockback starts moving the thing; GetKnockedBack sets it and Update counts
	/// it down, letting it go negative.
	/// </summary>
	public float delayBeforeKnockback;
	/// <summary>
	/// Remaining lifetime for types whose unSpawnDelay is 0 or more; when it reaches 0 in Update,
	/// the thing is destroyed.
	/// </summary>
	public float unSpawnDelay;
	public float rallyToMeCoolDown;
	public Animator animator;
	/// <summary>
	/// Things created by WorkWithoutTarget that still exist in this circle, used to hold them under
	/// noTargetSpawnCountMax.
	/// </summary>
	public List<Thing> noTargetSpawnedThings = new List<Thing>();
	public AudioSource audioSource;
	/// <summary>
	/// While positive, text bubbles from this thing are suppressed; SilenceAlliesTextsInCircle sets
	/// it on allies.
	/// </summary>
	public float noTextBubblesDelay;
	/// <summary>
	/// Carrier this thing rides on; while set, MoveTheTransform copies the carrier's position and
	/// knockback is ignored.
	/// </summary>
	public Thing transportedBy;
	public Vector2 aimMapPos;

	public ThingType thingType;
	public float speedMultiplier;
	public float coolDownMultiplier;
	public float regenMultiplier;
	public float vspeed;
	public float hspeed;
	public Thing targetThing;
	/// <summary>
	/// Set to 1 by a player move order, a retreat or a rally call, which makes the seek routines
	/// skip; it is cleared by StopAllMovements or when StopThisMovement removes the last waypoint.
	/// </summary>
	public int ignoreTargetSeekingUntilStop;
	public int facingDirection;
	/// <summary>
	/// Shake angle in degrees, set to ±15 by StartShake and eased back to 0 by TweenVisuals.
	/// </summary>
	public float visualRotation;
	public float visualScale;
	public float targetVisualScale;
	public float hp;
	public Circle circle;
	public ResourceType carringResourceType;
	public int carringResourceAmount;
	/// <summary>
	/// Resource left in a harvestable node; WorkAtTarget subtracts each harvest and destroys the
	/// node once it reaches 0.
	/// </summary>
	public int resourceAmountTotal;
	public Player player;
	public WallPoint wallPoint;
	/// <summary>
	/// Attack and launch cooldown in seconds, ticked in Update at a rate divided by
	/// coolDownMultiplier and reset from thingType.coolDown when the thing fires.
	/// </summary>
	public float coolDown;
	/// <summary>
	/// Shared cooldown for work, heal, necromancy and pickup, so at most one of them fires each
	/// time it expires.
	/// </summary>
	public float nonFightActivityCoolDown;
	public float noTargetWorkTimer;
	public float regenCoolDown;
	public ResourceType preferredResource;
	public Thing preferredTargetThing;
	public float moveAgainToTargetTimer;
	public float xp;
	public float poisonDuration;
	public float poisonDps;
	public Thing lastThingThatAppliedPoison;
	public float burnDuration;
	public float burnDps;
	public Thing lastThingThatAppliedBurn;
	public float freezeDuration;
	/// <summary>
	/// Speed factor from freezing; 1 means no freeze. Update multiplies speed by it and divides
	/// cooldown by it, so 0.5 halves speed and halves the cooldown tick rate.
	/// </summary>
	public float freezeFactor;
	public float seekTargetTimer;
	/// <summary>
	/// 1 marks a boss; its real destruction can declare victory, and GainXp passes the mark on to
	/// the next level.
	/// </summary>
	public int isBoss;
	public int extraLives;
	/// <summary>
	/// 1 while MoveTheTransform is sliding the thing toward knockBackTargetPos; it returns to 0 on
	/// arrival.
	/// </summary>
	public int beingKnockedBack;
	public Vector2 knockBackTargetPos;
	public Thing transportingThing;
	/// <summary>
	/// Seconds spent with no speed and no waypoints; it feeds the wiggle step in Update.
	/// </summary>
	public float haveBeenStandingTime;
	/// <summary>
	/// Exact spot chosen by a player move order; while certainPosIsSet is 1, human units are not
	/// nudged apart by the wiggle step.
	/// </summary>
	public Vector2 certainPos;
	public int certainPosIsSet;

	/// <summary>
	/// Runs before Init and caches references that Init and the per-frame code read without checks.
	/// Each FindChild lookup below needs that exact child name, because .gameObject on a missing
	/// child throws.
	/// </summary>
	void Awake(){
		// Needs a scene object named Manager that carries ManageContent, GenerateMap, General,
		// ManageUI and ManageSound.
		manager = GameObject.Find("Manager");
		thing = GetComponent<Thing> ();
		audioSource = GetComponent<AudioSource> ();
		manageContent = manager.GetComponent<ManageContent>();
		generateMap = manager.GetComponent<GenerateMap>();
		general = manager.GetComponent<General>();
		manageUI = manager.GetComponent<ManageUI>();
		manageSound = manager.GetComponent<ManageSound>();
		visualGroup = transform.FindChild("VisualGroup").gameObject;
		visual = visualGroup.transform.FindChild("Visual").gameObject;
		shadow = visualGroup.transform.FindChild("Shadow").gameObject;
		weapon = visualGroup.transform.FindChild ("Weapon").gameObject;
		ownerSprite = visualGroup.transform.FindChild("OwnerSprite").gameObject;
		bossFakeTextObject = visualGroup.transform.FindChild("BossFakeText").gameObject;
		visualBurn = visualGroup.transform.FindChild("VisualBurn").gameObject;
		visualFreeze = visualGroup.transform.FindChild("VisualFreeze").gameObject;
		selectionCircle = visualGroup.transform.FindChild("Selection").gameObject;
		healthBarGroup = visualGroup.transform.FindChild("HealthBarGroup").gameObject;
		healthBarFront = healthBarGroup.transform.FindChild("HealthBarFront").gameObject;
		xpBarGroup = visualGroup.transform.FindChild("XpBarGroup").gameObject;
		xpBarFront = xpBarGroup.transform.FindChild("XpBarFront").gameObject;
		xpBarBack = xpBarGroup.transform.FindChild("XpBarBack").gameObject;
		spriteRenderer = visual.GetComponent<SpriteRenderer> ();
		shadowRenderer = shadow.GetComponent<SpriteRenderer> ();
		weaponRenderer = weapon.GetComponent<SpriteRenderer>();
		ownerSpriteRenderer = ownerSprite.GetComponent<SpriteRenderer>();
		animator = visual.GetComponent<Animator>();
		colliderCircle = GetComponent<CircleCollider2D>();
		collidersPolygon = new List<PolygonCollider2D>(GetComponents<PolygonCollider2D>());

		// VisualBurn is the only child checked, and only with a log message.
		if(visualBurn == null){
			Debug.Log("Visualburn null");
		}

		hspeed = 0f;
		vspeed = 0f;
		visualScale = 1f;
		targetVisualScale = visualScale;
		locationFixingSpeed = 0.5f;
		carringResourceType = null;
		carringResourceAmount = 0;
		wallPoint = null;
		coolDown = 1.0f;
		nonFightActivityCoolDown = 1.0f;
		noTargetWorkTimer = 1.0f;
		regenCoolDown = 1.0f;
		rallyToMeCoolDown = 1.0f;
		// Captured before any flash, so that DoubleClicksOnThis can put the original material
		// back.
		defaultMaterial = spriteRenderer.material;
		// -999 is the sentinel for no pending flash, checked in DoubleClicksOnThis.
		removeFlashTimer = -999;
		doubleClickTimer = 0;
		visualRotation = 0;
		// Index 1 is the type that DestroyDetailed labels as food.
		preferredResource = manageContent.resourceTypes[1];
		selectedStatus = 0;
		selectionCircleFlashTimer = 0;
		moveAgainToTargetTimer = 0;
		poisonDps = 0;
		poisonDuration = 0;
		burnDps = 0;
		burnDuration = 0;
		freezeFactor = 1;
		freezeDuration = 0;
		defaultSpriteColor = Color.white;
		// Starts the first seek after a random delay of 0 to 1 seconds, so things created in the
		// same frame do not all search on the same frame.
		seekTargetTimer = Random.value;
		beingKnockedBack = 0;
		delayBeforeKnockback = 0;
		isBoss = 0;
		noTextBubblesDelay = -1;
		transportingThing = null;
		transportedBy = null;
		haveBeenStandingTime = 0;
		certainPosIsSet = 0;
	}
	/// <summary>
	/// Must run once after Awake, with tcircle not null. It sets type, circle and owner, builds
	/// visuals and extra-life orbs, and places the thing unless ignoreFreePlaceFinding is non-zero
	/// or it is a wall. It registers walls on twallPoint and, the first time the human builds this
	/// type on the map, unlocks dependent content.
	/// </summary>
	public void Init(ThingType tthingType, Circle tcircle, Player tplayer, WallPoint twallPoint, int ignoreFreePlaceFinding){
		thingType = tthingType;
		circle = tcircle;
		player = tplayer;

		// A non-negative alwaysForOwner overrides tplayer, so such types always belong to that
		// fixed player.
		if(thingType.alwaysForOwner >= 0){
			player = general.players[thingType.alwaysForOwner];
		}

		//sprites

		spriteRenderer.sprite = thingType.sprite;
		shadowRenderer.sprite = thingType.shadowSprite;
		colliderCircle.radius = thingType.colliderRadius;

		// The owner marker appears only on attackable things of non-human players, tinted with the
		// owner's colour.
		if(player == general.players[1] || thingType.canBeAttacked == 0){//owned by human or not attackable
			ownerSprite.SetActive (false);
		}else{
			ownerSpriteRenderer.color = player.color;
			ownerSpriteRenderer.sprite = thingType.ownerSprite;
		}

		hp = thingType.hp;
		// Extra lives from the type become orbs at the spawn position.
		GetExtraLives(thingType.extraLives, transform.position);
		resourceAmountTotal = thingType.resourceAmountTotal;
		xp = 0;
		unSpawnDelay = thingType.unSpawnDelay;
		facingDirection = 1;

		// JumpToFreeLocation returns 0 when 200 random tries found no free spot; the thing then
		// stays where the last try left it.
		if(ignoreFreePlaceFinding == 0 && thingType.isWall == 0){
			int result = JumpToFreeLocation();
			if(result == 0){
				Debug.LogWarning("Failed to find free location");
			}
		}

		// currentPos must be refreshed here, because the sorting order and the area lookup on the
		// next lines read it.
		UpdateCurrentPosAndAimMapPos();
		RefreshSortingOrder();

		if(circle == null){
			Debug.LogError("Thing init circle null");
		}
		currentCircleArea = circle.AreaWithPoint(currentPos.x, currentPos.y, 1);

		healthBarGroup.SetActive (false);
		xpBarGroup.SetActive (false);
		// Things of other players start hidden in undiscovered circles; RefreshCircle shows them
		// once their circle is discovered.
		if(player != general.players[1] && circle != null && circle.isDiscovered == 0){
			HideVisual();
		}
		// Reveals this and the connected circles only for the human player's things.
		DiscoverMyCircle(0);
		RefreshShadowAndSpriteFromTerrainType();
		// Things that are neither mobile nor buildings keep their layer and get a random
		// horizontal flip half the time, unless the type forbids it.
		if(thingType.isMobile == 1 || thingType.isBuilding == 1){
			SetLayer(general.layerNrMobiles);
		}else{
			if(thingType.noSpriteHorisontalFlip == 0 && Random.value < 0.5f){
				spriteRenderer.flipX = true;
			}
		}
		UpdateAnimationWithSpeeds();
		UpdateWallSpritesAndColliders(twallPoint);
		// Only the first human build of a type in a map calls UnLockThingsFromNewThing; the flag
		// then stays 1.
		if(player == general.players[1]){//mark that this things has been built first time
			if(thingType.hasBeenBuiltInThisMap == 0){
				thingType.hasBeenBuiltInThisMap = 1;
				general.UnLockThingsFromNewThing(thingType);
			}
			thingType.hasBeenBuiltInThisMap = 1;
		}

		GreetWithTextBubble();

		if(thingType.spriteWeapon == null){
			weapon.SetActive (false);
		}else{
			weaponRenderer.sprite = thingType.spriteWeapon;
		}
	}
	/// <summary>
	/// Editor-only gizmo: a half-unit wire sphere at aimMapPos, offset from the circle's position
	/// by general.circleCornerOffset.
	/// </summary>
	void OnDrawGizmos(){
		Gizmos.color = Color.white;
		Gizmos.DrawWireSphere (circle.currentPos + general.circleCornerOffset + aimMapPos, 0.5f);
	}
	// Update is called once per frame
	void FixedUpdate(){
		// While paused, neither the waypoint steering nor the transform moves.
		if(general.isPaused != 0){
			return;
		}


		//----------------
		//New movement
		//--------------
		Vector2 dir;
		// movementList holds the A* waypoints followed by the exact destination; index 0 is the
		// current waypoint.
		if(movementList.Count > 0){
			// A waypoint counts as reached within 1.5 steps. With realSpeed 0.1, a waypoint 0.12
			// away is within 0.15 and is removed rather than overshot. StopThisMovement zeroes the
			// speed, so each hand-off costs one fixed step without movement.
			if(Vector2.Distance(currentPos, movementList[0]) > realSpeed*1.5f*(1)){//close enough so wont go over
				// The direction is normalised, so the speed along the path is realSpeed whatever
				// the distance.
				dir = movementList[0] - currentPos;	dir /= dir.magnitude;
				hspeed = realSpeed * dir.x;
				vspeed = realSpeed * dir.y;
				if(general.CircleWithPoint(movementList[0].x, movementList[0].y, 0) == null){
					Debug.LogError("movementlist[0] is outside of any circle!");
				}
				UpdateVisualWithNewSpeeds();
			}else{
				StopThisMovement();
			}
		}

		//check when coming close to different circle and interrupt movement if the target is there
		if(movementList.Count > 0){
			// When the next waypoint lies in another area of the same circle and one of the two
			// areas is 4, the path crosses a wall point.
			Circle targetCircle = general.CircleWithPoint(movementList[0].x, movementList[0].y, 0);
			int targetCircleArea = targetCircle.AreaWithPoint(movementList[0].x, movementList[0].y, 1);
			if(currentCircleArea != targetCircleArea){
				// If the wall point nearest the waypoint holds another player's wall, the walk is
				// replaced by a move to that wall's attack point on the thing's own side, with the
				// wall as target. The outside point is used when the current area equals the
				// wall's circleAreaToSplit.
				if(currentCircleArea == 4 || targetCircleArea == 4){
					if(circle == targetCircle){
						WallPoint tempPoint = circle.WallPointClosestToPoint(movementList[0].x, movementList[0].y);
						if(tempPoint.thing != null && tempPoint.thing.player != player){
								ResetTargetThing();
								targetThing = tempPoint.thing;
								if(currentCircleArea == tempPoint.circleAreaToSplit){
									MoveToPoint(tempPoint.attackPointOutside.x, tempPoint.attackPointOutside.y);
								}else{
									MoveToPoint(tempPoint.attackPointInside.x, tempPoint.attackPointInside.y);
								}
						}
					}
				}
			}
		}
		//-------------
		//end new movement
		//--------------

		if(thingType.isMobile == 1 || transportedBy != null){
			// Carried things follow their carrier even when their own type is not mobile.
			MoveTheTransform();
		}
	}

	/// <summary>
	/// Runs per frame while not paused: status ticks, input, speed and cooldown factors, spawning,
	/// expiry and regeneration. Target handling, rallying, wiggling and seeking follow only while
	/// no knockback is moving the thing.
	/// </summary>
	void Update(){
		if(general.isPaused != 0){
			return;
		}
		UpdatePoisonsAndOthers();
		DoubleClicksOnThis();
		selectedStatus = manageUI.IsSelected(thing);
		MouseMovement();
		TweenVisuals();

		moveAgainToTargetTimer -= Time.deltaTime;
		// Per-player circle factors combine with freeze. Freeze 0.5 with a speed factor 1.2 gives
		// 0.6× speed, and a cooldown factor of 1 becomes 2, so cooldowns tick half as fast. Both
		// results are clamped to avoid zero or extreme values.
		speedMultiplier = Mathf.Clamp(freezeFactor * circle.realSpeedFactors[player.id], 0.01f, 100);
		coolDownMultiplier = Mathf.Clamp(circle.realCoolDownFactors[player.id] / freezeFactor, 0.05f, 50);

		// Both cooldowns lose deltaTime divided by the multiplier: a multiplier of 2 makes a 1 s
		// cooldown take 2 s.
		coolDown -= Time.deltaTime / (coolDownMultiplier);
		nonFightActivityCoolDown -= Time.deltaTime / (coolDownMultiplier);
		noTextBubblesDelay -= Time.deltaTime;
		if(thingType.isMobile == 1){
			realSpeed = thingType.speed * speedMultiplier;
			realSpeed = Mathf.Min(realSpeed, general.speedMax);
		}else{
			realSpeed = 0;
		}

		//do work every so often without targeting something
		if(thingType.noTargetWorkCooldown >= 0){
			// Types with noTargetWorkCooldown below 0 never do untargeted work.
			noTargetWorkTimer -= Time.deltaTime / coolDownMultiplier;
			if(noTargetWorkTimer <= 0){
				noTargetWorkTimer = thingType.noTargetWorkCooldown;
				if(player != general.players[1]){
					// Other players' timers are divided by min(difficulty × 0.5, 2): difficulty 2
					// keeps the base cooldown, difficulty 4 or more halves it, and difficulty 1
					// doubles it.
					noTargetWorkTimer /= Mathf.Min(general.difficulty * 0.5f, 2f);
				}
				WorkWithoutTarget();
			}
		}

		//disappear after a delay
		if(thingType.unSpawnDelay >= 0){
			// Expiry destroys the thing with a dead thing left behind, and extra lives still
			// apply.
			unSpawnDelay -= Time.deltaTime;
			if(unSpawnDelay <= 0){
				DestroyDetailed(null, null, 1, 0);
			}
		}

		//regen and poison etc
		realRegen = thingType.naturalRegen;
		// A type's naturalRegen wins when non-zero; otherwise healable things regenerate by the
		// circle factor minus 1, so a factor of 1.5 gives +0.5 hp each second and 0.8 gives -0.2.
		// A factor of exactly 0 leaves regeneration at 0.
		if(thingType.canBeHealed > 0){
			if(realRegen == 0 && circle.realRegenFactors[player.id] != 0){
				realRegen = circle.realRegenFactors[player.id] - 1;
				realRegen = Mathf.Clamp(realRegen, -500, 500);
			}
		}

		// Regeneration ticks once per second and only while hp is below the type's maximum, so
		// negative regeneration stops as soon as the thing is healed to full.
		if(hp < thingType.hp){
			if(realRegen != 0){
				regenCoolDown -= Time.deltaTime;
				if(regenCoolDown <= 0){
					regenCoolDown = 1.0f;
					if(realRegen > 0){
						GainHealth(realRegen, 1);
					}else{//negative regen
						// Negative regeneration is applied as damage with no dealer, no flash and
						// no ally alarm, and it can still destroy the thing.
						TakeDamage(-realRegen, null, 0, 1, Vector2.zero, 0);
					}
				}
			}
		}

		// Runs before the knockback gate and without a range check to targetThing; only things
		// within splashRadius of this thing are hit. It shares coolDown with FightAtTarget, so
		// whichever fires first resets it.
		SplashMeleeIfPossible();

		// Target handling runs when no knockback is active, or during the short pause before one
		// starts moving.
		if(beingKnockedBack == 0 || delayBeforeKnockback > 0){
			delayBeforeKnockback -= Time.deltaTime;

			//-----------
			//Target eval
			//-----------
			if(targetThing != null){
				// Default reach is general.workdDistance; attackers facing a fightable target use
				// their weapon range instead, as does a launcher that is carrying something.
				float targetDist = general.workdDistance;
				if(thingType.isThingLauncher == 0 || transportingThing != null){
					if(thingType.canAttack == 1 && targetThing.CanBeFoughtByPlayer(player) == 1){
						targetDist = thingType.range;
					}
				}
				if(thingType.isThingLauncher == 1 && transportingThing != null){
					targetDist = thingType.range;
				}
				// Being in range is not enough: the target must also be in this circle or a
				// connected one.
				if(Vector2.Distance(currentPos, targetThing.currentPos) <= targetDist
				   && (targetThing.circle == circle || circle.connectedCircles.Contains(targetThing.circle))){
					// While moveAgainToTargetTimer is still positive, a freshly issued walk
					// continues even in range; each action below then checks its own type flags
					// and cooldown.
					if(moveAgainToTargetTimer <= 0){
						StopAllMovements();
					}
					NecromancyAtTarget();
					WorkAtTarget();
					HealAtTarget();
					FightAtTarget();
					LaunchAtTarget();
					StartTransportingThing();
				}else{//go closer to target
					if(moveAgainToTargetTimer <= 0){
						// Other players drop targets that lie outside their own and connected
						// circles.
						if(player != general.players[1] && circle.PointIsInCircleOrConnectedCircles(targetThing.currentPos.x, targetThing.currentPos.y, 0) == 0){//remove it if too far from current circle
							StopAllMovements();
							ResetTargetThing();
						}else{
							// A new path to the target is requested only when fewer than 2
							// waypoints remain, then further repathing is held off for
							// general.moveAgainToTargetTimer.
							if(movementList.Count < 2){
								StopAllMovements();
								MoveToThing(targetThing);
								moveAgainToTargetTimer = general.moveAgainToTargetTimer;
							}
						}
					}
				}
			}

			//rally armies into circle
			if(thingType.rallyToMeCoolDown > -1f){
				// Every rallyToMeCoolDown seconds, matching allies in this and each connected
				// circle are called to walk here.
				rallyToMeCoolDown -= Time.deltaTime;
				if(rallyToMeCoolDown <= 0){
					rallyToMeCoolDown = thingType.rallyToMeCoolDown;
					RallyThingsToMeFromCircle(circle);
					foreach(Circle tcircle in circle.connectedCircles){
						RallyThingsToMeFromCircle(tcircle);
					}
				}
			}

			//wiggle
			if(thingType.isMobile == 1){
				// The wiggle nudges a mobile thing one square when it has been standing for under
				// 2 seconds and overlaps another thing, which separates things after they stop.
				if(IsMoving() == 0){
					haveBeenStandingTime += Time.deltaTime;
				}else{
					haveBeenStandingTime = 0;
				}
				// Human units keep a spot chosen by a move order; other players' units are always
				// nudged.
				if(player == general.players[1]){
					if(certainPosIsSet <= 0 && haveBeenStandingTime > 0 && haveBeenStandingTime < 2
					   && ThingThatCollidesUsAtOffset(0,0) != null){
						MoveToRandomNearbyPoint();
						moveAgainToTargetTimer = general.moveAgainToTargetTimer;
					}
				}else{
					if(haveBeenStandingTime > 0 && haveBeenStandingTime < 2
					   && ThingThatCollidesUsAtOffset(0,0) != null){
						MoveToRandomNearbyPoint();
						moveAgainToTargetTimer = general.moveAgainToTargetTimer;
					}
				}
			}

			//------------------
			//seek/follow target
			//------------------
			seekTargetTimer -= Time.deltaTime;
			// Every 0.5 to 1.5 s the seeks run in priority order, necromancy, work, heal, then
			// fight, each only while no target has been found. Fight seeking is also skipped under
			// an active order.
			if(seekTargetTimer <= 0){
				seekTargetTimer = Random.Range(0.5f, 1.5f);
				if(targetThing == null){
					SeekNecromancyTarget();
				}
				if(targetThing == null){
					SeekWorkTarget();
				}
				if(targetThing == null){
					SeekHealTarget();
				}
				if(targetThing == null){
					if(ignoreTargetSeekingUntilStop == 0){
						SeekFightTarget();
					}
				}
			}
		}
		UpdateAnimationWithSpeeds();
	}

	/// <summary>
	/// Adds each of this player's workers in this circle to the selection; the methods below filter
	/// the same list by role.
	/// </summary>
	void selectWorkersInMyCircle(){
		foreach(Thing tthing in circle.things){
			if(tthing.player == player){
				if(tthing.thingType.isWorker == 1){
					manageUI.SelectAdd(tthing);
				}
			}
		}
	}
	/// <summary>
	/// Uses the same melee test as the double-click branch of OnMouseOver: in melee range,
	/// attacking, and not a healer, worker or transporter.
	/// </summary>
	void selectMeleeInMyCircle(){
		foreach(Thing tthing in circle.things){
			if(tthing.player == player){
				if(tthing.thingType.canAttack == 1){
					if(tthing.thingType.range <= general.meleeRange){
						if(tthing.thingType.healAmount == 0){
							if(tthing.thingType.isWorker == 0){
								if(tthing.thingType.isTransporter == 0){
									manageUI.SelectAdd(tthing);
								}
							}
						}
					}
				}
			}
		}
	}
	/// <summary>
	/// Ranged means range beyond general.meleeRange, whatever the thing's other roles.
	/// </summary>
	void selectRangedInMyCircle(){
		foreach(Thing tthing in circle.things){
			if(tthing.player == player){
				if(tthing.thingType.range > general.meleeRange){
					manageUI.SelectAdd(tthing);
				}
			}
		}
	}
	/// <summary>
	/// Matches any non-zero healAmount.
	/// </summary>
	void selectHealerInMyCircle(){
		foreach(Thing tthing in circle.things){
			if(tthing.player == player){
				if(tthing.thingType.healAmount != 0){
					manageUI.SelectAdd(tthing);
				}
			}
		}
	}
	/// <summary>
	/// Selects every own thing of the identical ThingType in this circle, this one included.
	/// </summary>
	void selectSameThingTypeInMyCircle(){
		foreach(Thing tthing in circle.things){
			if(tthing.player == player){
				if(tthing.thingType == thingType){
					manageUI.SelectAdd(tthing);
				}
			}
		}
	}
	/// <summary>
	/// Unity calls this each frame while the pointer is over this thing's collider; all input is
	/// ignored while paused or when the click lands on UI.
	/// </summary>
	void OnMouseOver(){
		if(general.isPaused != 0){
			return;
		}
		if(manageUI.ClickedOnUI() == 0){		
			// Selection clicks apply only to the human player's things.
			if(player == general.players[1] && Input.GetMouseButtonDown(0)){
				//handle selections
				if(Input.GetKey(KeyCode.LeftShift) || Input.GetKey(KeyCode.RightShift)){//handle multi selection
					// Shift-click toggles this thing in or out of the selection.
					if(selectedStatus == 0){
						manageUI.SelectAdd(thing);
					}else{
						manageUI.SelectRemove(thing, 1);
					}
				}else if(selectedStatus == 1 && doubleClickTimer > 0){//doubleclick to select a pack
					// A second click on an already selected thing within doubleClickTimer selects
					// role groups. Several may apply, and the same-type group is always added.
					if(thingType.isWorker == 1){
						selectWorkersInMyCircle();
					}
					if(thingType.range <= general.meleeRange && thingType.isWorker == 0 && thingType.healAmount == 0 && thingType.isTransporter == 0){
						selectMeleeInMyCircle();
					}
					if(thingType.range > general.meleeRange){
						selectRangedInMyCircle();
					}
					if(thingType.healAmount > 0){
						selectHealerInMyCircle();
					}
					selectSameThingTypeInMyCircle();
				}else{//select a single thing
					// A plain click selects only this thing and starts the double-click window.
					doubleClickTimer = manageUI.doubleClickDuration;
					manageUI.SelectOnly(thing);
				}
			}

			//tooltip if hostile
			if(player != general.players[1]){
				// Holding the left button over a visible hostile shows its detail tooltip.
				if(Input.GetMouseButton(0)){
					if(visualGroup.activeSelf){//only if visible
						manageUI.ShowToolTipFromWorldPoint(currentPos.x, currentPos.y, GetDetailsString());
					}
				}
			}

			//give an order for this thing if it is selected
			if(Input.GetMouseButtonDown(1)){
				// A right click on this thing gives an order to each selected thing. Several
				// checks can match, and later ones overwrite targetThing; workers also remember
				// this node and its resource as their harvest preference.
				foreach(Thing tthing in manageUI.selectedThings){
					if(ThingCanTargetOtherThing(tthing, thing) == 1){
						ShowSelectionCircleFlash();
					}
					if(tthing.thingType.isThingLauncher == 0 && tthing.thingType.canAttack == 1 && CanBeFoughtByPlayer(tthing.player) == 1){
						tthing.targetThing = thing;
					}
					if(tthing.thingType.isWorker == 1){
						if(thingType.resourceType != null){
							tthing.preferredTargetThing = thing;
							tthing.targetThing = thing;
							tthing.preferredResource = thingType.resourceType;
						}
					}
					if(hp < thingType.hp){
						if(tthing.thingType.healAmount != 0 && thingType.canBeHealed > 0){
							tthing.targetThing = thing;
						}
					}
					if(tthing.thingType.isTransporter == 1 && tthing.transportingThing == null && thingType.isTransporter == 0 && thingType.isWall == 0){
						tthing.targetThing = thing;
					}
					if(tthing.thingType.isThingLauncher == 1 && tthing.transportingThing != null){
						tthing.targetThing = thing;
					}
				}
			}
		}
	}

	/// <summary>
	/// Returns 1 while the thing has non-zero speed or pending waypoints.
	/// </summary>
	int IsMoving(){ 
		if(hspeed == 0 && vspeed == 0){
			if(movementList.Count <= 0){
				return 0;
			}
		}
		return 1;
	}

	/// <summary>
	/// Applies one fixed step of movement, from knockback, path speed or the carrier, then
	/// refreshes the cached position, sorting, circle and area.
	/// </summary>
	void MoveTheTransform(){
		if(transportedBy == null){
			if(hspeed != 0 || vspeed != 0 || (beingKnockedBack == 1 && delayBeforeKnockback <= 0)){
				// Knockback takes priority over path speed and covers 10% of the remaining gap
				// each step. A 1-unit push moves 0.1, then 0.09 and so on, and ends once within
				// 0.05.
				if(beingKnockedBack == 1 && delayBeforeKnockback <= 0){
					if(Vector2.Distance(currentPos, knockBackTargetPos) > 0.05f){
						Vector2 dir = (knockBackTargetPos - currentPos)*0.1f;
						transform.Translate(new Vector3(dir.x, dir.y, 0));
					}else{
						beingKnockedBack = 0;
						knockBackTargetPos = currentPos;
					}
				}else{
					transform.Translate(new Vector3(hspeed, vspeed, 0));
				}
				UpdateCurrentPosAndAimMapPos();
				RefreshSortingOrder();
			}
		}else{//being transported by another thing
			// A carried thing snaps to the carrier's position each step and draws just above it.
			transform.Translate(transportedBy.transform.position - transform.position);
			spriteRenderer.sortingOrder = transportedBy.spriteRenderer.sortingOrder + 1;
			UpdateCurrentPosAndAimMapPos();
		}
		// The circle and area are refreshed every step, including steps with no motion.
		RefreshCircle();
		currentCircleArea = circle.AreaWithPoint(currentPos.x, currentPos.y, 1);
	}
	
	/// <summary>
	/// Returns 1 when myThing has any role that can act on otherThing: harvesting, attacking,
	/// healing a damaged thing, carrying or launching. MouseMovement uses this to tell a move order
	/// from a target click, and OnMouseOver uses it for the flash.
	/// </summary>
	int ThingCanTargetOtherThing(Thing myThing, Thing otherThing){
		if(otherThing == null){
			return 0;
		}
		if(myThing.thingType.isWorker == 1 && otherThing.thingType.resourceType != null){
			return 1;
		}
		if(myThing.thingType.isThingLauncher == 0 && myThing.thingType.canAttack == 1 && otherThing.CanBeFoughtByPlayer(myThing.player) == 1){
			return 1;
		}
		if(myThing.thingType.healAmount != 0 && otherThing.hp < otherThing.thingType.hp){
			return 1;
		}
		if(myThing.thingType.isTransporter == 1 && otherThing.thingType.isTransporter == 0 && otherThing.thingType.isWall == 0){
			if(myThing.thingType.isThingLauncher == 1){
				if(myThing.transportingThing == null){
					return 1;
				}
			}else{
				return 1;
			}
		}
		if(myThing.thingType.isThingLauncher == 1 && myThing.transportingThing != null){
			return 1;
		}
		return 0;
	}
	/// <summary>
	/// Each selected thing runs this in its own Update, so one right click moves the whole
	/// selection, each to its own grid node.
	/// </summary>
	void MouseMovement(){
		int doneDebugStuff = 0;

		if(Input.GetMouseButtonDown(1) && transportedBy == null){
			//pointer is over something
			if(manageUI.ClickedOnUI() == 0){//Clicked not on UI
				// Only selected things react, and never while being carried.
				if(selectedStatus == 1){
					//New order eval
					Thing thingUnderMouse = manageUI.GetThingUnderMouse();
					// A click on something this thing can act on is left to OnMouseOver's order
					// handling instead.
					if(ThingCanTargetOtherThing(thing, thingUnderMouse) == 0){
						if(CanMoveToPoint(manageUI.currentMouseWorldPos.x, manageUI.currentMouseWorldPos.y, 0.5f) == 1){
							//first stop other movement immediatey
							StopAllMovements();
							// A move order drops the current target and sets
							// ignoreTargetSeekingUntilStop, so the thing walks to the spot before
							// it seeks again.
							ResetTargetThing();
							ignoreTargetSeekingUntilStop = 1;//order
							//find spot
							Vector2 mousePoint = new Vector2(manageUI.currentMouseWorldPos.x, manageUI.currentMouseWorldPos.y);
							Circle tcircle = general.CircleWithPoint(mousePoint.x, mousePoint.y, 0f);
							if(tcircle == null){
								Debug.LogError("Mousemovement circle null!");
							}
							// Vector2.zero is the not-found result, in which case a random entry
							// from reservationsValidNodes is used.
							Vector2 mouseNode = tcircle.FindUnReservedNode(mousePoint);
							if(mouseNode == Vector2.zero){
								Debug.Log("FindUnReservedPos didnt find");
								mouseNode = tcircle.reservationsValidNodes[Mathf.FloorToInt(Random.Range(0, tcircle.reservationsValidNodes.Count-1))];
							}
							// The node's slot in tcircle.reservations receives the current
							// levelDuration plus 0.001.
							int mouseNodeX = Mathf.FloorToInt(mouseNode.x);
							int mouseNodeY = Mathf.FloorToInt(mouseNode.y);
							tcircle.reservations[mouseNodeX, mouseNodeY] = general.levelDuration + 0.001f;
							// Nodes are half-unit cells, so the world point is the corner plus
							// half the node index plus a quarter-unit centring offset. Node (3,4)
							// maps to the corner plus (1.75, 2.25).
							Vector2 point = tcircle.lowerLeftCornerPos + 0.5f * mouseNode
								+ new Vector2(0.5f * 0.5f, 0.5f * 0.5f);
				
							//found spot for it
							MoveToPoint(point.x, point.y);
							// Set after MoveToPoint, which clears it, so the spot stays fixed
							// against the wiggle.
							SetCertainPos(point);

							if(doneDebugStuff == 0){
								manageUI.ShowMovingHere(new Vector2(Input.mousePosition.x, Input.mousePosition.y));
								doneDebugStuff = 1;
							}
						}
					}
				}
			}
		}
	}

	/// <summary>
	/// Teleports to point without pathing. A point outside every circle is first assigned the
	/// closest circle.
	/// </summary>
	public void JumpToPoint(Vector2 point){
		Circle pcircle = general.CircleWithPoint(point.x, point.y, 0);
		if(pcircle == null){
			//get closest circle and jump to it there
			pcircle = general.ClosestCircleToPoint(point.x, point.y);
		}
		// The step is a fixed 10% of the initial offset from the circle centre, so the point
		// reaches the centre after at most 10 steps.
		Vector2 smallOffSetDirVector = 0.1f * (pcircle.currentPos - point);
		int counter = 1000;
		while(pcircle.PointIsInCircle(point.x, point.y, 0) <= 0 && counter > 0){
			point += smallOffSetDirVector;
			counter--;
		}
		if(counter < 0){
			Debug.LogError("jump to point didnt find valid point");
			return;
		}
		// Translate by the difference from currentPos, which must be current at this moment.
		Vector2 offset = point - currentPos;
		transform.Translate(new Vector3(offset.x, offset.y, 0));
		UpdateCurrentPosAndAimMapPos();
		RefreshSortingOrder();
		// RefreshCircle can only switch to a circle connected to the current one.
		RefreshCircle();
		currentCircleArea = circle.AreaWithPoint(currentPos.x, currentPos.y, 1);

		UnSetCertainPos();
	}

	/// <summary>
	/// Either spends an extra life or removes the thing for good. fraggingPlayer receives loot and
	/// statistics, killingThing is the thing credited for the kill, tcreateDeadThing 1 asks for a
	/// corpse, and ignoreExtraLives 1 forces real removal. Altars and on-kill effects fire in both
	/// cases.
	/// </summary>
	public void DestroyDetailed(Player fraggingPlayer, Thing killingThing, int tcreateDeadThing, int ignoreExtraLives){
		//trigger altars
		if(general.levelDuration > 2){

			// Altars are skipped in the first 2 seconds of a level; deaths without a corpse, such
			// as from fire, give only 5% of the altar outcome.
			if(tcreateDeadThing > 0){
				circle.TriggerCircleAltars(thing, 1f);
			}else{
				circle.TriggerCircleAltars(thing, 0.05f);//minimum altar outcome if killed by fire etc
			}
		}

		//give extra lives a killing thing
		if(thingType.givesExtraLivesToFragger > 0 && killingThing != null){
			// The killer gains this type's givesExtraLivesToFragger lives as orbs at this
			// position.
			killingThing.GetExtraLives(thingType.givesExtraLivesToFragger, transform.position);
		}

		//effect on fragger
		if(thingType.effectOnFragger > -1){
			// Cases 0 to 2 turn the killer into resources for its own player and destroy it. A
			// killer with 40 max hp yields 40 food, 8 gold or 2 diamonds.
			switch(thingType.effectOnFragger){
			case 0://gain food
				if(killingThing != null){
					int gain = Mathf.RoundToInt(Mathf.Ceil(killingThing.thingType.hp));
					killingThing.player.resources[1] += gain;
					killingThing.DestroyDetailed(player, null, 1, 0);
					manageUI.CreateFlyingLabel(currentPos.x, currentPos.y + 0.5f, "+" + gain + " food", manageContent.resourceTypes[1].color);
				}
				break;
			case 1://gain gold
				if(killingThing != null){
					int gain = Mathf.RoundToInt(Mathf.Ceil(killingThing.thingType.hp / 5));
					killingThing.player.resources[2] += gain;
					killingThing.DestroyDetailed(player, null, 1, 0);
					manageUI.CreateFlyingLabel(currentPos.x, currentPos.y + 0.5f, "+" + gain + " gold", manageContent.resourceTypes[2].color);
				}
				break;
			case 2://gain diamonds
				if(killingThing != null){
					int gain = Mathf.RoundToInt(Mathf.Ceil(killingThing.thingType.hp / 20));
					killingThing.player.resources[3] += gain;
					killingThing.DestroyDetailed(player, null, 1, 0);
					manageUI.CreateFlyingLabel(currentPos.x, currentPos.y + 0.5f, "+" + gain + " diamonds", manageContent.resourceTypes[3].color);
				}
				break;
			case 3://apply poison
				if(killingThing != null){
					killingThing.ApplyPoison(thingType.poisonDuration, thingType.poisonDps, thing);
					manageUI.CreateTextBubble("Arrgh", killingThing.gameObject);
				}
				break;
			case 4://apply burn
				if(killingThing != null){
					killingThing.ApplyBurn(thingType.burnDuration, thingType.burnDps, thing);
					manageUI.CreateTextBubble("Arrgh", killingThing.gameObject);
				}
				break;
			case 5://effect on others-chanange thing type
				if(killingThing != null){
					// Candidates are tried from last to first, each with chance 1/odds, so odds 4
					// passes 25% of the time and odds of 1 or less always passes. The first
					// success creates the new type and stops the loop.
					for(int i = thingType.effectOnFraggerThingTypes.Count - 1; i >= 0; i--){
						if(Random.Range(0f, thingType.effectOnFraggerOddsForNotThis[i]) < 1){
							Thing createdThing = generateMap.CreateThing(killingThing.currentPos.x, killingThing.currentPos.y, thingType.effectOnFraggerThingTypes[i],
						              circle, killingThing.player, null, 1);
							if(manageUI.IsSelected(killingThing) == 1){
								manageUI.SelectAdd(createdThing);
							}
							manageUI.CreateTextBubble("I'm a " + createdThing.thingType.name + " now!", createdThing.gameObject);
							break;
						}
					}
					manageUI.CreateTextBubble("Arrgh", killingThing.gameObject);
					// The killer is destroyed whether or not a replacement was created, with this
					// thing credited and no corpse.
					killingThing.DestroyDetailed(player, thing, 0, 0);
				}
				break;
			}
		}

		//not destroyed yet if extra lives
		if(extraLives > 0 && ignoreExtraLives <= 0){
			// An extra life restores full hp, and the thing stays in every list.
			LooseExtraLife();
			hp = thingType.hp;
			generateMap.CreateParticlesInWorld(currentPos, 4);
		}else{
			//destroy thing for real

			//unload thing if being transported
			UnLoadTransportingThing(0);

			//dead thing
			if(thingType.canBeAttacked == 1 && tcreateDeadThing == 1 && thingType.canCreateDeadThing > 0){
				// Corpses need an attackable type that can create one, and a caller that asked for
				// one.
				generateMap.CreateDeadThing(transform.position.x, transform.position.y,
				                            circle, thingType, killingThing);
			}

			//create loot stuff
			if(fraggingPlayer != null){
				// Loot, statistics and the mystery box need a fragging player, so expiry and
				// necromancy give none.
				fraggingPlayer.thingsOfTypeFraggedEver[thingType.id] += 1;
				if(thingType.isMysteryBox == 1){
					OpenAsMysteryBox(fraggingPlayer, killingThing);
				}
				for(int i=0; i<thingType.loots.Count; i++){
					if(thingType.loots[i] != 0){
						// Loot i drops with chance 1/lootChances[i]. The fragger gains loots[i]
						// and this thing's own owner gains half of it in integer division, so 5
						// gives +5 and +2.
						if(Random.Range(0f, thingType.lootChances[i]) < 1){
							int gain = thingType.loots[i];
							// Half of the drop goes back to this thing's own owner.
							int enemyGain = Mathf.RoundToInt(gain / 2);
							fraggingPlayer.resources[i] += gain;
							player.resources[i] += enemyGain;
							if(fraggingPlayer == general.players[1]){
								manageUI.CreateFlyingLabel(transform.position.x, transform.position.y, "+" + gain,
								                           manageContent.resourceTypes[i].color);
							}
							if(player == general.players[1]){
								manageUI.CreateFlyingLabel(transform.position.x, transform.position.y, "+" + enemyGain,
								                           manageContent.resourceTypes[i].color);
							}
						}
					}
				}
			}

			//update walltile bools
			if(wallPoint != null){
				// The wall point is freed only if it still refers to this thing.
				if(wallPoint.thing == thing){
					wallPoint.thing = null;
				}
			}

			//remove thing from lists
			if(circle != null){
				// Removal from the circle, global and selection lists happens before Destroy, so
				// no list keeps a reference to the destroyed object.
				circle.RemoveThing(thing);
			}else{
				Debug.LogError("Thing destroy: circle null!");
			}
			general.allThings.Remove(thing);
			manageUI.SelectRemove(thing, 1);

			//create post death drops
			if(fraggingPlayer != null){
				// Post-death drops are created only when the thing was fragged. They keep the same
				// owner and wall point and are placed with free-place finding.
				if(thingType.dropsThingType != null){
					for(int i = 0; i < thingType.dropsThingAmount; i++){
						generateMap.CreateThing(transform.position.x, transform.position.y, thingType.dropsThingType, circle, player, wallPoint, 0);
					}
				}
			}

			// The per-type count is indexed by thingType.id and must mirror player.things.
			player.things.Remove(thing);
			player.thingsOfType[thingType.id] -= 1;
			// A boss's real destruction declares victory when general.victoryCondition is 0.
			if(isBoss == 1 && general.victoryCondition == 0){
				general.DeclareVictoryWithDelay();
			}
			Destroy(gameObject);
		}
	}
	/// <summary>
	/// Destruction with no killer and no corpse.
	/// </summary>
	public void DestroySimple(Player fraggingPlayer, int ignoreExtraLives){
		DestroyDetailed(fraggingPlayer, null, 0, ignoreExtraLives);
	}

	//-------------
	//Interacts with others
	//-------------

	//returns if collides
	public int ThingsCollideAtOffSet(Thing thing1, Thing thing2, float offX, float offY){
		if(thing1.circle != thing2.circle){
			return 0;
		}
		Vector2 thing1Pos = new Vector2(thing1.transform.position.x + offX, thing1.transform.position.y + offY);
		Vector2 thing2Pos = new Vector2(thing2.transform.position.x, thing2.transform.position.y);
		// Things collide when their centres are within 1 unit in the same circle, whatever their
		// collider radii; a thing never collides with itself.
		if(Vector2.Distance(thing1Pos, thing2Pos) > 1){
			return 0;
		}
		if(thing1 == thing2){
			return 0;//itself
		}
		return 1;
	}
	/// <summary>
	/// Same rule as ThingsCollideAtOffSet, with thing1 taken to stand at (xx, yy).
	/// </summary>
	public int ThingsCollideAtPosition(Thing thing1, Thing thing2, float xx, float yy){
		if(thing1.circle != thing2.circle){
			return 0;
		}
		Vector2 thing1Pos = new Vector2(xx, yy);
		Vector2 thing2Pos = new Vector2(thing2.transform.position.x, thing2.transform.position.y);
		if(Vector2.Distance(thing1Pos, thing2Pos) > 1){
			return 0;
		}
		if(thing1 == thing2){
			return 0;//itself
		}
		return 1;
	}
	/// <summary>
	/// Returns the first thing in this circle within 1 unit of the offset position, or null.
	/// </summary>
	public Thing ThingThatCollidesUsAtOffset(float offX, float offY){
		foreach(Thing tthing in circle.things){
			// The thing this one carries shares its position and is skipped.
			if(tthing.transportedBy != thing && transportingThing != tthing){
				if(ThingsCollideAtOffSet(thing, tthing, offX, offY) == 1){
					return tthing;
				}
			}
		}
		return null;
	}
	/// <summary>
	/// Unlike the offset version, carried things are not skipped here.
	/// </summary>
	public Thing ThingThatCollidesUsAtPosition(float xx, float yy){
		foreach(Thing tthing in circle.things){
			if(ThingsCollideAtPosition(thing, tthing, xx, yy) == 1){
				return tthing;
			}
		}
		return null;
	}

	/// <summary>
	/// Returns 1 when (xx, yy) is inside this thing's own circle with half a node of margin and
	/// touches no thing in it.
	/// </summary>
	public int IsFreePosition(float xx, float yy){
		Vector2 pos = new Vector2(xx, yy);
		Vector2 circlePos = new Vector2(circle.transform.position.x, circle.transform.position.y);
		// With circleSizeInNodes 20, the point must be within 9.5 units of the circle's centre.
		if(Vector3.Distance(pos, circlePos) > general.circleSizeInNodes / 2 - 0.5f){//node is outside of circle
			return 0;
		}
		if(ThingThatCollidesUsAtPosition(xx,yy) != null){
			return 0;
		}
		return 1;
	}

	/// <summary>
	/// Returns 1 when a mobile thing may head for (xx, yy): inside some circle, given padding, on
	/// terrain its type can walk. Undiscovered circles are closed only to the human player's
	/// things.
	/// </summary>
	public int CanMoveToPoint(float xx, float yy, float padding){
		if(thingType.isMobile == 0){//not mobile at all
			return 0;
		}
		Circle tcircle = general.CircleWithPoint(xx,yy, padding);
		if(tcircle == null){
			return 0;
		}

		//check if terrain is walkable
		if(thingType.canWalkOnGround == 0 && tcircle.terrainType.isGround == 1){
			return 0;
		}
		if(thingType.canWalkInWater == 0 && tcircle.terrainType.isWater == 1){
			return 0;
		}

		if(tcircle == circle){
			return 1;//same circle = OK
		}
		if(tcircle.isDiscovered == 0 && player == general.players[1]){//circle not discovered
			return 0;
		}

		return 1;
	}

	/// <summary>
	/// Removes only the current waypoint; callers must ensure movementList is not empty, since
	/// RemoveAt(0) throws on an empty list.
	/// </summary>
	public void StopThisMovement(){
		movementList.RemoveAt(0);
		hspeed = 0;
		vspeed = 0;
		if(movementList.Count <= 0){
			ignoreTargetSeekingUntilStop = 0;
		}
		moveAgainToTargetTimer = 0;
	}
	/// <summary>
	/// Clears the whole path and any active order, and allows immediate repathing.
	/// </summary>
	public void StopAllMovements(){
		movementList.Clear();
		hspeed = 0;
		vspeed = 0;
		ignoreTargetSeekingUntilStop = 0;
		moveAgainToTargetTimer = 0;
	}

	/// <summary>
	/// Returns 1 once the thing stands inside its circle without overlap, or 0 after 200 tries.
	/// </summary>
	public int JumpToFreeLocation(){
		float posX = transform.position.x;
		float posY = transform.position.y;
		// A start position outside the circle is replaced by the circle's centre.
		if(circle.PointIsInCircle(posX, posY, 0.5f) == 0){
			posX = circle.transform.position.x;
			posY = circle.transform.position.y;
		}
		Vector3 potentialPos = new Vector3(posX, posY, transform.position.z);
		// Mobile things are placed at once even if they overlap; the wiggle in Update spreads them
		// later.
		if(thingType.isMobile == 1){
			transform.position = potentialPos;
			return 1;
		}
		// Others take random steps of up to locationFixingSpeed per axis, returning to the start
		// whenever a step leaves the circle.
		int maxTries = 200;
		for(int i=0; i<maxTries; i++){
			if(circle.PointIsInCircle(transform.position.x, transform.position.y, 0.5f) == 0){
				transform.position = potentialPos;
			}else if(ThingThatCollidesUsAtOffset(0,0) == null){
				return 1;
			}else{
				float fixOffX = Random.Range(-locationFixingSpeed, locationFixingSpeed);
				float fixOffY = Random.Range(-locationFixingSpeed, locationFixingSpeed);
				transform.Translate(new Vector3(fixOffX, fixOffY, 0));
			}
		}
		return 0;
	}
	/// <summary>
	/// Walks one square in a random direction when the point is valid, and does nothing otherwise.
	/// </summary>
	public void MoveToRandomNearbyPoint(){
		//pick a random point one square away
		float randX = currentPos.x;
		float randY = currentPos.y;
		// Each axis rounds a random value in [-1, 1] to -1, 0 or 1, and the loop rejects the zero
		// offset. A draw of (-0.7, 0.3) gives (-1, 0).
		while(randX == currentPos.x && randY == currentPos.y){
			randX = currentPos.x + Mathf.RoundToInt(Random.Range(-1.0f, 1.0f));
			randY = currentPos.y + Mathf.RoundToInt(Random.Range(-1.0f, 1.0f));
		}

		// In area 4, connected circles are ignored, so the nudge cannot step into a neighbour.
		if(currentCircleArea == 4){//ignore connections if outside of own circle
			if(circle.PointIsInCircleNoConnections(randX, randY, 0.5f) == 1){
				MoveToPoint(randX, randY);
			}
		}else{
			if(circle.PointIsInCircle(randX, randY, 0.5f) == 1){
				MoveToPoint(randX, randY);
			}
		}
	}
	public void MoveToRandomPointInCircle(Circle c){
		// Targets a random point within a quarter circle size of the centre, ±5 units for a size
		// of 20.
		float margin = general.circleSizeInNodes / 4;
		MoveToPoint(c.currentPos.x + Random.Range(-margin, margin),
		            c.currentPos.y + Random.Range(-margin, margin));
	}
	/// <summary>
	/// Moves the thing into whichever connected circle now contains it, updating both circles'
	/// lists, visuals, discovery and burn state. Only connected circles are searched.
	/// </summary>
	public void RefreshCircle(){
		if(circle.PointIsInCircle(transform.position.x, transform.position.y, 0) == 0){
			Circle newCircle = null;
			Circle oldCircle = circle;
			foreach(Circle tcircle in circle.connectedCircles){
				if(tcircle.PointIsInCircle(transform.position.x, transform.position.y, 0) == 1){
					newCircle = tcircle;
					break;
				}
			}
			if(newCircle == circle){
				Debug.Log("New circle == circle!!");
			}
			if(newCircle != null){
				//remove it from old circle
				circle.RemoveThing(thing);
				//add to new circle
				circle = newCircle;
				// The follow-up refresh runs only when the new circle did not already list this
				// thing.
				if(!newCircle.things.Contains(thing)){
					newCircle.AddThing(thing);
					RefreshShadowAndSpriteFromTerrainType();
					DiscoverMyCircle(0);
					if(circle.isDiscovered == 0 && player != general.players[1]){
						HideVisual();
					}else{
						ShowVisual();
					}
					// Entering water puts out burning.
					if(circle.terrainType.isWater == 1 && burnDuration != 0){
						RemoveBurn();
					}
					// A thing with a rally group pulls its group out of the circle it just left.
					if(thingType.rallyToMeGroupId > -1){
						RallyThingsToMeFromCircle(oldCircle);
					}
				}
			}else{
				Debug.LogError("Refresh circle: newcircle null!");
			}
		}
	}

	/// <summary>
	/// Aims at a random point up to 0.8 units from the target on each axis, so followers do not
	/// stack.
	/// </summary>
	public void MoveToThing(Thing tthing){
		float offsetX = Random.Range(-0.4f - 0.4f, 0.4f + 0.4f);
		float offsetY = Random.Range(-0.4f - 0.4f, 0.4f + 0.4f);
		float x = tthing.transform.position.x + offsetX;
		float y = tthing.transform.position.y + offsetY;
		Circle c = general.CircleWithPoint(x, y, 0);//target's loc biases towards here
		// Non-wall targets fall back to their exact position when the offset point is in another
		// circle, in another area, or not reachable.
		if(tthing.thingType.isWall == 0){//not wall => move into target circle
			if(c != tthing.circle){
				x = tthing.transform.position.x;
				y = tthing.transform.position.y;
			}
			if(currentCircleArea != tthing.currentCircleArea){
				x = tthing.transform.position.x;
				y = tthing.transform.position.y;
			}
			if(CanMoveToPoint(x, y, 0.5f) == 0){
				x = tthing.transform.position.x;
				y = tthing.transform.position.y;
			}
		}else{//wall point => target outside of wall
			x = tthing.transform.position.x;
			y = tthing.transform.position.y;
		}
		// No move is issued when even the exact target position is not reachable.
		if(CanMoveToPoint(x, y, 0) == 1){
			MoveToPoint(x, y);
		}
	}

	//----------------
	//New movement command center
	//-----------------
	public void MoveToPoint(float xx, float yy){
		Vector2 finalPoint = new Vector2(xx,yy);
		// A null path leaves the current movement and certainPos untouched.
		List<Vector2> path = general.DoAstar(currentPos, new Vector2(xx, yy), player);
		// On success the path replaces the old one, and the exact destination is appended after
		// the A* waypoints.
		if(path != null){
			//stop movement if has one
			UnSetCertainPos();
			movementList.Clear();
			for(int i=0; i<path.Count; i++){
				movementList.Add(path[i]);
			}
			movementList.Add(finalPoint);
		}
	}
	/// <summary>
	/// Clears the target only; movement is left as it is.
	/// </summary>
	void ResetTargetThing(){
		targetThing = null;
	}
	//---------------
	//seek different things
	//-----------------
	void SeekHarvest(){
		// Workers harvest only in circles that hold one of their player's drop-offs.
		if(circle.ContainsPlayerDropOff(player) == 0){
			return;
		}
		// An order-given preferred node wins while it is in this circle, then the first node of
		// the preferred resource, then any harvestable.
		if(preferredTargetThing != null){
			if(preferredTargetThing.circle == circle){
				targetThing = preferredTargetThing;
			}
		}
		if(targetThing == null){
			if(preferredResource != null){
				foreach(Thing tthing in circle.things){
					if(tthing.thingType.isHarvestable == 1 && tthing.thingType.resourceType == preferredResource){
						targetThing = tthing;
						break;
					}
				}
			}
		}
		if(targetThing == null){
			foreach(Thing tthing in circle.things){
				if(tthing.thingType.isHarvestable == 1){
					targetThing = tthing;
					break;
				}
			}
		}
	}
	void SeekDropOff(){//highest level, highest xp if two found
		Thing foundThing = null;
		int foundThingLevel = -1;
		float foundThingXp = -1;
		foreach(Thing tthing in circle.things){
			if(tthing.thingType.isDropOff == 1 && tthing.player == player){
				if(tthing.thingType.level > foundThingLevel){
					foundThing = tthing;
					foundThingLevel = tthing.thingType.level;
					foundThingXp = tthing.xp;
				}else if(tthing.thingType.level == foundThingLevel && tthing.xp > foundThingXp){
					foundThing = tthing;
					foundThingXp = tthing.xp;
				}
			}
		}
		// targetThing becomes null when this circle has no own drop-off.
		targetThing = foundThing;
	}
	void SeekWorkTarget(){
		if(targetThing != null){
			return;
		}
		if(ignoreTargetSeekingUntilStop == 1){
			return;
		}
		if(thingType.isWorker == 0){
			return;
		}
		// Any carried amount sends the worker to a drop-off; carrying 0 sends it to harvest.
		if(carringResourceAmount == 0){//go to resources
			SeekHarvest();
		}else{//go drop off sources
			SeekDropOff();
		}
	}
	/// <summary>
	/// Finds an own healable thing in this circle that is hurt or poisoned for more than 1 more
	/// second, and walks toward it when out of heal range.
	/// </summary>
	void SeekHealTarget(){
		if(targetThing != null){
			return;
		}
		if(ignoreTargetSeekingUntilStop == 1){
			return;
		}
		if(thingType.healAmount == 0){
			return;
		}
		// A shuffled copy, so the chosen patient varies between calls.
		List<Thing> shuffledThings = general.ListThingShuffled(circle.things);
		foreach(Thing tthing in shuffledThings){
			if(tthing.thingType.canBeAttacked == 1 && tthing.player == player){
				if(tthing.hp < tthing.thingType.hp || tthing.poisonDuration > 1f){
					if(tthing.thingType.canBeHealed > 0){
						targetThing = tthing;
						break;
					}
				}
			}
		}
		// A target outside this circle is dropped unless it is a wall.
		if(targetThing != null){
			if(targetThing.circle == circle || targetThing.thingType.isWall == 1){
				if(Vector2.Distance(targetThing.currentPos, currentPos) > thingType.range){
					MoveToThing(targetThing);
				}
			}else{//end circle of a connected circle
				ResetTargetThing();
			}
		}
	}
	/// <summary>
	/// Keeps an existing target of a necromancy type; otherwise takes the first such thing in this
	/// circle and walks to it when out of range.
	/// </summary>
	void SeekNecromancyTarget(){
		if(thingType.isNecromancer == 0){
			return;
		}
		if(ignoreTargetSeekingUntilStop == 1){
			return;
		}
		if(targetThing != null){
			if(thingType.necromancyTargets.Contains(targetThing.thingType)){
				return;
			}
		}
		foreach(Thing tthing in circle.things){
			if(thingType.necromancyTargets.Contains(tthing.thingType)){
				targetThing = tthing;
				break;
			}
		}
		if(targetThing != null){
			if(targetThing.circle == circle || targetThing.thingType.isWall == 1){
				if(Vector2.Distance(targetThing.currentPos, currentPos) > thingType.range){
					MoveToThing(targetThing);
				}
			}else{//end circle of a connected circle
				ResetTargetThing();
			}
		}
	}
	//---------------
	//do work with the selected target
	//-----------------
	void WorkAtTarget(){
		if(targetThing == null){
			return;
		}
		if(thingType.isWorker == 0){
			return;
		}
		
		// One work action per nonFightActivityCoolDown: a harvest or a drop-off.
		if(nonFightActivityCoolDown <= 0){
			nonFightActivityCoolDown = thingType.nonFightActivityCoolDown;
			if(targetThing.thingType.isHarvestable == 1){//gather resource
				carringResourceType = targetThing.thingType.resourceType;
				// A harvest takes the smaller of resourceAmountPerHarvest and what is left: with
				// 10 per harvest and 4 left, the worker carries 4 and the node is destroyed. The
				// carried amount is replaced, not added to.
				int gain = Mathf.Min(targetThing.thingType.resourceAmountPerHarvest, targetThing.resourceAmountTotal);
				carringResourceAmount = gain;
				targetThing.resourceAmountTotal -= gain;
				manageSound.PlaySoundInWorld(targetThing.thingType.harvestSoundList[Mathf.RoundToInt(Random.Range(0, targetThing.thingType.harvestSoundList.Count))],
				                             targetThing.currentPos);
				if(targetThing.resourceAmountTotal <= 0){
					generateMap.CreateParticlesInWorld(targetThing.currentPos, 1);
					targetThing.DestroyDetailed(player, null, 0, 0);
				}else{
					targetThing.StartShake();
				}
				GainXp(1);
				ResetTargetThing();
			}else if(targetThing.thingType.isDropOff == 1){//bankin resource
				// Banked amount = carried × the drop-off's multiplier × the worker's multiplier,
				// rounded: 10 × 1.5 × 1.2 gives 18.
				int addAmount = Mathf.RoundToInt(carringResourceAmount * targetThing.thingType.dropOffMultiplier * thingType.workerProfitMultiplier);
				player.GetResource(carringResourceType.id, addAmount);
				manageUI.CreateFlyingLabel(transform.position.x, transform.position.y, "+" + addAmount, 
				                           carringResourceType.color);
				carringResourceType = null;
				carringResourceAmount = 0;
				targetThing.GainXp(1);
				GainXp(1);
				ResetTargetThing();
			}
		}
	}
	/// <summary>
	/// Heals an own healable target once per nonFightActivityCoolDown, always clearing poison
	/// first.
	/// </summary>
	void HealAtTarget(){
		if(targetThing == null){
			return;
		}
		if(thingType.healAmount == 0){
			return;
		}
		if(targetThing.player != player){
			return;
		}
		if(targetThing.thingType.canBeHealed <= 0){
			return;
		}
		if(nonFightActivityCoolDown <= 0){
			nonFightActivityCoolDown = thingType.nonFightActivityCoolDown;
			//heal stuff
			targetThing.RemovePoison();
			// Healing is four times stronger when neither this circle nor its connected circles
			// hold hostiles.
			int healMultiplier = 1;
			if(circle.HasNoHostilesAlsoInConnectedCircles(player) == 1){
				healMultiplier = 4;
			}
			// heal = multiplier × min(healAmount, missing hp): healAmount 5, 3 hp missing and no
			// hostiles gives 12, and GainHealth then caps hp at the maximum.
			float healAmount = healMultiplier * Mathf.Min(thingType.healAmount, targetThing.thingType.hp - targetThing.hp);
			if(healAmount != 0){//has healed at all
				targetThing.GainHealth(healAmount, 0);
				GainXp(healMultiplier);
			}
			// A target at full hp is released.
			if(targetThing.hp >= targetThing.thingType.hp){
				ResetTargetThing();
			}
		}
	}

	/// <summary>
	/// Picks up targetThing when this is a transporter; a launcher already carrying something
	/// skips.
	/// </summary>
	void StartTransportingThing(){
		if(targetThing == null){
			return;
		}
		if(thingType.isThingLauncher == 1 && transportingThing != null){
			return;
		}
		// Things already carried by someone else cannot be picked up.
		if(targetThing.transportedBy != null){
			targetThing = null;
		}
		if(targetThing == null){
			return;
		}
		if(thingType.isTransporter == 0){
			return;
		}
		if(nonFightActivityCoolDown <= 0){
			nonFightActivityCoolDown = thingType.nonFightActivityCoolDown;
			GainXp(1);
			manageUI.CreateTextBubble("Picked up a " + targetThing.thingType.name, gameObject);
			SetTransportingThing(targetThing);
			Debug.Log ("Start transporting: " + targetThing.thingType.name);
			targetThing.StopAllMovements();
			ResetTargetThing();
		}
	}
	/// <summary>
	/// Links both sides and disables the carried thing's circle collider; UnLoadTransportingThing
	/// reverses all three.
	/// </summary>
	public void SetTransportingThing(Thing targetThing){
		transportingThing = targetThing;
		transportingThing.transportedBy = thing;
		transportingThing.gameObject.GetComponent<CircleCollider2D>().enabled = false;
	}

	/// <summary>
	/// Attacks a fightable target once per coolDown, with a melee hit, a melee splash or an arrow.
	/// </summary>
	void FightAtTarget(){
		if(targetThing == null){
			return;
		}
		if(thingType.canAttack == 0){
			return;
		}
		if(targetThing.CanBeFoughtByPlayer(player) == 0){
			return;
		}
		if(coolDown <= 0){
			coolDown = thingType.coolDown;
			// Attackers whose range is within general.meleeRange hit directly; longer ranges fire
			// arrows.
			if(thingType.range <= general.meleeRange){//melee hit
				int damage = thingType.damage;
				PlaySound(manageSound.hitSounds[Mathf.RoundToInt(Random.Range(0, manageSound.hitSounds.Count - 1))]);
				if(thingType.splashRadius <= 0){//single target melee
					ApplyPoisonAndOthersToAThing(targetThing);
					targetThing.TakeDamage(damage, thing, 0, 0, currentPos, thingType.knockBackDistance);
				}else{//splash melee
					// ToArray copies the list, because TakeDamage can destroy things and remove
					// them from circle.things during the loop.
					foreach(Thing tthing in circle.things.ToArray()){
						// Things with an on-kill effect are spared from splash unless they are the
						// chosen target.
						if(tthing.ValidForSplashDamage() == 1 || tthing == targetThing){
							if(tthing.CanBeFoughtByPlayer(player) == 1
							   && Vector2.Distance(currentPos, tthing.currentPos) <= thingType.splashRadius){
								ApplyPoisonAndOthersToAThing(tthing);
								tthing.TakeDamage(damage, thing, 0, 0, currentPos, thingType.knockBackDistance);
							}
						}
					}
					// Splash also reaches things in connected circles within splashRadius of this
					// thing.
					foreach(Circle tcircle in circle.connectedCircles){//also in other connected circles
						foreach(Thing tthing in tcircle.things.ToArray()){
							if(tthing.ValidForSplashDamage() == 1 || tthing == targetThing){
								if(tthing.CanBeFoughtByPlayer(player) == 1
								   && Vector2.Distance(currentPos, tthing.currentPos) <= thingType.splashRadius){
									ApplyPoisonAndOthersToAThing(tthing);
									tthing.TakeDamage(damage, thing, 0, 0, currentPos, thingType.knockBackDistance);
								}
							}
						}
					}
				}
			}else{//arrow
				// Arrows are aimed at targetThing when fired.
				PlaySound(manageSound.arrowFlySounds[Mathf.RoundToInt(Random.Range(0, manageSound.arrowFlySounds.Count - 1))]);
				CreateArrow(0,0, thing, null);

				//ignore target if hostile is not in its circle, but close to it, hostile is trying to get across water
				if(IsMoving() == 0){//only cowards react to being shot
					// After firing, a standing non-human archer drops its target with a 40%
					// chance, first walking toward it when it is in another circle and this circle
					// has no hostiles.
					if(player != general.players[1]){
						if(Random.value < 0.4f){
							if(targetThing != null && circle != targetThing.circle && circle.ContainsHostilesToPlayer(player) <= 0){
								MoveToThing (targetThing);
							}
							ResetTargetThing();
						}
					}
				}
			}
		}
	}
	/// <summary>
	/// Fires the carried thing at the target when coolDown allows.
	/// </summary>
	void LaunchAtTarget(){
		if(targetThing == null){
			return;
		}
		if(thingType.isThingLauncher == 0){
			return;
		}
		if(transportingThing == null){
			return;
		}
		if(targetThing == transportingThing){
			Debug.LogError("Transportingthing = targetthing at launching");
		}
		if(coolDown <= 0){
			coolDown = thingType.coolDown;
			Debug.Log ("Launched: " + transportingThing);

			PlaySound(manageSound.arrowFlySounds[Mathf.RoundToInt(Random.Range(0, manageSound.arrowFlySounds.Count - 1))]);

			// The reference is kept because UnLoadTransportingThing clears transportingThing
			// before the arrow is made.
			Thing wasTransportingThing = transportingThing;
			UnLoadTransportingThing(0);
			CreateArrow(0,0, thing, wasTransportingThing);
			ResetTargetThing();
			return;
		}
	}
	/// <summary>
	/// Splash melee for melee attackers with a splash radius, using the same rules as
	/// FightAtTarget's splash branch.
	/// </summary>
	void SplashMeleeIfPossible(){
		if(targetThing == null){
			return;
		}
		if(thingType.canAttack == 0){
			return;
		}
		if(targetThing.CanBeFoughtByPlayer(player) == 0){
			return;
		}
		if(thingType.range > general.meleeRange){
			return;
		}
		if(thingType.splashRadius <= 0){
			return;
		}
		if(coolDown <= 0){
			coolDown = thingType.coolDown;
			int damage = thingType.damage;
			PlaySound(manageSound.hitSounds[Mathf.RoundToInt(Random.Range(0, manageSound.hitSounds.Count - 1))]);
			foreach(Thing tthing in circle.things.ToArray()){
				if(tthing.ValidForSplashDamage() == 1 || tthing == targetThing){
					if(tthing.CanBeFoughtByPlayer(player) == 1
					   && Vector2.Distance(currentPos, tthing.currentPos) <= thingType.splashRadius){
						ApplyPoisonAndOthersToAThing(tthing);
						tthing.TakeDamage(damage, thing, 0, 0, currentPos, thingType.knockBackDistance);
					}
				}
			}
			foreach(Circle tcircle in circle.connectedCircles){//also in other connected circles
				foreach(Thing tthing in tcircle.things.ToArray()){
					if(tthing.ValidForSplashDamage() == 1 || tthing == targetThing){
						if(tthing.CanBeFoughtByPlayer(player) == 1
						   && Vector2.Distance(currentPos, tthing.currentPos) <= thingType.splashRadius){
							ApplyPoisonAndOthersToAThing(tthing);
							tthing.TakeDamage(damage, thing, 0, 0, currentPos, thingType.knockBackDistance);
						}
					}
				}
			}
		}
	}

	/// <summary>
	/// For types that spawn things without a target: spawns random types from the list, keeps the
	/// total under a cap, and gains XP equal to the type's level.
	/// </summary>
	void WorkWithoutTarget(){
		if(thingType.noTargetSpawnThingTypes.Count > 0){
			//remove from lists and prepare thingtype to create
			for(int i=noTargetSpawnedThings.Count - 1; i>=0; i--){
				// Destroyed Unity objects compare equal to null, so dead spawns are dropped here,
				// as are spawns that moved to another circle.
				if(noTargetSpawnedThings[i] == null){
					noTargetSpawnedThings.RemoveAt(i);
				}else if(noTargetSpawnedThings[i].circle != circle){
					noTargetSpawnedThings.RemoveAt(i);
				}
			}
			// Floor of a value in [0, Count - 0.01) gives an index from 0 to Count - 1.
			ThingType spawnThingType = thingType.noTargetSpawnThingTypes[Mathf.RoundToInt(Mathf.Floor(Random.Range(0, thingType.noTargetSpawnThingTypes.Count - 0.01f)))];

			//create the things
			for(int i = Mathf.Min(thingType.noTargetSpawnCount,
			                      thingType.noTargetSpawnCountMax - noTargetSpawnedThings.Count)
			    ;
			    i > 0; i--){
				// Spawns min(noTargetSpawnCount, cap − existing) things: count 2, cap 5 and 4
				// existing spawn 1, and a full cap spawns none.
				noTargetSpawnedThings.Add(generateMap.CreateThing(currentPos.x, currentPos.y, spawnThingType,
				                             circle, player, null, 1));
			}
			GainXp(thingType.level);
		}
	}

	/// <summary>
	/// Passes this type's poison, burn and freeze to tthing, each only when its duration is
	/// positive.
	/// </summary>
	void ApplyPoisonAndOthersToAThing(Thing tthing){
		if(thingType.poisonDuration > 0){
			tthing.ApplyPoison(thingType.poisonDuration, thingType.poisonDps, thing);
		}
		if(thingType.burnDuration > 0){
			tthing.ApplyBurn(thingType.burnDuration, thingType.burnDps, thing);
		}
		if(thingType.freezeDuration > 0){
			tthing.ApplyFreeze(thingType.freezeDuration, thingType.freezeFactor, thing);
		}
	}
	/// <summary>
	/// Turns a target of a listed type into necromancyResultsNr things of the result type for this
	/// player. They take the target's position, circle and wall point.
	/// </summary>
	void NecromancyAtTarget(){
		if(targetThing == null){
			return;
		}
		if(thingType.isNecromancer == 0){
			return;
		}
		if(thingType.necromancyTargets.Contains(targetThing.thingType) == false){
			return;
		}
		if(nonFightActivityCoolDown <= 0){
			nonFightActivityCoolDown = thingType.nonFightActivityCoolDown;
			Vector2 tpos = targetThing.currentPos;
			for(int i=0; i<thingType.necromancyResultsNr; i++){
				generateMap.CreateThing(tpos.x, tpos.y, thingType.necromancyResult,
				                        targetThing.circle, player, targetThing.wallPoint, 0);
			}
			// The target is destroyed without loot or a corpse.
			targetThing.DestroySimple(null, 0);
			ResetTargetThing();
		}
	}
	/// <summary>
	/// Runs away from a discovered circle that holds a fightable enemy, either to a connected
	/// circle holding own things or to one with no fight target. When neither exists, it only
	/// shouts.
	/// </summary>
	void SeekToFlee(){
		if(ignoreTargetSeekingUntilStop == 1){
			return;
		}

		//enemy things in circle exist
		if(circle.isDiscovered == 0){
			// Undiscovered circles are never fled.
			return;
		}
		Thing tTarget = SeekFightTargetInCircle(circle);
		if(tTarget == null){
			return;
		}

		//connected circle that is full of my friends exist
		foreach(Circle connectedCircle in circle.connectedCircles){
			// A connected circle with own things is preferred over an empty one.
			if(connectedCircle.ContainsPlayerThings(player) == 1){
				MoveToPoint(connectedCircle.currentPos.x, connectedCircle.currentPos.y);
				ignoreTargetSeekingUntilStop = 1;
				ScreamRetreat();
				return;
			}
		}

		//connected circle with no hostiles in it
		foreach(Circle connectedCircle in circle.connectedCircles){
			// A connected circle counts as safe when SeekFightTargetInCircle finds nothing in it.
			tTarget = SeekFightTargetInCircle(connectedCircle);
			if(tTarget == null){
				MoveToPoint(connectedCircle.currentPos.x, connectedCircle.currentPos.y);
				ignoreTargetSeekingUntilStop = 1;
				ScreamRetreat();
				return;
			}
		}

		ScreamCantRetreat();
	}
	/// <summary>
	/// Picks a fightable thing in tcircle in four passes of falling priority: fighters that are
	/// neither workers nor buildings, then non-worker fighters, then any fighter, then anything.
	/// Dummies are never chosen.
	/// </summary>
	Thing SeekFightTargetInCircle(Circle tcircle){
		Thing foundThing = null;
		List<Thing> shuffledThings = new List<Thing>(tcircle.things);
		shuffledThings = general.ListThingShuffled(shuffledThings);

		//fighters that are not workers or buildings
		for(int i=shuffledThings.Count-1; i >= 0; i--){
			// Each pass scans a shuffled copy from the end, so ties break randomly.
			if(shuffledThings[i].thingType.canAttack == 1 &&
			   shuffledThings[i].thingType.isWorker == 0 && shuffledThings[i].thingType.isBuilding == 0 && shuffledThings[i].thingType.isDummy == 0){
				if(shuffledThings[i].CanBeFoughtByPlayer(player) == 1){
					foundThing = shuffledThings[i];
					break;
				}
			}
		}

		//fighters that are not workers
		if(foundThing == null){
			for(int i=shuffledThings.Count-1; i >= 0; i--){
				if(shuffledThings[i].thingType.canAttack == 1 &&
				   shuffledThings[i].thingType.isWorker == 0 && shuffledThings[i].thingType.isDummy == 0){
					if(shuffledThings[i].CanBeFoughtByPlayer(player) == 1){
						foundThing = shuffledThings[i];
						break;
					}
				}
			}
		}

		//any fighter
		if(foundThing == null){
			for(int i=shuffledThings.Count-1; i >= 0; i--){
				if(shuffledThings[i].thingType.canAttack == 1 &&
				   shuffledThings[i].thingType.isDummy == 0){
					if(shuffledThings[i].CanBeFoughtByPlayer(player) == 1){
						foundThing = shuffledThings[i];
						break;
					}
				}
			}
		}

		//anything
		if(foundThing == null){
			for(int i=shuffledThings.Count-1; i >= 0; i--){
				if(shuffledThings[i].thingType.isDummy == 0){
					if(shuffledThings[i].CanBeFoughtByPlayer(player) == 1){
						foundThing = shuffledThings[i];
						break;
					}
				}
			}
		}
		
		return foundThing;
	}
	/// <summary>
	/// Searches tcircle first, then each connected circle in order until one yields a target.
	/// </summary>
	Thing SeekFightTargetInCircleOrConnectedCircles(Circle tcircle){
		Thing foundThing = SeekFightTargetInCircle(tcircle);
		if(foundThing == null){
			foreach(Circle ccircle in tcircle.connectedCircles){
				foundThing = SeekFightTargetInCircle(ccircle);
				if(foundThing != null){
					break;
				}
			}
		}
		return foundThing;
	}
	/// <summary>
	/// Only this circle is searched, and launchers never seek fight targets.
	/// </summary>
	void SeekFightTarget(){
		if(targetThing != null){
			return;
		}
		if(thingType.canAttack == 0){
			return;
		}
		if(IsMoving() == 1 && ignoreTargetSeekingUntilStop == 1){
			return;
		}
		//thingLauncher should not seek targets
		if(thingType.isThingLauncher == 1){
			return;
		}
		targetThing = SeekFightTargetInCircle(circle);
	}

	//----------
    //Mechanics
    //---------
	public Arrow CreateArrow(float offX, float offY, Thing shootingThing, Thing wasTransportingThing){
		// Spawns an arrow at this position aimed at the current targetThing. wasTransportingThing
		// is the launched thing, or null for an ordinary shot.
		Vector3 pos = new Vector3(transform.position.x + offX, transform.position.y + offY, 0);
		GameObject arrowGO = Instantiate(prefArrow, pos, Quaternion.identity) as GameObject;
		arrowGO.transform.SetParent(generateMap.thingsGroup.transform);
		Arrow arrow = arrowGO.GetComponent<Arrow>();
		// The arrow is registered in general.arrows only once.
		arrow.Init(thingType, circle, player, targetThing, shootingThing, wasTransportingThing);
		if(!general.arrows.Contains(arrow)){
			general.arrows.Add(arrow);
		}
		return arrow;
	}
	/// <summary>
	/// Releases the carried thing where it stands, with its collider back on, knockback cleared and
	/// no path. destroy 1 also destroys the carrier.
	/// </summary>
	public void UnLoadTransportingThing(int destroy){
		if(transportingThing != null){
			transportingThing.transportedBy = null;
			transportingThing.gameObject.GetComponent<CircleCollider2D>().enabled = true;
			transportingThing.beingKnockedBack = 0;
			transportingThing.StopAllMovements();
			transportingThing = null;
		}
		if(destroy == 1){
			DestroyDetailed(null, null, 1, 0);
		}
	}
	/// <summary>
	/// Returns 1 only for attackable things owned by a player other than tplayer.
	/// </summary>
	public int CanBeFoughtByPlayer(Player tplayer){
		if(tplayer == player){
			return 0;
		}
		if(thingType.canBeAttacked == 1){
			return 1;
		}
		return 0;
	}
	/// <summary>
	/// Subtracts tamount, then handles particles, knockback, flash, dealer XP and life steal,
	/// destruction, and the alarm that calls allies. ignoreVisualAndXpGain 1 skips the flash,
	/// particles and per-hit XP, and dontTargetDealingThing 1 skips the alarm.
	/// </summary>
	public void TakeDamage(float tamount, Thing dealingThing, int ignoreVisualAndXpGain, int dontTargetDealingThing,
	                       Vector2 knockingPos, float knockBackDistance){
		hp -= tamount;
		// Particles appear only in discovered circles, for melee hits that are not line attacks or
		// for damage with no dealer.
		if(circle.isDiscovered == 1 && ignoreVisualAndXpGain == 0){
			if(dealingThing != null && dealingThing.thingType.range <= general.meleeRange && dealingThing.thingType.lineAttackRadius <= 0){
				generateMap.CreateParticlesInWorld(currentPos, 1);
			}else if(dealingThing == null){
				generateMap.CreateParticlesInWorld(currentPos, 1);
			}
		}
		// Knockback is started only for a non-zero distance, pushing away from knockingPos.
		if(knockBackDistance != 0){
			GetKnockedBack(knockingPos, knockBackDistance);
		}
		if(ignoreVisualAndXpGain == 0){
			spriteRenderer.material = flashMaterial;
			removeFlashTimer = manageUI.flashDuration;
		}
		Player fraggingPlayer = null;
		if(dealingThing != null){
			fraggingPlayer = dealingThing.player;
			if(ignoreVisualAndXpGain == 0){
				dealingThing.GainXp(thingType.xpForFight);
			}
			// Life steal heals the dealer by damage × factor without a flash: 10 damage at 0.2
			// heals 2.
			if(dealingThing.thingType.lifeStealFactor != 0){
				dealingThing.GainHealth(tamount * dealingThing.thingType.lifeStealFactor, 1);
			}
		}
		// Code after the destroy still runs on this thing this frame; Unity destroys the object
		// only at the end of the frame, so only the hit that takes hp to 0 or below destroys it.
		if(hp <= 0 && hp + tamount > 0){
			if(dealingThing != null){
				dealingThing.GainXp(thingType.xpForFrag);
			}
			DestroyDetailed(fraggingPlayer, dealingThing, 1, 0);
		}
		// When another player's thing is hit by a dealer, its idle fighters in the circle target
		// the attacker if they can reach it or are already in range; otherwise they step aside.
		if(dealingThing != null && dontTargetDealingThing == 0 && player != general.players[1]){
			//call allies into action
			foreach(Thing tthing in circle.things){
				if(tthing.player == player){
					if(tthing.thingType.canAttack == 1 && tthing.thingType.isWorker == 0){
						if(tthing.targetThing == null){
							if(tthing.IsMoving() == 0 || tthing.ignoreTargetSeekingUntilStop == 0){
								if(tthing.CanMoveToPoint(dealingThing.transform.position.x, dealingThing.transform.position.y, 0) == 1
								   || Vector2.Distance(tthing.currentPos, dealingThing.currentPos) < tthing.thingType.range){
									tthing.targetThing = dealingThing;
								}else{
									tthing.MoveToRandomNearbyPoint();
								}
							}
						}
					}
				}
			}
		}
		UpdateHealthBar();
	}
	/// <summary>
	/// Adds tamount capped at the type's max hp; ignoreVisuals 1 skips the green flash.
	/// </summary>
	public void GainHealth(float tamount, int ignoreVisuals){
		if(ignoreVisuals == 0){
			spriteRenderer.material = flashHealMaterial;
			removeFlashTimer = manageUI.flashDuration;
		}

		hp += tamount;
		hp = Mathf.Min(hp, thingType.hp);
		UpdateHealthBar();
	}
	/// <summary>
	/// Sets a knockback target away from knockingPos, shortened on slow terrain and halved until
	/// the spot stays inside the circle and the same area. Immobile or carried things are not
	/// moved.
	/// </summary>
	public void GetKnockedBack(Vector2 knockingPos, float baseDistance){
		if(thingType.isMobile == 0){
			return;
		}
		if(transportedBy != null){
			return;
		}
		// The 0.05 s pause is set only while delayBeforeKnockback is above -0.5; it keeps falling
		// in Update otherwise, so a thing not pushed for about half a second is moved at once.
		if(delayBeforeKnockback > -0.5f){
			delayBeforeKnockback = 0.05f;
		}
		beingKnockedBack = 1;
		Vector2 dirVector = currentPos - knockingPos;
		// distance = factor × base × (1 − (1 − terrain speed)^1.5): base 2, factor 1 and terrain
		// speed 0.75 give 2 × 0.875 = 1.75. Terrain speed 1 or more gives the full distance.
		float knockbackDistance = (thingType.beingKnockbackedFactor * baseDistance) *
				Mathf.Min(1, 1 - Mathf.Pow(Mathf.Max(0, 1 - circle.terrainType.speedFactor), 1.5f));
		knockBackTargetPos = currentPos + (dirVector / dirVector.magnitude) * knockbackDistance;
		// Halving 1.75 gives 0.875, then 0.4375 and so on; at 0.05 or less the thing stays put.
		while(circle.PointIsInCircle(knockBackTargetPos.x, knockBackTargetPos.y, 0.5f) == 0
		      || circle.AreaWithPoint(knockBackTargetPos.x, knockBackTargetPos.y, 1) != currentCircleArea){
			knockbackDistance /= 2;
			knockBackTargetPos = currentPos + (dirVector / dirVector.magnitude) * knockbackDistance;
			if(knockbackDistance <= 0.05f){
				knockBackTargetPos = currentPos;
				break;
			}
		}
	}
	
	//-------------------
	//misc things
	//------------------
	void SetLayer(int layerNr){
		// Sets the layer on every child and on this object.
		Transform[] ts = GetComponentsInChildren<Transform>();
		foreach (Transform t in ts){
			t.gameObject.layer = layerNr;
		}
		gameObject.layer = layerNr;
	}
	/// <summary>
	/// Lower things draw in front: y 2.3 with no offset gives sorting order -23.
	/// </summary>
	void RefreshSortingOrder(){
		spriteRenderer.sortingOrder = Mathf.RoundToInt(-10 * (currentPos.y + thingType.sortOrderOffSet));
	}
	/// <summary>
	/// Only the human player's things discover their circle and its connected circles.
	/// </summary>
	public void DiscoverMyCircle(int ignoreThatItsDiscovered){
		if(circle != null){
			if(player == general.players[1]){
				circle.Discover(ignoreThatItsDiscovered);
				foreach(Circle tcircle in circle.connectedCircles){
					tcircle.Discover(ignoreThatItsDiscovered);
				}
			}
		}
	}
	public void HideVisual(){
		visualGroup.SetActive(false);
	}
	public void ShowVisual(){
		visualGroup.SetActive(true);
	}
	/// <summary>
	/// Hidden at full hp; otherwise the front bar is scaled by hp / max, so 30 of 120 hp gives a
	/// quarter of healthBarWithScale.
	/// </summary>
	public void UpdateHealthBar(){
		if(hp >= thingType.hp){
			healthBarGroup.SetActive(false);
		}else{
			healthBarGroup.SetActive(true);
			healthBarFront.transform.localScale = new Vector3(manageUI.healthBarWithScale * hp / thingType.hp, healthBarFront.transform.localScale.y, healthBarFront.transform.localScale.z);
		}
	}
	/// <summary>
	/// Shown only for selected things at least halfway to the next level, scaled by xp /
	/// xpToNextLevel.
	/// </summary>
	public void UpdateXpBar(){
		if(xp < thingType.xpToNextLevel/2 || selectedStatus == 0){
			xpBarGroup.SetActive(false);
		}else{
			xpBarGroup.SetActive(true);
			xpBarFront.transform.localScale = new Vector3(manageUI.xpBarWithScale * xp / thingType.xpToNextLevel, xpBarFront.transform.localScale.y, xpBarFront.transform.localScale.z);
		}
	}

	/// <summary>
	/// Tilts the sprite 15 degrees, keeping the current side when a shake is already running.
	/// </summary>
	public void StartShake(){
		float angle = 15;
		if(visualRotation == 0){//normal decided left or right
			if(Random.value < 0.5f){
				visualRotation = angle;
			}else{
				visualRotation = -angle;
			}
		}else{
			visualRotation = Mathf.Sign(visualRotation) * angle;
		}
	}
	/// <summary>
	/// The tilt shrinks by 10% per frame and snaps to 0 below 0.1 degrees, so a 15 degree shake
	/// settles in 48 frames.
	/// </summary>
	void TweenVisuals(){
		if(visualRotation != 0){
			visualRotation += -visualRotation * 0.1f;
			if(Mathf.Abs(visualRotation) < 0.1f){
				visualRotation = 0;
			}
			visual.transform.rotation = Quaternion.Euler(new Vector3(0, 0, visualRotation));
		}

		selectionCircleFlashTimer -= Time.deltaTime;
		// -999 marks the flash as already handled, so HideSelectionCircleFlash runs once per
		// flash.
		if(selectionCircleFlashTimer < 0 && selectionCircleFlashTimer != -999){
			selectionCircleFlashTimer = -999;
			HideSelectionCircleFlash();
		}
	}

	/// <summary>
	/// Shows the selection ring for 0.2 s as click feedback.
	/// </summary>
	public void ShowSelectionCircleFlash(){
		selectionCircle.SetActive(true);
		selectionCircleFlashTimer = 0.2f;
	}
	/// <summary>
	/// A selected thing keeps its ring after the flash.
	/// </summary>
	void HideSelectionCircleFlash(){
		if(selectedStatus == 0){
			selectionCircle.SetActive(false);
		}
	}

	/// <summary>
	/// Also ticks the damage and heal flash and restores the material once it expires.
	/// </summary>
	void DoubleClicksOnThis(){
		doubleClickTimer -= Time.deltaTime;
		removeFlashTimer -= Time.deltaTime;
		if(removeFlashTimer < 0 && removeFlashTimer != -999){
			removeFlashTimer = -999;
			spriteRenderer.material = defaultMaterial;
		}
	}

	/// <summary>
	/// Adds XP and, on reaching xpToNextLevel, replaces this thing with its next-level type.
	/// Returns 1 when that happens and 0 otherwise, and it does nothing for types without a next
	/// level.
	/// </summary>
	public int GainXp(int amount){
		if(thingType.nextLevelThingType == null){
			return 0;
		}

		// XP that arrives once the threshold is already reached is ignored.
		if(xp < thingType.xpToNextLevel){
			// The overflow past the threshold carries over: 5 XP at 8 of 10 leaves 3 for the new
			// thing.
			int looseOverFlow = Mathf.RoundToInt(Mathf.Max(0, amount - (thingType.xpToNextLevel - xp)));
			xp += amount;
			if(xp >= thingType.xpToNextLevel){
				if(general.levelDuration >= 2){
					generateMap.CreateParticlesInWorld(currentPos, 0);
					if(player == general.players[1]){
						manageSound.PlaySoundInWorld(manageSound.levelUpSound, currentPos);
					}
				}
				// Level-up effects and sound play only from 2 seconds into the level, and the
				// sound only for the human player.
				player.levelsGainedEver += 1;
				if(thingType.nextLevelThingType == null){
					hp = thingType.hp;
					xp = 0;
				}else{
					// The replacement takes over selection, boss status, extra lives, the XP
					// overflow and control groups before this thing is removed.
					Thing newThing = generateMap.CreateThing (currentPos.x, currentPos.y,
					                   thingType.nextLevelThingType, circle, player, wallPoint, 1);
					if(manageUI.selectedThings.Contains(thing)){
						manageUI.SelectAdd(newThing);
					}
					if(isBoss == 1){
						newThing.MakeBoss();
						isBoss = 0;
					}
					if(extraLives > 0){
						newThing.GetExtraLives(extraLives, transform.position);
					}
					if(looseOverFlow > 0){
						newThing.GainXp(looseOverFlow);
					}
					if(player == general.players[1]){
						manageUI.AddThingToControlGroupsWithThing(newThing, thing);
					}
					// Destroyed ignoring extra lives, because they were copied to the new thing.
					DestroySimple(null, 1);
				}
				return 1;
			}else{
				UpdateXpBar();
			}
		}
		return 0;
	}

	/// <summary>
	/// Applies poison and burn damage and counts down all three effect timers.
	/// </summary>
	public void UpdatePoisonsAndOthers(){
		float extraPanalty = 4;
		if(poisonDuration > 0){
			// Damage falls on about one frame in four at four times the rate, so the expected
			// damage matches dps. At 10 dps and 0.02 s frames, a quarter of frames deal 0.8.
			if(Random.Range(0f, extraPanalty) < 1){
				TakeDamage(poisonDps * extraPanalty * Time.deltaTime, lastThingThatAppliedPoison, 1, 1, Vector2.zero, 0);
			}
			
			poisonDuration -= Time.deltaTime;
			if(poisonDuration <= 0){
				RemovePoison();
			}
		}
		if(burnDuration > 0){
			if(Random.Range(0f, extraPanalty) < 1){
				TakeDamage(burnDps * extraPanalty * Time.deltaTime, lastThingThatAppliedBurn, 1, 1, Vector2.zero, 0);
			}
			burnDuration -= Time.deltaTime;
			if(burnDuration <= 0){
				RemoveBurn();
			}
		}
		if(freezeDuration > 0){
			freezeDuration -= Time.deltaTime;
			if(freezeDuration <= 0){
				RemoveFreeze();
			}
		}
	}
	/// <summary>
	/// Buildings are immune. Duration and dps each keep the larger of the old and new values, so a
	/// weak long poison and a strong short one combine.
	/// </summary>
	public void ApplyPoison(float tduration, float tdps, Thing dealingThing){
		if(thingType.isBuilding == 1){//buildings can't be debuffed
			return;
		}
		ShowPoisonVisual();
		poisonDuration = Mathf.Max(poisonDuration, tduration);
		poisonDps = Mathf.Max(poisonDps, tdps);
		if(dealingThing != null){
			lastThingThatAppliedPoison = dealingThing;
		}
	}
	/// <summary>
	/// Unlike poison, burn also applies to buildings.
	/// </summary>
	public void ApplyBurn(float tduration, float tdps, Thing dealingThing){
		ShowBurnVisual();
		burnDuration = Mathf.Max(burnDuration, tduration);
		// In water, burning lasts only 0.3 s.
		if(circle.terrainType.isWater == 1){
			burnDuration = 0.3f;
		}
		burnDps = Mathf.Max(burnDps, tdps);
		if(dealingThing != null){
			lastThingThatAppliedBurn = dealingThing;
		}
	}
	/// <summary>
	/// Keeps the longest duration and the strongest slow, where a smaller factor is slower.
	/// </summary>
	public void ApplyFreeze(float tduration, float tslowDown, Thing dealingThing){
		ShowFreezeVisual();
		freezeDuration = Mathf.Max(freezeDuration, tduration);
		freezeFactor = Mathf.Min(freezeFactor, tslowDown);
	}
	/// <summary>
	/// Re-shows the visuals for whatever effects the current fields hold.
	/// </summary>
	public void UpdateVisualsByFreezeEtc(){
		if(freezeFactor != 1){
			ShowFreezeVisual();
		}
		if(poisonDps != 0){
			ShowPoisonVisual();
		}
		if(burnDps != 0){
			ShowBurnVisual();
		}
	}
	public void RemoveBurn(){
		HideBurnVisual();
		burnDuration = 0;
		burnDps = 0;
	}
	public void RemovePoison(){
		HidePoisonVisual();
		poisonDuration = 0;
		poisonDps = 0;
	}
	public void RemoveFreeze(){
		HideFreezeVisual();
		freezeDuration = 0;
		freezeFactor = 1;
	}
	void ShowPoisonVisual(){
		spriteRenderer.color = manageUI.colorPoisoned;
	}
	void HidePoisonVisual(){
		spriteRenderer.color = defaultSpriteColor;
	}
	void ShowBurnVisual(){
		visualBurn.SetActive(true);
	}
	void HideBurnVisual(){
		visualBurn.SetActive(false);
	}
	void ShowFreezeVisual(){
		visualFreeze.SetActive(true);
	}
	/// <summary>
	/// Also restores the default sprite colour, the same tint that ShowPoisonVisual replaces.
	/// </summary>
	void HideFreezeVisual(){
		visualFreeze.SetActive(false);
		spriteRenderer.color = defaultSpriteColor;
	}
	/// <summary>
	/// Orders every own thing in tcircle whose groupId matches this type's rallyToMeGroupId to walk
	/// to this thing and ignore target seeking until it arrives.
	/// </summary>
	public void RallyThingsToMeFromCircle(Circle tcircle){
		foreach(Thing tthing in tcircle.things){
			if(tthing.player == player){
				if(tthing.thingType.groupId == thingType.rallyToMeGroupId){
					// Allies already moving under such a call keep it.
					if(tthing.ignoreTargetSeekingUntilStop == 0){
						tthing.ResetTargetThing();
						tthing.MoveToThing(thing);
						tthing.ignoreTargetSeekingUntilStop = 1;
					}
				}
			}
		}
	}
	/// <summary>
	/// Shows the boss marker and sets the flag; GainXp passes both on to the next level.
	/// </summary>
	public void MakeBoss(){
		bossFakeTextObject.SetActive(true);
		isBoss = 1;
	}
	/// <summary>
	/// Water hides the shadow and, for types with a water sprite, swaps to it; types without one
	/// keep their current sprite.
	/// </summary>
	void RefreshShadowAndSpriteFromTerrainType(){
		shadow.SetActive(false);
		if(circle.terrainType.isWater == 1 || thingType.canHaveShadow == 0){
			shadow.SetActive(false);
		}else{
			shadow.SetActive(true);
		}
		if(thingType.spriteWater != null){
			if(circle.terrainType.isWater == 1){
				spriteRenderer.sprite = thingType.spriteWater;
			}else{
				spriteRenderer.sprite = thingType.sprite;
			}
		}
	}
	/// <summary>
	/// Faces the sprite by horizontal direction; purely vertical movement keeps the last facing.
	/// </summary>
	void UpdateVisualWithNewSpeeds(){
		if(hspeed > 0){
			spriteRenderer.flipX = false;
		}
		if(hspeed < 0){
			spriteRenderer.flipX = true;
		}
	}
	/// <summary>
	/// Cross-fades only when the animator is not already in the wanted state, so animations are not
	/// restarted every frame.
	/// </summary>
	void UpdateAnimationWithSpeeds(){
		if(thingType.isMobile == 0){
			AnimatorStateInfo state = animator.GetCurrentAnimatorStateInfo(0);
			if(!state.IsName(thingType.nonMobileAnimation)){
				animator.CrossFade(thingType.nonMobileAnimation, 0f);
			}
		}else{
			if(hspeed == 0 && vspeed == 0){
				AnimatorStateInfo state = animator.GetCurrentAnimatorStateInfo(0);
				if(!state.IsName("Idle")){
					animator.CrossFade("Idle", 0f); //note: Idle will be the animation to play for no moving, make sure to put it under controller.States in Unity!
				}
			}else{
				if(!animator.GetCurrentAnimatorStateInfo(0).IsName("Moving")){
					animator.CrossFade(thingType.mobileAnimation, 0f); //note: Moving will be the animation to play for moving, make sure to put it under controller.States in Unity!
				}
			}
		}
	}

	/// <summary>
	/// Spawns a random content type at this position for the opener's player.
	/// </summary>
	void OpenAsMysteryBox(Player tplayer, Thing openingThing){
		if(tplayer == null){
			return;
		}
		// Each type in a shuffled list is accepted with chance 1/mysteryBoxRarity, and rarity -1
		// excludes it; if none passes, thingTypes[1] is used.
		List<ThingType> possibleThings = new List<ThingType>(manageContent.thingTypes);
		possibleThings = general.ListThingTypeShuffled(possibleThings);
		ThingType chosenThingType = manageContent.thingTypes[1];
		// Inside this loop, thingType is the loop variable, not this thing's field.
		foreach(ThingType thingType in possibleThings){
			if(thingType.mysteryBoxRarity != -1){
				if(Random.Range(0f, thingType.mysteryBoxRarity) <= 1){
					chosenThingType = thingType;
					break;
				}
			}
		}
		// Dummies and harvestables go to players[0] instead of the opener.
		if(chosenThingType.isDummy == 1 || chosenThingType.isHarvestable == 1){
			tplayer = general.players[0];
		}
		generateMap.CreateThing(currentPos.x, currentPos.y, chosenThingType, circle, tplayer, null, 1);
		general.manageSound.PlaySound(general.manageSound.createSound);
	}

	/// <summary>
	/// Things with an on-kill effect return 0, so splash skips them unless they are the direct
	/// target.
	/// </summary>
	public int ValidForSplashDamage(){
		if(thingType.effectOnFragger != -1){
			return 0;
		}
		return 1;
	}

	/// <summary>
	/// Plays on this thing's AudioSource unless sound is turned off.
	/// </summary>
	public void PlaySound(AudioClip clip){
		if(general.soundSetting == 0){
			return;
		}
		audioSource.clip = clip;
		audioSource.Play();
	}

	/// <summary>
	/// New human things may greet, and higher-level ones announce their level-up.
	/// </summary>
	void GreetWithTextBubble(){
		if(noTextBubblesDelay > 0){
			return;
		}
		if(player == general.players[1]){//only new allies can greet
			// Level 1 or lower non-wall things greet with a 10% chance.
			if(thingType.level <= 1){
				if(thingType.isWall == 0){
					if(Random.value < 0.1f){
						// Floor of Random.Range(0, 2.99) picks case 0, 1 or 2.
						switch(Mathf.RoundToInt(Mathf.Floor(Random.Range(0, 2.99f)))){
						case 0:
							manageUI.CreateTextBubble("Hi", gameObject);
							break;
						case 1:
							manageUI.CreateTextBubble("Hello", gameObject);
							break;
						case 2:
							manageUI.CreateTextBubble("Hello", gameObject);
							break;
						}
					}
				}
			}else{
				// Higher levels always speak, using the type's improvement text when it has one.
				string text = string.Empty;
				if(thingType.levelupImprovementText != string.Empty){
					text = "I have " + thingType.levelupImprovementText + "!";
				}else{
					text = "Level up!";
				}
				manageUI.CreateTextBubble(text, gameObject);
			}
		}
	}

	/// <summary>
	/// Shouts only in discovered circles, then silences most allies for 8 s.
	/// </summary>
	public void ScreamCharge(){
		if(noTextBubblesDelay > 0){
			return;
		}
		if(circle.isDiscovered <= 0){
			return;
		}
		switch(Mathf.RoundToInt(Mathf.Floor(Random.Range(0, 2.99f)))){
		case 0:
			manageUI.CreateTextBubble("Attack!", gameObject);
			break;
		case 1:
			manageUI.CreateTextBubble("Charge!", gameObject);
			break;
		case 2:
			manageUI.CreateTextBubble("Get em!", gameObject);
			break;
		}
		// Each ally, this one included, is silenced with 80% chance.
		SilenceAlliesTextsInCircle(8, 0.2f);
	}
	/// <summary>
	/// Shouts a retreat line, then silences most allies for 8 s.
	/// </summary>
	void ScreamRetreat(){
		if(noTextBubblesDelay > 0){
			return;
		}
		switch(Mathf.RoundToInt(Mathf.Floor(Random.Range(0, 2.99f)))){
		case 0:
			manageUI.CreateTextBubble("Run!", gameObject);
			break;
		case 1:
			manageUI.CreateTextBubble("Help!", gameObject);
			break;
		case 2:
			manageUI.CreateTextBubble("Retreat!", gameObject);
			break;
		}
		SilenceAlliesTextsInCircle(8, 0.2f);
	}
	/// <summary>
	/// Shouts that retreat is impossible and silences most allies for 15 s.
	/// </summary>
	void ScreamCantRetreat(){
		if(noTextBubblesDelay > 0){
			return;
		}
		switch(Mathf.RoundToInt(Mathf.Floor(Random.Range(0, 2.99f)))){
		case 0:
			manageUI.CreateTextBubble("Nowhere to run!", gameObject);
			break;
		case 1:
			manageUI.CreateTextBubble("Can't retreat!", gameObject);
			break;
		case 2:
			manageUI.CreateTextBubble("Can't escape!", gameObject);
			break;
		}
		SilenceAlliesTextsInCircle(15, 0.2f);
	}
	/// <summary>
	/// Two lines by floor of Random.Range(0, 1.99), then all allies are silenced for 8 s.
	/// </summary>
	public void ScreamPowerToName(){
		if(noTextBubblesDelay > 0){
			return;
		}
		switch(Mathf.RoundToInt(Mathf.Floor(Random.Range(0, 1.99f)))){
		case 0:
			manageUI.CreateTextBubble("Power to " + general.playerName, gameObject);
			break;
		case 1:
			manageUI.CreateTextBubble("This circle is yours now!", gameObject);
			break;
		}
		SilenceAlliesTextsInCircle(8, 0f);
	}
	/// <summary>
	/// Sets the silence on each own thing in this circle, skipping each with chance chanceToMiss.
	/// </summary>
	public void SilenceAlliesTextsInCircle(float duration, float chanceToMiss){
		foreach(Thing tthing in circle.things){
			if(tthing.player == player && Random.value >= chanceToMiss){
				tthing.noTextBubblesDelay = duration;
			}
		}
	}

	/// <summary>
	/// Rewards this altar's owner or circle when destroyedThing dies nearby. Type 0 shares XP, type
	/// 1 gives gold and type 2 gives diamonds, all scaled by the dead thing's max hp and
	/// multiplier.
	/// </summary>
	public void TriggerAltar(Thing destroyedThing, float multiplier){
		if(thingType.altarType == 0){
			// XP goes only to things that can still level up, excluding the dead thing; the count
			// is at least 1.
			int toGain = 0;
			for(int i = 0; i < circle.things.Count; i++){
				if(circle.things[i] != destroyedThing && circle.things[i].thingType.nextLevelThingType != null){
					toGain += 1;
				}
			}
			toGain = Mathf.Max(toGain, 1);
			// Each recipient gains ceil(0.1 + 0.1 × multiplier × hp / count): hp 100, multiplier 1
			// and 4 recipients give 3 each.
			int gain = Mathf.RoundToInt(Mathf.Ceil(0.1f + 0.1f * multiplier * destroyedThing.thingType.hp / toGain));
			for(int i = 0; i < circle.things.Count; i++){
				if(circle.things[i] != destroyedThing && circle.things[i].thingType.nextLevelThingType != null){
					circle.things[i].GainXp(gain);
				}
			}
			manageUI.CreateFlyingLabel(currentPos.x, currentPos.y + 0.5f, "+" + gain + " xp", manageUI.colorXp);
		}else if(thingType.altarType == 1){
			// Gold is ceil(0.1 + 0.025 × multiplier × hp), so 3 for hp 100, and the +0.1 keeps the
			// gain at least 1.
			int gain = Mathf.RoundToInt(Mathf.Ceil(0.1f + 0.025f * multiplier * destroyedThing.thingType.hp));
			player.resources[2] += gain;
			manageUI.CreateFlyingLabel(currentPos.x, currentPos.y + 0.5f, "+" + gain, manageContent.resourceTypes[2].color);
		}else if(thingType.altarType == 2){
			int gain = Mathf.RoundToInt(Mathf.Ceil(0.1f + 0.005f * multiplier * destroyedThing.thingType.hp));
			player.resources[3] += gain;
			manageUI.CreateFlyingLabel(currentPos.x, currentPos.y + 0.5f, "+" + gain, manageContent.resourceTypes[3].color);
		}
	}

	/// <summary>
	/// Removes the first type-0 orb to match the lost life.
	/// </summary>
	public void LooseExtraLife(){
		extraLives -= 1;
		for(int i=0; i<orbs.Count; i++){
			if(orbs[i].type == 0){
				orbs[i].Remove();
				orbs.RemoveAt(i);
				break;
			}
		}
	}
	/// <summary>
	/// Each extra life is backed by an orb created at pos.
	/// </summary>
	public void GetExtraLife(Vector3 pos){
		extraLives += 1;
		orbs.Add(generateMap.CreateOrb(thing, 0, pos));
	}
	public void GetExtraLives(int count, Vector3 pos){
		for(int i=0; i<count; i++){
			GetExtraLife(pos);
		}
	}

	/// <summary>
	/// currentPos caches the transform position; every move calls this, because distance checks
	/// read the cache.
	/// </summary>
	void UpdateCurrentPosAndAimMapPos(){
		currentPos = new Vector2(transform.position.x, transform.position.y);
	}
	/// <summary>
	/// Marks a player-chosen spot, so the wiggle leaves human units there.
	/// </summary>
	void SetCertainPos(Vector2 v2){
		certainPos = v2;
		certainPosIsSet = 1;
	}
	void UnSetCertainPos(){
		certainPosIsSet = 0;
	}
	/// <summary>
	/// Only wall types are set up: linked to twallPoint, without shadow or circle collider. They
	/// get the polygon collider and sprite for the wall point's circleAreaToSplit.
	/// </summary>
	void UpdateWallSpritesAndColliders(WallPoint twallPoint){
		if(thingType.isWall == 0){
			return;
		}else{
			wallPoint = twallPoint;
		}
		if(wallPoint == null){
			Debug.LogError("Is wall but wallpoint null!");
		}
		wallPoint.thing = thing;
		//sprites
		visual.transform.localScale = new Vector3(1f, 1f, 1f);
		shadow.SetActive(false);
		colliderCircle.enabled = false;
		// collidersPolygon needs one entry per area value, 0 to 3.
		collidersPolygon[wallPoint.circleAreaToSplit].enabled = true;
		switch(wallPoint.circleAreaToSplit){
		case 0:
			spriteRenderer.sprite = thingType.spriteSide;
			break;
		case 1:
			spriteRenderer.sprite = thingType.spriteTop;
			break;
		case 2:
			spriteRenderer.sprite = thingType.spriteSide;
			spriteRenderer.flipX = true;
			break;
		case 3:
			spriteRenderer.sprite = thingType.spriteBottom;
			break;
		}
	}
	/// <summary>
	/// Builds the tooltip text with inline colour tags, adding lines for each role and effect the
	/// thing has.
	/// </summary>
	public string GetDetailsString(){
		string text = thingType.name;
		// Descriptions appear for other players' things and for altars.
		if(player != general.players[1] || thingType.altarType >= 0){
			if(thingType.description != string.Empty){
				text = text + ". " + thingType.description;
			}
		}
		if(thingType.isWorker == 1){
			text += ". Gathers resources.";
			// A profit multiplier of 1.25 reads "Bonus resources: 25%"; 0.8 reads "Resource waste:
			// -20%".
			if(thingType.workerProfitMultiplier > 1){
				text = text + " <color=#7fcf20>Bonus resources: " + Mathf.RoundToInt(100 * (thingType.workerProfitMultiplier - 1)) + "%</color>";
			}
			if(thingType.workerProfitMultiplier < 1){
				text = text + " <color=#ff6c6c>Resource waste: " + Mathf.RoundToInt(100 * (thingType.workerProfitMultiplier - 1)) + "%</color>";
			}
		}
		if(thingType.circleRegenFactor != 1){
			text = text + ". <color=#7fcf20>Friends in circle heal " + (thingType.circleRegenFactor - 1) * 100 + "% faster</color>";
		}
		if(thingType.circleCoolDownFactor != 1){
			text = text + ". <color=#7fcf20>Friends in circle attack " + (1 - thingType.circleCoolDownFactor) * 100 + "% faster</color>";
		}
		if(thingType.canBeAttacked == 1){
			text = text + "\nHealth: " + Mathf.Ceil(hp) + " / " + thingType.hp;
			if(extraLives > 0){
				text = text + ", <color=#55ffc6>Extra Lives: " + extraLives + "</color>";
			}
			if(poisonDuration > 0){
				text = text + "<color=#ff6c6c>, Poisoned: -" + poisonDps + "</color>";
			}
			if(burnDuration > 0){
				text = text + "<color=#ff6c6c>, Burning: -" + burnDps + "</color>";
			}
			if(freezeDuration > 0){
				text = text + "<color=#6bbeee>, Frozen: " + Mathf.Round((1 - freezeFactor) * 100) + "%</color>";
			}
			if(thingType.canBeHealed <= 0 && thingType.isWall == 0){
				text += "<color=#ff6c6c>, can't be healed</color>";
			}
			if(thingType.unSpawnDelay > 0){
				text = text + "<color=#ff6c6c>, degrades in " + Mathf.RoundToInt(unSpawnDelay) + " seconds</color>";
			}
		}
		if(thingType.canAttack == 1){
			text = text + "\nDamage: " + Mathf.Ceil(thingType.damage);
			if(thingType.poisonDuration > 0){
				text = text + "<color=#7fcf20> +" + thingType.poisonDps + " poison damage (" + thingType.poisonDuration + " s)</color>";
			}
			if(thingType.burnDuration > 0){
				text = text + "<color=#7fcf20> +Burning damage: " + thingType.burnDps + " (for " + thingType.burnDuration + " s)</color>";
			}
			if(thingType.freezeDuration > 0){
				text = text + "<color=#6bbeee> +Freezing: " + Mathf.Round((1 - thingType.freezeFactor) * 100) + "% slow down (for " + thingType.freezeDuration + " s)</color>";
			}
			if(thingType.lifeStealFactor > 0){
				text = text + "<color=#7fcf20> +Lifesteal: " + Mathf.Round(thingType.lifeStealFactor * 100) + "%</color>";
			}
		}
		if(thingType.isHarvestable == 1){
			text += ("\n" + resourceAmountTotal + " " + thingType.resourceType.name);
		}
		if(thingType.nextLevelThingType != null){
			if(thingType.canAttack == 1 || thingType.canBeAttacked == 1){
				// The XP line turns green from halfway to the next level, the same point at which
				// UpdateXpBar shows the bar.
				if(xp < thingType.xpToNextLevel / 2){
					text += ("\nXp: " + xp + " / " + thingType.xpToNextLevel);
				}else{
					text += ("\n<color=#7fcf20>Xp: " + xp + " / " + thingType.xpToNextLevel + "</color>");
				}
			}
		}
		if(thingType.isDropOff == 1){
			text = text + "\nYou can bring resources here.";
			if(thingType.dropOffMultiplier > 1){
				text = text + " <color=#7fcf20>Bonus resources: " + Mathf.RoundToInt(100 * (thingType.dropOffMultiplier - 1)) + "%</color>";
			}
			if(thingType.dropOffMultiplier < 1){
				text = text + " <color=#ff6c6c>Resource waste: " + Mathf.RoundToInt(100 * (thingType.dropOffMultiplier - 1)) + "%</color>";
			}
		}
		if(thingType.nextLevelThingType != null){
			text = text + " Next level: " + thingType.nextLevelThingType.name;
			if(thingType.nextLevelThingType.levelupImprovementText != string.Empty){
				text = text + " <color=#7fcf20>(" + thingType.nextLevelThingType.levelupImprovementText + ")</color>";
			}
		}
		return text;
	}
}
