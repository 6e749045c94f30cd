using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Plain data for one kind of unit, building, resource node or monster; flags are ints where 0
/// means off and 1 means on, and negative numbers switch a feature off.
/// </summary>
public class ThingType
{
    public ThingType(int tid)
    {
        // Needs a GameObject named "Manager" carrying General and ManageContent, so a ThingType
        // can only be created once that scene object exists.
        General general = GameObject.Find("Manager").GetComponent<General>();
        ManageContent manageContent = general.gameObject.GetComponent<ManageContent>();

        id = tid;
        name = "A thing";
        sprite = null;
        spriteWater = null;
        spriteWeapon = null; // only in buildings

        description = string.Empty;
        toolTip = string.Empty;
        levelupImprovementText = string.Empty;
        // Negative means no value set for the AI yet.
        aiValue = -1;
        richnessValue = 0;
        isMobile = 0;
        canWalkInWater = 1;
        canWalkOnGround = 1;
        // Kept as a default even though isMobile starts at 0; it only counts once the type is made
        // mobile.
        speed = 0.03f;

        // status + stats
        hp = 1;
        naturalRegen = 0.5f;
        damage = 5;
        knockBackDistance = 0.5f;
        splashRadius = 0;
        lineAttackRadius = 0;
        coolDown = 0.6f;
        nonFightActivityCoolDown = 2;
        noTargetWorkCooldown = -1; // negative for not affecting this
        range = 1.2f;
        accuracyLack = 0.055f;
        // if arrowsprite = not set, then it is a gun or something. Or a melee
        arrowParticles = 0;
        arrowSpeed = 0.2f;
        healAmount = 0;
        isNecromancer = 0;
        necromancyResult = null; // only necromancers has this
        necromancyResultsNr = 1;

        // interaction possibilities
        canBeAttacked = 0;
        canAttack = 0;

        isBuilding = 0; // (all buildings can be attacked)
        isWall = 0;
        pathFindingPenalty = 0;

        isWorker = 0;
        workerProfitMultiplier = 1f;

        isDummy = 0;

        isDropOff = 0;
        dropOffMultiplier = 1f;

        isHarvestable = 0;
        resourceType = null;
        // Scaled when the type is made, so a later change to the harvesting multiplier leaves
        // existing types unchanged; with a multiplier of 2 each harvest gives 10.
        resourceAmountPerHarvest = 5 * general.harvestingMultiplier;
        resourceAmountTotal = 150;
        // Shares the sound manager's list rather than a copy, so adding to this list also changes
        // the chop sounds.
        harvestSoundList = general.manageSound.chopSounds;

        isBuildable = 0;
        multiBuild = 1;

        // Monster-specific stuff:
        isMonster = 0;
        // is this a monster that auto-spawns in circle maps?
        isAutoSpawnThing = 0;

        // how many iterations between circle attacks. positive amount indicates negative, -2 would mean attack every third iteration
        iterateTimerMax = 5;

        hasBeenBuiltInThisMap = 0;

        locked = 0;

        dropsThingType = null;
        dropsThingAmount = 1;

        fragCreateThingType = null;

        fragCreateThingAmount = 1;

        level = 1;
        xpToNextLevel = 100;
        xpForFight = -1; // negative mean no xp for this on fight
        xpForFrag = -1; // negative mean no xp for this on frag

        poisonDps = 0;
        poisonDuration = 0;

        burnDps = 0;
        burnDuration = 0;

        // A factor of 1 with zero duration means freezing has no effect.
        freezeFactor = 1;
        freezeDuration = 0;

        // Factors of 1 leave circle regen and cooldown unchanged.
        circleRegenFactor = 1;
        circleCoolDownFactor = 1;

        noTargetSpawnCount = 1;
        noTargetSpawnCountMax = 5; // how many different types a spawn thing can spawn on map: 5 types of puppies or something
        unSpawnDelay = -1;// if negative this feature is turned off

        groupId = 0;
        // Negative group and cooldown turn rallying off.
        rallyToMeGroupId = -1;
        rallyToMeCoolDown = -1;

        mobileAnimation = "Moving"; // use 'bool' anim
        nonMobileAnimation = "HappyHopping"; // used "Anim" class

        bossOnly = 0;

        // Default owner marker and shadow come from ManageContent and must be assigned there
        // before any type is built.
        ownerSprite = manageContent.circle100;
        colliderRadius = 0.5f;

        isMysteryBox = 0;
        noSpriteHorisontalFlip = 0;
        mysteryBoxRarity = 1f;

        uiOrder = 0;

        isTransporter = 0;
        ownsButtonGroup = -1; // default -1 will be no group or some will be the alwats present

        // Every type starts in button group 0; other groups are added beside it, so clear the list
        // to take a type out of group 0.
        inButtonGroups.Add(0);

        altarType = -1;

        ownerIsCircleOwner = 0;

        extraLives = 0;
        extraLivesFromPreviousLevels = 0;
        givesExtraLivesToFragger = 0;

        canCreateDeadThing = 1;

        // Negative leaves this off; the same holds for effectOnFragger.
        alwaysForOwner = -1;
        effectOnFragger = -1;

        lifeStealFactor = 0;
        canBeHealed = 1;

        beingKnockbackedFactor = 1;

        // Negative turns respawning off.
        reSpawnDelay = -1;

        canHaveShadow = 1;
        shadowSprite = manageContent.shadowUnit;
        sortOrderOffSet = 0;

        isThingLauncher = 0;
    }

