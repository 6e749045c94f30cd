/*
 * Builds the game's static content tables at startup. It creates four resource types, 120
 * thing-type slots, 13 terrain types and two name pools. The thing types carry stats, prices,
 * loot, level-up chains and spawn lists, and each terrain carries the thing sets it spawns. Awake
 * fills these in a fixed order because each step reads what an earlier one wrote: thing types size
 * their price and loot lists from resourceTypes, terrain sets index into thingTypes, and the
 * mystery-box and XP passes read aiValue after SetAIValuesForCombatThingsThatDontHaveIt has filled
 * it in. Sprites come from this component's own serialized fields, while knockback, harvesting and
 * range scaling come from the General component on the object named "Manager". Entries are
 * addressed only by list position, so thing-type, terrain and resource indices act as ids
 * everywhere in this file.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

/// <summary>
/// Holds every content list as a public field and fills them once in Awake. Nothing in this class
/// removes entries afterwards, and the indexed assignments in each Create method assume the list
/// they fill was empty beforehand; any entry already present would shift every index by one.
/// </summary>
public class ManageContent : MonoBehaviour {

	/// <summary>
	/// Position is the thing-type id. CreateThingTypes appends 120 entries for ids 0 to 119 in
	/// order. Every cross-reference in this file (next levels, spawn lists, frag results, unlock
	/// requirements, terrain sets) uses these positions, so inserting or reordering entries
	/// silently redirects those references.
	/// </summary>
	public List<ThingType> thingTypes = new List<ThingType> ();

	/// <summary>
	/// Holds the same ThingType objects as thingTypes, sorted by uiOrder in
	/// AssembleThingTypesInUiOrder. It is a separate list, so the sort leaves thingTypes in id
	/// order. The elements are shared, so editing a field on an entry shows up through both lists.
	/// </summary>
	public List<ThingType> thingTypesInUiOrder = new List<ThingType> ();

	/// <summary>
	/// Position is the resource id, and it doubles as the slot in every ThingType prices and loots
	/// list: 0 Wood, 1 Food, 2 Gold, 3 Diamonds, as CreateResourceTypes sets them. For example,
	/// prices[1] = 150 means 150 Food.
	/// </summary>
	public List<ResourceType> resourceTypes = new List<ResourceType>();

	/// <summary>
	/// Name pools filled by CreateNames during Awake: 18 entries here and 19 in femaleNames. This
	/// class only appends to them.
	/// </summary>
	public List<string> maleNames = new List<string> ();
	public List<string> femaleNames = new List<string> ();

	/// <summary>
	/// Position is the terrain id, 0 to 12, from CreateTerrainTypes. Each entry keeps four parallel
	/// lists of spawnable thing sets, which AddThingTypeSetToTerrain extends together.
	/// </summary>
	public List<TerrainType> terrainTypes = new List<TerrainType> ();

	/// <summary>
	/// Awake overwrites any serialized value with 0.2 before CreateThingTypes runs. Every
	/// reSpawnDelay is therefore its base number times 0.2, fixed at assignment: the Tree's 240
	/// becomes 48 and Gold's 600 becomes 120.
	/// </summary>
	public  float respawnDelayMultiplier;
	
	/// <summary>
	/// Land sprites set on this component; CreateThingTypes copies them into the sprite,
	/// arrowSprite, ownerSprite and shadowSprite fields of the thing types. A field left empty here
	/// reaches the matching thing type as whatever this field holds.
	/// </summary>
	public Sprite workerSprite;
	public Sprite workerL2Sprite;

	public Sprite dustSprite;

	public Sprite knightSprite;
	public Sprite knightL2Sprite;
	public Sprite knightL3Sprite;
	public Sprite knightBossSprite;

	public Sprite guardSprite;
	public Sprite guardL2Sprite;
	public Sprite guardL3Sprite;
	public Sprite guardL4Sprite;

	public Sprite storeHouseSprite;
	public Sprite storeHouseL2Sprite;
	public Sprite storeHouseL3Sprite;

	public Sprite zombieSprite;
	public Sprite treeSprite;
	public Sprite berrieBushSprite;
	public Sprite blueBerrieBushSprite;

	/// <summary>
	/// Each wall tier has four sprites. CreateThingTypes puts the plain one in sprite and the other
	/// three in spriteTop, spriteSide and spriteBottom of the Wood Wall (92), Stone Wall (108) and
	/// Fine Wall (109).
	/// </summary>
	public Sprite wallWoodSprite;
	public Sprite wallWoodTopSprite;
	public Sprite wallWoodSideSprite;
	public Sprite wallWoodBottomSprite;
	public Sprite wallStoneSprite;
	public Sprite wallStoneTopSprite;
	public Sprite wallStoneSideSprite;
	public Sprite wallStoneBottomSprite;
	public Sprite wallFineSprite;
	public Sprite wallFineTopSprite;
	public Sprite wallFineSideSprite;
	public Sprite wallFineBottomSprite;

	public Sprite fishSprite;
	public Sprite goldSprite;

	public Sprite mermaidSprite;
	public Sprite archerSprite;
	public Sprite archerL2Sprite;
	public Sprite archerL3Sprite;
	/// <summary>
	/// Projectile shared through arrowSprite by the Archer, Master Archer, Tower, Mermaid archer,
	/// the three Horse Archers, the three Barracks, Archery Range and Stable tiers, and the
	/// Launcher.
	/// </summary>
	public Sprite arrowSprite;
	public Sprite throwingSpear;

	public Sprite healerSprite;
	public Sprite healerL2Sprite;
	public Sprite mermaidPriestSprite;

	public Sprite pumpkinSprite;
	public Sprite woodRubbleSprite;
	public Sprite golemSprite;
	public Sprite wizardSprite;
	public Sprite wizardL2Sprite;
	public Sprite wizardArrowSprite;

	public Sprite pureGoldSprite;

	public Sprite pumpkinManSprite;
	public Sprite pumpkinNecromancerSprite;

	public Sprite towerSprite;

	public Sprite goldFishSprite;

	public Sprite mermaidArcherSprite;
	public Sprite mermaidSpearmanSprite;
	public Sprite mermaidSpearmanArrowSprite;

	public Sprite mermaidLordSprite;

	public Sprite zombiePoisonSprite;

	public Sprite dragonSprite;
	public Sprite dragonL2Sprite;
	public Sprite dragonL3Sprite;
	public Sprite dragonArrowSprite;

	public Sprite necroMancerSprite;
	public Sprite necroMancerL2Sprite;
	public Sprite necroMancerL3Sprite;
	public Sprite necroArrowSprite;

	public Sprite dummySprite;
	public Sprite dummyL2Sprite;

	public Sprite circleRegenFactorerSprite;
	public Sprite circleCoolDownFactorerSprite;

	public Sprite diamondsSprite;

	/// <summary>
	/// sharpShooterArrow goes only to the Sharpshooter (25). boosterArrow is shared by the Circle
	/// healer (42), the Frenzy mage (43) and the Crawler minion (48).
	/// </summary>
	public Sprite sharpShooterArrow;
	public Sprite boosterArrow;

	public Sprite crawlerMotherSprite;
	public Sprite crawlerMinionSprite;
	public Sprite waveMinionSprite;
	public Sprite waverSprite;

	public Sprite diamondFishSprite;

	public Sprite horseArcherSprite;
	public Sprite horseArcherL2Sprite;
	public Sprite horseArcherL3Sprite;

	public Sprite axeThrowerSprite;
	public Sprite axeThrowerL2Sprite;
	public Sprite axeThrowerL3Sprite;
	public Sprite axeSprite;
	public Sprite axeSmallSprite;

	public Sprite goblinSprite;
	public Sprite goblinL2Sprite;
	public Sprite goblinL3Sprite;
	public Sprite goblinL4Sprite;
	public Sprite goblinKingSprite;
	public Sprite goblinHugeSprite;
	public Sprite circle100;
	/// <summary>
	/// circle200 becomes the Knight Boss's ownerSprite, next to its colliderRadius of 2.
	/// </summary>
	public Sprite circle200;

	public Sprite mysteryBoxSprite;
	public Sprite wheelBoxSprite;

	public Sprite altarOfXpSprite;
	public Sprite altarOfGoldSprite;
	public Sprite altarOfDiamondsSprite;

	public Sprite extraLifeOnAStickSprite;
	public Sprite lifeControlSprite;

	public Sprite ghostSprite;
	public Sprite ghostL2Sprite;
	public Sprite ghostL3Sprite;

	public Sprite campSprite;

	public Sprite mushroomRedSprite;
	public Sprite mushroomPurpleOrangeSprite;
	public Sprite mushroomBlueSprite;
	public Sprite mushroomPinkSprite;
	public Sprite mushroomOrangePurpleSprite;

	public Sprite vampireSprite;
	public Sprite vampireL2Sprite;
	public Sprite vampireL3Sprite;
	public Sprite vampireL4Sprite;
	public Sprite vampireL5Sprite;
	public Sprite vampireL6Sprite;

	public Sprite barracksSprite;
	public Sprite barracksL2Sprite;
	public Sprite barracksL3Sprite;

	public Sprite archeryRangeSprite;
	public Sprite archeryRangeL2Sprite;
	public Sprite archeryRangeL3Sprite;

	public Sprite stableSprite;
	public Sprite stableL2Sprite;
	public Sprite stableL3Sprite;

	public Sprite necroTowerSprite;
	public Sprite necroTowerL2Sprite;
	public Sprite necroTowerL3Sprite;

	public Sprite goblinHoleSprite;
	public Sprite goblinHoleL2Sprite;
	public Sprite goblinHoleL3Sprite;

	/// <summary>
	/// Five variants per ground look, numbered 0 to 4, copied into sprite0 to sprite4 of every
	/// terrain that shares the look. Grass serves terrains 0, 6 and 9; forest serves 3, 11 and 12;
	/// sand serves 2 and 10; snow serves 4 and 8. Water, jungle and wasteland each serve a single
	/// terrain.
	/// </summary>
	public Sprite terrainGrass4;
	public Sprite terrainGrass0;
	public Sprite terrainGrass1;
	public Sprite terrainGrass2;
	public Sprite terrainGrass3;
	public Sprite terrainForest4;
	public Sprite terrainForest0;
	public Sprite terrainForest1;
	public Sprite terrainForest2;
	public Sprite terrainForest3;
	public Sprite terrainJungle4;
	public Sprite terrainJungle0;
	public Sprite terrainJungle1;
	public Sprite terrainJungle2;
	public Sprite terrainJungle3;
	public Sprite terrainSand4;
	public Sprite terrainSand0;
	public Sprite terrainSand1;
	public Sprite terrainSand2;
	public Sprite terrainSand3;
	public Sprite terrainSnow4;
	public Sprite terrainSnow0;
	public Sprite terrainSnow1;
	public Sprite terrainSnow2;
	public Sprite terrainSnow3;
	public Sprite terrainWasteLand4;
	public Sprite terrainWasteLand0;
	public Sprite terrainWasteLand1;
	public Sprite terrainWasteLand2;
	public Sprite terrainWasteLand3;
	public Sprite terrainWater4;
	public Sprite terrainWater0;
	public Sprite terrainWater1;
	public Sprite terrainWater2;
	public Sprite terrainWater3;

	public Sprite circleBasicSprite;

	public Sprite shadowUnit;
	/// <summary>
	/// shadowTree becomes the Tree type's shadowSprite.
	/// </summary>
	public Sprite shadowTree;

	public Sprite launcherSprite;

	public Sprite swordSprite;

	// Water sprites

	public	Sprite workerSpriteWater;
	/// <summary>
	/// Water variants copied into ThingType.spriteWater. The Fish, Gold-Fish and Diamond fish types
	/// and the three wall tiers are given no spriteWater in CreateThingTypes.
	/// </summary>
	public	Sprite workerL2SpriteWater;
	
	public	Sprite knightSpriteWater;
	public	Sprite knightL2SpriteWater;
	public	Sprite knightL3SpriteWater;
	public	Sprite knightBossSpriteWater;

	public	Sprite guardSpriteWater;
	public Sprite guardL2SpriteWater;
	public Sprite guardL3SpriteWater;
	public Sprite guardL4SpriteWater;

	public Sprite storeHouseSpriteWater;
	public Sprite storeHouseL2SpriteWater;
	public Sprite storeHouseL3SpriteWater;

	public Sprite zombieSpriteWater;
	public Sprite treeSpriteWater;
	public Sprite berrieBushSpriteWater;
	public Sprite blueBerrieBushSpriteWater;

	public Sprite goldSpriteWater;
	
	public Sprite mermaidSpriteWater;
	public Sprite archerSpriteWater;
	public Sprite archerL2SpriteWater;
	public Sprite archerL3SpriteWater;
	
	public Sprite healerSpriteWater;
	public Sprite healerL2SpriteWater;
	
	public Sprite mermaidPriestSpriteWater;
	
	public Sprite pumpkinSpriteWater;
	public Sprite woodRubbleSpriteWater;
	public Sprite golemSpriteWater;
	public Sprite wizardSpriteWater;
	public Sprite wizardL2SpriteWater;
	
	public Sprite pureGoldSpriteWater;
	
	public Sprite pumpkinManSpriteWater;
	public Sprite pumpkinNecromancerSpriteWater;
	
	public Sprite towerSpriteWater;
	
	public Sprite mermaidArcherSpriteWater;
	public Sprite mermaidSpearmanSpriteWater;
	
	public Sprite mermaidLordSpriteWater;
	
	public Sprite zombiePoisonSpriteWater;
	
	public Sprite dragonSpriteWater;
	public Sprite dragonL2SpriteWater;
	public Sprite dragonL3SpriteWater;
	
	public Sprite necroMancerSpriteWater;
	public Sprite necroMancerL2SpriteWater;
	public Sprite necroMancerL3SpriteWater;
	
	public Sprite dummySpriteWater;
	public Sprite dummyL2SpriteWater;
	
	public Sprite circleRegenFactorerSpriteWater;
	public Sprite circleCoolDownFactorerSpriteWater;
	
	public Sprite diamondsSpriteWater;

	public Sprite crawlerMotherSpriteWater;
	public Sprite crawlerMinionSpriteWater;
	public Sprite waveMinionSpriteWater;
	public Sprite waverSpriteWater;

	public Sprite horseArcherSpriteWater;
	public Sprite horseArcherL2SpriteWater;
	public Sprite horseArcherL3SpriteWater;

	public Sprite axeThrowerSpriteWater;
	public Sprite axeThrowerL2SpriteWater;
	public Sprite axeThrowerL3SpriteWater;

	public Sprite goblinSpriteWater;
	public Sprite goblinL2SpriteWater;
	public Sprite goblinL3SpriteWater;
	public Sprite goblinL4SpriteWater;
	public Sprite goblinKingSpriteWater;
	public Sprite goblinHugeSpriteWater;

	public Sprite mysteryBoxSpriteWater;
	public Sprite wheelBoxSpriteWater;

	public Sprite altarOfXpSpriteWater;
	public Sprite altarOfGoldSpriteWater;
	public Sprite altarOfDiamondsSpriteWater;

	public Sprite extraLifeOnAStickSpriteWater;
	public Sprite lifeControlSpriteWater;

	public Sprite ghostSpriteWater;
	public Sprite ghostL2SpriteWater;
	public Sprite ghostL3SpriteWater;

	public Sprite campSpriteWater;

	public Sprite mushroomRedSpriteWater;
	public Sprite mushroomPurpleOrangeSpriteWater;
	public Sprite mushroomBlueSpriteWater;
	public Sprite mushroomPinkSpriteWater;
	public Sprite mushroomOrangePurpleSpriteWater;

	public Sprite vampireSpriteWater;
	public Sprite vampireL2SpriteWater;
	public Sprite vampireL3SpriteWater;
	public Sprite vampireL4SpriteWater;
	public Sprite vampireL5SpriteWater;
	public Sprite vampireL6SpriteWater;

	public Sprite barracksSpriteWater;
	public Sprite barracksL2SpriteWater;
	public Sprite barracksL3SpriteWater;

	public Sprite archeryRangeSpriteWater;
	public Sprite archeryRangeL2SpriteWater;
	public Sprite archeryRangeL3SpriteWater;

	public Sprite stableSpriteWater;
	public Sprite stableL2SpriteWater;
	public Sprite stableL3SpriteWater;

	public Sprite necroTowerSpriteWater;
	public Sprite necroTowerL2SpriteWater;
	public Sprite necroTowerL3SpriteWater;

	public Sprite goblinHoleSpriteWater;
	public Sprite goblinHoleL2SpriteWater;
	public Sprite goblinHoleL3SpriteWater;

	public Sprite launcherSpriteWater;

	public Sprite flagPoleWater;



	/// <summary>
	/// Any serialized values here are replaced in Awake by a lookup of the scene object named
	/// "Manager". The GenerateMap, General and ManageUI components are all read from that one
	/// object.
	/// </summary>
	public GameObject manager;
	public GenerateMap generateMap;
	public General general;
	public ManageUI manageUI;

	/// <summary>
	/// Runs all content setup in dependency order. It builds resources, then things, then the
	/// passes that read thing fields, then terrains (which index into things), then names. Unity
	/// calls Awake before any Start, so Start methods elsewhere in the scene find these lists
	/// already filled.
	/// </summary>
	void Awake () 
	{
		// GameObject.Find returns null when no active object has this name. The GetComponent calls
		// that follow would then throw, and none of the content below would be created.
		manager = GameObject.Find("Manager");
		generateMap = manager.GetComponent<GenerateMap>();
		general = manager.GetComponent<General>();
		manageUI = manager.GetComponent<ManageUI>();
		
		// Must stay ahead of CreateThingTypes, which multiplies each base delay by this value at
		// the moment it assigns it. Changing the multiplier after Awake does not update delays
		// that are already stored.
		respawnDelayMultiplier = 0.2f;
		
		// Resources come first because CreateThingTypes sizes each price, loot and loot-chance
		// list by resourceTypes.Count. Harvestable types also take their resourceType straight
		// from this list.
		CreateResourceTypes ();
		CreateThingTypes ();
		// Fills in aiValue wherever it is -1. The two passes after this read aiValue: the
		// mystery-box pass compares it with 150 and 25, and the XP pass halves it. Running this
		// later would let -1 reach both.
		SetAIValuesForCombatThingsThatDontHaveIt ();
		// Sets mysteryBoxRarity on every thing type, using the aiValue just settled.
		AdjustThingTypesInMystyeryBoxes ();
		// Reads only uiOrder, so it just needs to follow CreateThingTypes. Its place among the
		// other passes makes no difference.
		AssembleThingTypesInUiOrder ();
		// Fills xpForFight and xpForFrag wherever they are -1. The Frenzy mage's and Circle
		// healer's explicit 300 and the Poison Zombie's 70 are kept as set.
		CalculateThingXps ();
		// Builds the tooltip strings last among the thing passes, reading values set above,
		// including the resource names that PricesString looks up.
		CreateThingTexts ();
		
		// Terrain sets look up thingTypes by index. If this ran before CreateThingTypes, the List
		// indexer would throw ArgumentOutOfRangeException on the first set.
		CreateTerrainTypes ();
		CreateNames ();
	}

	/// <summary>
	/// Creates four resources, then names and colours them by index. The colour strings are handed
	/// to ManageUI.HexToColor.
	/// </summary>
	void CreateResourceTypes()
	{
		// Raising this count lengthens every price, loot and loot-chance list, because
		// CreateThingTypes sizes them from resourceTypes.Count. The names and colours below cover
		// only ids 0 to 3.
		int resourceTypesCount = 4;

		for (int i = 0; i < resourceTypesCount; i++)
		{
			// The constructor receives the loop index, so each resource's id matches its list
			// position.
			resourceTypes.Add (new ResourceType(i));
		}
		resourceTypes [0].name = "Wood";
		resourceTypes [0].color = ManageUI.HexToColor ("77b713");

		resourceTypes [1].name = "Food";
		resourceTypes [1].color = ManageUI.HexToColor ("ff8a22");

		resourceTypes [2].name = "Gold";
		resourceTypes [2].color = ManageUI.HexToColor ("e8bb07");

		resourceTypes [3].name = "Diamonds";
		resourceTypes [3].color = ManageUI.HexToColor("7fb8c0");
	}

	/// <summary>
	/// Appends one spawn set to a terrain by adding an entry to each of four parallel lists; the
	/// same position in all four lists describes one set. Nothing is checked: a terrainId of 13 or
	/// more, or a thingTypeId of 120 or more, makes the List indexer throw. The same thing type may
	/// be added more than once, and each call makes a separate set; terrain 0 gets Tree (1) twice,
	/// once with rarity 1 and once with rarity 12.
	/// </summary>
	void AddThingTypeSetToTerrain(int terrainId, int thingTypeId, float countMin, float countMax, float rarityOfThisSet)
	{
		// Stores the ThingType reference itself, not its id, so a terrain set keeps pointing at
		// whatever object sat at that index when this ran.
		terrainTypes [terrainId].thingTypes.Add (thingTypes [thingTypeId]);
		terrainTypes [terrainId].thingTypeCountMin.Add(countMin);
		terrainTypes [terrainId].thingTypeCountMax.Add(countMax);
		terrainTypes [terrainId].thingTypeRarityOnThisTerrain.Add(rarityOfThisSet);
	}

	/// <summary>
	/// Creates the 13 terrains, then for each one sets name, sprites, colour and the optional
	/// speed, water, AI-start, rarity and difficulty fields before adding its thing sets. A final
	/// pass supplies a darker colour for terrains that still lack one. Fields not assigned here
	/// keep whatever TerrainType starts them at.
	/// </summary>
	void CreateTerrainTypes()
	{
		// Must equal the number of terrain blocks below. The closing darkening loop iterates over
		// the same count.
		int terrainTypeCount = 13;

		for (int i = 0; i < terrainTypeCount; i++)
		{
			// All entries exist before any is configured, so terrainTypes[0] to terrainTypes[12]
			// are valid throughout. The nulls go straight to the TerrainType constructor, and the
			// sprites are assigned afterwards.
			terrainTypes.Add (new TerrainType(i, null, null, null, null, null));
		}

		// Sunny forest
		terrainTypes[0].name = "Sunny Forest";
		terrainTypes[0].sprite0 = terrainGrass0;
		terrainTypes[0].sprite1 = terrainGrass1;
		terrainTypes[0].sprite2 = terrainGrass2;
		terrainTypes[0].sprite3 = terrainGrass3;
		terrainTypes[0].sprite4 = terrainGrass4;
		// This terrain gets no colorDarker here, so the closing loop derives one from this colour.
		terrainTypes[0].color = ManageUI.HexToColor("849e21");
		// Normal tree forest
		AddThingTypeSetToTerrain(0, 1, 5, 5, 1);
		// Tree grove
		AddThingTypeSetToTerrain(0, 1, 5, 5, 12);
		// Berrie bushes
		AddThingTypeSetToTerrain(0, 17, 3, 5, 1);
		// Thing-type 4 is the Blue Berrie Bush and 40 the Training dummy. The dummy's count range
		// of 0 to 0.7 is stored as given; these counts are floats, not whole numbers.
		AddThingTypeSetToTerrain(0, 4, 0, 2, 1);
		AddThingTypeSetToTerrain(0, 40, 0, 0.7f, 1);
		// Mystery box
		AddThingTypeSetToTerrain(0, 62, 1, 1, 8);
		// Ids 62, 68 and 72 are the Mystery Box, Life Control and Camp, each added with a count of
		// exactly 1.
		AddThingTypeSetToTerrain(0, 68, 1, 1, 12);
		AddThingTypeSetToTerrain(0, 72, 1, 1, 12);
		// Mushrooms
		AddThingTypeSetToTerrain(0, 77, 1, 2, 6);
		// Mushroom ids 77 to 81 are Red, Blue, Pink, Weird and Odd. This exact block of counts and
		// rarities is repeated on terrains 3, 6, 7, 9 and 11, while terrain 12 uses larger counts
		// and lower rarity values.
		AddThingTypeSetToTerrain(0, 78, 1, 2, 7);
		AddThingTypeSetToTerrain(0, 79, 1, 3, 15);
		AddThingTypeSetToTerrain(0, 80, 1, 2, 30);
		AddThingTypeSetToTerrain(0, 81, 1, 2, 30);
	
		// Fish lake
		terrainTypes[1].name = "Fishy Lake";
		terrainTypes[1].sprite0 = terrainWater0;
		terrainTypes[1].sprite1 = terrainWater1;
		terrainTypes[1].sprite2 = terrainWater2;
		terrainTypes[1].sprite3 = terrainWater3;
		terrainTypes[1].sprite4 = terrainWater4;
		// Terrain 1 is the only one with isWater 1 and isGround 0. The thing types placed on it
		// include the ones marked canWalkOnGround 0: 11, 13, 16, 31, 32, 37 and 47.
		terrainTypes[1].speedFactor = 0.3f;
		terrainTypes[1].isWater = 1;
		terrainTypes[1].isGround = 0;
		terrainTypes[1].canBeAiStart = 0;
		// rarity is assigned on terrains 1 (1.25), 5 and 8 (1.5), 6 (4), 7 (2.5), 9 and 11 (3) and
		// 12 (30). The others keep TerrainType's own value.
		terrainTypes[1].rarity = 1.25f;
		terrainTypes[1].color = ManageUI.HexToColor("6edfd5");
		// Derived from the colour assigned just above, so the colour must be set first. Because
		// this sets colorDarker to a non-black value, the closing loop leaves this terrain alone.
		terrainTypes[1].colorDarker = ManageUI.DarkenRgb(terrainTypes[1].color, 0.2f);
		// Fish
		AddThingTypeSetToTerrain(1, 11, 4, 12, 1);
		// Gold-Fish (31) is added twice, with rarities 2 and 30. Then come the Diamond fish (52),
		// the mermaid kinds (13 Evil Mermaid, 16 Mermaid Priest, 32 Mermaid archer, 37 Mermaid
		// Spearman) and one Mermaid Lord (47).
		AddThingTypeSetToTerrain(1, 31, 1, 2, 2);
		AddThingTypeSetToTerrain(1, 31, 1, 2, 30);
		AddThingTypeSetToTerrain(1, 52, 1, 1, 20);
		AddThingTypeSetToTerrain(1, 13, 0, 5, 1);
		AddThingTypeSetToTerrain(1, 16, 0, 3, 1);
		AddThingTypeSetToTerrain(1, 32, 0, 8, 1);
		AddThingTypeSetToTerrain(1, 37, 0, 8, 1);
		AddThingTypeSetToTerrain(1, 47, 1, 1, 1);
		// Mystery box
		AddThingTypeSetToTerrain(1, 62, 2, 2, 8);
	
		// Sandy desert
		terrainTypes[2].name = "Sandy Desert";
		terrainTypes[2].sprite0 = terrainSand0;
		terrainTypes[2].sprite1 = terrainSand1;
		terrainTypes[2].sprite2 = terrainSand2;
		terrainTypes[2].sprite3 = terrainSand3;
		terrainTypes[2].sprite4 = terrainSand4;
		terrainTypes[2].speedFactor = 0.7f;
		terrainTypes[2].color = ManageUI.HexToColor("c69c6c");
		terrainTypes[2].colorDarker = ManageUI.DarkenRgb(terrainTypes[2].color, 0.25f);
		// Golds
		AddThingTypeSetToTerrain(2, 12, 1, 11, 1);
		AddThingTypeSetToTerrain(2, 12, 7, 7, 30);
		// Mystery Box
		AddThingTypeSetToTerrain(2, 62, 1, 1, 8);
		// Id 64 is the Altar of Experience. Among the terrains it appears only here.
		AddThingTypeSetToTerrain(2, 64, 1, 1, 10);
		AddThingTypeSetToTerrain(2, 68, 1, 1, 12);

		// Dark Forest
		terrainTypes[3].name = "Dark forest";
		terrainTypes[3].sprite0 = terrainForest0;
		terrainTypes[3].sprite1 = terrainForest1;
		terrainTypes[3].sprite2 = terrainForest2;
		terrainTypes[3].sprite3 = terrainForest3;
		terrainTypes[3].sprite4 = terrainForest4;
		// canBeAiStart is set to 0 on terrains 1, 3, 5, 6, 7, 8, 9 and 11. Terrains 0, 2, 4, 10
		// and 12 keep TerrainType's own value.
		terrainTypes[3].canBeAiStart = 0;
		terrainTypes[3].color = ManageUI.HexToColor("174f2e");
		// Normal tree forest
		AddThingTypeSetToTerrain(3, 1, 8, 12, 1);
		AddThingTypeSetToTerrain(3, 5, 0, 8, 1);
		AddThingTypeSetToTerrain(3, 93, 1, 2, 1);
		AddThingTypeSetToTerrain(3, 33, 0, 5, 1);
		AddThingTypeSetToTerrain(3, 69, 0, 4, 1);
		AddThingTypeSetToTerrain(3, 35, 0, 5, 1);
		AddThingTypeSetToTerrain(3, 44, 1, 3, 3);
		AddThingTypeSetToTerrain(3, 43, 0, 3, 1);
		// Mystery box
		AddThingTypeSetToTerrain(3, 62, 1, 1, 8);
		AddThingTypeSetToTerrain(3, 72, 1, 1, 12);
		// Mushrooms
		AddThingTypeSetToTerrain(3, 77, 1, 2, 6);
		AddThingTypeSetToTerrain(3, 78, 1, 2, 7);
		AddThingTypeSetToTerrain(3, 79, 1, 3, 15);
		AddThingTypeSetToTerrain(3, 80, 1, 2, 30);
		AddThingTypeSetToTerrain(3, 81, 1, 2, 30);
	
		// Winter is coming
		terrainTypes[4].name = "Winter is coming";
		terrainTypes[4].sprite0 = terrainSnow0;
		terrainTypes[4].sprite1 = terrainSnow1;
		terrainTypes[4].sprite2 = terrainSnow2;
		terrainTypes[4].sprite3 = terrainSnow3;
		terrainTypes[4].sprite4 = terrainSnow4;
		terrainTypes[4].color = ManageUI.HexToColor("cdd6dc");
		terrainTypes[4].colorDarker = ManageUI.DarkenRgb(terrainTypes[4].color, 0.25f);
		// Tree
		AddThingTypeSetToTerrain(4, 1, 3, 5, 1);
		// Tree grove
		AddThingTypeSetToTerrain(4, 1, 4, 4, 5);
		// Id 41 is the Better Dummy.
		AddThingTypeSetToTerrain(4, 41, 1, 2, 12);
		// Mystery box
		AddThingTypeSetToTerrain(4, 62, 1, 1, 8);
		AddThingTypeSetToTerrain(4, 68, 1, 1, 12);

		// Red plains
		terrainTypes[5].name = "Red plains";
		terrainTypes[5].sprite0 = terrainWasteLand0;
		terrainTypes[5].sprite1 = terrainWasteLand1;
		terrainTypes[5].sprite2 = terrainWasteLand2;
		terrainTypes[5].sprite3 = terrainWasteLand3;
		terrainTypes[5].sprite4 = terrainWasteLand4;
		terrainTypes[5].canBeAiStart = 0;
		// minCircleDifficultyToSpawnIn is assigned on terrains 5 (350), 12 (600), 9 (800), 8
		// (2600) and 7 (3100). The others keep TerrainType's own value.
		terrainTypes[5].minCircleDifficultyToSpawnIn = 350;
		terrainTypes[5].rarity = 1.5f;
		terrainTypes[5].speedFactor = 0.7f;
		terrainTypes[5].color = ManageUI.HexToColor("9c3414");
		// Red plains sets: Pure Gold (20) twice, Golem (6), Wizard (19), Red Dragon (34), Circle
		// healer (42) and Frenzy mage (43).
		AddThingTypeSetToTerrain(5, 20, 2, 8, 1);
		AddThingTypeSetToTerrain(5, 20, 5, 5, 4);
		AddThingTypeSetToTerrain(5, 6, 1, 3, 1);
		AddThingTypeSetToTerrain(5, 19, 1, 3, 1);
		AddThingTypeSetToTerrain(5, 34, 0, 5, 1);
		AddThingTypeSetToTerrain(5, 42, 0, 3, 1);
		AddThingTypeSetToTerrain(5, 43, 0, 2, 1);
		// Mystery box
		AddThingTypeSetToTerrain(5, 62, 1, 1, 8);
		// Altar of Diamonds
		AddThingTypeSetToTerrain(5, 66, 1, 1, 10);
		AddThingTypeSetToTerrain(5, 68, 1, 1, 12);

		// Pumpkin field
		terrainTypes[6].name = "Pumpkin field";
		terrainTypes[6].sprite0 = terrainGrass0;
		terrainTypes[6].sprite1 = terrainGrass1;
		terrainTypes[6].sprite2 = terrainGrass2;
		terrainTypes[6].sprite3 = terrainGrass3;
		terrainTypes[6].sprite4 = terrainGrass4;
		terrainTypes[6].color = ManageUI.HexToColor("1c6635");
		terrainTypes[6].canBeAiStart = 0;
		terrainTypes[6].rarity = 4;
		// Tree
		AddThingTypeSetToTerrain(6, 1, 0, 3, 1);
		// Pumpkins
		AddThingTypeSetToTerrain(6, 3, 3, 6, 1);
		// Farm (3), the pumpkin-sprite type, is what the Pumpkin necromancer (22) lists in
		// necromancyTargets, and its necromancyResult is Pumpkin-Man (21). All three spawn on this
		// terrain.
		AddThingTypeSetToTerrain(6, 21, 1, 3, 1);
		// Pumpkinman necromancer
		AddThingTypeSetToTerrain(6, 22, 0, 1, 1);
		AddThingTypeSetToTerrain(6, 42, 0, 2, 1);
		AddThingTypeSetToTerrain(6, 43, 0, 2, 1);
		// Mystery box
		AddThingTypeSetToTerrain(6, 62, 1, 1, 8);
		AddThingTypeSetToTerrain(6, 68, 1, 1, 12);
		AddThingTypeSetToTerrain(6, 72, 1, 1, 12);
		// Mushrooms
		AddThingTypeSetToTerrain(6, 77, 1, 2, 6);
		AddThingTypeSetToTerrain(6, 78, 1, 2, 7);
		AddThingTypeSetToTerrain(6, 79, 1, 3, 15);
		AddThingTypeSetToTerrain(6, 80, 1, 2, 30);
		AddThingTypeSetToTerrain(6, 81, 1, 2, 30);

		// Jungle lair
		terrainTypes[7].name = "Jungle lair";
		terrainTypes[7].sprite0 = terrainJungle0;
		terrainTypes[7].sprite1 = terrainJungle1;
		terrainTypes[7].sprite2 = terrainJungle2;
		terrainTypes[7].sprite3 = terrainJungle3;
		terrainTypes[7].sprite4 = terrainJungle4;
		terrainTypes[7].canBeAiStart = 0;
		terrainTypes[7].minCircleDifficultyToSpawnIn = 3100;
		terrainTypes[7].rarity = 2.5f;
		terrainTypes[7].color = ManageUI.HexToColor("497910");
		// Trees
		AddThingTypeSetToTerrain(7, 1, 7, 11, 1);
		AddThingTypeSetToTerrain(7, 4, 5, 7, 1);
		AddThingTypeSetToTerrain(7, 4, 10, 10, 25);
		AddThingTypeSetToTerrain(7, 49, 1, 3, 1);
		// Mystery box
		AddThingTypeSetToTerrain(7, 62, 1, 1, 8);
		AddThingTypeSetToTerrain(7, 68, 1, 1, 12);
		// Mushrooms
		AddThingTypeSetToTerrain(7, 77, 1, 2, 6);
		AddThingTypeSetToTerrain(7, 78, 1, 2, 7);
		AddThingTypeSetToTerrain(7, 79, 1, 3, 15);
		AddThingTypeSetToTerrain(7, 80, 1, 2, 30);
		AddThingTypeSetToTerrain(7, 81, 1, 2, 30);

		// Waving snow
		terrainTypes[8].name = "Waving snow";
		terrainTypes[8].sprite0 = terrainSnow0;
		terrainTypes[8].sprite1 = terrainSnow1;
		terrainTypes[8].sprite2 = terrainSnow2;
		terrainTypes[8].sprite3 = terrainSnow3;
		terrainTypes[8].sprite4 = terrainSnow4;
		terrainTypes[8].canBeAiStart = 0;
		terrainTypes[8].rarity = 1.5f;
		terrainTypes[8].minCircleDifficultyToSpawnIn = 2600;
		terrainTypes[8].color = ManageUI.HexToColor("cdd6dc");
		terrainTypes[8].colorDarker = ManageUI.DarkenRgb(terrainTypes[8].color, 0.25f);
		// Trees
		AddThingTypeSetToTerrain(8, 1, 3, 5, 1);
		// Trees
		AddThingTypeSetToTerrain(8, 1, 4, 4, 5);
		AddThingTypeSetToTerrain(8, 41, 0, 0.55f, 1);
		// Id 51 is the Waver; the Better Dummy (41) gets a count range of 0 to 0.55 here.
		AddThingTypeSetToTerrain(8, 51, 1, 2, 1);
		// Mystery box
		AddThingTypeSetToTerrain(8, 62, 1, 1, 8);
		AddThingTypeSetToTerrain(8, 68, 1, 1, 12);

		// Goblin Land
		terrainTypes[9].name = "Goblin Land";
		terrainTypes[9].sprite0 = terrainGrass0;
		terrainTypes[9].sprite1 = terrainGrass1;
		terrainTypes[9].sprite2 = terrainGrass2;
		terrainTypes[9].sprite3 = terrainGrass3;
		terrainTypes[9].sprite4 = terrainGrass4;
		terrainTypes[9].color = ManageUI.HexToColor("1c6635");
		terrainTypes[9].canBeAiStart = 0;
		terrainTypes[9].minCircleDifficultyToSpawnIn = 800;
		terrainTypes[9].rarity = 3;
		//Goblin hole
		AddThingTypeSetToTerrain(9, 105, 1, 3, 1);
		AddThingTypeSetToTerrain(9, 40, 0, 0.7f, 1);
		AddThingTypeSetToTerrain(9, 60, 0.3f, 1, 1);
		AddThingTypeSetToTerrain(9, 59, 5, 15, 1);
		AddThingTypeSetToTerrain(9, 91, 1, 2, 1);
		// Mystery box
		AddThingTypeSetToTerrain(9, 62, 1, 1, 8);
		AddThingTypeSetToTerrain(9, 65, 1, 1, 10);
		// Mushrooms
		AddThingTypeSetToTerrain(9, 77, 1, 2, 6);
		AddThingTypeSetToTerrain(9, 78, 1, 2, 7);
		AddThingTypeSetToTerrain(9, 79, 1, 3, 15);
		AddThingTypeSetToTerrain(9, 80, 1, 2, 30);
		AddThingTypeSetToTerrain(9, 81, 1, 2, 30);

		// Barbarian Desert
		terrainTypes [10].name = "Barbarian Desert";
		terrainTypes [10].sprite0 = terrainSand0;
		terrainTypes [10].sprite1 = terrainSand1;
		terrainTypes [10].sprite2 = terrainSand2;
		terrainTypes [10].sprite3 = terrainSand3;
		terrainTypes [10].sprite4 = terrainSand4;
		terrainTypes [10].speedFactor = 0.7f;
		// Terrain 10 is the only one given an aiFaction. Apart from its name, it repeats terrain
		// 2's sand settings and Gold sets and drops the Altar of Experience (64).
		terrainTypes [10].aiFaction = 1;
		terrainTypes [10].color = ManageUI.HexToColor ("c69c6c");
		terrainTypes [10].colorDarker = ManageUI.DarkenRgb (terrainTypes [10].color, 0.25f);
		// Golds
		AddThingTypeSetToTerrain (10, 12, 1, 11, 1);
		AddThingTypeSetToTerrain (10, 12, 7, 7, 30);
		// Mystery Box
		AddThingTypeSetToTerrain (10, 62, 1, 1, 8);
		AddThingTypeSetToTerrain (10, 68, 1, 1, 12);

		// Ghost Forest
		terrainTypes[11].name = "Ghost Forest";
		terrainTypes[11].sprite0 = terrainForest0;
		terrainTypes[11].sprite1 = terrainForest1;
		terrainTypes[11].sprite2 = terrainForest2;
		terrainTypes[11].sprite3 = terrainForest3;
		terrainTypes[11].sprite4 = terrainForest4;
		terrainTypes[11].canBeAiStart = 0;
		terrainTypes[11].color = ManageUI.HexToColor("174f2e");
		terrainTypes[11].rarity = 3;
		// Normal tree forest
		AddThingTypeSetToTerrain(11, 1, 8, 12, 1);
		AddThingTypeSetToTerrain(11, 5, 0, 4, 1);
		// Ghost
		AddThingTypeSetToTerrain(11, 69, 2, 9, 1);
		AddThingTypeSetToTerrain(11, 44, 1, 3, 3);
		// Mystery box
		AddThingTypeSetToTerrain(11, 62, 1, 1, 8);
		AddThingTypeSetToTerrain(11, 72, 1, 1, 12);
		// Mushrooms
		AddThingTypeSetToTerrain(11, 77, 1, 2, 6);
		AddThingTypeSetToTerrain(11, 78, 1, 2, 7);
		AddThingTypeSetToTerrain(11, 79, 1, 3, 15);
		AddThingTypeSetToTerrain(11, 80, 1, 2, 30);
		AddThingTypeSetToTerrain(11, 81, 1, 2, 30);

		// Mushroom Forest
		terrainTypes[12].name = "Mushroom Forest";
		terrainTypes[12].sprite0 = terrainForest0;
		terrainTypes[12].sprite1 = terrainForest1;
		terrainTypes[12].sprite2 = terrainForest2;
		terrainTypes[12].sprite3 = terrainForest3;
		terrainTypes[12].sprite4 = terrainForest4;
		terrainTypes[12].color = ManageUI.HexToColor("1c6635");
		// Repeats terrain 0's thing sets with forest sprites and a rarity of 30, and uses its own
		// mushroom block with higher counts.
		terrainTypes[12].rarity = 30;
		terrainTypes[12].minCircleDifficultyToSpawnIn = 600;
		// Normal tree forest
		AddThingTypeSetToTerrain(12, 1, 5, 5, 1);
		// Tree grove
		AddThingTypeSetToTerrain(12, 1, 5, 5, 12);
		// Berrie bushes
		AddThingTypeSetToTerrain(12, 17, 3, 5, 1);
		AddThingTypeSetToTerrain(12, 4, 0, 2, 1);
		AddThingTypeSetToTerrain(12, 40, 0, 0.7f, 1);
		// Mystery box
		AddThingTypeSetToTerrain(12, 62, 1, 1, 8);
		AddThingTypeSetToTerrain(12, 68, 1, 1, 12);
		AddThingTypeSetToTerrain(12, 72, 1, 1, 12);
		// A lot of mushrooms
		AddThingTypeSetToTerrain(12, 77, 3, 5, 1);
		AddThingTypeSetToTerrain(12, 78, 2, 5, 1);
		AddThingTypeSetToTerrain(12, 79, 1, 5, 1);
		AddThingTypeSetToTerrain(12, 80, 1, 4, 2);
		AddThingTypeSetToTerrain(12, 81, 1, 4, 2);
		
		// ======= END ADDING TERRAIN TYPE SPAWNING VALUES ========

		for (int i = 0; i < terrainTypeCount; i++)
		{
			// Darken color if it's not set
			if (terrainTypes[i].colorDarker == Color.black) 
			{
				// Fallback for terrains still holding Color.black. Terrains 0, 3, 5, 6, 7, 9, 11
				// and 12 get no colorDarker above, and this pass gives them one from the smaller
				// 0.1 amount, while terrains 1, 2, 4, 8 and 10 use 0.2 or 0.25 above. The test
				// depends on TerrainType starting colorDarker at Color.black.
				terrainTypes[i].colorDarker = ManageUI.DarkenRgb(terrainTypes[i].color, 0.1f);
			}
		}
	}

	/// <summary>
	/// Works in two phases. First it creates all 120 ThingType objects with zeroed per-resource
	/// lists. Then it configures each id in turn, so any type can reference a higher id (next
	/// level, spawn list, frag result) before that type is configured. Values read from General are
	/// sampled once here and stored in the types.
	/// </summary>
	void CreateThingTypes()
	{
		// Ids 8, 10 and 111 to 119 are never configured below. They keep only the constructor's
		// values and the zeroed lists, but they still pass through every later pass and appear in
		// thingTypesInUiOrder.
		int thingTypesCount = 120;

		// ========= START CREATING THING TYPES =========
		
		for (int i = 0; i < thingTypesCount; i++)
		{
			// The constructor receives the loop index, so a type's id matches its position in
			// thingTypes.
			thingTypes.Add (new ThingType(i));
			// Add empty lists
			for (int j = 0; j < resourceTypes.Count; j++)
			{
				// Adds one slot per resource, so prices[r], loots[r] and lootChances[r] all refer
				// to resourceTypes[r]. Prices and loots start at 0 and loot chances at 4. The
				// later assignments only overwrite slots and never add new ones.
				thingTypes[i].prices.Add(0);
				thingTypes[i].loots.Add(0);
				thingTypes[i].lootChances.Add(4);
			}
		}
		
		// Aka Worker
		thingTypes [0].name = "Worker";
		thingTypes [0].description = "Gathers resources";
		thingTypes [0].sprite	= workerSprite;
		thingTypes[0].spriteWater = workerSpriteWater;

		thingTypes [0].aiValue = 1;
		thingTypes [0].hp = 50;
		thingTypes [0].damage = 3;
		
		thingTypes [0].isMobile = 1;
		thingTypes [0].isWorker = 1;
		
		thingTypes [0].canAttack = 1;
		// Scaled by general.knockBackMultiplier as it stands during Awake. The Knight Boss (61)
		// and Huge Goblin (91) use plain values of 2 and 1.5, and the axe throwers (56, 57) use 0.
		thingTypes [0].knockBackDistance = 0.25f * general.knockBackMultiplier;
		thingTypes [0].canBeAttacked = 1;
		
		thingTypes [0].isBuildable = 1;
		// Slot 1 is Food, so the Worker's tooltip reads "Price: 200 Food ".
		thingTypes [0].prices [1] = 200;

		thingTypes [0].locked = 1;
		// thingTypes[2] already exists from the first loop even though it is configured later.
		// Most buildable units list the Storehouse here together with locked = 1.
		thingTypes [0].unlockRequirements.Add (thingTypes[2]);
		
		thingTypes [0].xpToNextLevel = 220;
		// Points the Worker (0) at the Master Worker (45). The target exists already, but its
		// fields are filled further down.
		thingTypes [0].nextLevelThingType = thingTypes [45];
		
		thingTypes [0].uiOrder = 1;
		
		// Tree
		thingTypes [1].name = "Tree";
		thingTypes [1].sprite = treeSprite;
		thingTypes[1].spriteWater = treeSpriteWater;
		thingTypes [1].shadowSprite = shadowTree;
		
		thingTypes [1].richnessValue = 10;

		thingTypes [1].isHarvestable = 1;
		thingTypes [1].resourceType = resourceTypes [0];
		thingTypes [1].resourceAmountTotal = 200;
		// When harvested out, the Tree points to Wood rubble (18), a slow wood source with 50 in
		// total.
		thingTypes [1].dropsThingType = thingTypes [18];
		// 240 × 0.2 = 48. The other trees, bushes, fish and gold use the same pattern: 120 gives
		// 24, 180 gives 36, 600 gives 120, 900 gives 180 and 1200 gives 240.
		thingTypes [1].reSpawnDelay = 240 * respawnDelayMultiplier;
		
		// Storehouse
		thingTypes [2].name = "Storehouse";
		thingTypes [2].description = "Needed for gathering resources";
		thingTypes [2].sprite	= storeHouseSprite;
		thingTypes[2].spriteWater = storeHouseSpriteWater;
		
		thingTypes [2].aiValue = 10;
		thingTypes [2].hp = 700;
		thingTypes [2].canBeAttacked = 1;
		thingTypes [2].isDropOff = 1;
		
		thingTypes [2].isBuildable = 1;
		// multiBuild 0 is set on the Storehouse, the three altars, Life Control and the Camp.
		thingTypes [2].multiBuild = 0;
		thingTypes [2].prices [0] = 50;
		
		thingTypes [2].isBuilding = 1;

		thingTypes [2].xpToNextLevel = 1000;
		// Storehouse chain 2 to 38 to 39. The drop-off multipliers of 1.1 and 1.3 appear in
		// tooltips as 10% and 30% bonus resources.
		thingTypes [2].nextLevelThingType = thingTypes [38];
		thingTypes [2].nonMobileAnimation = "Static";

		thingTypes [2].uiOrder = 0;
		
		// Farm 
		thingTypes [3].name = "Farm";
		thingTypes [3].description = "Can be harvested for food";
		thingTypes [3].sprite = pumpkinSprite;
		thingTypes[3].spriteWater = pumpkinSpriteWater;
		
		thingTypes [3].richnessValue = 10;

		thingTypes [3].isBuildable = 1;
		thingTypes [3].prices [0] = 200;
		thingTypes [3].hp = 50;
		
		thingTypes [3].isHarvestable = 1;
		thingTypes [3].resourceType = resourceTypes [1];
		thingTypes [3].resourceAmountTotal = 180;
		// Read from General once; changing harvestingMultiplier later leaves this stored 3 ×
		// multiplier as it was.
		thingTypes [3].resourceAmountPerHarvest = 3 * general.harvestingMultiplier;

		thingTypes [3].locked = 1;
		thingTypes [3].unlockRequirements.Add (thingTypes[2]);
		
		thingTypes [3].uiOrder = 2;
		
		// Blue rich bush
		thingTypes [4].name = "Blue Berrie Bush";
		thingTypes [4].description = "Fast food source";
		thingTypes [4].sprite = blueBerrieBushSprite;
		thingTypes[4].spriteWater = blueBerrieBushSpriteWater;
		
		thingTypes [4].richnessValue = 10;

		thingTypes [4].isHarvestable = 1;
		thingTypes [4].resourceType = resourceTypes [1];
		thingTypes [4].resourceAmountPerHarvest = 15 * general.harvestingMultiplier;
		thingTypes [4].resourceAmountTotal = 300;
		// The bush harvest sound list is also handed to the Fish (11), Berrie Bush (17), Gold-Fish
		// (31) and Diamond fish (52).
		thingTypes [4].harvestSoundList = general.manageSound.bushHarvestSounds;
		thingTypes [4].reSpawnDelay = 120 * respawnDelayMultiplier;
		
		// Zombie
		thingTypes [5].name = "Zombie";
		thingTypes [5].sprite = zombieSprite;
		thingTypes[5].spriteWater = zombieSpriteWater;
		thingTypes [5].aiValue = 15;
		thingTypes [5].isMobile = 1;
		thingTypes [5].speed = 0.015f;
		thingTypes [5].hp = 120;
		thingTypes [5].canAttack = 1;
		thingTypes [5].canBeAttacked = 1;
		thingTypes [5].iterateTimerMax = 10;
		thingTypes [5].loots [0] = 10;
		
		// The Zombie names itself as its fragCreateThingType; the Poison Zombie and both higher
		// Necromancers also name the Zombie (5).
		thingTypes [5].fragCreateThingType = thingTypes [5];
		// Any unSpawnDelay other than -1 excludes a type from mystery boxes. Because it is above
		// 0, the tooltip also adds "degrades in 200 seconds".
		thingTypes [5].unSpawnDelay = 200;
		
		// Golem
		thingTypes [6].name = "Golem";
		thingTypes [6].sprite = golemSprite;
		thingTypes[6].spriteWater = golemSpriteWater;
		thingTypes [6].aiValue = 90;
		thingTypes [6].isMobile = 1;
		thingTypes [6].speed = 0.015f;
		thingTypes [6].hp = 600;
		thingTypes [6].damage = 15;
		// Splash radius of 1.5, against the Wizard's 3 and the dragons' 2.
		thingTypes [6].splashRadius = 1.5f;
		thingTypes [6].canAttack = 1;
		thingTypes [6].canBeAttacked = 1;
		thingTypes [6].loots [2] = 20;
		
		// Guard 
		thingTypes [7].name = "Guard";
		thingTypes [7].description = "Basic hand-to-hand unit";
		thingTypes [7].sprite = guardSprite;
		thingTypes[7].spriteWater = guardSpriteWater;
		thingTypes [7].aiValue = 20;
		thingTypes [7].isMobile = 1;
		thingTypes [7].hp = 280;
		thingTypes [7].canAttack = 1;
		thingTypes [7].canBeAttacked = 1;
		thingTypes [7].isBuildable = 1;
		thingTypes [7].prices [1] = 150;
		thingTypes [7].loots [0] = 20;
		
		thingTypes [7].locked = 1;
		thingTypes [7].unlockRequirements.Add (thingTypes[2]);

		thingTypes [7].xpToNextLevel = 120;
		// Guard chain 7 to 26 to 27 to 46; the three Barracks tiers spawn 7, 26 and 27
		// respectively.
		thingTypes [7].nextLevelThingType = thingTypes [26];
		
		thingTypes [7].uiOrder = 3;

		// Knight (AKA Killer)
		thingTypes [9].name = "Knight";
		thingTypes [9].description = "Fast melee unit";
		thingTypes [9].sprite = knightSprite;
		thingTypes[9].spriteWater = knightSpriteWater;
		thingTypes [9].aiValue = 65;
		thingTypes [9].isMobile = 1;
		thingTypes [9].speed = 0.05f;
		thingTypes [9].hp = 500;
		thingTypes [9].damage = 12;
		thingTypes [9].canAttack = 1;
		thingTypes [9].canBeAttacked = 1;
		thingTypes [9].isBuildable = 1;
		thingTypes [9].prices [1] = 600;
		thingTypes [9].prices [2] = 300;
		
		thingTypes [9].locked = 1;
		thingTypes [9].unlockRequirements.Add (thingTypes[2]);

		thingTypes [9].xpToNextLevel = 300;
		// Knight chain 9 to 28 to 29. The Stable tiers spawn these knights alongside the matching
		// Horse Archer tier.
		thingTypes [9].nextLevelThingType = thingTypes [28];
		
		thingTypes [9].uiOrder = 6;

		// Fish
		thingTypes [11].name = "Fish";
		thingTypes [11].sprite	= fishSprite;
		
		thingTypes [11].richnessValue = 10;
		
		thingTypes [11].isHarvestable = 1;
		thingTypes [11].resourceType = resourceTypes [1];
		
		thingTypes [11].isMobile = 1;
		// canWalkOnGround 0 keeps this type out of mystery boxes.
		thingTypes [11].canWalkOnGround = 0;
		thingTypes [11].speed = 0.02f;
		thingTypes [11].harvestSoundList =  general.manageSound.bushHarvestSounds;

		thingTypes [11].reSpawnDelay = 240 * respawnDelayMultiplier;
		
		// Gold
		thingTypes [12].name = "Gold";
		thingTypes [12].sprite	= goldSprite;
		thingTypes[12].spriteWater = goldSpriteWater;
		
		thingTypes [12].richnessValue = 25;

		thingTypes [12].isHarvestable = 1;
		thingTypes [12].resourceType = resourceTypes [2];
		
		thingTypes [12].resourceAmountTotal = 200;
		thingTypes [12].resourceAmountPerHarvest = 2 * general.harvestingMultiplier;
		thingTypes [12].reSpawnDelay = 600 * respawnDelayMultiplier;
		
		// Evil Mermaid
		thingTypes [13].name = "Evil Mermaid";
		thingTypes [13].sprite = mermaidSprite;
		thingTypes[13].spriteWater = mermaidSpriteWater;
		thingTypes [13].aiValue = 22;
		thingTypes [13].isMobile = 1;
		thingTypes [13].speed = 0.1f;
		thingTypes [13].canWalkOnGround = 0;
		thingTypes [13].hp = 140;
		thingTypes [13].damage = 12;
		thingTypes [13].canAttack = 1;
		thingTypes [13].canBeAttacked = 1;
		thingTypes [13].loots [0] = 20;
		
		// Archer
		thingTypes [14].name = "Archer";
		thingTypes [14].description = "Very useful ranged unit";
		thingTypes [14].sprite = archerSprite;
		thingTypes[14].spriteWater = archerSpriteWater;
		thingTypes [14].aiValue = 20;
		thingTypes [14].isMobile = 1;
		thingTypes [14].hp = 40;
		// Range equals one circle's size in nodes, read from General at this point. The Crawler
		// minion and the goblin spearmen use half of it; for example, a circle size of 10 nodes
		// gives them 5.
		thingTypes [14].range = general.circleSizeInNodes;
		thingTypes [14].knockBackDistance = 0.25f * general.knockBackMultiplier;
		thingTypes [14].arrowSprite = arrowSprite;
		thingTypes [14].canAttack = 1;
		thingTypes [14].canBeAttacked = 1;
		thingTypes [14].isBuildable = 1;
		thingTypes [14].prices [0] = 100;
		thingTypes [14].prices [1] = 100;
		
		thingTypes [14].locked = 1;
		thingTypes [14].unlockRequirements.Add (thingTypes[2]);

		// Archer chain 14 to 24 to 25. Archery Range tiers spawn 14, 24 and 25, each paired with
		// an axe-thrower tier.
		thingTypes [14].nextLevelThingType = thingTypes [24];

		thingTypes [14].uiOrder = 4;
		
		
		// Healer (AKA monk)
		thingTypes [15].name = "Healer";
		thingTypes [15].description = "Heals units and buildings. Heals faster when no hostiles are nearby.";
		thingTypes [15].sprite = healerSprite;
		thingTypes [15].spriteWater = healerSpriteWater;
		thingTypes [15].aiValue = 30;
		thingTypes [15].isMobile = 1;
		thingTypes [15].hp = 400;
		thingTypes [15].damage = 3;
		// healAmount is also set on the Mermaid Priest (15), Master Healer (50) and Waver (300).
		thingTypes [15].healAmount = 30;
		thingTypes [15].canAttack = 1;
		thingTypes [15].canBeAttacked = 1;
		thingTypes [15].isBuildable = 1;
		thingTypes [15].prices [1] = 100;
		thingTypes [15].prices [2] = 500;
		
		thingTypes [15].locked = 1;
		thingTypes [15].unlockRequirements.Add (thingTypes[2]);

		thingTypes [15].xpToNextLevel = 350;
		thingTypes [15].nextLevelThingType = thingTypes [36];
		
		thingTypes [15].uiOrder = 7;
		
		
		// Mermaid Priest
		thingTypes [16].name = "Mermaid Priest";
		thingTypes [16].description = "Heals wounded units.";
		thingTypes [16].sprite = mermaidPriestSprite;
		thingTypes[16].spriteWater = mermaidPriestSpriteWater;
		thingTypes [16].aiValue = 40;
		thingTypes [16].isMobile = 1;
		thingTypes [16].speed = 0.1f;
		thingTypes [16].canWalkOnGround = 0;
		thingTypes [16].hp = 160;
		thingTypes [16].healAmount = 15;
		thingTypes [16].canAttack = 1;
		thingTypes [16].canBeAttacked = 1;
		thingTypes [16].loots [0] = 20;
		
		// Berrie Bush
		thingTypes [17].name = "Berrie Bush";
		thingTypes [17].sprite = berrieBushSprite;
		thingTypes[17].spriteWater = berrieBushSpriteWater;
		
		thingTypes [17].richnessValue = 10;
		
		thingTypes [17].isHarvestable = 1;
		thingTypes [17].resourceAmountPerHarvest = 10 * general.harvestingMultiplier;
		thingTypes [17].resourceType = resourceTypes [1];
		thingTypes [17].harvestSoundList = general.manageSound.bushHarvestSounds ;
		thingTypes [17].reSpawnDelay = 180 * respawnDelayMultiplier;
		
		// Wood rubble
		thingTypes [18].name = "Wood rubble";
		thingTypes [18].description = "Very slow wood source";
		thingTypes [18].sprite = woodRubbleSprite;
		thingTypes[18].spriteWater = woodRubbleSpriteWater;

		thingTypes [18].richnessValue = 2;

		thingTypes [18].isHarvestable = 1;
		thingTypes [18].resourceAmountPerHarvest = 1 * general.harvestingMultiplier;
		thingTypes [18].resourceAmountTotal = 50;
		thingTypes [18].resourceType = resourceTypes [0];
		thingTypes [18].nonMobileAnimation = "Static";
		
		// Wizard (AKA Admin)
		thingTypes [19].name = "Wizard";
		thingTypes [19].description = "Ranged unit with splash damage";
		thingTypes [19].sprite = wizardSprite;
		thingTypes[19].spriteWater = wizardSpriteWater;
		thingTypes [19].aiValue = 200;
		thingTypes [19].isMobile = 1;
		thingTypes [19].hp = 400;
		thingTypes [19].damage = 35;
		thingTypes [19].knockBackDistance = 0.25f * general.knockBackMultiplier;
		thingTypes [19].coolDown = 1.5f;
		thingTypes [19].splashRadius = 3f;
		thingTypes [19].range = general.circleSizeInNodes;
		thingTypes [19].arrowSprite = wizardArrowSprite;
		thingTypes [19].canAttack = 1;
		thingTypes [19].canBeAttacked = 1;
		thingTypes [19].isBuildable = 1;
		// Slot 2 is Gold, so this costs 4000 Gold and nothing else.
		thingTypes [19].prices [2] = 4000;
		
		thingTypes [19].locked = 1;
		thingTypes [19].unlockRequirements.Add (thingTypes[2]);

		thingTypes [19].xpToNextLevel = 3000;
		thingTypes [19].nextLevelThingType = thingTypes [30];
	
		thingTypes [19].uiOrder = 9;

		// Pure Gold
		thingTypes [20].name = "Pure Gold";
		thingTypes [20].description = "High quality gold source";
		thingTypes [20].sprite = pureGoldSprite;
		thingTypes[20].spriteWater = pureGoldSpriteWater;
		
		thingTypes [20].richnessValue = 70;

		thingTypes [20].isHarvestable = 1;
		thingTypes [20].resourceType = resourceTypes [2];
		
		thingTypes [20].resourceAmountTotal = 400;
		thingTypes [20].resourceAmountPerHarvest = 10 * general.harvestingMultiplier;
		thingTypes [20].reSpawnDelay = 600 * respawnDelayMultiplier;

		// Pumpkin-Man
		thingTypes [21].name = "Pumpkin-Man";
		thingTypes [21].description = "Born from pumpkins";
		thingTypes [21].sprite = pumpkinManSprite;
		thingTypes[21].spriteWater = pumpkinManSpriteWater;
		thingTypes [21].aiValue = 20;
		thingTypes [21].isMobile = 1;
		thingTypes [21].hp = 200;
		thingTypes [21].canAttack = 1;
		thingTypes [21].canBeAttacked = 1;
		thingTypes [21].isBuildable = 0;
		thingTypes [21].loots [1] = 20;

		// Pumpkin necromancer
		thingTypes [22].name = "Pumpkin necromancer";
		thingTypes [22].description = "Commands over the pumpkin people";
		thingTypes [22].sprite = pumpkinNecromancerSprite;
		thingTypes[22].spriteWater = pumpkinNecromancerSpriteWater;
		thingTypes [22].aiValue = 50;
		thingTypes [22].nonFightActivityCoolDown = 30;
		thingTypes [22].isMobile = 1;
		thingTypes [22].hp = 150;
		thingTypes [22].speed = 0.015f;
		thingTypes [22].canAttack = 1;
		thingTypes [22].canBeAttacked = 1;
		thingTypes [22].isBuildable = 0;
		thingTypes [22].loots [1] = 100;
		
		// This block drives the necromancy fields: targets are Farms (3) and the result is two
		// Pumpkin-Men (21).
		thingTypes [22].isNecromancer = 1;
		thingTypes [22].necromancyResult = thingTypes [21];
		thingTypes [22].necromancyResultsNr = 2;
		thingTypes [22].necromancyTargets.Add (thingTypes [3]);
		
		// Tower
		thingTypes [23].name = "Tower";
		thingTypes [23].description = "Defensive building. You automatically get one in every new circle you obtain";
		thingTypes [23].sprite = towerSprite;
		thingTypes[23].spriteWater = towerSpriteWater;
		thingTypes [23].aiValue = 20;
		thingTypes [23].hp = 250;
		thingTypes [23].damage = 10;
		thingTypes [23].knockBackDistance = 0.25f * general.knockBackMultiplier;
		thingTypes [23].isBuilding = 1;
		// Also marked isBuildable 0. Its prices are still filled in, and PricesString shows them
		// in the tooltip whatever isBuildable holds.
		thingTypes [23].isAutoSpawnThing = 1;
		thingTypes [23].range = general.circleSizeInNodes;
		thingTypes [23].arrowSprite = arrowSprite;
		thingTypes [23].canAttack = 1;
		thingTypes [23].canBeAttacked = 1;
		thingTypes [23].isBuildable = 0;
		thingTypes [23].prices [0] = 200;
		thingTypes [23].prices [2] = 200;
		thingTypes [23].nonMobileAnimation = "Static";
		
		// Master Archer
		thingTypes [24].name = "Master Archer";
		thingTypes [24].description = "Archer who has got some practice";
		thingTypes [24].sprite = archerL2Sprite;
		thingTypes[24].spriteWater = archerL2SpriteWater;
		thingTypes [24].aiValue = 50;
		thingTypes [24].level = 2;
		thingTypes [24].isMobile = 1;
		thingTypes [24].hp = 300;
		thingTypes [24].damage = 10;
		thingTypes [24].knockBackDistance = 0.25f * general.knockBackMultiplier;
		thingTypes [24].range = general.circleSizeInNodes;
		thingTypes [24].arrowSprite = arrowSprite;
		thingTypes [24].canAttack = 1;
		thingTypes [24].canBeAttacked = 1;
		thingTypes [24].loots [1] = 100;

		thingTypes [24].xpToNextLevel = 500;
		thingTypes [24].nextLevelThingType = thingTypes [25];
		
		// Sharpshooter
		thingTypes [25].name = "Sharpshooter";
		thingTypes [25].description = "Ultimate archer";
		thingTypes [25].sprite = archerL3Sprite;
		thingTypes[25].spriteWater = archerL3SpriteWater;
		thingTypes [25].aiValue = 250;
		thingTypes [25].level = 3;
		thingTypes [25].isMobile = 1;
		thingTypes [25].hp = 500;
		thingTypes [25].damage = 30;
		thingTypes [25].knockBackDistance = 0.25f * general.knockBackMultiplier;
		thingTypes [25].range = general.circleSizeInNodes;
		thingTypes [25].arrowSprite = sharpShooterArrow;
		thingTypes [25].canAttack = 1;
		thingTypes [25].canBeAttacked = 1;
		thingTypes [25].loots [1] = 50;

		thingTypes [25].xpToNextLevel = 500;
		
		// Big Guard
		thingTypes [26].name = "Big Guard";
		thingTypes [26].description = "Experienced guard";
		thingTypes [26].sprite = guardL2Sprite;
		thingTypes[26].spriteWater = guardL2SpriteWater;
		thingTypes [26].aiValue = 40;
		thingTypes [26].level = 2;
		thingTypes [26].isMobile = 1;
		thingTypes [26].hp = 500;
		thingTypes [26].damage = 15;
		thingTypes [26].canAttack = 1;
		thingTypes [26].canBeAttacked = 1;
		thingTypes [26].loots [0] = 40;

		thingTypes [26].xpToNextLevel = 450;
		thingTypes [26].nextLevelThingType = thingTypes [27];
		
		// Huge Guard
		thingTypes [27].name = "Huge Guard";
		thingTypes [27].description = "A very though guard";
		thingTypes [27].sprite = guardL3Sprite;
		thingTypes[27].spriteWater = guardL3SpriteWater;
		thingTypes [27].aiValue = 80;
		thingTypes [27].level = 3;
		thingTypes [27].isMobile = 1;
		thingTypes [27].hp = 800;
		thingTypes [27].damage = 30;
		thingTypes [27].canAttack = 1;
		thingTypes [27].canBeAttacked = 1;
		thingTypes [27].loots [0] = 100;

		thingTypes [27].xpToNextLevel = 900;
		thingTypes [27].nextLevelThingType = thingTypes [46];
		
		// Grand Knight
		thingTypes [28].name = "Grand Knight";
		thingTypes [28].description = "Experienced knight";
		thingTypes [28].sprite = knightL2Sprite;
		thingTypes[28].spriteWater = knightL2SpriteWater;
		thingTypes [28].aiValue = 100;
		thingTypes [28].level = 2;
		thingTypes [28].isMobile = 1;
		thingTypes [28].speed = 0.05f;
		thingTypes [28].hp = 800;
		thingTypes [28].damage = 25;
		thingTypes [28].canAttack = 1;
		thingTypes [28].canBeAttacked = 1;

		thingTypes [28].xpToNextLevel = 600;
		thingTypes [28].nextLevelThingType = thingTypes [29];
		
		// Champion
		thingTypes [29].name = "Champion";
		thingTypes [29].description = "The best kind of knight";
		thingTypes [29].sprite = knightL3Sprite;
		thingTypes[29].spriteWater = knightL3SpriteWater;
		thingTypes [29].aiValue = 200;
		thingTypes [29].level = 3;
		thingTypes [29].isMobile = 1;
		thingTypes [29].speed = 0.05f;
		thingTypes [29].hp = 1200;
		thingTypes [29].damage = 40;
		thingTypes [29].canAttack = 1;
		thingTypes [29].canBeAttacked = 1;

		thingTypes [29].xpToNextLevel = 1000;
		
		// Red Wizard
		thingTypes [30].name = "Red Wizard";
		thingTypes [30].description = "Extremely dangerous ranged unit with splash damage.";
		thingTypes [30].sprite = wizardL2Sprite;
		thingTypes[30].spriteWater = wizardL2SpriteWater;
		thingTypes [30].aiValue = 600;
		thingTypes [30].level = 2;
		thingTypes [30].isMobile = 1;
		thingTypes [30].hp = 700;
		thingTypes [30].damage = 80;
		thingTypes [30].knockBackDistance = 0.25f * general.knockBackMultiplier;
		thingTypes [30].coolDown = 1.5f;
		thingTypes [30].splashRadius = 3f;
		// burnDps 10 for 8 produces the tooltip text "+Burning damage: 10 (for 8 s)".
		thingTypes [30].burnDuration = 8;
		thingTypes [30].burnDps = 10;
		thingTypes [30].range = general.circleSizeInNodes;
		thingTypes [30].arrowSprite = wizardArrowSprite;
		thingTypes [30].canAttack = 1;
		thingTypes [30].canBeAttacked = 1;

		thingTypes [30].xpToNextLevel = 5000;
		
		// Gold-Fish
		thingTypes [31].name = "Gold-Fish";
		thingTypes [31].sprite = goldFishSprite;

		thingTypes [31].richnessValue = 50;

		thingTypes [31].isHarvestable = 1;
		thingTypes [31].resourceType = resourceTypes [2];
		thingTypes [31].resourceAmountTotal = 300;
		thingTypes [31].resourceAmountPerHarvest = 50 * general.harvestingMultiplier;

		thingTypes [31].isMobile = 1;
		thingTypes [31].canWalkOnGround = 0;
		thingTypes [31].speed = 0.02f;
		thingTypes [31].harvestSoundList =  general.manageSound.bushHarvestSounds;

		thingTypes [31].reSpawnDelay = 600 * respawnDelayMultiplier;

		// Mermaid archer
		thingTypes [32].name = "Mermaid archer";
		thingTypes [32].sprite = mermaidArcherSprite;
		thingTypes[32].spriteWater = mermaidArcherSpriteWater;
		thingTypes [32].aiValue = 60;
		thingTypes [32].isMobile = 1;
		thingTypes [32].speed = 0.1f;
		thingTypes [32].canWalkOnGround = 0;
		thingTypes [32].hp = 200;
		thingTypes [32].damage = 15;
		thingTypes [32].knockBackDistance = 0.25f * general.knockBackMultiplier;
		thingTypes [32].canAttack = 1;
		thingTypes [32].canBeAttacked = 1;
		thingTypes [32].range = general.circleSizeInNodes;
		// freezeFactor 0.5 shows in the tooltip as Round((1 − 0.5) × 100) = 50% slow down, for 8.
		thingTypes [32].freezeDuration = 8;
		thingTypes [32].freezeFactor = 0.5f;
		thingTypes [32].arrowSprite = arrowSprite;
		thingTypes [32].loots [0] = 20;
		
		// Poison Zombie
		thingTypes [33].name = "Poison Zombie";
		thingTypes [33].sprite = zombiePoisonSprite;
		thingTypes[33].spriteWater = zombiePoisonSpriteWater;
		thingTypes [33].aiValue = 150;
		// Because this is set explicitly, CalculateThingXps keeps 70 instead of deriving Ceil(150
		// / 2) = 75 from aiValue.
		thingTypes [33].xpForFrag = 70;
		thingTypes [33].isMobile = 1;
		thingTypes [33].speed = 0.025f;
		thingTypes [33].hp = 400;
		thingTypes [33].canAttack = 1;
		thingTypes [33].canBeAttacked = 1;
		
		thingTypes [33].poisonDuration = 30;
		thingTypes [33].splashRadius = 1;
		thingTypes [33].poisonDps = 3;
		thingTypes [33].loots [0] = 30;
		thingTypes [33].fragCreateThingType = thingTypes [5];
		
		// Red Dragon
		thingTypes [34].name = "Red Dragon";
		thingTypes [34].description = "Damages all hostiles in the line of fire";
		thingTypes [34].sprite = dragonSprite;
		thingTypes[34].spriteWater = dragonSpriteWater;
		thingTypes [34].aiValue = 1000;
		thingTypes [34].isMobile = 1;
		thingTypes [34].speed = 0.05f;
		thingTypes [34].hp = 700;
		thingTypes [34].damage = 70;
		thingTypes [34].knockBackDistance = 0.25f * general.knockBackMultiplier;
		thingTypes [34].coolDown = 2;
		thingTypes [34].splashRadius = 2f;
		// Copies the float value 2 at this moment. Changing splashRadius afterwards would not
		// change lineAttackRadius. The axe throwers and the other dragons use the same pattern.
		thingTypes [34].lineAttackRadius = thingTypes [34].splashRadius;
		thingTypes [34].burnDuration = 20;
		thingTypes [34].burnDps = 5;
		thingTypes [34].range = general.circleSizeInNodes;
		// The arrow sprite is cleared and arrowParticles is set instead; all three dragon tiers do
		// the same.
		thingTypes [34].arrowSprite = null;
		thingTypes [34].arrowParticles = 1;
		thingTypes [34].canAttack = 1;
		thingTypes [34].canBeAttacked = 1;
		thingTypes [34].isBuildable = 1;
		thingTypes [34].prices [0] = 6000;
		thingTypes [34].prices [1] = 6000;
		
		thingTypes [34].locked = 1;
		thingTypes [34].unlockRequirements.Add (thingTypes[2]);

		thingTypes [34].xpToNextLevel = 9000;
		thingTypes [34].nextLevelThingType = thingTypes [73];
		thingTypes [34].loots [0] = 600;
	
		thingTypes [34].uiOrder = 11;
		
		
		// Apprentice (AKA red necromancer)
		thingTypes [35].name = "Apprentice";
		thingTypes [35].description = "Student of frost";
		thingTypes [35].sprite = necroMancerSprite;
		thingTypes[35].spriteWater = necroMancerSpriteWater;
		thingTypes [35].aiValue = 700;
		thingTypes [35].isMobile = 1;
		thingTypes [35].hp = 700;
		thingTypes [35].damage = 10;
		thingTypes [35].knockBackDistance = 0.25f * general.knockBackMultiplier;
		thingTypes [35].coolDown = 1.5f;
		thingTypes [35].splashRadius = 1;
		thingTypes [35].freezeDuration = 5;
		thingTypes [35].freezeFactor = 0.6f;
		thingTypes [35].range = general.circleSizeInNodes;
		thingTypes [35].arrowSprite = necroArrowSprite;
		thingTypes [35].canAttack = 1;
		thingTypes [35].canBeAttacked = 1;
		thingTypes [35].loots [2] = 50;
		
		thingTypes [35].isBuildable = 1;
		thingTypes [35].prices [0] = 4000;
		thingTypes [35].prices [1] = 4000;
		
		thingTypes [35].locked = 1;
		thingTypes [35].unlockRequirements.Add (thingTypes[2]);

		thingTypes [35].xpToNextLevel = 3000;
		thingTypes [35].nextLevelThingType = thingTypes [75];
	
		thingTypes [35].uiOrder = 10;

		// Master Healer
		thingTypes [36].name = "Master Healer";
		thingTypes [36].description = "Excellent at healing.";
		thingTypes [36].sprite = healerL2Sprite;
		thingTypes[36].spriteWater = healerL2SpriteWater;
		thingTypes [36].aiValue = 160;
		thingTypes [36].level = 2;
		thingTypes [36].isMobile = 1;
		thingTypes [36].hp = 700;
		thingTypes [36].damage = 3;
		thingTypes [36].healAmount = 50;
		thingTypes [36].canAttack = 1;
		thingTypes [36].canBeAttacked = 1;
		thingTypes [36].loots [1] = 200;

		// Owns button group 3, which the three altars (64, 65, 66) are moved into. Other pairings
		// in this file: group 2 belongs to the Master Worker and holds the Cart, Life Control,
		// Camp and Launcher. Group 4 belongs to Life Control and holds the Circle healer, Frenzy
		// mage and Extra Life. Group 5 belongs to the Camp and holds the Ghost, the mushrooms and
		// the Vampire. Group 6 belongs to the walls.
		thingTypes [36].ownsButtonGroup = 3;
		thingTypes [36].xpToNextLevel = 800;
		
		// Mermaid Spearman
		thingTypes [37].name = "Mermaid Spearman";
		thingTypes [37].sprite = mermaidSpearmanSprite;
		thingTypes[37].spriteWater = mermaidSpearmanSpriteWater;
		thingTypes [37].aiValue = 250;
		thingTypes [37].isMobile = 1;
		thingTypes [37].speed = 0.1f;
		thingTypes [37].canWalkOnGround = 0;
		thingTypes [37].hp = 400;
		thingTypes [37].damage = 20;
		thingTypes [37].canAttack = 1;
		thingTypes [37].canBeAttacked = 1;
		thingTypes [37].range = general.circleSizeInNodes;
		thingTypes [37].poisonDuration = 60;
		thingTypes [37].poisonDps = 5;
		thingTypes [37].arrowSprite = mermaidSpearmanArrowSprite;
		thingTypes [37].loots [1] = 50;
		
		// Profitable Storehouse
		thingTypes [38].name = "Profitable Storehouse";
		thingTypes [38].aiValue = 10;
		thingTypes [38].level = 2;
		thingTypes [38].sprite = storeHouseL2Sprite;
		thingTypes[38].spriteWater = storeHouseL2SpriteWater;
		thingTypes [38].hp = 1000;
		thingTypes [38].canBeAttacked = 1;
		thingTypes [38].isDropOff = 1;
		// A value above 1 adds "Bonus resources: 10%" to the tooltip, from RoundToInt(100 × 0.1).
		thingTypes [38].dropOffMultiplier = 1.1f;
		
		thingTypes [38].isBuilding = 1;
		
		thingTypes [38].xpToNextLevel = 3000;
		thingTypes [38].nextLevelThingType = thingTypes [39];
		thingTypes [38].nonMobileAnimation = "Static";
		
		// Ultimate Storehouse
		thingTypes [39].name = "Ultimate Storehouse";
		thingTypes [39].level = 3;
		thingTypes [39].sprite = storeHouseL3Sprite;
		thingTypes[39].spriteWater = storeHouseL3SpriteWater;
		thingTypes [39].aiValue = 10;
		thingTypes [39].hp = 1000;
		thingTypes [39].canBeAttacked = 1;
		thingTypes [39].isDropOff = 1;
		thingTypes [39].dropOffMultiplier = 1.3f;
		
		thingTypes [39].isBuilding = 1;
		
		thingTypes [39].xpToNextLevel = 1000;
		thingTypes [39].nonMobileAnimation = "Static";
		
		// Training dummy
		thingTypes [40].name = "Training dummy";
		thingTypes [40].description = "Units can attack this to gain xp safely";
		thingTypes [40].sprite = dummySprite;
		thingTypes[40].spriteWater = dummySpriteWater;

		thingTypes [40].richnessValue = 10;

		thingTypes [40].hp = 500;
		// An explicit xpForFight of 4 and xpForFrag of 1 mean CalculateThingXps does not derive
		// either from level or aiValue.
		thingTypes [40].xpForFight = 4;
		thingTypes [40].xpForFrag = 1;
		thingTypes [40].canBeAttacked = 1;
		thingTypes [40].isDummy = 1;

		thingTypes [40].xpToNextLevel = 100;
		
		// Better Dummy
		thingTypes [41].name = "Better Dummy";
		thingTypes [41].description = "Units can attack this to gain xp safely";
		thingTypes [41].sprite = dummyL2Sprite;
		thingTypes[41].spriteWater = dummyL2SpriteWater;

		thingTypes [41].richnessValue = 20;

		thingTypes [41].level = 2;
		// The second assignment replaces the 20 above, so the Better Dummy ends with 300. That is
		// not above the 300 cutoff in the mystery-box pass, so richness alone does not exclude it.
		thingTypes [41].richnessValue = 300;
		thingTypes [41].hp = 500;
		thingTypes [41].xpForFight = 8;
		thingTypes [41].xpForFrag = 1;
		thingTypes [41].canBeAttacked = 1;
		thingTypes [41].isDummy = 1;

		thingTypes [41].xpToNextLevel = 100;
		
		// Circle healer
		thingTypes [42].name = "Circle healer";
		thingTypes [42].sprite = circleRegenFactorerSprite;
		thingTypes[42].spriteWater = circleRegenFactorerSpriteWater;
		thingTypes [42].aiValue = 800;
		thingTypes [42].isMobile = 1;
		thingTypes [42].hp = 1000;
		thingTypes [42].damage = 20;
		thingTypes [42].knockBackDistance = 0.25f * general.knockBackMultiplier;
		thingTypes [42].coolDown = 1.5f;
		thingTypes [42].range = general.circleSizeInNodes;
		thingTypes [42].arrowSprite = boosterArrow;
		thingTypes [42].canAttack = 1;
		thingTypes [42].canBeAttacked = 1;
		thingTypes [42].loots [0] = 500;
		
		thingTypes [42].isBuildable = 1;
		// Slot 3 is Diamonds: 250 Diamonds and no other cost.
		thingTypes [42].prices [3] = 250;

		thingTypes [42].locked = 1;
		thingTypes [42].unlockRequirements.Add (thingTypes[2]);

		thingTypes [42].xpToNextLevel = 1200;
		thingTypes [42].xpForFrag = 300;
		// The tooltip reads (3 − 1) × 100 = 200% faster healing for friends in the circle. The
		// Mermaid Lord has the same factor.
		thingTypes [42].circleRegenFactor = 3;

		thingTypes [42].uiOrder = 13;

		// Clears the button groups before adding group 4, so the type belongs only to that group,
		// whatever ThingType gave it by default.
		thingTypes [42].inButtonGroups.Clear ();
		thingTypes [42].inButtonGroups.Add (4);
		
		// Frenzy mage
		thingTypes [43].name = "Frenzy mage";
		thingTypes [43].sprite = circleCoolDownFactorerSprite;
		thingTypes[43].spriteWater = circleCoolDownFactorerSpriteWater;
		thingTypes [43].aiValue = 800;
		thingTypes [43].isMobile = 1;
		thingTypes [43].hp = 1000;
		thingTypes [43].damage = 20;
		thingTypes [43].knockBackDistance = 0.25f * general.knockBackMultiplier;
		thingTypes [43].coolDown = 1.5f;
		thingTypes [43].range = general.circleSizeInNodes;
		thingTypes [43].arrowSprite = boosterArrow;
		thingTypes [43].canAttack = 1;
		thingTypes [43].canBeAttacked = 1;
		thingTypes [43].loots [1] = 500;
		
		thingTypes [43].isBuildable = 1;
		thingTypes [43].prices [3] = 150;

		thingTypes [43].locked = 1;
		thingTypes [43].unlockRequirements.Add (thingTypes[2]);

		thingTypes [43].xpToNextLevel = 1200;
		thingTypes [43].xpForFrag = 300;
		// The tooltip shows (1 − 0.85) × 100. The value is concatenated without rounding, so it
		// prints with whatever digits the float holds.
		thingTypes [43].circleCoolDownFactor = 0.85f;

		thingTypes [43].uiOrder = 12;

		thingTypes [43].inButtonGroups.Clear ();
		thingTypes [43].inButtonGroups.Add (4);

		
		// Diamonds
		thingTypes [44].name = "Diamonds";
		thingTypes [44].sprite = diamondsSprite;
		thingTypes[44].spriteWater = diamondsSpriteWater;

		thingTypes [44].richnessValue = 800;
		
		thingTypes [44].isHarvestable = 1;
		thingTypes [44].resourceType = resourceTypes [3];
		
		thingTypes [44].resourceAmountTotal = 60;
		thingTypes [44].resourceAmountPerHarvest = 1 * general.harvestingMultiplier;

		thingTypes [44].reSpawnDelay = 900 * respawnDelayMultiplier;
		
		// Master Worker
		thingTypes [45].name = "Master Worker";
		thingTypes [45].description = "Gathers resources and builds more things";
		thingTypes [45].sprite	= workerL2Sprite;
		thingTypes[45].spriteWater = workerL2SpriteWater;
		
		thingTypes [45].aiValue = 10;
		thingTypes [45].level = 2;
		thingTypes [45].hp = 300;
		thingTypes [45].damage = 3;
		
		thingTypes [45].isMobile = 1;
		thingTypes [45].isWorker = 1;
		
		thingTypes [45].speed = 0.035f;

		thingTypes [45].canAttack = 1;
		thingTypes [45].canBeAttacked = 1;

		thingTypes [45].xpToNextLevel = 500;
		thingTypes [45].ownsButtonGroup = 2;
		
		// Royal Guard (AKA killer)
		thingTypes [46].name = "Royal Guard";
		thingTypes [46].description = "Ultimate guard";
		thingTypes [46].sprite = guardL4Sprite;
		thingTypes[46].spriteWater = guardL4SpriteWater;
		thingTypes [46].aiValue = 200;
		thingTypes [46].level = 4;
		thingTypes [46].isMobile = 1;
		thingTypes [46].hp = 1300;
		thingTypes [46].damage = 50;
		thingTypes [46].canAttack = 1;
		thingTypes [46].canBeAttacked = 1;
		thingTypes [46].loots [0] = 150;
		thingTypes [46].xpToNextLevel = 1300;
		// beingKnockbackedFactor is also set on the Knight Boss (0.2) and the Huge Goblin (0.1).
		thingTypes [46].beingKnockbackedFactor = 0.6f;
		
		// Mermaid Lord
		thingTypes [47].name = "Mermaid Lord";
		thingTypes [47].sprite = mermaidLordSprite;
		thingTypes[47].spriteWater = mermaidLordSpriteWater;
		thingTypes [47].aiValue = 1400;
		thingTypes [47].isMobile = 1;
		thingTypes [47].speed = 0.1f;
		thingTypes [47].canWalkOnGround = 0;
		thingTypes [47].hp = 1000;
		thingTypes [47].damage = 90;
		thingTypes [47].canAttack = 1;
		thingTypes [47].canBeAttacked = 1;
		thingTypes [47].freezeDuration = 10;
		thingTypes [47].freezeFactor = 0.2f;
		thingTypes [47].loots [1] = 400;
		// Carries both circle factors, so its tooltip gets a 200% heal clause and a 25% attack
		// clause.
		thingTypes [47].circleCoolDownFactor = 0.75f;
		thingTypes [47].circleRegenFactor = 3f;
		
		// Crawler minion
		thingTypes [48].name = "Crawler minion";
		thingTypes [48].sprite = crawlerMinionSprite;
		thingTypes[48].spriteWater = crawlerMinionSpriteWater;
		thingTypes [48].aiValue = 20;
		thingTypes [48].isMobile = 1;
		thingTypes [48].speed = 0.020f;
		thingTypes [48].hp = 200;
		thingTypes [48].knockBackDistance = 0.25f * general.knockBackMultiplier;
		// Half of a circle's size in nodes; integer or float halving depends on the type of
		// circleSizeInNodes.
		thingTypes [48].range = general.circleSizeInNodes / 2;
		thingTypes [48].arrowSprite = boosterArrow;
		thingTypes [48].canAttack = 1;
		thingTypes [48].canBeAttacked = 1;
		thingTypes [48].poisonDuration = 120;
		thingTypes [48].poisonDps = 2;
		
		// Crawler mother
		thingTypes [49].name = "Crawler mother";
		thingTypes [49].sprite = crawlerMotherSprite;
		thingTypes[49].spriteWater = crawlerMotherSpriteWater;
		thingTypes [49].aiValue = 3000;
		thingTypes [49].isMobile = 1;
		thingTypes [49].hp = 3000;
		thingTypes [49].speed = 0.050f;
		thingTypes [49].damage = 200;
		thingTypes [49].canAttack = 1;
		thingTypes [49].canBeAttacked = 1;
		thingTypes [49].loots [0] = 800;

		thingTypes [49].xpToNextLevel = 5000;
		// On a frag the Crawler mother points to the Crawler minion (48), with
		// fragCreateThingAmount set to 3.
		thingTypes [49].fragCreateThingType = thingTypes [48];
		thingTypes [49].fragCreateThingAmount = 3;
		
		// Wave minion
		thingTypes [50].name = "Wave minion";
		thingTypes [50].sprite = waveMinionSprite;
		thingTypes[50].spriteWater = waveMinionSpriteWater;
		thingTypes [50].aiValue = 20;
		thingTypes [50].isMobile = 1;
		thingTypes [50].speed = 0.030f;
		thingTypes [50].hp = 400;
		thingTypes [50].canAttack = 1;
		thingTypes [50].canBeAttacked = 1;
		thingTypes [50].freezeDuration = 5;
		thingTypes [50].freezeFactor = 0.5f;
		// A positive unSpawnDelay both adds the "degrades in 22 seconds" tooltip clause and keeps
		// this type out of mystery boxes.
		thingTypes [50].unSpawnDelay = 22;
		
		// Waver
		thingTypes [51].name = "Waver";
		thingTypes [51].sprite = waverSprite;
		thingTypes[51].spriteWater = waverSpriteWater;
		thingTypes [51].aiValue = 2500;
		thingTypes [51].isMobile = 1;
		thingTypes [51].hp = 3000;
		thingTypes [51].damage = 30;
		thingTypes [51].healAmount = 300;
		thingTypes [51].canAttack = 1;
		thingTypes [51].canBeAttacked = 1;

		thingTypes [51].xpToNextLevel = 5000;
		// The Waver's noTarget fields point to Wave minions (50): cooldown 18, count 10.
		thingTypes [51].noTargetWorkCooldown = 18;
		thingTypes [51].noTargetSpawnThingTypes.Add (thingTypes[50]);
		thingTypes [51].noTargetSpawnCount = 10;
		
		// Diamond fish
		thingTypes [52].name = "Diamond fish";
		thingTypes [52].sprite = diamondFishSprite;
		
		thingTypes [52].richnessValue = 600;

		thingTypes [52].isHarvestable = 1;
		thingTypes [52].resourceAmountTotal = 25;
		// A plain 5, not multiplied by general.harvestingMultiplier like the other harvest
		// amounts.
		thingTypes [52].resourceAmountPerHarvest = 5;
		thingTypes [52].resourceType = resourceTypes [3];
		
		thingTypes [52].isMobile = 1;
		thingTypes [52].speed = 0.02f;
		thingTypes [52].harvestSoundList =  general.manageSound.bushHarvestSounds;
		
		thingTypes [52].reSpawnDelay = 1200 * respawnDelayMultiplier;
		
		// Horse Archer
		thingTypes [53].name = "Horse Archer";
		thingTypes [53].description = "Mobile archer";
		thingTypes [53].sprite = horseArcherSprite;
		thingTypes[53].spriteWater = horseArcherSpriteWater;
		thingTypes [53].aiValue = 60;
		thingTypes [53].isMobile = 1;
		thingTypes [53].hp = 250;
		thingTypes [53].speed = 0.05f;
		thingTypes [53].knockBackDistance = 0.25f * general.knockBackMultiplier;
		thingTypes [53].range = general.circleSizeInNodes;
		thingTypes [53].arrowSprite = arrowSprite;
		thingTypes [53].canAttack = 1;
		thingTypes [53].canBeAttacked = 1;
		thingTypes [53].isBuildable = 1;
		thingTypes [53].prices [0] = 100;
		thingTypes [53].prices [2] = 200;
		
		thingTypes [53].locked = 1;
		thingTypes [53].unlockRequirements.Add (thingTypes[2]);

		thingTypes [53].xpToNextLevel = 350;
		thingTypes [53].nextLevelThingType = thingTypes [54];
		
		thingTypes [53].uiOrder = 8;
		
		// Master Horse Archer
		thingTypes [54].name = "Master Horse Archer";
		thingTypes [54].description = "Mobile archer";
		thingTypes [54].sprite = horseArcherL2Sprite;
		thingTypes[54].spriteWater = horseArcherL2SpriteWater;
		thingTypes [54].aiValue = 200;
		thingTypes [54].isMobile = 1;
		thingTypes [54].hp = 500;
		thingTypes [54].damage = 15;
		thingTypes [54].speed = 0.05f;
		thingTypes [54].knockBackDistance = 0.25f * general.knockBackMultiplier;
		thingTypes [54].range = general.circleSizeInNodes;
		thingTypes [54].arrowSprite = arrowSprite;
		thingTypes [54].canAttack = 1;
		thingTypes [54].canBeAttacked = 1;
		thingTypes [54].level = 2;

		thingTypes [54].xpToNextLevel = 700;
		thingTypes [54].nextLevelThingType = thingTypes [55];
		
		// Expert Horse Archer
		thingTypes [55].name = "Expert Horse Archer";
		thingTypes [55].description = "Mobile archer";
		thingTypes [55].sprite = horseArcherL3Sprite;
		thingTypes[55].spriteWater = horseArcherL3SpriteWater;
		thingTypes [55].aiValue = 400;
		thingTypes [55].isMobile = 1;
		thingTypes [55].hp = 900;
		thingTypes [55].damage = 30;
		thingTypes [55].speed = 0.05f;
		thingTypes [55].knockBackDistance = 0.25f * general.knockBackMultiplier;
		thingTypes [55].range = general.circleSizeInNodes;
		thingTypes [55].arrowSprite = arrowSprite;
		thingTypes [55].canAttack = 1;
		thingTypes [55].canBeAttacked = 1;
		thingTypes [55].level = 3;

		thingTypes [55].xpToNextLevel = 1500;
		
		// Axe Thrower
		thingTypes [56].name = "Axe Thrower";
		thingTypes [56].description = "Damages all hostiles in the line of fire";
		thingTypes [56].sprite = axeThrowerSprite;
		thingTypes[56].spriteWater = axeThrowerSpriteWater;
		thingTypes [56].aiValue = 20;
		thingTypes [56].isMobile = 1;
		thingTypes [56].hp = 180;
		thingTypes [56].damage = 5;
		// Zero knockback, set explicitly; the Expert tier sets 0.1 times the multiplier.
		thingTypes [56].knockBackDistance = 0;
		thingTypes [56].coolDown = 1.2f;
		thingTypes [56].splashRadius = 0.5f;
		thingTypes [56].lineAttackRadius = thingTypes [56].splashRadius;
		thingTypes [56].range = general.circleSizeInNodes;
		thingTypes [56].arrowSprite = axeSmallSprite;
		thingTypes [56].canAttack = 1;
		thingTypes [56].canBeAttacked = 1;
		thingTypes [56].isBuildable = 1;
		thingTypes [56].prices [0] = 300;
		thingTypes [56].prices [1] = 50;
		
		thingTypes [56].locked = 1;
		thingTypes [56].unlockRequirements.Add (thingTypes[2]);

		thingTypes [56].xpToNextLevel = 500;
		thingTypes [56].nextLevelThingType = thingTypes [57];
		thingTypes [56].loots [0] = 20;

		thingTypes [56].uiOrder = 5;
		
		// Master Axe Thrower
		thingTypes [57].name = "Master Axe Thrower";
		thingTypes [57].description = "Damages all hostiles in the line of fire";
		thingTypes [57].sprite = axeThrowerL2Sprite;
		thingTypes[57].spriteWater = axeThrowerL2SpriteWater;
		thingTypes [57].aiValue = 140;
		thingTypes [57].isMobile = 1;
		thingTypes [57].hp = 500;
		thingTypes [57].damage = 8;
		thingTypes [57].knockBackDistance = 0;
		thingTypes [57].coolDown = 1f;
		thingTypes [57].splashRadius = 0.5f;
		thingTypes [57].lineAttackRadius = thingTypes [57].splashRadius;
		thingTypes [57].range = general.circleSizeInNodes;
		thingTypes [57].arrowSprite = axeSprite;
		thingTypes [57].canAttack = 1;
		thingTypes [57].canBeAttacked = 1;

		thingTypes [57].xpToNextLevel = 800;
		thingTypes [57].nextLevelThingType = thingTypes [58];
		thingTypes [57].level = 2;
		thingTypes [57].loots [0] = 50;
		
		// Expert Axe Thrower
		thingTypes [58].name = "Expert Axe Thrower";
		thingTypes [58].description = "Damages all hostiles in the line of fire, has knockback";
		thingTypes [58].sprite = axeThrowerL3Sprite;
		thingTypes[58].spriteWater = axeThrowerL3SpriteWater;
		thingTypes [58].aiValue = 200;
		thingTypes [58].isMobile = 1;
		thingTypes [58].hp = 900;
		thingTypes [58].damage = 14;
		// 0.1 times the multiplier, which gives this tier the knockback its description text
		// mentions.
		thingTypes [58].knockBackDistance = 0.1f * general.knockBackMultiplier;
		thingTypes [58].coolDown = 1f;
		thingTypes [58].splashRadius = 0.5f;
		thingTypes [58].lineAttackRadius = thingTypes [58].splashRadius;
		thingTypes [58].range = general.circleSizeInNodes;
		thingTypes [58].arrowSprite = axeSprite;
		thingTypes [58].canAttack = 1;
		thingTypes [58].canBeAttacked = 1;

		thingTypes [58].xpToNextLevel = 1500;
		thingTypes [58].level = 3;
		thingTypes [58].loots [0] = 150;
		
		// Goblin
		thingTypes [59].name = "Goblin";
		thingTypes [59].description = "A greedy creature that tends to form swarms";
		thingTypes [59].sprite = goblinSprite;
		thingTypes[59].spriteWater = goblinSpriteWater;
		thingTypes [59].aiValue = 15;
		thingTypes [59].isMobile = 1;
		thingTypes [59].hp = 180;
		thingTypes [59].canAttack = 1;
		thingTypes [59].speed = 0.035f;
		thingTypes [59].canBeAttacked = 1;
		thingTypes [59].loots [0] = 20;

		thingTypes [59].xpToNextLevel = 120;

		thingTypes [59].nextLevelThingType = thingTypes [88];
		// groupId 1 is shared by the Goblin (59), Strong Goblin (88), Goblin Spearman (89) and
		// Master Goblin (90). It matches the Goblin King's rallyToMeGroupId.
		thingTypes [59].groupId = 1;
		
		// Goblin King
		thingTypes [60].name = "Goblin King";
		thingTypes [60].sprite = goblinKingSprite;
		thingTypes[60].spriteWater = goblinKingSpriteWater;
		thingTypes [60].aiValue = 300;
		thingTypes [60].isMobile = 1;
		thingTypes [60].hp = 1300;
		thingTypes [60].damage = 15;
		thingTypes [60].speed = 0.025f;
		thingTypes [60].canAttack = 1;
		thingTypes [60].canBeAttacked = 1;
		thingTypes [60].loots [1] = 200;

		thingTypes [60].xpToNextLevel = 1000;
		// rallyToMeGroupId 1 matches the goblin types' groupId, with rallyToMeCoolDown 8.
		thingTypes [60].rallyToMeGroupId = 1;
		thingTypes [60].rallyToMeCoolDown = 8;
		
		// Knight Boss
		thingTypes [61].name = "Knight Boss";
		thingTypes [61].sprite = knightBossSprite;
		thingTypes[61].spriteWater = knightBossSpriteWater;
		// Uses circle200 as ownerSprite and sets colliderRadius to 2.
		thingTypes [61].ownerSprite = circle200;
		thingTypes [61].colliderRadius = 2;
		thingTypes [61].aiValue = 1300;
		thingTypes [61].level = 1;
		thingTypes [61].isMobile = 1;
		thingTypes [61].speed = 0.06f;
		thingTypes [61].hp = 4000;
		thingTypes [61].damage = 90;
		thingTypes [61].naturalRegen = 30;
		thingTypes [61].splashRadius = 2;
		thingTypes [61].coolDown = 1;
		thingTypes [61].knockBackDistance = 2;
		thingTypes [61].canAttack = 1;
		thingTypes [61].canBeAttacked = 1;

		thingTypes [61].xpToNextLevel = 2000;
		// bossOnly 1 keeps the Knight Boss out of mystery boxes regardless of its other values.
		thingTypes [61].bossOnly = 1;
		thingTypes [61].beingKnockbackedFactor = 0.2f;
		
		// Mystery box
		thingTypes [62].name = "Mystery Box";
		thingTypes [62].sprite = mysteryBoxSprite;
		thingTypes[62].spriteWater = mysteryBoxSpriteWater;

		thingTypes [62].richnessValue = 50;
		
		thingTypes [62].hp = 400;
		thingTypes [62].xpForFight = 1;
		thingTypes [62].xpForFrag = 1;
		thingTypes [62].canBeAttacked = 1;
		thingTypes [62].isDummy = 1;

		// isMysteryBox is set only on this type; it is also a dummy with 400 hp.
		thingTypes [62].isMysteryBox = 1;

		thingTypes [62].noSpriteHorisontalFlip = 1;
		
		// Wheel box
		thingTypes [63].name = "Cart";
		thingTypes [63].description = "Move anything! Can be used once.";
		thingTypes [63].sprite = wheelBoxSprite;
		thingTypes[63].spriteWater = wheelBoxSpriteWater;
		
		thingTypes [63].aiValue = 10;
		thingTypes [63].hp = 400;
		
		thingTypes [63].isMobile = 1;
		// The second assignment replaces the 400 above, so the Cart ends with 180 hp, which is
		// what its tooltip shows.
		thingTypes [63].hp = 180;
		thingTypes [63].canBeAttacked = 1;
		thingTypes [63].isBuildable = 1;
		thingTypes [63].prices [0] = 500;
		thingTypes [63].locked = 0;
		thingTypes [63].loots [0] = 20;
		
		thingTypes [63].xpToNextLevel = 300;
		thingTypes [63].xpForFight = 1;
		thingTypes [63].xpForFrag = 1;
		
		thingTypes [63].noSpriteHorisontalFlip = 1;
		// isTransporter is set on the Cart and the Launcher; only the Launcher adds
		// isThingLauncher.
		thingTypes [63].isTransporter = 1;

		// The Cart and the Launcher each own button group 1 and both sit in group 2.
		thingTypes [63].ownsButtonGroup = 1;
		thingTypes [63].mobileAnimation = "Static";
		thingTypes [63].inButtonGroups.Clear();
		thingTypes [63].inButtonGroups.Add(2);

		thingTypes [63].uiOrder = 0;
		
		// Altar of experience
		thingTypes [64].name = "Altar of Experience";
		thingTypes [64].description = "Gives everyone in the circle some XP when ever something is destroyed in that circle. E.g. you destroy a tree and everyone get's some experience, even fighters. It's super useful.";
		thingTypes [64].sprite = altarOfXpSprite;
		thingTypes[64].spriteWater = altarOfXpSpriteWater;

		thingTypes [64].richnessValue = 60;
		
		thingTypes [64].hp = 50000;
		// canBeAttacked 0 makes CreateThingTexts leave out the Health line, despite the 50000 hp.
		// Life Control and the Camp are set the same way.
		thingTypes [64].canBeAttacked = 0;
		
		thingTypes [64].isBuilding = 1;
		
		thingTypes [64].isBuildable = 1;
		thingTypes [64].multiBuild = 0;
		thingTypes [64].prices [0] = 5000;
		
		thingTypes [64].inButtonGroups.Clear();
		thingTypes [64].inButtonGroups.Add(3);
		
		thingTypes [64].nonMobileAnimation = "Static";

		// ownerIsCircleOwner 1 gives this type an aiValue of 0 in
		// SetAIValuesForCombatThingsThatDontHaveIt whenever it is -1 there, ahead of the building
		// check.
		thingTypes [64].ownerIsCircleOwner = 1;
		
		// altarType 0, 1 and 2 on ids 64, 65 and 66.
		thingTypes [64].altarType = 0;
		
		// Altar of Gold
		thingTypes [65].name = "Altar of Gold";
		thingTypes [65].description = "Gives it's owner some gold when ever something is destroyed in this circle.";
		thingTypes [65].sprite = altarOfGoldSprite;
		thingTypes[65].spriteWater = altarOfGoldSpriteWater;

		thingTypes [65].richnessValue = 60;
		
		thingTypes [65].hp = 50000;
		thingTypes [65].canBeAttacked =	0;
		
		thingTypes [65].isBuilding = 1;
		thingTypes [65].nonMobileAnimation = "Static";
		
		thingTypes [65].isBuildable = 1;
		thingTypes [65].multiBuild = 0;
		thingTypes [65].prices [0] = 10000;
		
		thingTypes [65].inButtonGroups.Clear();
		thingTypes [65].inButtonGroups.Add(3);
		
		thingTypes [65].nonMobileAnimation = "Static";

		thingTypes [65].ownerIsCircleOwner = 1;

		thingTypes [65].altarType = 1;

		thingTypes [65].uiOrder = 1;
		
		// Altar of Diamonds
		thingTypes [66].name = "Altar of Diamonds";
		thingTypes [66].description = "Gives it's owner some diamonds when ever something is destroyed in this circle.";
		thingTypes [66].sprite = altarOfDiamondsSprite;
		thingTypes[66].spriteWater = altarOfDiamondsSpriteWater;

		thingTypes [66].richnessValue = 60;
		
		thingTypes [66].hp = 50000;
		thingTypes [66].canBeAttacked =	0;
		
		thingTypes [66].isBuilding = 1;
		thingTypes [66].nonMobileAnimation = "Static";
		
		
		thingTypes [66].isBuildable = 1;
		thingTypes [66].multiBuild = 0;
		thingTypes [66].prices [0] = 20000;
		
		thingTypes [66].inButtonGroups.Clear();
		thingTypes [66].inButtonGroups.Add(3);
		
		thingTypes [66].ownerIsCircleOwner = 1;
		
		thingTypes [66].altarType = 2;
		thingTypes [66].uiOrder = 2;
		
		// Extra Life
		thingTypes [67].name = "Extra Life";
		thingTypes [67].description = "Hit it to claim it. A chance to resurrect.";
		thingTypes [67].sprite = extraLifeOnAStickSprite;
		thingTypes[67].spriteWater = extraLifeOnAStickSpriteWater;

		thingTypes [67].richnessValue = 240;
		
		thingTypes [67].hp =	50;
		
		thingTypes [67].isBuildable = 1;
		thingTypes [67].isBuildable = 1;
		thingTypes [67].prices [0] = 1000;
		thingTypes [67].prices [1] = 1000;
		thingTypes [67].prices [2] = 1000;
		
		thingTypes [67].xpForFight = 1;
		thingTypes [67].xpForFrag = 1;
		thingTypes [67].canBeAttacked = 1;
		thingTypes [67].isDummy = 1;

		// givesExtraLivesToFragger is set here and on the Weird and Odd Mushrooms; all three also
		// set canCreateDeadThing 0.
		thingTypes [67].givesExtraLivesToFragger = 1;
		thingTypes [67].canCreateDeadThing = 0;
		
		thingTypes [67].inButtonGroups.Clear();
		thingTypes [67].inButtonGroups.Add(4);

		thingTypes [67].alwaysForOwner = 0;
		
		// Life Control
		thingTypes [68].name = "Life Control";
		thingTypes [68].description = "Sells extra lives which can keep your important units alive longer";
		thingTypes [68].sprite = lifeControlSprite;
		thingTypes[68].spriteWater = lifeControlSpriteWater;

		thingTypes [68].richnessValue = 10;

		thingTypes [68].hp = 50000;
		thingTypes [68].canBeAttacked = 0;
		
		thingTypes [68].isBuilding = 1;
		thingTypes [68].nonMobileAnimation = "Static";
		
		thingTypes [68].isBuildable = 1;
		thingTypes [68].multiBuild = 0;
		thingTypes [68].prices [0] = 20000;
		
		thingTypes [68].inButtonGroups.Clear();
		thingTypes [68].inButtonGroups.Add(2);
		
		thingTypes [68].ownerIsCircleOwner = 1;
		
		thingTypes [68].ownsButtonGroup = 4;

		thingTypes [68].uiOrder = 2;
		
		// Ghost
		thingTypes [69].name = "Ghost";
		thingTypes [69].description = "Has an extra life";
		thingTypes [69].sprite = ghostSprite;
		thingTypes[69].spriteWater = ghostSpriteWater;
		thingTypes [69].aiValue = 130;
		thingTypes [69].isMobile = 1;
		thingTypes [69].hp = 500;
		thingTypes [69].damage = 50;
		thingTypes [69].canAttack = 1;
		thingTypes [69].canBeAttacked = 1;
		// extraLives 1 adds "Extra Lives: 1" to the tooltip. The Scary and Freezing Ghosts set
		// extraLivesFromPreviousLevels instead, which CreateThingTexts does not read.
		thingTypes [69].extraLives = 1;
		
		thingTypes [69].isBuildable = 1;
		thingTypes [69].prices [1] = 1200;
		thingTypes [69].prices [3] = 10;
		thingTypes [69].loots [0] = 50;
		thingTypes [69].xpToNextLevel = 400;
		thingTypes [69].nextLevelThingType = thingTypes [70];
		
		thingTypes [69].inButtonGroups.Clear();
		thingTypes [69].inButtonGroups.Add(5);
		
		thingTypes [69].uiOrder = 0;
		
		// Scary Ghost
		thingTypes [70].name = "Scary Ghost";
		thingTypes [70].description = "Tends to not die";
		thingTypes [70].sprite = ghostL2Sprite;
		thingTypes[70].spriteWater = ghostL2SpriteWater;
		thingTypes [70].aiValue = 150;
		thingTypes [70].isMobile = 1;
		thingTypes [70].hp = 700;
		thingTypes [70].damage = 80;
		thingTypes [70].canAttack = 1;
		thingTypes [70].canBeAttacked = 1;
		thingTypes [70].loots [0] = 80;
		
		thingTypes [70].level = 2;
		thingTypes [70].xpToNextLevel = 1000;
		thingTypes [70].nextLevelThingType = thingTypes [71];
		// extraLivesFromPreviousLevels 1 is set on this tier and the Freezing Ghost; the base
		// Ghost uses extraLives instead.
		thingTypes [70].extraLivesFromPreviousLevels = 1;
		
		// Freezing Ghost
		thingTypes [71].name = "Freezing Ghost";
		thingTypes [71].description = "Tends to not die";
		thingTypes [71].sprite = ghostL3Sprite;
		thingTypes[71].spriteWater = ghostL3SpriteWater;
		thingTypes [71].aiValue = 250;
		thingTypes [71].isMobile = 1;
		thingTypes [71].hp = 1000;
		thingTypes [71].damage = 120;
		thingTypes [71].freezeDuration = 4;
		thingTypes [71].freezeFactor = 0.2f;
		thingTypes [71].canAttack = 1;
		thingTypes [71].canBeAttacked = 1;
		
		thingTypes [71].level = 3;
		thingTypes [71].loots [0] = 120;
		thingTypes [71].extraLivesFromPreviousLevels = 1;
		
		// Camp
		thingTypes [72].name = "Camp";
		thingTypes [72].description = "You can buy various creatures and mushrooms here.";
		thingTypes [72].sprite = campSprite;
		thingTypes[72].spriteWater = campSpriteWater;

		thingTypes [72].richnessValue = 50;
		
		thingTypes [72].hp = 50000;
		thingTypes [72].canBeAttacked = 0;
		
		thingTypes [72].isBuilding = 1;
		thingTypes [72].isBuildable = 1;
		thingTypes [72].multiBuild = 0;
		thingTypes [72].prices [0] = 7000;
		
		thingTypes [72].inButtonGroups.Clear();
		thingTypes [72].inButtonGroups.Add(2);
		
		thingTypes [72].nonMobileAnimation = "Static";
		
		thingTypes [72].ownerIsCircleOwner = 1;
		
		thingTypes [72].ownsButtonGroup = 5;

		thingTypes [72].uiOrder = 1;
		
		// Gold Dragon
		thingTypes [73].name = "Gold Dragon";
		thingTypes [73].description = "Damages all hostiles in the line of fire";
		thingTypes [73].sprite = dragonL2Sprite;
		thingTypes[73].spriteWater = dragonL2SpriteWater;
		thingTypes [73].aiValue = 1300;
		thingTypes [73].isMobile = 1;
		thingTypes [73].speed = 0.05f;
		thingTypes [73].hp = 1200;
		thingTypes [73].damage = 90;
		thingTypes [73].knockBackDistance = 0.25f * general.knockBackMultiplier;
		thingTypes [73].coolDown = 2;
		thingTypes [73].splashRadius = 2f;
		thingTypes [73].lineAttackRadius = thingTypes [73].splashRadius;
		thingTypes [73].burnDuration = 20;
		thingTypes [73].burnDps = 10;
		thingTypes [73].range = general.circleSizeInNodes;
		thingTypes [73].arrowSprite = null;
		thingTypes [73].arrowParticles = 1;
		thingTypes [73].canAttack = 1;
		thingTypes [73].canBeAttacked = 1;

		thingTypes [73].xpToNextLevel = 15000;
		thingTypes [73].nextLevelThingType = thingTypes [74];
		thingTypes [73].loots [0] = 1500;
		
		// Diamond Dragon
		thingTypes [74].name = "Diamond Dragon";
		thingTypes [74].description = "Damages all hostiles in the line of fire";
		thingTypes [74].sprite = dragonL3Sprite;
		thingTypes[74].spriteWater = dragonL3SpriteWater;
		thingTypes [74].aiValue = 2000;
		thingTypes [74].isMobile = 1;
		thingTypes [74].speed = 0.05f;
		thingTypes [74].hp = 1600;
		thingTypes [74].damage = 150;
		thingTypes [74].coolDown = 2;
		thingTypes [74].splashRadius = 2f;
		thingTypes [74].lineAttackRadius = thingTypes [74].splashRadius;
		thingTypes [74].burnDuration = 20;
		thingTypes [74].burnDps = 15;
		thingTypes [74].range = general.circleSizeInNodes;
		thingTypes [74].arrowSprite = null;
		thingTypes [74].arrowParticles = 1;
		thingTypes [74].canAttack = 1;
		thingTypes [74].canBeAttacked = 1;
		thingTypes [74].loots [0] = 1000;
		
		// Necromancer (AKA green necromancer)
		thingTypes [75].name = "Necromancer";
		thingTypes [75].description = "Anyone it kill's will become zombie";
		thingTypes [75].sprite = necroMancerL2Sprite;
		thingTypes[75].spriteWater = necroMancerL2SpriteWater;
		thingTypes [75].aiValue = 600;
		thingTypes [75].isMobile = 1;
		thingTypes [75].hp = 900;
		thingTypes [75].damage = 20;
		thingTypes [75].knockBackDistance = 0.25f * general.knockBackMultiplier;
		thingTypes [75].coolDown = 1.5f;
		thingTypes [75].splashRadius = 2;
		thingTypes [75].freezeDuration = 5;
		thingTypes [75].freezeFactor = 0.4f;
		thingTypes [75].range = general.circleSizeInNodes;
		thingTypes [75].arrowSprite = necroArrowSprite;
		thingTypes [75].canAttack = 1;
		thingTypes [75].canBeAttacked = 1;
		thingTypes [75].fragCreateThingType = thingTypes [5];
		thingTypes [75].loots [2] = 200;
		
		thingTypes [75].xpToNextLevel = 7000;
		thingTypes [75].level = 2;
		thingTypes [75].nextLevelThingType = thingTypes [76];
		
		// Master Necromancer
		thingTypes [76].name = "Master Necromancer";
		thingTypes [76].description = "Anyone it kill's will become zombie";
		thingTypes [76].sprite = necroMancerL3Sprite;
		thingTypes[76].spriteWater = necroMancerL3SpriteWater;
		thingTypes [76].aiValue = 1000;
		thingTypes [76].isMobile = 1;
		thingTypes [76].hp = 1000;
		thingTypes [76].damage = 35;
		thingTypes [76].knockBackDistance = 0.25f * general.knockBackMultiplier;
		thingTypes [76].coolDown = 1.5f;
		thingTypes [76].splashRadius = 2;
		thingTypes [76].freezeDuration = 5;
		thingTypes [76].freezeFactor = 0.3f;
		thingTypes [76].range = general.circleSizeInNodes;
		thingTypes [76].arrowSprite = necroArrowSprite;
		thingTypes [76].canAttack = 1;
		thingTypes [76].canBeAttacked = 1;
		thingTypes [76].fragCreateThingType = thingTypes [5];
		thingTypes [76].loots [2] = 500;
		
		thingTypes [76].xpToNextLevel = 1200;
		thingTypes [76].level = 3;
		
		// Red Mushroom
		thingTypes [77].name = "Red Mushroom";
		thingTypes [77].description = "Who ever destroys it turns into a monster.";
		thingTypes [77].sprite = mushroomRedSprite;
		thingTypes[77].spriteWater = mushroomRedSpriteWater;
		thingTypes [77].richnessValue = 10;
		thingTypes [77].hp = 65;
		thingTypes [77].isBuildable = 1;
		thingTypes [77].isBuildable = 1;
		thingTypes [77].prices [0] = 1000;
		thingTypes [77].xpForFight = 1;
		thingTypes [77].xpForFrag = 1;
		thingTypes [77].canBeAttacked = 1;
		thingTypes [77].isDummy = 1;
		thingTypes [77].canCreateDeadThing = 0;
		thingTypes [77].inButtonGroups.Clear();
		thingTypes [77].inButtonGroups.Add(5);
		thingTypes [77].alwaysForOwner = 0;
		// effectOnFragger codes run from 1 to 5 across the mushrooms 78, 79, 80, 81 and 77.
		thingTypes [77].effectOnFragger = 5;
		thingTypes [77].effectOnFraggerThingTypes.Add(thingTypes[5]);
		// effectOnFraggerThingTypes and effectOnFraggerOddsForNotThis are parallel lists, so each
		// Add to one must be matched by an Add to the other. The pairs are Zombie 0, Ghost 20,
		// Vampire 15 and Poison Zombie 10.
		thingTypes [77].effectOnFraggerOddsForNotThis.Add(0);
		thingTypes [77].effectOnFraggerThingTypes.Add(thingTypes[69]);
		thingTypes [77].effectOnFraggerOddsForNotThis.Add(20);
		
		thingTypes [77].effectOnFraggerThingTypes.Add(thingTypes[82]);
		thingTypes [77].effectOnFraggerOddsForNotThis.Add(15);
		
		thingTypes [77].effectOnFraggerThingTypes.Add(thingTypes[33]);
		thingTypes [77].effectOnFraggerOddsForNotThis.Add(10);

		thingTypes [77].uiOrder = 1;
		
		thingTypes [77].reSpawnDelay = 600 * respawnDelayMultiplier;

		// Blue Mushroom
		thingTypes [78].name = "Blue Mushroom";
		thingTypes [78].description = "Who ever destroys it dies but you gain some resources depending on mushroom color.";
		thingTypes [78].sprite = mushroomBlueSprite;
		thingTypes[78].spriteWater = mushroomBlueSpriteWater;
		thingTypes [78].richnessValue = 10;
		thingTypes [78].hp = 100;
		thingTypes [78].isBuildable = 1;
		thingTypes [78].isBuildable = 1;
		thingTypes [78].prices [0] = 300;
		thingTypes [78].xpForFight = 1;
		thingTypes [78].xpForFrag = 1;
		thingTypes [78].canBeAttacked = 1;
		thingTypes [78].isDummy = 1;
		thingTypes [78].canCreateDeadThing = 0;
		thingTypes [78].inButtonGroups.Clear();
		thingTypes [78].inButtonGroups.Add(5);
		thingTypes [78].alwaysForOwner = 0;
		thingTypes [78].effectOnFragger = 1;
		thingTypes [78].uiOrder = 2;
		thingTypes [78].reSpawnDelay = 1200 * respawnDelayMultiplier;

		// Pink Mushroom
		thingTypes [79].name = "Pink Mushroom";
		thingTypes [79].description = "Who ever destroys it dies but you gain some resources depending on mushroom color.";
		thingTypes [79].sprite = mushroomPinkSprite;
		thingTypes[79].spriteWater = mushroomPinkSpriteWater;
		thingTypes [79].richnessValue = 30;
		thingTypes [79].hp = 100;
		thingTypes [79].isBuildable = 1;
		thingTypes [79].isBuildable = 1;
		thingTypes [79].prices [0] = 2000;
		thingTypes [79].xpForFight = 1;
		thingTypes [79].xpForFrag = 1;
		thingTypes [79].canBeAttacked = 1;
		thingTypes [79].isDummy = 1;
		thingTypes [79].canCreateDeadThing = 0;
		thingTypes [79].inButtonGroups.Clear();
		thingTypes [79].inButtonGroups.Add(5);
		thingTypes [79].alwaysForOwner = 0;
		thingTypes [79].effectOnFragger = 2;
		thingTypes [79].uiOrder = 3;
		thingTypes [79].reSpawnDelay = 2400 * respawnDelayMultiplier;

		// Weird Mushroom
		thingTypes [80].name = "Weird Mushroom";
		thingTypes [80].description = "Who ever destroys it will likely die but if you manage to save him he get's a big bonus";
		thingTypes [80].sprite = mushroomPurpleOrangeSprite;
		thingTypes[80].spriteWater = mushroomPurpleOrangeSpriteWater;
		thingTypes [80].richnessValue = 200;
		thingTypes [80].hp = 100;
		thingTypes [80].isBuildable = 1;
		thingTypes [80].isBuildable = 1;
		thingTypes [80].prices [0] = 4000;
		thingTypes [80].xpForFight = 1;
		thingTypes [80].xpForFrag = 1;
		thingTypes [80].canBeAttacked = 1;
		// The tooltip clause comes from canAttack, so this poison, and the burn on the Odd
		// Mushroom, does not appear in the tooltip.
		thingTypes [80].poisonDps = 100;
		thingTypes [80].poisonDuration = 10;
		
		thingTypes [80].isDummy = 1;
		thingTypes [80].givesExtraLivesToFragger = 1;
		thingTypes [80].canCreateDeadThing = 0;
		thingTypes [80].inButtonGroups.Clear();
		thingTypes [80].inButtonGroups.Add(5);
		thingTypes [80].alwaysForOwner = 0;
		thingTypes [80].effectOnFragger = 3;
		thingTypes [80].uiOrder = 4;

		// Odd Mushroom
		thingTypes [81].name = "Odd Mushroom";
		thingTypes [81].description = "Who ever destroys it will likely die but if you manage to save him he get's a big bonus";
		thingTypes [81].sprite = mushroomOrangePurpleSprite;
		thingTypes[81].spriteWater = mushroomOrangePurpleSpriteWater;
		thingTypes [81].richnessValue = 200;
		thingTypes [81].hp = 100;
		thingTypes [81].isBuildable = 1;
		thingTypes [81].isBuildable = 1;
		thingTypes [81].prices [0] = 4000;
		thingTypes [81].xpForFight = 1;
		thingTypes [81].xpForFrag = 1;
		thingTypes [81].canBeAttacked = 1;
		// Burn set on the Odd Mushroom, mirroring the Weird Mushroom's poison of 100 for 10.
		thingTypes [81].burnDps = 100;
		thingTypes [81].burnDuration = 10;
		
		thingTypes [81].isDummy = 1;
		thingTypes [81].givesExtraLivesToFragger = 1;
		thingTypes [81].canCreateDeadThing = 0;
		thingTypes [81].inButtonGroups.Clear();
		thingTypes [81].inButtonGroups.Add(5);
		thingTypes [81].alwaysForOwner = 0;
		thingTypes [81].effectOnFragger = 4;
		thingTypes [81].uiOrder = 5;
		
		// Vampire
		thingTypes [82].name = "Vampire";
		thingTypes [82].description = "Heals itself while attacking";
		thingTypes [82].sprite = vampireSprite;
		thingTypes[82].spriteWater = vampireSpriteWater;
		thingTypes [82].aiValue = 100;
		thingTypes [82].isMobile = 1;
		thingTypes [82].hp = 450;
		thingTypes [82].damage = 10;
		thingTypes [82].canAttack = 1;
		thingTypes [82].canBeAttacked = 1;
		
		thingTypes [82].isBuildable = 1;
		thingTypes [82].prices [1] = 500;
		thingTypes [82].prices [2] = 500;
		thingTypes [82].loots [0] = 50;
		thingTypes [82].xpToNextLevel = 300;
		thingTypes [82].nextLevelThingType = thingTypes [83];
		
		thingTypes [82].inButtonGroups.Clear();
		thingTypes [82].inButtonGroups.Add(5);
		
		// A uiOrder of -1 puts the Vampire ahead of every type with uiOrder 0 or higher in
		// thingTypesInUiOrder.
		thingTypes [82].uiOrder = -1;
		// Shown in the tooltip as Round(0.5 × 100) = 50%; the later tiers rise to 75%, 100%, 150%
		// and 200%.
		thingTypes [82].lifeStealFactor = 0.5f;
		// canBeHealed 0 on a non-wall adds "can't be healed" to the tooltip; all six vampire tiers
		// set it.
		thingTypes [82].canBeHealed = 0;
		
		// Scary Vampire
		thingTypes [83].name = "Scary Vampire";
		thingTypes [83].description = "Heals itself while attacking";
		thingTypes [83].sprite = vampireL2Sprite;
		thingTypes[83].spriteWater = vampireL2SpriteWater;
		thingTypes [83].aiValue = 150;
		thingTypes [83].isMobile = 1;
		thingTypes [83].hp = 600;
		thingTypes [83].damage = 25;
		thingTypes [83].canAttack = 1;
		thingTypes [83].canBeAttacked = 1;
		thingTypes [83].loots [0] = 70;
		thingTypes [83].xpToNextLevel = 600;
		thingTypes [83].level = 2;
		thingTypes [83].nextLevelThingType = thingTypes [84];
		thingTypes [83].lifeStealFactor = 0.5f;
		thingTypes [83].canBeHealed = 0;
		
		// Dreaded Vampire
		thingTypes [84].name = "Dreaded Vampire";
		thingTypes [84].description = "Heals itself while attacking";
		thingTypes [84].sprite = vampireL3Sprite;
		thingTypes[84].spriteWater = vampireL3SpriteWater;
		thingTypes [84].aiValue = 350;
		thingTypes [84].isMobile = 1;
		thingTypes [84].hp = 1000;
		thingTypes [84].damage = 60;
		thingTypes [84].canAttack = 1;
		thingTypes [84].canBeAttacked = 1;
		thingTypes [84].loots [0] = 120;
		thingTypes [84].xpToNextLevel = 1200;
		thingTypes [84].level = 3;
		thingTypes [84].nextLevelThingType = thingTypes [85];
		thingTypes [84].lifeStealFactor = 0.75f;
		thingTypes [84].canBeHealed = 0;
		
		// Vampire Lord
		thingTypes [85].name = "Vampire Lord";
		thingTypes [85].description = "Heals itself while attacking";
		thingTypes [85].sprite = vampireL4Sprite;
		thingTypes[85].spriteWater = vampireL4SpriteWater;
		thingTypes [85].aiValue = 700;
		thingTypes [85].isMobile = 1;
		thingTypes [85].hp = 1100;
		thingTypes [85].damage = 100;
		thingTypes [85].canAttack = 1;
		thingTypes [85].canBeAttacked = 1;
		thingTypes [85].loots [0] = 150;
		thingTypes [85].xpToNextLevel = 2000;
		thingTypes [85].level = 4;
		thingTypes [85].nextLevelThingType = thingTypes [86];
		thingTypes [85].lifeStealFactor = 1.0f;
		thingTypes [85].canBeHealed = 0;
		
		// Vampire King
		thingTypes [86].name = "Vampire King";
		thingTypes [86].description = "Heals itself while attacking";
		thingTypes [86].sprite = vampireL5Sprite;
		thingTypes[86].spriteWater = vampireL5SpriteWater;
		thingTypes [86].aiValue = 1000;
		thingTypes [86].isMobile = 1;
		thingTypes [86].hp = 1500;
		thingTypes [86].damage = 140;
		thingTypes [86].canAttack = 1;
		thingTypes [86].canBeAttacked = 1;
		thingTypes [86].loots [0] = 200;
		thingTypes [86].xpToNextLevel = 3000;
		thingTypes [86].level = 5;
		thingTypes [86].nextLevelThingType = thingTypes [87];
		thingTypes [86].lifeStealFactor = 1.5f;
		thingTypes [86].canBeHealed = 0;
		
		// Legendary Vampire
		thingTypes [87].name = "Legendary Vampire";
		thingTypes [87].description = "Heals itself while attacking";
		thingTypes [87].sprite = vampireL6Sprite;
		thingTypes[87].spriteWater = vampireL6SpriteWater;
		thingTypes [87].aiValue = 2000;
		thingTypes [87].isMobile = 1;
		thingTypes [87].hp = 2500;
		thingTypes [87].damage = 200;
		thingTypes [87].canAttack = 1;
		thingTypes [87].canBeAttacked = 1;
		thingTypes [87].loots [0] = 300;
		// The last vampire tier has no nextLevelThingType, so its xpToNextLevel of 400 never
		// reaches the tooltip.
		thingTypes [87].xpToNextLevel = 400;
		thingTypes [87].level = 6;
		thingTypes [87].lifeStealFactor = 2f;
		thingTypes [87].canBeHealed = 0;
		
		// Strong Goblin
		thingTypes [88].name = "Strong Goblin";
		thingTypes [88].description = "A greedy creature that tends to form swarms";
		thingTypes [88].sprite = goblinL2Sprite;
		thingTypes[88].spriteWater = goblinL2SpriteWater;
		thingTypes [88].aiValue = 30;
		thingTypes [88].isMobile = 1;
		thingTypes [88].hp = 260;
		thingTypes [88].canAttack = 1;
		thingTypes [88].damage = 12;
		thingTypes [88].speed = 0.035f;
		thingTypes [88].canBeAttacked = 1;
		thingTypes [88].loots [0] = 20;

		thingTypes [88].xpToNextLevel = 250;
		thingTypes [88].level = 2;
		thingTypes [88].nextLevelThingType = thingTypes [89];
		thingTypes [88].groupId = 1;
		
		// Goblin Spearman
		thingTypes [89].name = "Goblin Spearman";
		thingTypes [89].description = "Throws spears";
		thingTypes [89].sprite = goblinL3Sprite;
		thingTypes[89].spriteWater = goblinL3SpriteWater;
		thingTypes [89].arrowSprite = throwingSpear;
		thingTypes [89].aiValue = 130;
		thingTypes [89].isMobile = 1;
		thingTypes [89].hp = 380;
		thingTypes [89].canAttack = 1;
		thingTypes [89].damage = 25;
		thingTypes [89].coolDown = 1.5f;
		// 0.5 × circleSizeInNodes, matching the Master Goblin's range.
		thingTypes [89].range = 0.5f * general.circleSizeInNodes;
		thingTypes [89].speed = 0.035f;
		thingTypes [89].canBeAttacked = 1;
		thingTypes [89].loots [0] = 20;
		thingTypes [89].xpToNextLevel = 400;
		thingTypes [89].level = 3;
		thingTypes [89].nextLevelThingType = thingTypes [90];
		thingTypes [89].groupId = 1;
		
		// Master Goblin
		thingTypes [90].name = "Master Goblin";
		thingTypes [90].description = "A greedy creature that tends to form swarms";
		thingTypes [90].sprite = goblinL4Sprite;
		thingTypes[90].spriteWater = goblinL4SpriteWater;
		thingTypes [90].arrowSprite = throwingSpear;
		thingTypes [90].aiValue = 200;
		thingTypes [90].isMobile = 1;
		thingTypes [90].hp = 480;
		thingTypes [90].canAttack = 1;
		thingTypes [90].damage = 45;
		thingTypes [90].coolDown = 1.5f;
		thingTypes [90].range = 0.5f * general.circleSizeInNodes;
		thingTypes [90].speed = 0.035f;
		thingTypes [90].canBeAttacked = 1;
		thingTypes [90].level = 4;
		thingTypes [90].loots [0] = 30;
		thingTypes [90].groupId = 1;

		// Huge Goblin
		thingTypes [91].name = "Huge Goblin";
		thingTypes [91].sprite = goblinHugeSprite;
		thingTypes[91].spriteWater = goblinHugeSpriteWater;
		thingTypes [91].aiValue = 1200;
		thingTypes [91].level = 1;
		thingTypes [91].isMobile = 1;
		thingTypes [91].speed = 0.04f;
		thingTypes [91].hp = 2500;
		thingTypes [91].damage = 110;
		thingTypes [91].naturalRegen = 5;
		thingTypes [91].splashRadius = 2;
		thingTypes [91].coolDown = 1.5f;
		thingTypes [91].knockBackDistance = 1.5f;
		thingTypes [91].canAttack = 1;
		thingTypes [91].canBeAttacked = 1;

		thingTypes [91].xpToNextLevel = 2000;
		// Among the large units, only the Huge Goblin and the Knight Boss use naturalRegen, at 5
		// and 30.
		thingTypes [91].beingKnockbackedFactor = 0.1f;
		
		// Wood Wall
		thingTypes [92].name = "Wood Wall";
		thingTypes [92].sprite = wallWoodSprite;
		thingTypes [92].spriteBottom = wallWoodBottomSprite;
		thingTypes [92].spriteSide = wallWoodSideSprite;
		thingTypes [92].spriteTop = wallWoodTopSprite;
		thingTypes [92].noSpriteHorisontalFlip = 1;
		
		thingTypes [92].hp = 1200;
		
		thingTypes [92].isBuilding = 1;
		thingTypes [92].isWall = 1;
		// isWall 1 with pathFindingPenalty 10 is shared by all three wall tiers. isWall also stops
		// the tooltip's "can't be healed" note and the "new receipes" default.
		thingTypes [92].pathFindingPenalty = 10;
		thingTypes [92].isBuildable = 1;
		thingTypes [92].prices [0] = 800;
		
		thingTypes [92].canBeAttacked = 1;
		
		thingTypes [92].unlockRequirements.Add (thingTypes[2]);

		thingTypes [92].xpToNextLevel = 2000;
		thingTypes [92].xpForFight = 0;
		// Wall chain 92 to 108 to 109. Only the Wood Wall is buildable, but the later tiers also
		// have prices that show in their tooltips.
		thingTypes [92].nextLevelThingType = thingTypes [108];

		// uiOrder is a float; 0.5 sorts the walls between entries at 0 and entries at 1.
		thingTypes [92].uiOrder = 0.5f;

		thingTypes [92].nonMobileAnimation = "Static";

		thingTypes [92].ownsButtonGroup = 6;

		thingTypes [92].canBeHealed = 0;
		thingTypes [92].ownerIsCircleOwner = 1;
		
		// Necro Tower
		thingTypes [93].name = "Necro Tower";
		thingTypes [93].sprite = necroTowerSprite;
		thingTypes[93].spriteWater = necroTowerSpriteWater;
		thingTypes [93].aiValue = 200;
		thingTypes [93].isMobile = 0;
		thingTypes [93].isBuilding = 1;
		thingTypes [93].hp = 1500;
		thingTypes [93].damage = 50;
		thingTypes [93].knockBackDistance = 0.25f * general.knockBackMultiplier;
		thingTypes [93].isBuilding = 1;
		thingTypes [93].range = general.circleSizeInNodes;
		thingTypes [93].arrowSprite = necroArrowSprite;
		thingTypes [93].canAttack = 1;
		thingTypes [93].canBeAttacked = 1;

		thingTypes [93].xpToNextLevel = 1000;
		thingTypes [93].nextLevelThingType = thingTypes [103];
		// The Necro Tower's noTarget fields: Zombies (5), three at a time, cooldown 3.
		thingTypes [93].noTargetWorkCooldown = 3f;
		thingTypes [93].noTargetSpawnThingTypes.Add (thingTypes[5]);
		thingTypes [93].noTargetSpawnCount = 3;

		// Barracks
		thingTypes [94].name = "Barracks";
		thingTypes [94].sprite = barracksSprite;
		thingTypes[94].spriteWater = barracksSpriteWater;

		thingTypes [94].nonMobileAnimation = "Static";
		thingTypes [94].aiValue = 100;
		thingTypes [94].isMobile = 0;
		thingTypes [94].isBuilding = 1;
		thingTypes [94].hp = 1200;
		thingTypes [94].damage = 30;
		thingTypes [94].knockBackDistance = 0.25f * general.knockBackMultiplier;
		thingTypes [94].isBuilding = 1;
		thingTypes [94].range = general.circleSizeInNodes;
		thingTypes [94].arrowSprite = arrowSprite;
		thingTypes [94].canAttack = 1;
		thingTypes [94].canBeAttacked = 1;
		
		thingTypes [94].xpToNextLevel = 1000;
		thingTypes [94].nextLevelThingType = thingTypes [95];
		thingTypes [94].noTargetWorkCooldown = 6f;
		// Barracks tiers pair with the guard tiers (7, 26, 27). Archery Ranges list an archer and
		// an axe thrower of matching tier, and Stables a knight and a horse archer.
		thingTypes [94].noTargetSpawnThingTypes.Add (thingTypes[7]);
		thingTypes [94].noTargetSpawnCount = 2;
		// noTargetSpawnCountMax is 4 on every barracks, range and stable tier except the Better
		// Archery Range, which uses 5. The necro towers and goblin holes set only
		// noTargetSpawnCount.
		thingTypes [94].noTargetSpawnCountMax = 4;
		
		// Better Barracks
		thingTypes [95].name = "Better Barracks";
		thingTypes [95].sprite = barracksL2Sprite;
		thingTypes[95].spriteWater = barracksL2SpriteWater;
		thingTypes [95].nonMobileAnimation = "Static";
		thingTypes [95].aiValue = 1000;
		thingTypes [95].isMobile = 0;
		thingTypes [95].isBuilding = 1;
		thingTypes [95].hp = 2000;
		thingTypes [95].damage = 60;
		thingTypes [95].knockBackDistance = 0.25f * general.knockBackMultiplier;
		thingTypes [95].isBuilding = 1;
		thingTypes [95].range = general.circleSizeInNodes;
		thingTypes [95].arrowSprite = arrowSprite;
		thingTypes [95].canAttack = 1;
		thingTypes [95].canBeAttacked = 1;
		
		thingTypes [95].xpToNextLevel = 2000;
		thingTypes [95].nextLevelThingType = thingTypes [96];
		thingTypes [95].noTargetWorkCooldown = 6f;
		thingTypes [95].noTargetSpawnThingTypes.Add (thingTypes[26]);
		thingTypes [95].noTargetSpawnCount = 2;
		thingTypes [95].noTargetSpawnCountMax = 4; 
		
		// Ultimate Barracks
		thingTypes [96].name = "Ultimate Barracks";
		thingTypes [96].sprite = barracksL3Sprite;
		thingTypes[96].spriteWater = barracksL3SpriteWater;

		thingTypes [96].nonMobileAnimation = "Static";
		thingTypes [96].aiValue = 2000;
		thingTypes [96].isMobile = 0;
		thingTypes [96].isBuilding = 1;
		thingTypes [96].hp = 4000;
		thingTypes [96].damage = 160;
		thingTypes [96].knockBackDistance = 0.25f * general.knockBackMultiplier;
		thingTypes [96].isBuilding = 1;
		thingTypes [96].range = general.circleSizeInNodes;
		thingTypes [96].arrowSprite = arrowSprite;
		thingTypes [96].canAttack = 1;
		thingTypes [96].canBeAttacked = 1;
		thingTypes [96].noTargetWorkCooldown = 6f;
		thingTypes [96].noTargetSpawnThingTypes.Add (thingTypes[27]);
		thingTypes [96].noTargetSpawnCount = 2;
		thingTypes [96].noTargetSpawnCountMax = 4; 
		
		// Achery Range
		thingTypes [97].name = "Archery Range";
		thingTypes [97].sprite = archeryRangeSprite;
		thingTypes [97].spriteWater = archeryRangeSpriteWater;

		thingTypes [97].nonMobileAnimation = "Static";
		thingTypes [97].aiValue = 100;
		thingTypes [97].isMobile = 0;
		thingTypes [97].isBuilding = 1;
		thingTypes [97].hp = 1200;
		thingTypes [97].damage = 30;
		thingTypes [97].knockBackDistance = 0.25f * general.knockBackMultiplier;
		thingTypes [97].isBuilding = 1;
		thingTypes [97].range = general.circleSizeInNodes;
		thingTypes [97].arrowSprite = arrowSprite;
		thingTypes [97].canAttack = 1;
		thingTypes [97].canBeAttacked = 1;
		
		thingTypes [97].xpToNextLevel = 1000;
		thingTypes [97].nextLevelThingType = thingTypes [98];
		thingTypes [97].noTargetWorkCooldown = 6f;
		thingTypes [97].noTargetSpawnThingTypes.Add (thingTypes[14]);
		thingTypes [97].noTargetSpawnThingTypes.Add (thingTypes[56]);
		thingTypes [97].noTargetSpawnCount = 2;
		thingTypes [97].noTargetSpawnCountMax = 4;
		
		// Better Archery Range
		thingTypes [98].name = "Better Archery Range";
		thingTypes [98].sprite = archeryRangeL2Sprite;
		thingTypes[98].spriteWater = archeryRangeL2SpriteWater;

		thingTypes [98].nonMobileAnimation = "Static";
		thingTypes [98].aiValue = 1000;
		thingTypes [98].isMobile = 0;
		thingTypes [98].isBuilding = 1;
		thingTypes [98].hp = 2000;
		thingTypes [98].damage = 60;
		thingTypes [98].knockBackDistance = 0.25f * general.knockBackMultiplier;
		thingTypes [98].isBuilding = 1;
		thingTypes [98].range = general.circleSizeInNodes;
		thingTypes [98].arrowSprite = arrowSprite;
		thingTypes [98].canAttack = 1;
		thingTypes [98].canBeAttacked = 1;
		
		thingTypes [98].xpToNextLevel = 2000;
		thingTypes [98].nextLevelThingType = thingTypes [99];
		thingTypes [98].noTargetWorkCooldown = 6f;
		thingTypes [98].noTargetSpawnThingTypes.Add (thingTypes[24]);
		thingTypes [98].noTargetSpawnThingTypes.Add (thingTypes[57]);
		thingTypes [98].noTargetSpawnCount = 2;
		thingTypes [98].noTargetSpawnCountMax = 5;
		
		// Ultimate Archery Range
		thingTypes [99].name = "Ultimate Archery Range";
		thingTypes [99].sprite = archeryRangeL3Sprite;
		thingTypes [99].spriteWater = archeryRangeL3SpriteWater;

		thingTypes [99].nonMobileAnimation = "Static";
		thingTypes [99].aiValue = 2000;
		thingTypes [99].isMobile = 0;
		thingTypes [99].isBuilding = 1;
		thingTypes [99].hp = 4000;
		thingTypes [99].damage = 160;
		thingTypes [99].knockBackDistance = 0.25f * general.knockBackMultiplier;
		thingTypes [99].isBuilding = 1;
		thingTypes [99].range = general.circleSizeInNodes;
		thingTypes [99].arrowSprite = arrowSprite;
		thingTypes [99].canAttack = 1;
		thingTypes [99].canBeAttacked = 1;
		thingTypes [99].noTargetWorkCooldown = 6f;
		thingTypes [99].noTargetSpawnThingTypes.Add (thingTypes[25]);
		thingTypes [99].noTargetSpawnThingTypes.Add (thingTypes[58]);
		thingTypes [99].noTargetSpawnCount = 2;
		thingTypes [99].noTargetSpawnCountMax = 4;
		
		// Stable
		thingTypes [100].name = "Stable";
		thingTypes [100].sprite = stableSprite;
		thingTypes [100].spriteWater = stableSpriteWater;
		thingTypes [100].nonMobileAnimation = "Static";
		thingTypes [100].aiValue = 150;
		thingTypes [100].isMobile = 0;
		thingTypes [100].isBuilding = 1;
		thingTypes [100].hp = 1200;
		thingTypes [100].damage = 30;
		thingTypes [100].knockBackDistance = 0.25f * general.knockBackMultiplier;
		thingTypes [100].isBuilding = 1;
		thingTypes [100].range = general.circleSizeInNodes;
		thingTypes [100].arrowSprite = arrowSprite;
		thingTypes [100].canAttack = 1;
		thingTypes [100].canBeAttacked = 1;
		
		thingTypes [100].xpToNextLevel = 1000;
		thingTypes [100].nextLevelThingType = thingTypes [101];
		thingTypes [100].noTargetWorkCooldown = 6f;
		thingTypes [100].noTargetSpawnThingTypes.Add (thingTypes[9]);
		thingTypes [100].noTargetSpawnThingTypes.Add (thingTypes[53]);
		thingTypes [100].noTargetSpawnCount = 2;
		thingTypes [100].noTargetSpawnCountMax = 4;
		
		// Better Stable
		thingTypes [101].name = "Better Stable";
		thingTypes [101].sprite = stableL2Sprite;
		thingTypes[101].spriteWater = stableL2SpriteWater;
		thingTypes [101].nonMobileAnimation = "Static";
		thingTypes [101].aiValue = 1500;
		thingTypes [101].isMobile = 0;
		thingTypes [101].isBuilding = 1;
		thingTypes [101].hp = 2000;
		thingTypes [101].damage = 60;
		thingTypes [101].knockBackDistance = 0.25f * general.knockBackMultiplier;
		thingTypes [101].isBuilding = 1;
		thingTypes [101].range = general.circleSizeInNodes;
		thingTypes [101].arrowSprite = arrowSprite;
		thingTypes [101].canAttack = 1;
		thingTypes [101].canBeAttacked = 1;
		
		thingTypes [101].xpToNextLevel = 2000;
		thingTypes [101].nextLevelThingType = thingTypes [102];
		thingTypes [101].noTargetWorkCooldown = 6f;
		thingTypes [101].noTargetSpawnThingTypes.Add (thingTypes[28]);
		thingTypes [101].noTargetSpawnThingTypes.Add (thingTypes[54]);
		thingTypes [101].noTargetSpawnCount = 2;
		thingTypes [101].noTargetSpawnCountMax  = 4;
		
		// Ultimate Stable
		thingTypes [102].name = "Ultimate Stable";
		thingTypes [102].sprite = stableL3Sprite;
		thingTypes[102].spriteWater = stableL3SpriteWater;
		thingTypes [102].nonMobileAnimation = "Static";
		thingTypes [102].aiValue = 3000;
		thingTypes [102].isMobile = 0;
		thingTypes [102].isBuilding = 1;
		thingTypes [102].hp = 4000;
		thingTypes [102].damage = 160;
		thingTypes [102].knockBackDistance = 0.25f * general.knockBackMultiplier;
		thingTypes [102].isBuilding = 1;
		thingTypes [102].range = general.circleSizeInNodes;
		thingTypes [102].arrowSprite = arrowSprite;
		thingTypes [102].canAttack = 1;
		thingTypes [102].canBeAttacked = 1;
		thingTypes [102].noTargetWorkCooldown = 6f;
		thingTypes [102].noTargetSpawnThingTypes.Add (thingTypes[29]);
		thingTypes [102].noTargetSpawnThingTypes.Add (thingTypes[55]);
		thingTypes [102].noTargetSpawnCount = 2;
		thingTypes [102].noTargetSpawnCountMax  = 4;
		
		// Dark Tower
		thingTypes [103].name = "Dark Tower";
		thingTypes [103].sprite = necroTowerL2Sprite;
		thingTypes[103].spriteWater = necroTowerL2SpriteWater;
		
		thingTypes [103].nonMobileAnimation = "Static";
		thingTypes [103].aiValue = 1200;
		thingTypes [103].isMobile = 0;
		thingTypes [103].isBuilding = 1;
		thingTypes [103].hp = 2500;
		thingTypes [103].damage = 50;
		thingTypes [103].splashRadius = 2f;
		thingTypes [103].freezeDuration = 5;
		thingTypes [103].freezeFactor = 0.6f;
		thingTypes [103].knockBackDistance = 0.25f * general.knockBackMultiplier;
		thingTypes [103].isBuilding = 1;
		thingTypes [103].range = general.circleSizeInNodes;
		thingTypes [103].arrowSprite = necroArrowSprite;
		thingTypes [103].canAttack = 1;
		thingTypes [103].canBeAttacked = 1;

		thingTypes [103].xpToNextLevel = 2000;
		thingTypes [103].nextLevelThingType = thingTypes [104];
		thingTypes [103].noTargetWorkCooldown = 6f;
		// The Dark Tower lists four spawn types: Poison Zombie, Ghost, Apprentice and Vampire. The
		// Sinister Tower swaps in the next tier of three of them.
		thingTypes [103].noTargetSpawnThingTypes.Add (thingTypes[33]);
		thingTypes [103].noTargetSpawnThingTypes.Add (thingTypes[69]);
		thingTypes [103].noTargetSpawnThingTypes.Add (thingTypes[35]);
		thingTypes [103].noTargetSpawnThingTypes.Add (thingTypes[82]);
		thingTypes [103].noTargetSpawnCount = 3;
		
		// Sinister Tower
		thingTypes [104].name = "Sinister Tower";
		thingTypes [104].sprite = necroTowerL3Sprite;
		thingTypes[104].spriteWater = necroTowerL3SpriteWater;
		
		thingTypes [104].nonMobileAnimation = "Static";
		thingTypes [104].aiValue = 3000;
		thingTypes [104].isMobile = 0;
		thingTypes [104].isBuilding = 1;
		thingTypes [104].hp = 8000;
		thingTypes [104].damage = 140;
		thingTypes [104].splashRadius = 2f;
		thingTypes [104].freezeDuration = 5;
		thingTypes [104].freezeFactor = 0.7f;
		thingTypes [104].knockBackDistance = 0.5f * general.knockBackMultiplier;
		thingTypes [104].isBuilding = 1;
		thingTypes [104].range = general.circleSizeInNodes;
		thingTypes [104].arrowSprite = necroArrowSprite;
		thingTypes [104].canAttack = 1;
		thingTypes [104].canBeAttacked = 1;
		thingTypes [104].noTargetWorkCooldown = 6f;
		thingTypes [104].noTargetSpawnThingTypes.Add (thingTypes[33]);
		thingTypes [104].noTargetSpawnThingTypes.Add (thingTypes[70]);
		thingTypes [104].noTargetSpawnThingTypes.Add (thingTypes[75]);
		thingTypes [104].noTargetSpawnThingTypes.Add (thingTypes[84]);
		thingTypes [104].noTargetSpawnCount = 3;
		
		// Goblin Hole
		thingTypes [105].name = "Goblin Hole";
		thingTypes [105].sprite = goblinHoleSprite;
		thingTypes[105].spriteWater = goblinHoleSpriteWater;
		// canHaveShadow 0 and sortOrderOffSet 100 are set on all three goblin hole tiers.
		thingTypes [105].canHaveShadow = 0;
		thingTypes [105].sortOrderOffSet = 100;
		thingTypes [105].nonMobileAnimation = "Static";
		thingTypes [105].canBeAttacked = 1;
		thingTypes [105].aiValue = 140;
		thingTypes [105].isBuilding = 1;
		thingTypes [105].hp = 3000;
		
		thingTypes [105].isBuilding = 1;

		thingTypes [105].xpToNextLevel = 1000;
		thingTypes [105].nextLevelThingType = thingTypes [106];
		thingTypes [105].noTargetWorkCooldown = 8f;
		thingTypes [105].noTargetSpawnThingTypes.Add (thingTypes[59]);
		thingTypes [105].noTargetSpawnCount = 4;
		
		// Goblin Pit
		thingTypes [106].name = "Goblin Pit";
		thingTypes [106].sprite = goblinHoleL2Sprite;
		thingTypes[106].spriteWater = goblinHoleL2SpriteWater;
		thingTypes [106].canHaveShadow = 0;
		thingTypes [106].sortOrderOffSet = 100;
		thingTypes [106].nonMobileAnimation = "Static";
		thingTypes [106].canBeAttacked = 1;
		thingTypes [106].aiValue = 1000;
		thingTypes [106].isBuilding = 1;
		thingTypes [106].hp = 5000;
		
		thingTypes [106].isBuilding = 1;

		thingTypes [106].xpToNextLevel = 2500;
		thingTypes [106].nextLevelThingType = thingTypes [107];
		thingTypes [106].noTargetWorkCooldown = 8f;
		thingTypes [106].noTargetSpawnThingTypes.Add (thingTypes[88]);
		thingTypes [106].noTargetSpawnThingTypes.Add (thingTypes[89]);
		thingTypes [106].noTargetSpawnCount = 4;
		
		// Goblin Tunnel
		thingTypes [107].name = "Goblin Tunnel";
		thingTypes [107].sprite = goblinHoleL3Sprite;
		thingTypes[107].spriteWater = goblinHoleL3SpriteWater;
		thingTypes [107].canHaveShadow = 0;
		thingTypes [107].sortOrderOffSet = 100;
		thingTypes [107].nonMobileAnimation = "Static";
		thingTypes [107].canBeAttacked = 1;
		thingTypes [107].aiValue = 3000;
		thingTypes [107].isBuilding = 1;
		thingTypes [107].hp = 7000;
		
		thingTypes [107].isBuilding = 1;
		thingTypes [107].noTargetWorkCooldown = 8f;
		thingTypes [107].noTargetSpawnThingTypes.Add (thingTypes[89]);
		thingTypes [107].noTargetSpawnThingTypes.Add (thingTypes[90]);
		thingTypes [107].noTargetSpawnThingTypes.Add (thingTypes[91]);
		thingTypes [107].noTargetSpawnCount = 4;
		
		// Stone Wall
		thingTypes [108].name = "Stone Wall";
		thingTypes [108].sprite = wallStoneSprite;
		thingTypes [108].spriteBottom = wallStoneBottomSprite;
		thingTypes [108].spriteSide = wallStoneSideSprite;
		thingTypes [108].spriteTop = wallStoneTopSprite;
		thingTypes [108].noSpriteHorisontalFlip = 1;
		
		thingTypes [108].hp = 3000;
		
		thingTypes [108].isBuilding = 1;
		thingTypes [108].isWall = 1;
		thingTypes [108].pathFindingPenalty = 10;
		
		thingTypes [108].level = 2;
		thingTypes [108].xpForFight = 1;
		thingTypes [108].xpToNextLevel = 1000;
		thingTypes [108].nextLevelThingType = thingTypes [109];

		thingTypes [108].prices [0] = 800;
		thingTypes [108].canBeAttacked = 1;

		thingTypes [108].uiOrder = 0.5f;
		
		thingTypes [108].nonMobileAnimation = "Static";

		thingTypes [108].ownsButtonGroup = 6;

		thingTypes [108].canBeHealed = 0;
		thingTypes [108].ownerIsCircleOwner = 1;
		
		// Fine Wall
		thingTypes [109].name = "Fine Wall";
		thingTypes [109].sprite = wallFineSprite;
		thingTypes [109].spriteBottom = wallFineBottomSprite;
		thingTypes [109].spriteSide = wallFineSideSprite;
		thingTypes [109].spriteTop = wallFineTopSprite;
		thingTypes [109].noSpriteHorisontalFlip = 1;
		
		thingTypes [109].hp = 5000;
		
		thingTypes [109].isBuilding = 1;
		thingTypes [109].isWall = 1;
		thingTypes [109].pathFindingPenalty = 10;
		
		thingTypes [109].level = 3;
		thingTypes [109].xpForFight = 1;
		thingTypes [109].prices [0] = 2000;
		thingTypes [109].canBeAttacked = 1;
		thingTypes [109].uiOrder = 0.5f;
		thingTypes [109].nonMobileAnimation = "Static";
		thingTypes [109].ownsButtonGroup = 6;
		thingTypes [109].canBeHealed = 0;
		thingTypes [109].ownerIsCircleOwner = 1;

		// Launcher
		thingTypes [110].name = "Launcher";
		thingTypes [110].description = "Pick a thing up and shoot something with it.";
		thingTypes [110].sprite	= launcherSprite;
		thingTypes[110].spriteWater = launcherSpriteWater;
		thingTypes [110].arrowSprite = arrowSprite;
		thingTypes[110].aiValue = 300;
		thingTypes[110].hp = 400;
		thingTypes[110].damage = 50;
		thingTypes[110].range = general.circleSizeInNodes;
		thingTypes[110].isMobile = 1;
		thingTypes[110].speed = 0.05f;
		thingTypes[110].canBeAttacked = 1;
		thingTypes[110].isBuildable = 1;
		thingTypes[110].prices [0] = 1000;
		thingTypes[110].locked = 0;
		thingTypes[110].loots [0] = 20;
		
		thingTypes[110].xpToNextLevel = 300;
		thingTypes[110].xpForFight = 1;
		thingTypes[110].xpForFrag = 1;
		
		thingTypes[110].noSpriteHorisontalFlip = 1;
		thingTypes[110].isTransporter = 1;
		// Only the Launcher sets isThingLauncher; like the Cart it is also a transporter.
		thingTypes[110].isThingLauncher = 1;
		
		thingTypes[110].ownsButtonGroup = 1;
		thingTypes[110].mobileAnimation = "Static";
		thingTypes[110].inButtonGroups.Clear();
		thingTypes[110].inButtonGroups.Add(2);
		
		thingTypes[110].uiOrder = 5;
	}
	
	/// <summary>
	/// Builds each thing type's toolTip by appending clauses in a fixed order: name, description,
	/// price, level, then worker, circle, health, damage, harvest, XP, drop-off and next-level
	/// details. It runs once over thingTypes in id order. While doing so it also writes the default
	/// levelupImprovementText that later tooltips read.
	/// </summary>
	void CreateThingTexts()
	{
		// Id order matters here: a tooltip that reads another type's levelupImprovementText sees
		// only what that type holds at that moment.
		foreach (ThingType t in thingTypes)
		{
			// Tooltip
			t.toolTip = t.name;
			// Comparing with string.Empty skips the line for types without a description, but it
			// relies on description not being null.
			if (t.description != string.Empty)
				t.toolTip += "\n" + t.description;
			// Types with no price get an empty string from PricesString, which leaves an empty
			// line after the newline.
			t.toolTip += "\n" + PricesString(t.prices);
			// Any type whose level is not 1 gets a level line, e.g. "Level: 2" for the Master
			// Archer.
			if (t.level != 1)
				t.toolTip += "\nLevel: " + t.level;

			// The worker clause is added only for isWorker types, the Worker and the Master Worker
			// here.
			if (t.isWorker == 1)
			{
				t.toolTip += ". Gathers resources.";
				// workerProfitMultiplier is not set in this file; a value of 1.25 would show as
				// RoundToInt(100 × 0.25) = 25%.
				if (t.workerProfitMultiplier > 1f)
					t.toolTip += " <color=#7fcf20>Bonus resources: " + Mathf.RoundToInt(100f * (t.workerProfitMultiplier - 1f)) + "%</color>";
				// Below 1 the formula gives a negative number, so 0.8 would read "Resource waste:
				// -20%".
				if (t.workerProfitMultiplier < 1f)
					t.toolTip += " <color=#ec4916>Resource waste: " + Mathf.RoundToInt(100f * (t.workerProfitMultiplier - 1f)) + "%</color>";
			}
			// Only factors other than 1 add the clause; the Circle healer's 3 reads "200% faster".
			if (t.circleRegenFactor != 1f)
				t.toolTip += ". <color=#7fcf20>Friends in circle heal " + (t.circleRegenFactor - 1f) * 100f + "% faster</color>";
			// Mirrors the heal clause for cooldowns; the Mermaid Lord's 0.75 reads (1 − 0.75) ×
			// 100 = 25.
			if (t.circleCoolDownFactor != 1f)
				t.toolTip += ". <color=#7fcf20>Friends in circle attack " + (1f - t.circleCoolDownFactor) * 100f + "% faster</color>";
			if (t.canBeAttacked == 1)
			{
				t.toolTip += "\nHealth: " + t.hp;
				if (t.extraLives > 0)
					t.toolTip += ", <color=#55ffc6>Extra Lives: " + t.extraLives + "</color>";
				// Walls are left out so that their canBeHealed 0 does not produce the note; the
				// vampires get it.
				if (t.canBeHealed <= 0 && t.isWall == 0)
					t.toolTip += "<color=#ec4916>, can't be healed</color>";
				// Rounded to whole seconds: 200 for the Zombie and 22 for the Wave minion.
				if (t.unSpawnDelay > 0)
					t.toolTip += "<color=#ec4916>, degrades in " + Mathf.RoundToInt(t.unSpawnDelay) + " seconds</color>";
			}
			if (t.canAttack == 1)
			{
				// Ceil rounds fractional damage up for display, so 12.2 would show as 13.
				t.toolTip += "\nDamage: " + Mathf.Ceil(t.damage);
				if (t.poisonDuration > 0f)
					t.toolTip += "<color=#7fcf20> +" + t.poisonDps + " poison damage (" + t.poisonDuration + " s)</color>";
				if (t.burnDuration > 0f)
					t.toolTip += "<color=#7fcf20> +Burning damage: " + t.burnDps + " (for " + t.burnDuration + " s)</color>";
				// Shows the speed lost rather than the factor kept: a freezeFactor of 0.6 reads
				// 40% and 0.2 reads 80%.
				if (t.freezeDuration > 0f)
					t.toolTip += "<color=#6bbeee> +Freezing: " + Mathf.Round((1f - t.freezeFactor) * 100f) + "% slow down (for " + t.freezeDuration + " s)</color>";
				if (t.lifeStealFactor > 0f)
					t.toolTip += "<color=#7fcf20> +Lifesteal: " + Mathf.Round(t.lifeStealFactor * 100f) + "%</color>";
			}
			// Reads resourceType.name. Every type marked isHarvestable in CreateThingTypes is also
			// given a resourceType, so this lookup has a value for those types. For example, the
			// Tree reads "200 Wood".
			if (t.isHarvestable == 1)
				t.toolTip += "\n" + t.resourceAmountTotal + " " + t.resourceType.name;
			// The XP line needs both a next level and the ability to fight or be hit, so XP values
			// on final tiers stay hidden.
			if (t.nextLevelThingType != null)
				if (t.canAttack == 1 || t.canBeAttacked == 1)
					t.toolTip += "\nXp required: " + t.xpToNextLevel;
			if (t.isDropOff == 1)
			{
				// The Profitable Storehouse's 1.1 gives RoundToInt(10.000…) = 10%, and the
				// Ultimate Storehouse's 1.3 gives 30%.
				if (t.dropOffMultiplier > 1f)
					t.toolTip += " <color=#7fcf20>Bonus resources: " + Mathf.RoundToInt(100f * (t.dropOffMultiplier - 1f)) + "%</color>";
				if (t.dropOffMultiplier < 1f)
					t.toolTip += " <color=#ec4916>Resource waste: " + Mathf.RoundToInt(100f * (t.dropOffMultiplier - 1f)) + "%</color>";
			}
			if (t.nextLevelThingType != null)
			{
				t.toolTip += " Next level: " + t.nextLevelThingType.name;
				// Reads the next level's text as it stands now; a next level with a higher id has
				// not yet had its own "new receipes" default written by this loop.
				if (t.nextLevelThingType.levelupImprovementText != string.Empty)
					t.toolTip += " <color=#7fcf20>(" + t.nextLevelThingType.levelupImprovementText + ")</color>";
			}
			// The default is written only after all the tooltip lines above and only for types
			// owning a button group, walls excepted. Lower-id types that level into these types
			// have already been handled, so Worker (0) into Master Worker (45) and Healer (15)
			// into Master Healer (36) read the text before this assignment.
			if (t.ownsButtonGroup > -1)
				if (t.levelupImprovementText == string.Empty && t.isWall == 0)
					t.levelupImprovementText = "new receipes";

		}
	}
	
	/// <summary>
	/// Walks the prices in resource order and skips zero entries. Each remaining amount becomes
	/// "amount name ", with a trailing space. For example, the Knight's [0, 600, 300, 0] gives
	/// "Price: 600 Food 300 Gold ". An all-zero list returns an empty string with no prefix.
	/// </summary>
	public string PricesString(List<int> prices)
	{
		string toolTip = string.Empty;
		for (int i = 0; i < prices.Count; i++)
		{
			// Indexes resourceTypes with the price position; this holds because CreateThingTypes
			// gave every price list exactly resourceTypes.Count entries.
			if (prices[i] != 0)
				toolTip += prices[i] + " " + resourceTypes[i].name  + " ";
		}
		// The prefix is added only once something was written, so free types return an empty
		// string.
		if (toolTip != string.Empty)
			toolTip = "Price: " + toolTip;
		return toolTip;
	}

	/// <summary>
	/// Marks each thing type as eligible or not for mystery boxes. Excluded types get
	/// mysteryBoxRarity -1; the rest get a whole number at or above 0 that grows with the larger of
	/// aiValue and richnessValue.
	/// </summary>
	void AdjustThingTypesInMystyeryBoxes()
	{
		foreach (ThingType t in thingTypes)
		{
			// Excludes bosses, buildings (walls, towers, barracks, holes, altars), water-only
			// creatures, aiValue above 150 (the Wizard's 200), and richnessValue above 300
			// (Diamonds 800, Diamond fish 600). It also excludes any type still named "A thing"
			// and any type with an unSpawnDelay other than -1, such as the Zombie's 200.
			if (t.bossOnly == 1 || t.isBuilding == 1 || t.canWalkOnGround == 0 || t.aiValue > 150 || t.richnessValue > 300 || t.name == "A thing" 
			    || t.unSpawnDelay != -1)
			{	// Don't add bosses, buildings
				t.mysteryBoxRarity = -1;
			}
			else
			{
				// The 1 in Max keeps the result from dropping below 1 for types whose aiValue and
				// richnessValue are both 0 or less.
				float maxValue = Mathf.Max (t.aiValue, t.richnessValue, 1);
				// Divides by 25 and floors. For example, a max value of 90 gives 3.6, which floors
				// to 3, and a max of 10 gives 0. Rounding an already floored number changes
				// nothing.
				t.mysteryBoxRarity = Mathf.Round (Mathf.Floor (maxValue / 25)); 
			}
		}
	}

	/// <summary>
	/// Derives the XP for hitting and for finishing a type wherever those fields are -1, using the
	/// aiValue already set by SetAIValuesForCombatThingsThatDontHaveIt.
	/// </summary>
	void CalculateThingXps()
	{
		foreach (ThingType t in thingTypes)
		{
			// Uses the type's level, so a level-2 unit gives 2 XP per fight.
			if (t.xpForFight == -1)
				t.xpForFight = Mathf.RoundToInt (t.level);
			// Half the aiValue, rounded up and at least 1: 65 gives Ceil(32.5) = 33, 1 gives 1,
			// and 0 gives Max(1, 0) = 1.
			if (t.xpForFrag == -1)
				t.xpForFrag = Mathf.RoundToInt (Mathf.Max (1, Mathf.Ceil (t.aiValue / 2f)));
		}
	}
	
	/// <summary>
	/// Copies thingTypes and sorts the copy by uiOrder, smallest first.
	/// </summary>
	void AssembleThingTypesInUiOrder()
	{
		// The copy shares the ThingType objects but has its own order, so thingTypes keeps id
		// order for index lookups.
		thingTypesInUiOrder = new List<ThingType>(thingTypes);
		// Sorting is skipped when there are no types; with 120 entries present this always runs.
		if (thingTypesInUiOrder.Count > 0)
			thingTypesInUiOrder.Sort(delegate(ThingType a, ThingType b) 
			{
				// Ascending by the float uiOrder. List.Sort is not stable, so types with equal
				// uiOrder, such as the many at 0, may come out in any order relative to each
				// other.
				return a.uiOrder.CompareTo(b.uiOrder);
			});
	}
	
	/// <summary>
	/// Gives every thing type still at aiValue -1 a value of 0 or 1. The branch order decides the
	/// result: circle-owned types get 0 first, then attackers get 1, then buildings 1, and
	/// everything else 0. A wall, for example, is both circle-owned and a building, and ends at 0.
	/// </summary>
	void SetAIValuesForCombatThingsThatDontHaveIt()
	{
		foreach (ThingType t in thingTypes)
		{
			if (t.aiValue == -1)
			{
				// Checked before the building test, so altars, Life Control, the Camp and walls
				// get 0 even though they are buildings.
				if (t.ownerIsCircleOwner == 1)
					t.aiValue = 0;
				else if (t.canAttack > 0)
					t.aiValue = 1;
				else if (t.isBuilding == 1)
					t.aiValue = 1;
				else
					t.aiValue = 0;
			}
		}
	}
	
	
	/// <summary>
	/// Appends 18 entries to maleNames and 19 to femaleNames, in a fixed order; nothing here
	/// shuffles or deduplicates them.
	/// </summary>
	void CreateNames()
	{
		maleNames.Add ("John");
		maleNames.Add ("Peter");
		maleNames.Add ("Clyde");
		maleNames.Add ("Tony");
		maleNames.Add ("Robert");
		maleNames.Add ("Martin");
		maleNames.Add ("Jack");
		maleNames.Add ("Bob");
		maleNames.Add ("Steve");
		maleNames.Add ("Carl");
		maleNames.Add ("Cris");
		maleNames.Add ("Edwin");
		maleNames.Add ("Rob");
		maleNames.Add ("Wilson");
		maleNames.Add ("Wallace");
		maleNames.Add ("David");
		maleNames.Add ("Hugo");
		maleNames.Add ("Samuel");

		femaleNames.Add ("Kaia");
		femaleNames.Add ("Kate");
		femaleNames.Add ("Mary");
		femaleNames.Add ("Stacy");
		femaleNames.Add ("Donna");
		femaleNames.Add ("Jacky");
		femaleNames.Add ("Janet");
		femaleNames.Add ("Wendy");
		femaleNames.Add ("Susy");
		femaleNames.Add ("Emma");
		femaleNames.Add ("Hillary");
		femaleNames.Add ("Margaret");
		femaleNames.Add ("Lisa");
		femaleNames.Add ("Monica");
		femaleNames.Add ("Sophia");
		femaleNames.Add ("Olivia");
		femaleNames.Add ("Zoe");
		femaleNames.Add ("Chloe");
		femaleNames.Add ("Deja");
	}

}
