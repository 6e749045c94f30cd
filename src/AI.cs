/*
 * Drives the computer-controlled players. Once StarAIs has run, Update ticks one update timer per
 * player each frame; about once a second per player, it lowers that player's attack countdown and
 * runs the routine for its strategyId. The three timer lists line up with general.players by
 * position, so CleanLastGameAI must empty the previous game's entries and StarAIs must fill them
 * before Update indexes them. Only strategy 1 acts: it sends attackers from owned circles through
 * SendCircleToAttackCircle and counts each send in sentAttacks, a shared cap that a separate timer
 * lowers by one every removeOneSentAttackTimerMax seconds.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class AI : MonoBehaviour {

	public General general;
	public GenerateMap generateMap;
	public ManageContent manageContent;

	private float updateTimerMax;
	private float startDone;
	private float timeBeforeFirstAttack;
	private float attackFrequencyFactor;

	public int sentAttacks;
	public int maxAttacks;
	public float removeOneSentAttackTimer;
	public float removeOneSentAttackTimerMax;

	public List<float> aiUpdateTimers = new List<float>();
	public List<float> aiAttackTimers = new List<float>();
	public List<float> aiAttackTimerMaxs = new List<float>();

	void Awake() {
		this.general = this.GetComponent<General> ();
		this.generateMap = this.general.generateMap;
		this.manageContent = this.general.manageContent;
		this.updateTimerMax = 1;
		this.startDone = 0;
		this.timeBeforeFirstAttack = 250;
		this.attackFrequencyFactor = 1.5f;
		// -999 marks the decay timer as stopped; Update only counts it down while it holds any
		// other value.
		this.removeOneSentAttackTimer = -999;
		this.removeOneSentAttackTimerMax = 20;
	}

	public void CleanLastGameAI() {
		this.aiUpdateTimers.Clear ();
		this.aiAttackTimers.Clear ();
		this.aiAttackTimerMaxs.Clear ();
	}

	public void StarAIs() {
		this.startDone = 1;
		this.sentAttacks = 0;
		// E.g. difficulty 2.5 gives round(3.0) = 3 attacks in flight; difficulties at or below
		// difficultyLevelMultipliers[1] are held to one.
		this.maxAttacks = Mathf.RoundToInt (1.2f * this.general.difficulty);
		if (this.general.difficulty <= this.general.difficultyLevelMultipliers [1]) {
			this.maxAttacks = 1;
		}
		foreach (Player p in general.players) {


			// A random first delay in [0.1, 1) staggers the players so their AI ticks fall on
			// different frames.
			this.aiUpdateTimers.Add (UnityEngine.Random.Range (0.1f, this.updateTimerMax));
			this.aiAttackTimers.Add (0);
			this.aiAttackTimerMaxs.Add (0);

			switch (p.strategyId) {
			case 0:
				BasicPassiveAwake (p.id);

				break;
			case 1:
				BasicAgressiveAwake (p.id);
                
				break;
			case 2:
				BasicConvservativeAwake (p.id);

				break;
			default:
                
				break;
			}

		}
	}
	void Update() {
		if (this.startDone != 1) {
			return;
		}

		if (this.general.isPaused > 0) {
			return;
		}

		// Each expiry forgives one sent attack and restarts the wait while any remain; at zero the
		// timer returns to the -999 stop value.
		if (this.removeOneSentAttackTimer != -999) {
			this.removeOneSentAttackTimer -= Time.deltaTime;
			if (this.removeOneSentAttackTimer <= 0) {
				this.sentAttacks--;
				if (this.sentAttacks <= 0) {
					this.removeOneSentAttackTimer = -999;
					this.sentAttacks = 0;
				} else {
					this.removeOneSentAttackTimer = this.removeOneSentAttackTimerMax;
				}
			}

		}

		for (var i = 0; i < general.players.Count; i++) {
			aiUpdateTimers [i] -= Time.deltaTime;
			if (aiUpdateTimers [i] <= 0) {
				aiUpdateTimers [i] = updateTimerMax;
				// Attack countdowns drop by one whole second per tick, so they advance in 1-second
				// steps.
				aiAttackTimers [i] -= updateTimerMax;
				switch (general.players [i].strategyId) {
				case 0: //passive
                    
					break;
				case 1: //agressive
					BasicAgressiveUpdate (i);
                    
					break;
				case 2: //conservative
                    
					break;
				default:
                    
					break;
				}

			}
		}
	}

	void BasicPassiveAwake(int i) {
		this.aiAttackTimerMaxs [i] = -1;

	}
	void BasicAgressiveAwake(int i) {
		// Gives 67.5 to 135 seconds between attacks; e.g. Random.value 0.5 gives 45 × 1.5 × 1.5 =
		// 101.25.
		this.aiAttackTimerMaxs [i] = 45 * (1 + UnityEngine.Random.value) * this.attackFrequencyFactor;

	}
	void BasicConvservativeAwake(int i) {
		this.aiAttackTimerMaxs [i] = -1;

	}



	void BasicAgressiveUpdate(int i) {
		if (this.sentAttacks >= this.maxAttacks) {
			return;
		}
		// Grace period: difficulty 1 waits 250 seconds, and difficulty 2 or higher waits 250 / 2 =
		// 125.
		if (this.general.levelDuration <= this.timeBeforeFirstAttack / Mathf.Min(2, this.general.difficulty)) {
			return;
		}
		if (this.aiAttackTimers [i] > 0) {
			return;
		}
		this.aiAttackTimers [i] = this.aiAttackTimerMaxs [i];
		foreach (Circle c in this.general.circles) {
			if (UnityEngine.Random.value <= 0.5) {
				if (c.owner == this.general.players [i] && c != this.general.bossCircle && c.HasNoHostiles (this.general.players [i]) == 1 && c.HasPlayersThings (this.general.players [i]) == 1) {
					Circle attackCircle = c.ConnectedHostileEverDiscoveredCircleRandom ();
					if (attackCircle == null) {
						attackCircle = c.ConnectedFriendlyEverDiscoveredCircleRandom ();
					}
					if (attackCircle != null && attackCircle != this.general.bossCircle) {
						this.SendCircleToAttackCircle (c, attackCircle, this.general.players [i]);
						this.sentAttacks++;
						if (this.removeOneSentAttackTimer == -999) {
							this.removeOneSentAttackTimer = this.removeOneSentAttackTimerMax;
						}
						// The loop stops only once the count passes maxAttacks, so one call can
						// leave sentAttacks at maxAttacks + 1.
						if (this.sentAttacks > this.maxAttacks) {
							break;
						}
					}

				}

			}
		}

	}
	void SendCircleToAttackCircle(Circle c, Circle goToCircle, Player tplayer) {
		int affected = 0;
		foreach (Thing t in c.things) {
			if (t.player == tplayer && t.ignoreTargetSeekingUntilStop <= 0 && t.thingType.canAttack == 1) {
				if ((t.thingType.canWalkInWater == 1 && goToCircle.terrainType.isWater == 1) || (t.thingType.canWalkOnGround == 1 && goToCircle.terrainType.isGround == 1)) {

					t.ScreamCharge ();
					t.MoveToRandomPointInCircle (goToCircle);
					// While this flag stays set, the check above skips these units, so later sends
					// leave them on their current move.
					t.ignoreTargetSeekingUntilStop = 1;
					affected++;
				}
			}
		}
		//do event badge
		if (affected > 0) {
			// A badge is added only for targets owned by the player at index 1, more than 7 units
			// from the camera, and with no type-0 badge at that point yet.
			if (goToCircle.owner == this.general.players [1]) {
				if (this.general.manageUI.cameraMoves.DistanceFromV2Point (goToCircle.currentPos) > 7) {
					if (this.general.manageUI.EventBadgeOfTypeForPointExists (0, goToCircle.currentPos) <= 0) {
						this.general.manageUI.CreateEventBadge (0, goToCircle.currentPos);
					}
				}
			}
		}
	}

}