    public int id; // Could be public to not generate gc

    public string name;
    public Sprite sprite;
    public Sprite spriteWater;
    public Sprite spriteSide;
    public Sprite spriteBottom;
    public Sprite spriteTop;
    public Sprite spriteWeapon; // only in buildings

    public string description;
    public string toolTip;
    public string levelupImprovementText;
    public float aiValue;
    public float richnessValue;
    public int isMobile;

    // Terrain attributes
    public int canWalkInWater; // 0 false, 1 is true
    public int canWalkOnGround; // 0 false, 1 is true
    public float speed;
    public float workerProfitMultiplier;
    public int isWorker;

    public int isDummy;

    public int canBeAttacked;
    public int canAttack;
    public int isBuilding; // (all buildings can be attacked)
    public int isWall;
    public float pathFindingPenalty;

    public int isDropOff;
    public float dropOffMultiplier;
 
    public int isHarvestable;

    public ResourceType resourceType;
    public int resourceAmountPerHarvest;
    public int resourceAmountTotal;
    public List<AudioClip> harvestSoundList = new List<AudioClip>();

    public int isBuildable;
    public int multiBuild;

    public int isMonster;
    public int isAutoSpawnThing;

    public int hp;
    public float naturalRegen;
    public int damage;
    public float knockBackDistance;
    public float splashRadius;
    public float lineAttackRadius;
    public float coolDown;
    public float nonFightActivityCoolDown;
    public float noTargetWorkCooldown;
    public float range;
    public float accuracyLack;
    public Sprite arrowSprite;
    public int arrowParticles;
    public float arrowSpeed;
    public int healAmount;

    public int isNecromancer;
    public ThingType necromancyResult;
    public int necromancyResultsNr;
    public List<ThingType> necromancyTargets = new List<ThingType>();

    public int iterateTimerMax;

    public int hasBeenBuiltInThisMap;

    public int locked;
    public List<ThingType> unlockRequirements = new List<ThingType>();
    /// <summary>
    /// Prices line up by index with resource types.
    /// </summary>
    public List<int> prices = new List<int>();

    /// <summary>
    /// Loots and lootChances are matched by index, so keep both lists the same length.
    /// </summary>
    public List<int> loots = new List<int>();
    public List<float> lootChances = new List<float>();

    public ThingType dropsThingType;
    public int dropsThingAmount;

    public ThingType fragCreateThingType;
    public int fragCreateThingAmount;

    public int level;
    public int xpForFight;
    public int xpForFrag;
    public int xpToNextLevel;
    public ThingType nextLevelThingType;

    public float poisonDps;
    public float poisonDuration;
    public float burnDps;
    public float burnDuration;
    public float freezeFactor;
    public float freezeDuration;

    // circle stats
    public float circleRegenFactor;
    public float circleCoolDownFactor;

    public List<ThingType> noTargetSpawnThingTypes = new List<ThingType>();
    public int noTargetSpawnCount;
    public int noTargetSpawnCountMax;
    public float unSpawnDelay;

    public int rallyToMeGroupId;
    public float rallyToMeCoolDown;

    public int groupId;

    public string nonMobileAnimation;
    public string mobileAnimation;

    public int bossOnly;

    public Sprite ownerSprite;
    public float colliderRadius;

    public int isMysteryBox;
    public float mysteryBoxRarity;

    public int noSpriteHorisontalFlip;

    public float uiOrder;

    public int isTransporter;
    public int ownsButtonGroup;
    public List<int> inButtonGroups = new List<int>();

    // defaults to 0, (all circles owned by a player, circlespecific), otherwise a group id for many circles building this thing
    public int ownerIsCircleOwner;

    public int altarType;
    public int extraLives;
    public int extraLivesFromPreviousLevels;

    public int givesExtraLivesToFragger;

    public int canCreateDeadThing;

    public int alwaysForOwner;

    public int effectOnFragger;
    /// <summary>
    /// Matched by index with effectOnFraggerOddsForNotThis.
    /// </summary>
    public List<ThingType> effectOnFraggerThingTypes = new List<ThingType>();
    public List<float> effectOnFraggerOddsForNotThis = new List<float>();

    public float lifeStealFactor;
    public int canBeHealed;

    public float beingKnockbackedFactor;

    public float reSpawnDelay;

    public Sprite shadowSprite;
    public int canHaveShadow;

    public float sortOrderOffSet;

    public int isThingLauncher;
}
