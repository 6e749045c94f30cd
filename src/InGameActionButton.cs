/*
 * Drives one in-game action button. Init picks the icon, label, tooltip and fixed cost for one of
 * seven action types and binds the button to the thing it acts on. Update then enables or greys
 * out the button each unpaused frame, for the types that have a condition, based on the selection
 * and player 1's resources. Click carries out the action. Awake must run before Init, because it
 * resolves the managers and child text objects and fills the prices list with one zero per
 * resource type. Update and Click share the Can... checks, which return 1 or 0, so a button that
 * looks enabled runs the same test again when pressed.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using System; //Exceptions etc.

public class InGameActionButton : MonoBehaviour {
	/// <summary>
	/// Action code from 0 to 6, matching the list below. Init, Update and Click all switch on it,
	/// and a code outside that range gets no icon, text or action.
	/// </summary>
	public int type;

	/// <summary>
	/// Awake does not look this up; it reads its Image, so it has to be assigned on the object
	/// beforehand.
	/// </summary>
	public GameObject imageObject;
	public Image image;

	public GameObject textObject;
	public GameObject textShadowObject;
	public Text textShadow;
	public Text textComponent;

	public Button button;

	/// <summary>
	/// Init applies this as the background of the button's own image, after the type-specific
	/// setup.
	/// </summary>
	public Sprite buttonSprite;

	public string toolTip;
	public Thing owningThing;
	/// <summary>
	/// Cost per resource index, paid by player 1. Awake adds one zero per resource type, and Init
	/// or the repair calculation overwrite single entries, so the index checks in
	/// HasResourcesForThisAction stay within range.
	/// </summary>
	public List<int> prices = new List<int>();


	/*
	0:Back
	1:Unload
	2:Select cargo
	3:Drop extra lives
	4:Un-Build
	5:Repair
	6:Upgrade
	*/

	//Managers
	private GameObject manager;
	private General general;
	private ManageUI manageUI;
	private ManageContent manageContent;

	void Awake () {
		// The object is found by name, so the scene needs an object called Manager with a General
		// component. manageUI and manageContent are taken from General, not looked up separately.
		manager = GameObject.Find("Manager");
		general = manager.GetComponent<General>();
		manageUI = general.manageUI;
		manageContent = general.manageContent;

		// The label and its shadow are children named Text and TextShadow. Init copies the label
		// text into the shadow once the type is set.
		textObject = transform.FindChild("Text").gameObject;
		textShadowObject = transform.FindChild("TextShadow").gameObject;
		textComponent = textObject.GetComponent<Text>();
		textShadow = textShadowObject.GetComponent<Text>();
		image = imageObject.GetComponent<Image>();
		button = GetComponent<Button>();
		owningThing = null;

		for (int i=0; i<manageContent.resourceTypes.Count; i++) {
			prices.Add(0);
		}
	}
		
	public void Init (int ttype, Thing towningThing) {
		type = ttype;
		owningThing = towningThing;

		// A missing owner is only logged and Init keeps going. Types 5 and 6 read the owner's
		// thing type straight away, so they need a non-null owner.
		if (owningThing == null) {
			Debug.LogError("Actionbutton owningthing null");
		}

		switch(type) {
		case 0: //Back
			image.sprite = manageUI.backSprite;
			textComponent.text = "Back";
			toolTip = "Back to basic buttons";
			break;
		case 1: //Unload
			image.sprite = manageUI.unloadSprite;
			textComponent.text = "Unload";
			toolTip = "Drop the thing you are carring and destroy the cart";
			break;
		case 2: //Select cargo
			RefreshSelectCargoImage();
			textComponent.text = "Select Cargo";
			toolTip = "Select the thing that is being carried";
			break;
		case 3: //Drop extra lives
			image.sprite = manageUI.unloadSprite;
			// Only index 1 of the cost is set; every other entry keeps the zero from Awake.
			prices[1] = 5000;
			textComponent.text = "Drop Lives";
			toolTip = "All things in the circle will drop their extra lives on the ground.";
			toolTip += "\n" + manageContent.PricesString(prices);
			break;
		case 4: //Un-Build
			image.sprite = manageUI.deConstructSprite;
			textComponent.text = "Un-Build";
			toolTip = "Deconstructs this thing and claims some resources";
			break;
		case 5: //Repair
			image.sprite = manageUI.repairSprite;
			CalculateRepairPriceAndUpdateToolTip();
			textComponent.text = "Repair";
			break;
		case 6: //Upgrade
			image.sprite = owningThing.thingType.nextLevelThingType.sprite;
			// Upgrade costs 1000 of resource index 0, and its icon shows the sprite of the next
			// level's thing type.
			prices[0] = 1000;
			textComponent.text = "Upgrade";
			toolTip = "Upgrade to: " + owningThing.thingType.nextLevelThingType.name + "\n" + manageContent.PricesString(prices);
			break;
		}

		textShadow.text = textComponent.text;
		button.image.sprite = buttonSprite;
	}
	
	void Update () {
		if (general.isPaused != 0) {
			return;
		}

		// A square of side buttonSize centred on the button's position is tested against the
		// mouse, so the position is compared in screen pixels. For example, a button at (200, 100)
		// with buttonSize 40 covers x 180 to 220 and y 80 to 120, and the tooltip is anchored at
		// (180, 80).
		Rect buttonRect = new Rect(transform.position.x - 0.5f * manageUI.buttonSize, 
			transform.position.y - 0.5f * manageUI.buttonSize, 
			manageUI.buttonSize, 
			manageUI.buttonSize);

		if (buttonRect.Contains(Input.mousePosition)) {
			manageUI.ShowToolTip(transform.position.x - 0.5f * manageUI.buttonSize, 
				transform.position.y - 0.5f * manageUI.buttonSize, 
				toolTip);
		}

		// Only types 1, 2, 3, 5 and 6 have a condition here; Back and Un-Build keep their current
		// state. A disabled button is tinted gray and an enabled one is reset to white.
		switch(type) {
		case 1: //Unload
			if (manageUI.FirstSelectedTransportWithThing() != null) {
				button.interactable = true;
				image.color = Color.white;
			} else {
				button.interactable = false;
				image.color = Color.gray;
			}
			break;
		case 2: //Select cargo
			// The icon is refreshed every frame, so it follows the cargo as soon as the owner
			// picks up or drops a thing.
			RefreshSelectCargoImage();
			if (CanSelectCargo() == 1) {
				button.interactable = true;
				image.color = Color.white;
			} else {
				button.interactable = false;
				image.color = Color.gray;
			}
			break;
		case 3: //Drop extra lives
			if (CanDropExtraLives() == 1) {
				button.interactable = true;
				image.color = Color.white;
			} else {
				button.interactable = false;
				image.color = Color.gray;
			}
			break;
		case 5: //Repair
			// The price is recalculated every frame because the owner's hp, and with it the repair
			// price, can change while the button is shown.
			CalculateRepairPriceAndUpdateToolTip();
			if (CanRepair() == 1) {
				button.interactable = true;
				image.color = Color.white;
			} else {
				button.interactable = false;
				image.color = Color.gray;
			}
			break;
		case 6: //Upgrade
			if (CanUpgrade() == 1) {
				button.interactable = true;
				image.color = Color.white;
			} else {
				button.interactable = false;
				image.color = Color.gray;
			}
			break;
		}
	}
		
	public void Click () {
		if (general.isPaused != 0) {
			return;
		}

		general.manageSound.PlaySound(general.manageSound.clickSound);

		switch(type) {
		case 0: //Back
			manageUI.SwitchToButtonsGroup(0, null);
			manageUI.SelectRemoveAll();
			break;
		case 1: //Unload
			Thing thingUn = manageUI.FirstSelectedTransportWithThing();
			if (thingUn != null) {
				thingUn.UnLoadTransportingThing(1);
			}
			break;
		case 2: //Select cargo
			// The check runs again because the selection may have changed since the last Update.
			// The cargo then becomes the only selected thing.
			if (CanSelectCargo() == 1) {
				Thing transport = manageUI.FirstSelectedTransportWithThing();
				manageUI.SelectOnly(transport.transportingThing);
			}
			break;
		case 3: //Drop extra lives
			if (CanDropExtraLives() > 0) {
				// spent becomes 1 only if some thing in the owner's circle had at least one extra
				// life. The cost is therefore charged once per click, and not at all when nothing
				// dropped.
				int spent = 0;
				for (int i=0; i<owningThing.circle.things.Count; i++) {
					Thing otherThing = owningThing.circle.things[i];
					// The loop count is read from extraLives once at the start. Each pass removes
					// one life and spawns a thingTypes[67] thing at the same position, circle and
					// owner, so a thing with 3 extra lives spawns 3.
					for (int l=otherThing.extraLives; l>0; l--) {
						spent = 1;
						otherThing.LooseExtraLife();
						otherThing.generateMap.CreateThing(
							otherThing.currentPos.x, //x
							otherThing.currentPos.y, //y
							otherThing.manageContent.thingTypes[67], //Extra live
							otherThing.circle, //Circle
							otherThing.player, //Owner
							null, //Thing parent
							0
						);
					}
				}

				if (spent == 1) {
					general.SpendResourcesList(general.players[1], prices);
				}
			}
			break;
		case 4: //Un-Build
			// Un-Build needs no check or payment. It adds a fixed 300 to each of the first three
			// resources of player 1, whatever the thing's type.
			List<int> pricesDestroy = new List<int>();
			pricesDestroy.Add(300); //wood
			pricesDestroy.Add(300); //food
			pricesDestroy.Add(300); //gold
			general.players[1].resources[0] += pricesDestroy[0];  //wood
			general.players[1].resources[1] += pricesDestroy[1];  //food
			general.players[1].resources[2] += pricesDestroy[1];  //gold

			// The flying label gets one "name: amount " pair per non-zero entry, which gives three
			// pairs of 300 here.
			string stringSpent=string.Empty;
			for (int i=0; i<pricesDestroy.Count; i++) {
				if (pricesDestroy[i] != 0) {
					stringSpent += manageContent.resourceTypes[i].name +": " + pricesDestroy[i] + " ";
                }
			}
			manageUI.CreateFlyingLabel(owningThing.currentPos.x, owningThing.currentPos.y + 0.5f, 
				stringSpent, manageContent.resourceTypes[2].color); //2 is goldlike color

			// Particles are spawned before the thing is destroyed, while its position can still be
			// read.
			general.generateMap.CreateParticlesInWorld(owningThing.currentPos, 1);
			owningThing.DestroyDetailed(null, null, 1, 0);

			break;
		case 5: //Repair
			if (CanRepair() == 1) {
				general.SpendResourcesList(general.players[1], prices);
				// Heals the full missing amount, thingType.hp minus hp; for example, 60 for a
				// thing at 40 of 100.
				owningThing.GainHealth(owningThing.thingType.hp - owningThing.hp, 0);
			}
			break;
		case 6: //Upgrade
			Debug.Log("Ownignthing: " + owningThing.thingType.name);

			if (owningThing == null) {
				Debug.LogError("Owningthing null");
			}

			if (CanUpgrade() == 1) {
				general.SpendResourcesList(general.players[1], prices);
				// The thing is removed from the selection first. It then receives the XP still
				// missing to the next level, rounded up to a whole number.
				manageUI.SelectRemove(owningThing, 1);
				owningThing.GainXp(Mathf.RoundToInt(Mathf.Ceil(owningThing.thingType.xpToNextLevel - owningThing.xp)));
			}
			break;
		}
	}

	/// <summary>
	/// Shows the cargo's sprite when the owner carries something and otherwise the owner's own
	/// sprite. With no owner, the image is cleared.
	/// </summary>
	private void RefreshSelectCargoImage () {
		if (owningThing == null) {
			image.sprite = null;
		} else {
			if (owningThing.transportingThing == null) {
				image.sprite = owningThing.spriteRenderer.sprite;
			} else {
				image.sprite = owningThing.transportingThing.spriteRenderer.sprite;
			}
		}
	}

	/// <summary>
	/// Returns 1 when player 1 has at least the listed amount of every resource, and 0 otherwise.
	/// Zero prices always pass, so a cost-free action is always affordable.
	/// </summary>
	public int HasResourcesForThisAction () {
		for (int i=0; i<manageContent.resourceTypes.Count; i++) {
			if (general.players[1].resources[i] < prices[i]) {
				return 0;
			}
		}
		return 1;
	}

	/// <summary>
	/// Returns 1 only when a selected transport carries a thing owned by the same player as the
	/// transport.
	/// </summary>
	private int CanSelectCargo() {
		Thing thing = manageUI.FirstSelectedTransportWithThing();
		if (thing == null) {
			return 0;
		}
		if (thing.transportingThing == null) {
			return 0;
		}
		if (thing.transportingThing.player != thing.player) {
			return 0;
		}
		return 1;
	}

	private int CanDropExtraLives() {
		return HasResourcesForThisAction();
	}

	/// <summary>
	/// A thing at or above its type's hp cannot be repaired.
	/// </summary>
	private int CanRepair() {
		if (owningThing.hp >= owningThing.thingType.hp) {
			return 0;
		}
		return HasResourcesForThisAction();
	}

	private int CanUpgrade() {
		if (owningThing.thingType.nextLevelThingType == null) {
			return 0;
		}
		return HasResourcesForThisAction();
	}

	/// <summary>
	/// Each price is half the type's cost for that resource, scaled by the missing share of hp and
	/// rounded up. Type cost 200, max hp 100 and hp 40 give 0.5*200*60/100 = 60; cost 7 at hp 99
	/// gives 0.035, which rounds up to 1.
	/// </summary>
	private void CalculateRepairPriceAndUpdateToolTip ()  {
		toolTip = "Fixes all damage done to that thing.";
		string pricesString = manageContent.PricesString(prices);
		if (pricesString != string.Empty) {
			toolTip += "\n" + pricesString;
		}
		for (int i=0; i<manageContent.resourceTypes.Count; i++) {
			int newPrice = Mathf.RoundToInt(Mathf.Ceil(0.5f * owningThing.thingType.prices[i] * (owningThing.thingType.hp - owningThing.hp) / owningThing.thingType.hp));
			prices[i] = newPrice;
		}
	}

}
