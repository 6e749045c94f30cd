/*
 * Each map circle is a node with neighbours in four directions. Awake links it to the manager's
 * components and its child visuals, and Init sets terrain, difficulty and richness, then hides it.
 * On its first Discover it fills itself with natural things and with things of one AI player.
 * AddThing and RemoveThing keep per-player bonus factors and the owner's combined AI value
 * current, and can pass ownership to another player. Update runs a two-second respawn tick and a
 * countdown that hides the circle once neither it nor any neighbour holds players[1]'s things.
 * Point tests and a half-unit reservation grid serve placement of things.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class Circle : MonoBehaviour
{  
    public GameObject visualCircle;
    public GameObject visualCircleEdge;
    public GameObject visualConnectionRight;
    public GameObject visualConnectionRightEdge;
    public GameObject visualConnectionUp;
	public GameObject visualConnectionLeft;
    public GameObject visualConnectionLeftEdge;
    public GameObject visualConnectionDown;
    public GameObject notDiscoveredMark;

    public SpriteRenderer spriteRendererCircle;
    public SpriteRenderer spriteRendererCircleEdge;
    public SpriteRenderer spriteRendererCRight;
    public SpriteRenderer spriteRendererCRightEdge;
    public SpriteRenderer spriteRendererCUp;
    public SpriteRenderer spriteRendererCLeft;
    public SpriteRenderer spriteRendererCLeftEdge;
    public SpriteRenderer spriteRendererCDown;
    
    /// <summary>
    /// Set in Awake to this same component. It is what gets passed to WallPoint, CreateThing and
    /// the badge, and it is compared with general.bossCircle.
    /// </summary>
    public Circle thisCircle;
    public List<Thing> things = new List<Thing>();
    public List<DeadThing> deadThings = new List<DeadThing>();
    public List<WallPoint> wallPoints = new List<WallPoint>();
    /// <summary>
    /// Read at the same index as connectedCircleDirections by AreaWithPoint, so rect i must be the
    /// arm toward the neighbour in direction i.
    /// </summary>
    public List<Rect> connectedCircleRects = new List<Rect>();
    public List<Vector2> reservationsValidNodes = new List<Vector2>();
    /// <summary>
    /// Kept parallel with connectedCircleDirections: entry i is the neighbour that lies in
    /// direction i. Directions are 0 right, 1 up, 2 left and 3 down, as
    /// HideNonExistingConnectionVisuals and WallPointTowardsAPointOutsideOfTheInnerCircle use them.
    /// </summary>
    public List<Circle> connectedCircles = new List<Circle>();
    public List<int> connectedCircleDirections = new List<int>();
    public List<Connection> connections = new List<Connection>();
    
    /// <summary>
    /// Each of these three lists holds one entry per player, indexed by player id and filled in
    /// Awake. Speed is reset to the terrain's speedFactor. Regen and cooldown are multiplied and
    /// divided as things come and go.
    /// </summary>
    public List<float> realSpeedFactors = new List<float>(); 
    public List<float> realRegenFactors = new List<float>(); 
    public List<float> realCoolDownFactors = new List<float>();
    /// <summary>
    /// ShortTimerEvent reads both lists by position in manageContent.thingTypes, while
    /// CreateCircleNaturalContent writes by thingType.id. A type's id must therefore equal its
    /// index in that list.
    /// </summary>
    public List<int> maxThingsToSpawn = new List<int>(); //when uncovering a circle
    public List<float> thingsToSpawnCooldowns = new List<float>();

    public float aStarF;
    public float aStarG;
    public float aStarH;
    public Circle aStarParent;
    
    public Vector2 currentPos;
    public Vector2 lowerLeftCornerPos;
    public CircleBadge circleBadge;
    /// <summary>
    /// Sum built by RefreshAIValue over the owner's things. When it is zero or less, AddThing and
    /// RemoveThing may hand ownership to another player.
    /// </summary>
    public float ownerCombinedAIValue;
    
    public GameObject flagGroup;
    public SpriteRenderer flagFlag;
    public GameObject flagPoleObject;
    public SpriteRenderer flagPole;
    public GameObject flaghadowObject;
    public SpriteRenderer flagBadge;

    /// <summary>
    /// Counts down to the next ShortTimerEvent and is then refilled with shortTimerDuration.
    /// </summary>
    public float shortTimer;
    public float shortTimerDuration;
    
    public GameObject cloudsGroup;
    public GameObject cloudObject0;
    public GameObject cloudObject1;
    public GameObject cloudObject2;
    public GameObject cloudObject3;
    
    /// <summary>
    /// Square grid of half-unit cells over this circle's area. A cell counts as free while its
    /// value is below general.levelDuration, and ResetReservations writes 9999 into cells outside
    /// the area.
    /// </summary>
    public float[,] reservations;
    public Color debugColor;
    public int reservationsGridSize;
    
	private GameObject manager;
    public ManageContent manageContent;
	public GenerateMap generateMap;
	public General general;
    public ManageUI manageUI;
    public ManageSound manageSound;
	
    /// <summary>
    /// Used as 0/1 flags throughout.
    /// </summary>
    public int isDiscovered;
    public int contentIsCreated;
    /// <summary>
    /// The value -999 means the countdown is stopped. Discover starts it and Update stops it again
    /// before hiding the circle.
    /// </summary>
    public float reUnDiscoverTimer;
        
    //permanent
    public TerrainType terrainType;
    public float difficulty;
    public float richness;
    public float poisonDurationMultiplier;
    public float poisonEffectMultiplier;
    public float burnDurationMultiplier;
    public float burnEffectMultiplier;
    public float freezeDurationMultiplier;
    public float freezeEffectMultiplier;
    
    //Mind the serialization
    public int hasBeenOwnedMyPlayer1;
    /// <summary>
    /// Set only through RefreshOwnerAndTheAIValue. Its id selects the flag colour.
    /// </summary>
    public Player owner;
    public int hasEverBeenDiscovered;
        
    void Awake()
    {
	    // Requires a scene object named exactly "Manager". Without it, the GetComponent calls
	    // below fail on null.
	    manager = GameObject.Find("Manager");
        manageContent = manager.GetComponent<ManageContent>();
	    generateMap = manager.GetComponent<GenerateMap>();
	    general = manager.GetComponent<General>();
        manageUI = manager.GetComponent<ManageUI>();
        // Taken from General rather than found on the manager, so General must already have it
        // assigned at this point.
        manageSound = general.manageSound;
	    
        thisCircle = GetComponent<Circle>();
        // Each child name must exist in the prefab, since .gameObject on a failed lookup throws.
        visualCircle = transform.Find("VisualCircle").gameObject;
        visualCircleEdge = transform.Find("VisualCircleEdge").gameObject;
        visualConnectionRight = transform.Find("VisualConnectionRight").gameObject;
        visualConnectionRightEdge = transform.Find("VisualConnectionRightEdge").gameObject;
        visualConnectionUp = transform.Find("VisualConnectionUp").gameObject;
        visualConnectionLeft = transform.Find("VisualConnectionLeft").gameObject;
        visualConnectionLeftEdge = transform.Find("VisualConnectionLeftEdge").gameObject;
        visualConnectionDown = transform.Find("VisualConnectionDown").gameObject;
        notDiscoveredMark = transform.Find("NotDiscoveredMark").gameObject;

        flagGroup = transform.FindChild("FlagGroup").gameObject;
        cloudsGroup = transform.FindChild("CloudsGroup").gameObject;
        cloudObject0 = cloudsGroup.transform.FindChild("Cloud0").gameObject;
        cloudObject1 = cloudsGroup.transform.FindChild("Cloud1").gameObject;
        cloudObject2 = cloudsGroup.transform.FindChild("Cloud2").gameObject;
        cloudObject3 = cloudsGroup.transform.FindChild("Cloud3").gameObject;

        spriteRendererCircle = visualCircle.GetComponent<SpriteRenderer>();
        spriteRendererCircleEdge = visualCircleEdge.GetComponent<SpriteRenderer>();
        spriteRendererCRight = visualConnectionRight.GetComponent<SpriteRenderer>();
        spriteRendererCRightEdge = visualConnectionRightEdge.GetComponent<SpriteRenderer>();
        spriteRendererCUp = visualConnectionUp.GetComponent<SpriteRenderer>();
        spriteRendererCLeft = visualConnectionLeft.GetComponent<SpriteRenderer>();
        spriteRendererCLeftEdge = visualConnectionLeftEdge.GetComponent<SpriteRenderer>();
        spriteRendererCDown = visualConnectionDown.GetComponent<SpriteRenderer>();
        flagPoleObject = flagGroup.transform.FindChild("FlagPole").gameObject;
        flagFlag = flagGroup.transform.FindChild("FlagFlag").gameObject.GetComponent<SpriteRenderer>();
        flagPole = flagPoleObject.GetComponent<SpriteRenderer>();
        flaghadowObject = flagGroup.transform.FindChild("FlagShadow").gameObject;
        
        // Captured once here and not refreshed in this class. All distance and area tests use this
        // snapshot.
        currentPos = new Vector2(transform.position.x, transform.position.y);
        // Bottom-left of the square that holds the disk plus half a connection on each side.
        // Example: centre (10,10), circleSizeInNodes 6 and halfConnectionLength 1.5 give
        // (5.5,5.5).
        lowerLeftCornerPos = new Vector2(currentPos.x - 0.5f * general.circleSizeInNodes - general.halfConnectionLength, currentPos.y - 0.5f * general.circleSizeInNodes - general.halfConnectionLength);
        
        // The index of each wall point equals its direction 0–3. CreateCircleAIContent and
        // WallPointTowardsAPointOutsideOfTheInnerCircle rely on that order.
        wallPoints.Add(new WallPoint(thisCircle, 0));
        wallPoints.Add(new WallPoint(thisCircle, 1));
        wallPoints.Add(new WallPoint(thisCircle, 2));
        wallPoints.Add(new WallPoint(thisCircle, 3));
        
        isDiscovered = 0;
	    contentIsCreated = 0;
        reUnDiscoverTimer = -999f;
        hasBeenOwnedMyPlayer1 = 0;
        hasEverBeenDiscovered = 0;
	    circleBadge = null;

        debugColor = new Color(Random.Range(0, 1), Random.Range(0, 1), Random.Range(0, 1));

        // The first tick comes after half a period, 1 s, and later ticks come every 2 s.
        shortTimerDuration = 2.0f;
        shortTimer = 0.5f * shortTimerDuration;

        // Twice the side length of the area in units, because cells are half a unit. Example: size
        // 6 and half connection 1.5 give ceil(18) = 18 cells per side.
        reservationsGridSize = Mathf.CeilToInt(2 * (general.circleSizeInNodes + 2 * general.halfConnectionLength));

        // Must run before Init, because RefreshWithTerrainType writes these entries by index.
        for (var p = 0; p < general.players.Count; p++)
        {
            realSpeedFactors.Add(1.0f);
            realRegenFactors.Add(1.0f);
            realCoolDownFactors.Add(1.0f);
        }
	    
        // Circle spacing is the diameter plus two half connections. Cloud0 stays only for circles
        // at or beyond x = (mapSize − 1.5) × spacing, and cloud2 only at y ≤ half a spacing.
        // Cloud3 needs both, so it survives only at the bottom-right corner. Example: mapSize 5
        // and spacing 9 give an x threshold of 31.5. Cloud1 is left as the prefab has it.
        if (currentPos.x < (general.mapSize - 1.5f) * (2f * general.halfConnectionLength + general.circleSizeInNodes))
            cloudObject0.SetActive(false);

        if (currentPos.y > 0.5f * (2f * general.halfConnectionLength + general.circleSizeInNodes))
            cloudObject2.SetActive(false);

        if (currentPos.x < (general.mapSize - 1.5f) * (2f * general.halfConnectionLength + general.circleSizeInNodes) ||
            currentPos.y > 0.5f * (2f * general.halfConnectionLength + general.circleSizeInNodes))
            cloudObject3.SetActive(false);
    }
	
	/// <summary>
	/// Call after Awake. The owner starts as players[0], which also owns the natural and respawned
	/// content. RefreshWithTerrainType runs before any things arrive, because it resets the bonus
	/// factors. UnDiscover leaves the circle hidden until Discover.
	/// </summary>
	public void Init(TerrainType tterrainType, float tdifficulty, float trichness)
	{
		terrainType = tterrainType;
        richness = trichness;
        difficulty = tdifficulty;
        
		// The owner is still null here, so this takes the owner-change branch. With players[0] it
		// creates no auto-spawn things.
		RefreshOwnerAndTheAIValue(general.players[0]);
        RefreshWithTerrainType();
        UnDiscover();

        // One respawn slot per thing type. Caps start at 0, so nothing respawns until
        // CreateCircleNaturalContent counts the natural things, and each cooldown starts at the
        // full delay.
        for (var cc = 0; cc < manageContent.thingTypes.Count; cc++)
        {
            maxThingsToSpawn.Add(0);
            thingsToSpawnCooldowns.Add(manageContent.thingTypes[cc].reSpawnDelay);
        }
        
        // Lower positions on screen draw in front, and the flag sits one step above its pole.
        // Example: y = 3.04 gives −30 for the pole and −29 for the flag.
        flagFlag.sortingOrder = Mathf.RoundToInt(-10f * flagPoleObject.transform.position.y) + 1;
        flagPole.sortingOrder = Mathf.RoundToInt(-10f * flagPoleObject.transform.position.y);
    }
	
    public void Update()
    {
        // While paused, neither the respawn tick nor the hide countdown advances.
        if (general.isPaused != 0)
            return;
        
        shortTimer -= Time.deltaTime;
        if (shortTimer <= 0.0f)
        {
            shortTimer = shortTimerDuration;
            ShortTimerEvent();
        }
        
        // Stopped countdown, so nothing more to do this frame.
        if (reUnDiscoverTimer == -999f)
            return;
        
        reUnDiscoverTimer -= Time.deltaTime;
        if (reUnDiscoverTimer <= 0.0f)
        {
            // The countdown restarts at full length, instead of ending, while players[1] has any
            // thing here or in a directly connected circle.
            if (ContainsPlayerThings(general.players[1]) == 1)
            {
                reUnDiscoverTimer = general.timeBeforeCircleUnDiscoversItself;
                return;
            }

            var playerCircleFound = 0;
            foreach (var cc in connectedCircles)
            {
                if (cc.ContainsPlayerThings(general.players[1]) == 1)
                {
                    playerCircleFound = 1;
                    break;
                }
            }
            if (playerCircleFound == 1)
            {
                reUnDiscoverTimer = general.timeBeforeCircleUnDiscoversItself;
                return;
            }

            // Stopped before hiding, so only the next Discover starts it again.
            reUnDiscoverTimer = -999f;
            UnDiscover();
        }
    }

    /// <summary>
    /// Types with a cap of 0 or a negative reSpawnDelay never respawn. A cooldown only runs down
    /// while fewer than the cap exist, by 2 s per tick. Example: delay 10 and cap 3 with two
    /// present spawn one after five ticks, then reset to 10. Respawns belong to players[0] at the
    /// circle centre.
    /// </summary>
    public void ShortTimerEvent()
    {
        for (var i = 0; i < manageContent.thingTypes.Count; i++)
        {
            if (maxThingsToSpawn[i] <= 0 || manageContent.thingTypes[i].reSpawnDelay < 0f)
                continue;

            if (ThingsOfTypeCount(manageContent.thingTypes[i]) >= maxThingsToSpawn[i])
                continue;
                    
            thingsToSpawnCooldowns[i] -= shortTimerDuration;
            if (thingsToSpawnCooldowns[i] <= 0)
            {
                thingsToSpawnCooldowns[i] = manageContent.thingTypes[i].reSpawnDelay;
                generateMap.CreateThing(currentPos.x, currentPos.y, manageContent.thingTypes[i], thisCircle, general.players[0], null, 0);
            }
        }
    }

    /// <summary>
    /// The thing's owner has its factors multiplied in, and RemoveFromCircleBonuses divides the
    /// same values out, so the order of arrivals doesn't matter. Types whose two factors are both
    /// exactly 1 are skipped.
    /// </summary>
    public void AddToCircleBonuses(Thing tthing)
    {
        if (tthing.thingType.circleCoolDownFactor == 1.0f && tthing.thingType.circleRegenFactor == 1.0f)
            return;
        
        // player.id is used as an index, so it must be below the player count used in Awake.
        realCoolDownFactors[tthing.player.id] *= tthing.thingType.circleCoolDownFactor;
        realRegenFactors[tthing.player.id] *= tthing.thingType.circleRegenFactor;
        
        RoundAndCapCircleBonuses(tthing.player.id);
    }

    public void RemoveFromCircleBonuses(Thing tthing)
    {
        if (tthing.thingType.circleCoolDownFactor == 1.0f && tthing.thingType.circleRegenFactor == 1.0f)
            return;
        
        // Division undoes the multiplication from AddToCircleBonuses, which leaves small float
        // drift, for example 0.99999994. RoundAndCapCircleBonuses removes that drift.
        realCoolDownFactors[tthing.player.id] /= tthing.thingType.circleCoolDownFactor;
        realRegenFactors[tthing.player.id] /= tthing.thingType.circleRegenFactor;

        RoundAndCapCircleBonuses(tthing.player.id);
    }

    /// <summary>
    /// Only snaps values within 0.001 of 1 back to exactly 1. It clamps nothing.
    /// </summary>
    void RoundAndCapCircleBonuses(int playerId)
    {
        if (Mathf.Abs(realCoolDownFactors[playerId] - 1.0f) < 0.001)
            realCoolDownFactors[playerId] = 1.0f;
        if (Mathf.Abs(realRegenFactors[playerId] - 1.0f) < 0.001)
            realRegenFactors[playerId] = 1.0f;
    }

    /// <summary>
    /// Up and down have no edge object, so only right and left hide two pieces.
    /// ShowVisualsOfCirclesAndCircleThings calls this after turning every piece on.
    /// </summary>
    public void HideNonExistingConnectionVisuals()
    {
        if (ConnectionInDirectionExists(0) == 0)
        {
            visualConnectionRight.SetActive(false);
            visualConnectionRightEdge.SetActive(false);
        }
        if (ConnectionInDirectionExists(1) == 0)
        {
            visualConnectionUp.SetActive(false);
        }
        if (ConnectionInDirectionExists(2) == 0)
        {
            visualConnectionLeft.SetActive(false);
            visualConnectionLeftEdge.SetActive(false);
        }
        if (ConnectionInDirectionExists(3) == 0)
        {
            visualConnectionDown.SetActive(false);
        }
    }
    
	/// <summary>
	/// Without sprite0, the circle gets the basic sprite tinted with the terrain colour. With it,
	/// the connection sprites and the circle sprite come from the terrain, untinted. The edge
	/// colours are applied in both cases.
	/// </summary>
	public void RefreshWithTerrainType()
	{
		if (terrainType.sprite0 == null)
		{
			spriteRendererCircle.color = terrainType.color;
			spriteRendererCircle.sprite = manageContent.circleBasicSprite;
		}
		else
		{
			spriteRendererCircle.color = Color.white;
			spriteRendererCRight.sprite = terrainType.sprite0;
			spriteRendererCUp.sprite = terrainType.sprite1;
			spriteRendererCLeft.sprite = terrainType.sprite2;
			spriteRendererCDown.sprite = terrainType.sprite3;
			spriteRendererCircle.sprite = terrainType.sprite4;
		}
        
        if (terrainType.isWater == 1)
        {
            flagPole.sprite = manageContent.flagPoleWater;
            flaghadowObject.SetActive(false);
        }
        
        spriteRendererCircleEdge.color = terrainType.colorDarker;
		spriteRendererCRightEdge.color = terrainType.colorDarker;
        spriteRendererCLeftEdge.color = terrainType.colorDarker;
        
        // Rebuilds the speed factors from the terrain and resets regen and cooldown to 1. Calling
        // it while things are present drops what they added through AddToCircleBonuses.
        for (var i = 0; i < general.players.Count; i++)
        {
            realSpeedFactors[i] = terrainType.speedFactor;
            realRegenFactors[i] = 1.0f;
            realCoolDownFactors[i] = 1.0f;
        }
    }

    public int ConnectionInDirectionExists(int tdirection)
    {
        for (var i = 0; i < connectedCircles.Count; i++)
        {
            if (connectedCircleDirections[i] == tdirection)
                return 1;
        }
        return 0;
    }
    
    /// <summary>
    /// Returns null when no neighbour lies in that direction. Otherwise GenerateMap looks up the
    /// connection object.
    /// </summary>
    public Connection ConnectionInDirection(int tdirection)
    {
        for (var i = 0; i < connectedCircles.Count; i++)
        {
            if (connectedCircleDirections[i] == tdirection)
                return generateMap.ConnectionBetweenCircles(thisCircle, connectedCircles[i]);
        }
        return null;
    }

    /// <summary>
    /// Padding shrinks only the disk test, not the connection rectangles. Example:
    /// circleSizeInNodes 6 and padding 0.5 give radius 2.5, while a point inside an arm rect still
    /// counts.
    /// </summary>
    public int PointIsInCircle(float xx, float yy, float padding)
    {
        var pos = new Vector2(xx, yy);
        if (Vector2.Distance(pos, currentPos) <= general.circleSizeInNodes / 2 - padding)
            return 1;
        
        foreach (var cr in connectedCircleRects)
        {
            if (cr.Contains(pos))
            {
                return 1;
            }
                
        }
        return 0;
    }
    
    public int PointIsInCircleNoConnections(float xx, float yy, float padding)
    {
        var pos = new Vector2(xx, yy);
        if (Vector2.Distance(pos, currentPos) <= general.circleSizeInNodes / 2 - padding)
            return 1;
        
        return 0;
    }
    
    /// <summary>
    /// Tests the neighbours' disks and arms as well, but not their neighbours.
    /// </summary>
    public int PointIsInCircleOrConnectedCircles(float xx, float yy, float padding)
    {
        if (PointIsInCircle(xx, yy, padding) == 1)
            return 1;

        foreach (var cc in connectedCircles)
        {
            if (cc.PointIsInCircle(xx, yy, padding) == 1)
                return 1;
        }
        
        return 0;
    }

    /// <summary>
    /// Passing 1 reruns the reveal on an already discovered circle. Content is still built only
    /// once, because of contentIsCreated.
    /// </summary>
    public void Discover(int ignoreThatItsDiscovered)
    {
        if (isDiscovered == 1 && ignoreThatItsDiscovered == 0)
            return;
        
        if (contentIsCreated == 0)
        {
            // Scales the difficulty up by up to general.difficulty as levelDuration grows toward
            // 7200. Example: difficulty 100, general.difficulty 0.5 and levelDuration 1800 give
            // min(0.5, 0.25) = 0.25, so 125. The raised value stays stored.
            difficulty = difficulty + difficulty * Mathf.Min(general.difficulty, general.levelDuration / 7200.0f);

            CreateCircleNaturalContent();
        
            // Each test rolls its own Random.value. When both distance checks pass, players[3]
            // gets 33%, players[4] about 33.5% (0.67 × 0.5) and players[2] the rest. The boss
            // circle always goes to players[2].
            if (Random.value < 0.33f && Vector2.Distance(currentPos, general.playerStartCircle.currentPos) >= general.players[3].minSpawnDistanceFromStart && thisCircle != general.bossCircle)
                CreateCircleAIContent(3);
            else if (Random.value < 0.5f && Vector2.Distance(currentPos, general.playerStartCircle.currentPos) >= general.players[4].minSpawnDistanceFromStart && thisCircle != general.bossCircle)
                CreateCircleAIContent(4);
            else
                CreateCircleAIContent(2);

            contentIsCreated = 1;
        }
            
        // These run on every Discover that gets past the early return, so each forced call
        // restarts the hide countdown.
        isDiscovered = 1;
	    hasEverBeenDiscovered = 1;
        reUnDiscoverTimer = general.timeBeforeCircleUnDiscoversItself;
        ShowVisualsOfCirclesAndCircleThings();

        if (circleBadge == null)
            circleBadge = general.manageUI.CreateCircleBadge(thisCircle);

        if (general.bossCircle == thisCircle)
		    Debug.Log("Bosscircle discovered, difficulty: " + thisCircle.difficulty);
    }
    
    /// <summary>
    /// Everything is switched on first, and absent arms are then switched off again. Reversing the
    /// two steps would show arms with no neighbour.
    /// </summary>
    public void ShowVisualsOfCirclesAndCircleThings()
    {
        visualCircle.SetActive(true);
        visualCircleEdge.SetActive(true);
        visualConnectionRight.SetActive(true);
        visualConnectionRightEdge.SetActive(true);
        visualConnectionUp.SetActive(true);
        visualConnectionLeft.SetActive(true);
        visualConnectionLeftEdge.SetActive(true);
        visualConnectionDown.SetActive(true);
        notDiscoveredMark.SetActive(false);
        flagGroup.SetActive(true);
        
        HideNonExistingConnectionVisuals();

        foreach (var tt in things)
        {
            tt.ShowVisual();
        }

        foreach (var tdd in deadThings)
        {
            tdd.ShowVisual();
        }

        // A thing sitting on one of this circle's connections is shown and hidden along with the
        // circle.
        foreach (var cc in connections)
        {
            if (cc.thing != null)
                cc.thing.ShowVisual();
        }
    }
    
    /// <summary>
    /// Mirrors ShowVisualsOfCirclesAndCircleThings. It also calls general.CheckLossCondition and
    /// destroys the badge each time, including the first call from Init.
    /// </summary>
    public void UnDiscover()
    {
        isDiscovered = 0;
        visualCircle.SetActive(false);
        visualCircleEdge.SetActive(false);
        visualConnectionRight.SetActive(false);
        visualConnectionRightEdge.SetActive(false);
        visualConnectionUp.SetActive(false);
        visualConnectionLeft.SetActive(false);
        visualConnectionLeftEdge.SetActive(false);
        visualConnectionDown.SetActive(false);
        notDiscoveredMark.SetActive(true);
        flagGroup.SetActive(false);

        foreach (Thing tt in things)
        {
            tt.HideVisual();
        }

        foreach (var tdd in deadThings)
        {
            tdd.HideVisual();
        }

        foreach (var cc in connections)
        {
            if (cc.thing != null)
                cc.thing.HideVisual();
        }
        
        general.CheckLossCondition();
        
        if (circleBadge != null)
            circleBadge.Destroy();
    }
    
    public int HasPlayersThings(Player tplayer)
    {
        foreach (var tt in things)
        {
            if (tt.player == tplayer)
                return 1;
        }
        return 0;
    }
    
    /// <summary>
    /// Returns the first match in list order, not the nearest. Only mobiles and buildings of other
    /// players count, within strictly less than tdistance.
    /// </summary>
    public Thing HostileMobilesAndBuildingsNearConnection(Player myPlayer, Connection tconnection, float tdistance)
    {
        foreach (var tt in things)
        {
            if ((tt.thingType.isMobile == 1 || tt.thingType.isBuilding == 1) && tt.player != myPlayer)
            {
                if (Vector2.Distance(tt.currentPos, tconnection.currentPos) < tdistance)
                    return tt;
            }
        }
        return null;
    }
    
    /// <summary>
    /// Any non-dummy thing of another player, players[0] included, counts as hostile if it can
    /// attack or be attacked. An empty circle returns 1.
    /// </summary>
    public int HasNoHostiles(Player myPlayer)
    {
        foreach (var tt in things)
        {
            if (tt.thingType.isDummy == 0 && tt.player != myPlayer)
            {
                if (tt.thingType.canAttack == 1)
                    return 0;
                if (tt.thingType.canBeAttacked == 1)
                    return 0;
            }
        }
        return 1;
    }
    
    public int HasNoHostilesAlsoInConnectedCircles(Player myPlayer)
    {
        if (HasNoHostiles(myPlayer) == 0)
            return 0;
        
        foreach (var cc in connectedCircles)
        {
            if (cc.HasNoHostiles(myPlayer) == 0)
                return 0;
        }
        return 1;
    }
    
    public int HasThingOfPlayer(ThingType tthingType, Player tplayer)
    {
        foreach (var tt in things)
        {
            if (tt.player == tplayer && tt.thingType == tthingType)
                return 1;
        }
        return 0;
    }
    
    /// <summary>
    /// d and r start from difficulty and richness. A type is picked when Random.Range(0, rarity) ≤
    /// 1 and both budgets cover it, so a rarity of 1 or less always passes and a rarity of 4 passes
    /// about a quarter of the time. Every created thing spends aiValue from d. Richness is checked
    /// only when the type is picked, so r can go negative.
    /// </summary>
    public void CreateCircleNaturalContent()
    {
        var d = difficulty;
        var r = richness;

        for (var i = 0; i < terrainType.thingTypes.Count; i++)
        {
            if (Random.Range(0f, terrainType.thingTypeRarityOnThisTerrain[i]) <= 1.0f && d >= terrainType.thingTypes[i].aiValue && r >= terrainType.thingTypes[i].richnessValue)
            {
                var count = Mathf.RoundToInt(Random.Range(terrainType.thingTypeCountMin[i], terrainType.thingTypeCountMax[i]));
                
                // The boss circle always takes the maximum count.
                if (thisCircle == general.bossCircle)
                    count = Mathf.RoundToInt(terrainType.thingTypeCountMax[i]);
                
                for (int ii = 0; ii < count; ii++)
                {
                    if (d >= terrainType.thingTypes[i].aiValue)
                    {
                        generateMap.CreateThing(transform.position.x, transform.position.y, terrainType.thingTypes[i], thisCircle, general.players[0], null, 0);
                        d -= terrainType.thingTypes[i].aiValue;
	                    r -= terrainType.thingTypes[i].richnessValue;
                        // Running out of budget ends both loops. Example: d = 30, aiValue 10 and
                        // count 4 create three things, after which no later type is tried.
                        if (d <= 0f)
                            break;
                    }
                }
                if (d <= 0f)
                    break;     
            }
        }
        // Leftover budget goes 90% to XP and 10% to extra lives for players[0]'s things.
        ShareXpToCircleContent(general.players[0], d * 0.9f);
        ShareExtraLivesToCircleContent(general.players[0], d * 0.1f);

        // Each respawn cap is the number of things of that type in the circle at this point.
        // Discover calls this before CreateCircleAIContent, so AI things are not counted.
        foreach (var tt in things)
        {
            maxThingsToSpawn[tt.thingType.id] = maxThingsToSpawn[tt.thingType.id] + 1;
        }              
    }
    
    /// <summary>
    /// Only terrain with canBeAiStart set gets AI content. The budget is the difficulty times that
    /// player's AIValueBudgetMultiplier.
    /// </summary>
    public void CreateCircleAIContent(int playerId)
    {
        if (terrainType.canBeAiStart != 1)
            return;

	    var aiValue = difficulty * general.players[playerId].AIValueBudgetMultiplier;
        
        // Places one thing of type 92 at each of the four wall points. It is given a budget of 999
        // and its cost is not taken from aiValue.
        if (Random.value < 0.5 && aiValue >= 200)
        {
	        CreateContentThing(92, playerId, 999, 1, 1, 1, 1, 0, wallPoints[0]);
	        CreateContentThing(92, playerId, 999, 1, 1, 1, 1, 0, wallPoints[1]);
	        CreateContentThing(92, playerId, 999, 1, 1, 1, 1, 0, wallPoints[2]);
	        CreateContentThing(92, playerId, 999, 1, 1, 1, 1, 0, wallPoints[3]);	                               
        }
	    	    
	    // Entries draw from one shared budget in the order written, so earlier entries get first
	    // claim. Factions other than 0 and 1 add no faction things.
	    switch (terrainType.aiFaction)
	    {
			case 0 :		// NEUTRAL
	            aiValue -= CreateContentThing(94, playerId, aiValue
				, 1, 1, 0, 3, 0.2f, null);												// DRIAD QUEEN
	            aiValue -= CreateContentThing(94, playerId, aiValue
				, 1, 1, 0, 3, 0.8f, null);                                              // DRIAD QUEEN
	            
	            aiValue -= CreateContentThing(97, playerId, aiValue
				, 1, 1, 0, 3, 0.2f, null);                                              // SPIDER QUEEN
	            aiValue -= CreateContentThing(97, playerId, aiValue
				, 1, 1, 0, 3, 0.8f, null);                                              // SPIDER QUEEN
	            
	            aiValue -= CreateContentThing(100, playerId, aiValue
				, 1, 1, 0, 3, 0.2f, null);                                              // RAT
	            aiValue -= CreateContentThing(100, playerId, aiValue
				, 1, 1, 0, 3, 0.8f, null);                                              // RAT
	            
	            aiValue -= CreateContentThing(7, playerId, aiValue
				, 0, 5, 3, 5, 0.3f, null);                                              // SKELETON
	            aiValue -= CreateContentThing(14, playerId, aiValue
				, 0, 5, 3, 5, 0.3f, null);                                              // RAT
                aiValue -= CreateContentThing(9, playerId, aiValue
				, 0, 5, 3, 5, 0.3f, null);                                              // ZOMBIE
                aiValue -= CreateContentThing(42, playerId, aiValue
				, 0, 3, 0, 3, 0.3f, null);												// BRONZE ARMOUR
				aiValue -= CreateContentThing(43, playerId, aiValue
				, 0, 3, 0, 3, 0.3f, null);												// BRONZE WEAPON					                                
				break;
			case 1 :        // GOODGUYS
				aiValue -= CreateContentThing(94, playerId, aiValue
				, 1, 1, 0, 3, 0.2f, null);                                              // DRIAD QUEEN
                aiValue -= CreateContentThing(94, playerId, aiValue
				, 1, 1, 0, 3, 0.8f, null);                                              // DRIAD QUEEN
	            
	            aiValue -= CreateContentThing(97, playerId, aiValue
				, 1, 1, 0, 3, 0.2f, null);                                              // SPIDER QUEEN
	            aiValue -= CreateContentThing(97, playerId, aiValue
				, 1, 1, 0, 3, 0.8f, null);                                              // SPIDER QUEEN
	            
	            aiValue -= CreateContentThing(100, playerId, aiValue
				, 1, 1, 0, 3, 0.2f, null);                                              // RAT
	            aiValue -= CreateContentThing(100, playerId, aiValue
				, 1, 1, 0, 3, 0.8f, null);                                              // RAT

                aiValue -= CreateContentThing(56, playerId, aiValue
				, 0, 5, 3, 5, 0.2f, null);                                              // SPIDER      
                aiValue -= CreateContentThing(53, playerId, aiValue
				, 0, 8, 6, 8, 0.2f, null);                                              // FISH       
                aiValue -= CreateContentThing(9, playerId, aiValue
				, 0, 5, 3, 5, 0.3f, null);                                              // ZOMBIE
				aiValue -= CreateContentThing(43, playerId, aiValue
				, 0, 3, 0, 3, 0.3f, null);												// BRONZE WEAPON				                                
				break;
	    }

        // Whatever the faction entries left over is handed out as XP and extra lives to this AI
        // player's things.
        ShareXpToCircleContent(general.players[playerId], aiValue * 0.9f);
        ShareExtraLivesToCircleContent(general.players[playerId], aiValue * 0.1f);

	    if (this.thisCircle == general.bossCircle)
	    {
            CreateContentThing(61, playerId, aiValue, 1, 1, 1, 1, 0, null);                                       // FORT

            // Picks the attackable thing with the highest aiValue among all things in the circle,
            // whatever their owner, and with strict > the first one wins a tie.
            Thing bigFight = null;
		    var best = -1.0f;
		    foreach (var tt in this.thisCircle.things)
		    {
			    if (tt.thingType.canBeAttacked == 1 && tt.thingType.aiValue > best)
			    {
				    bigFight = tt;
				    best = bigFight.thingType.aiValue;
			    }
		    }
		    if (bigFight == null)
		    {
			    Debug.Log("No boss!!!");
		    }
		    else
		    {
			    bigFight.MakeBoss();
			    // Example: general.difficulty 1.5 gives 450 XP.
			    bigFight.GainXp(Mathf.RoundToInt(general.difficulty * 300f));
		    }
	    }

	    // Done last, so the owner-change branch sees all the content just created.
	    RefreshOwnerAndTheAIValue(general.players[playerId]);
    }

    /// <summary>
    /// Returns the aiValue spent, which the caller subtracts from its own budget, since the
    /// parameter is a local copy. The integer Random.Range excludes its upper bound, so maxNormal +
    /// 1 makes the maximum reachable: min 3 and max 5 give 3, 4 or 5. The boss circle skips the
    /// oddsToNotAppear roll.
    /// </summary>
    private float CreateContentThing(int thingTypeId, int playerId, float aiValueBudget, int minNormal, int maxNormal, int minBossCircle, int maxBossCircle, float oddsToNotAppear, WallPoint w)
    {
        if (aiValueBudget <= 0f)
            return 0;
        float aiValueSpent = 0;
        
        if (Random.value < oddsToNotAppear && thisCircle != general.bossCircle)
            return 0;
        
        int count;
        if (thisCircle == general.bossCircle)
            count = Mathf.RoundToInt(Random.Range(minBossCircle, maxBossCircle + 1));
        else
            count = Mathf.RoundToInt(Random.Range(minNormal, maxNormal + 1));
        
        for (var i = 0; i < count; i++)
        {
            // Every attempt in the count is checked against the budget that remains. Example:
            // budget 250, aiValue 100 and count 3 create two things and return 200.
            if (aiValueBudget >= manageContent.thingTypes[thingTypeId].aiValue)
            {
                generateMap.CreateThing(transform.position.x, transform.position.y, manageContent.thingTypes[thingTypeId], thisCircle, general.players[playerId], w, 0);
                aiValueBudget -= manageContent.thingTypes[thingTypeId].aiValue;
                aiValueSpent += manageContent.thingTypes[thingTypeId].aiValue;
            }
        }

        return aiValueSpent;
    }

    /// <summary>
    /// Candidates are tplayer's things that have a nextLevelThingType. Each round costs 50 of the
    /// budget and gives 100 XP to a random candidate, so the number of rounds is ceil(budget / 50):
    /// a budget of 120 gives three rounds.
    /// </summary>
    public void ShareXpToCircleContent(Player tplayer, float aiValueBudget)
	{
		if (aiValueBudget <= 0)
			return;
			
		var potentialRecieversAlive = new List<Thing>();
		
		foreach (var tt in things)
		{
			if (tt.player == tplayer && tt.thingType.nextLevelThingType != null)
				potentialRecieversAlive.Add(tt);
		}
		
		if (potentialRecieversAlive.Count > 0)
		{
			while (aiValueBudget > 0)
			{
				aiValueBudget -= 50;
				// The integer overload of Random.Range excludes Count, so the index is always
				// valid.
				var cc = Mathf.RoundToInt(Random.Range(0, potentialRecieversAlive.Count));
				var tt = potentialRecieversAlive[cc];
				var xp = 100;
                var returnValue = tt.GainXp(xp);
				// A candidate is dropped when GainXp returns 1. An emptied pool is rebuilt from
				// things, and the loop stops if none qualify.
				if (returnValue == 1)
					potentialRecieversAlive.RemoveAt(cc);
				if (potentialRecieversAlive.Count <= 0)
				{
					foreach (var ttt in things)
					{
						if (ttt.player == tplayer && ttt.thingType.nextLevelThingType != null)
							potentialRecieversAlive.Add(ttt);
					}
					if (potentialRecieversAlive.Count <= 0)
						break;
				}
			}
		}
	}
	
	/// <summary>
	/// Candidates are tplayer's attackable things with aiValue of at least 50. Each round costs
	/// thingTypes[67].richnessValue and gives one extra life to a random candidate, who then leaves
	/// the pool, so each gets at most one. Example: cost 20 and budget 50 give two lives.
	/// </summary>
	public void ShareExtraLivesToCircleContent(Player tplayer, float aiValueBudget)
	{
		if (aiValueBudget <= 0)
			return;

		var potentialRecieversAlive = new List<Thing>();
		foreach (var tt in things)
		{
			if (tt.player == tplayer && tt.thingType.canBeAttacked == 1 && tt.thingType.aiValue >= 50)
				potentialRecieversAlive.Add(tt);
		}
		
		if (potentialRecieversAlive.Count > 0)
		{
			while (aiValueBudget > manageContent.thingTypes[67].richnessValue)
			{
				aiValueBudget -= manageContent.thingTypes[67].richnessValue;
				var cc = Mathf.RoundToInt(Random.Range(0, potentialRecieversAlive.Count));
				var tt = potentialRecieversAlive[cc];
				tt.GetExtraLives(1, tt.transform.position);
				potentialRecieversAlive.RemoveAt(cc);
				if (potentialRecieversAlive.Count <= 0)
					break;
			}
		}
	}
    
    public void RemoveHostiles()
    {
        // Targets are gathered first and destroyed afterwards, so the foreach never runs over a
        // list that DestroySimple is changing. Hostility is judged against players[1].
        var thingsToDestroy = new List<Thing>();
        
        foreach (var tt in things)
        {
            if (tt.thingType.isDummy == 0 && tt.CanBeFoughtByPlayer(general.players[1]) == 1)
                thingsToDestroy.Add(tt);
        }

        for (var i = 0; i < thingsToDestroy.Count; i++)
        {
            thingsToDestroy[i].DestroySimple(null, 1);
        }
    }
    
    public void RemoveWalls()
    {
        var thingsToDestroy = new List<Thing>();
        
        foreach (var tt in things)
        {
            if (tt.thingType.isWall == 1)
                thingsToDestroy.Add(tt);
        }

        for (var i = 0; i < thingsToDestroy.Count; i++)
        {
            thingsToDestroy[i].DestroySimple(null, 1);
        }
    }

    /// <summary>
    /// Returns 1 as soon as one thing of tplayer is found, and 0 for an empty circle.
    /// </summary>
    public int ContainsPlayerThings(Player tplayer)
    {
        foreach (var tt in things)
        {
            if (tt.player == tplayer)
                return 1;
        }
        return 0;
    }

    public int ContainsPlayerThingsOfType(Player tplayer, ThingType ttype)
    {
        foreach (var tt in things)
        {
            if (tt.player == tplayer && tt.thingType == ttype)
                return 1;
        }
        return 0;
    }
    
    public int ThingsOfTypeCount(ThingType ttype)
    {
        var count = 0;
        foreach (var tt in things)
        {
            if (tt.thingType == ttype)
                count++;
        }
        return count;
    }
    
    /// <summary>
    /// Uses the same test as RemoveHostiles, but for any player.
    /// </summary>
    public int ContainsHostilesToPlayer(Player tplayer)
    {
        foreach (var tt in things)
        {
            if (tt.thingType.isDummy == 0 && tt.CanBeFoughtByPlayer(tplayer) == 1)
                return 1;
        }
        return 0;
    }
    
    public int ContainsBuilding(Player tplayer)
    {
        foreach (var tt in things)
        {
            if (tt.player == tplayer && tt.thingType.isBuilding == 1)
                return 1;
        }
        return 0;
    }
    
    public int ContainsPlayerDropOff(Player tplayer)
    {
        foreach (var tt in things)
        {
            if (tt.player == tplayer && tt.thingType.isDropOff == 1)
                return 1;
        }
        return 0;
    }
    
    /// <summary>
    /// The live list is walked from its end, as DestroySimple removes each thing from it.
    /// </summary>
    public void WipeOutEverything()
    {
        for (var i = things.Count - 1; i >= 0; i--)
        {
            things[i].DestroySimple(null, 1);
        }
    }

    /// <summary>
    /// The flag colour follows the new owner on every call. The rest runs only when the owner
    /// actually changes. The AI value is computed before ownerIsCircleOwner things are moved over,
    /// so they count from the next RefreshAIValue on.
    /// </summary>
    public void RefreshOwnerAndTheAIValue(Player towner)
    {
        var oldOwner = owner;
        owner = towner;
        RefreshAIValue();
        flagFlag.color = manageUI.playerColorsOpaque[owner.id];

        if (towner != oldOwner)
        {            
            if (owner == general.players[1])
            {
                hasBeenOwnedMyPlayer1 = 1;
                CheckToCreateAutoSpawnThing(owner);
            }
                
            foreach (var tt in things)
            {
                if (tt.thingType.ownerIsCircleOwner == 1)
                    tt.player = owner;
            }

            // Play sound and announce only when levelDuration is at least 1. The first thing of
            // the new owner in list order makes the announcement.
            if (owner == general.players[1] && general.levelDuration >= 1f)
            {
                manageSound.PlaySound(manageSound.circleGetSound);
                foreach (var tt in things)
                {
                    if (tt.player == owner)
                    {
                        tt.ScreamPowerToName();
                        break;
                    }
                        
                }
            }
        }
    }

    /// <summary>
    /// Each of the owner's things adds (1 + 0.8 × (1 + max(0, extraLives −
    /// extraLivesFromPreviousLevels))) × aiValue. Example: aiValue 50, 3 extra lives and 1 from
    /// previous levels give 3.4 × 50 = 170. A thing with no extra lives adds 1.8 × aiValue.
    /// </summary>
    public void RefreshAIValue()
    {
        ownerCombinedAIValue = 0f;
        
        foreach (var tt in things)
        {
            if (tt.player == owner && tt.thingType.aiValue != 0)
                ownerCombinedAIValue += (1f + 0.8f * (1 + Mathf.Max(0, tt.extraLives - tt.thingType.extraLivesFromPreviousLevels))) * tt.thingType.aiValue;
        }
        
        if (circleBadge != null)
            circleBadge.RefreshInfo();
    }
    
    public void AddThing(Thing tthing)
    {
        things.Add(tthing);
        
        AddToCircleBonuses(tthing);
        
        // An empty or worthless circle goes to whoever brings a thing in, even a thing with
        // aiValue 0.
        if (owner != tthing.player && ownerCombinedAIValue <= 0)
            RefreshOwnerAndTheAIValue(tthing.player);
        RefreshAIValue();
    }

    public void RemoveThing(Thing tthing)
    {
        things.Remove(tthing);
        
        RemoveFromCircleBonuses(tthing);
        
        RefreshAIValue();

        // When the owner's value falls to zero or below, the first other player's thing with a
        // positive aiValue in list order takes the circle. If there is none, the owner stays.
        if (owner == tthing.player && ownerCombinedAIValue <= 0)
        {
            foreach (var t in things)
            {
                if (owner != t.player && t.thingType.aiValue > 0)
                {
                    RefreshOwnerAndTheAIValue(t.player);
                    break;
                }
            }
            
        }
    }
    
    /// <summary>
    /// Nothing is created while a save is loading. Otherwise thingTypes[23] is always created for
    /// the receiver, and thingTypes[2] is added only for players[1] once that type has been built
    /// in this map.
    /// </summary>
    public void CheckToCreateAutoSpawnThing(Player receivingPlayer)
    {
        if (general.saving.loadingIsInProgress == 1)
            return;

        hasBeenOwnedMyPlayer1 = 1;
        generateMap.CreateThing(currentPos.x, currentPos.y, manageContent.thingTypes[23], thisCircle, receivingPlayer, null, 0);
        
        if (receivingPlayer == general.players[1] && manageContent.thingTypes[2].hasBeenBuiltInThisMap == 1)
            generateMap.CreateThing(currentPos.x, currentPos.y, manageContent.thingTypes[2], thisCircle, receivingPlayer, null, 0);
    }    
    
    public int IsValidForBuyingForPlayer(Player tplayer)
    {
        if (owner == tplayer)           
            return 1;
        return 0;
    }
       
    /// <summary>
    /// Fires every thing with altarType 0 or above, except the thing that was destroyed.
    /// </summary>
    public void TriggerCircleAltars(Thing destroyedThing, float multiplier)
    {
        for (var t = 0; t < things.Count; t++)
        {
            if (things[t].thingType.altarType >= 0 && things[t] != destroyedThing)
                things[t].TriggerAltar(destroyedThing, multiplier);
        }
    }

    /// <summary>
    /// The nearest of the four wall points. With strict &lt;, the earlier point in the list wins a
    /// tie.
    /// </summary>
    public WallPoint WallPointClosestToPoint(float xx, float yy)
    {
        var closestDist = 9999999f;
        float dist;
        var p = new Vector2(xx, yy);
        WallPoint wallPoint = null;

        foreach (var w in wallPoints)
        {
            dist = Vector2.Distance(new Vector2(w.currentPos.x, w.currentPos.y), p);
            if (dist < closestDist)
            {
                closestDist = dist;
                wallPoint = w;
            }
        }
        return wallPoint;
    }
    
    /// <summary>
    /// Arm rectangles are tested before the disk, so a point in both returns the arm's direction.
    /// The disk returns 4 and anything else returns −1. When errorIfNotFound is above 0, a miss
    /// also logs what general.CircleWithPoint finds.
    /// </summary>
    public int AreaWithPoint(float xx, float yy, int errorIfNotFound)
    {
        var p = new Vector2(xx, yy);

        for (var i = 0; i < connectedCircleRects.Count; i++)
        {
            if (connectedCircleRects[i].Contains(p))
            {
                return connectedCircleDirections[i];
            }
        }

        if (Vector2.Distance(p, currentPos) <= general.circleSizeInNodes / 2)
        {
            return 4;
        }
        
        if (errorIfNotFound > 0)
        {
            Debug.LogError("Circle area not found! Circle: " + thisCircle);
	        var foundCircle = general.CircleWithPoint(xx, yy, 0);
	        if (foundCircle == null)
		        Debug.LogError("Pointcircle null");
	        if (foundCircle != thisCircle)
		        Debug.LogError("Pointcircle != this circle");
        }
        return -1;
    }

    public Circle ConnectedCircleInDirection(int dir)
    {
        for (int i = 0; i < connectedCircleDirections.Count; i++)
        {
            if (connectedCircleDirections[i] == dir)
            {
                return connectedCircles[i];
            }
        }
        return null;
    }
    
    /// <summary>
    /// Chooses the dominant axis from the offset. An exact tie goes to the vertical branch, and
    /// null comes back only when the point is level with the centre on that axis. Example: offset
    /// (3,−1) gives wallPoints[0], and (2,−2) gives wallPoints[3].
    /// </summary>
    public WallPoint WallPointTowardsAPointOutsideOfTheInnerCircle(Vector2 pos)
    {
        var horWinner = Mathf.Abs(pos.x - currentPos.x) > Mathf.Abs(pos.y - currentPos.y);
        if (horWinner)
        {
            if (pos.x > currentPos.x)
                return wallPoints[0];
            else if (pos.x < currentPos.x)
                return wallPoints[2];
        }
        else
        {
            if (pos.y > currentPos.y)
                return wallPoints[1];
            else if (pos.y < currentPos.y)
                return wallPoints[3];
        }

        return null;
    }
    
    /// <summary>
    /// Hostile here means only that the neighbour has a different owner. A neighbour that was never
    /// discovered is skipped.
    /// </summary>
    public Circle ConnectedHostileEverDiscoveredCircle()
    {
        foreach (var cc in connectedCircles)
        {
            if (cc.hasEverBeenDiscovered == 1 && cc.owner != owner)
            {
                return cc;
            }
        }
        return null;
    }
    
    public Circle ConnectedHostileEverDiscoveredCircleRandom()
    {
        // The shuffle works on a copy, so the order of connectedCircles, which the parallel lists
        // depend on, stays the same.
        var a = new List<Circle>(connectedCircles);
        a = general.ListCircleShuffled(a);
        
        foreach (var cc in a)
        {
            if (cc.hasEverBeenDiscovered == 1 && cc.owner != owner)
            {
                return cc;
            }
        }
        return null;
    }

    public Circle ConnectedFriendlyEverDiscoveredCircle()
    {
        foreach (var cc in connectedCircles)
        {
            if (cc.hasEverBeenDiscovered == 1 && cc.owner == owner)
            {
                return cc;
            }
        }
        return null;
    }
    
    public Circle ConnectedFriendlyEverDiscoveredCircleRandom()
    {
        var a = new List<Circle>(connectedCircles);
        a = general.ListCircleShuffled(a);
        
        foreach (var cc in a)
        {
            if (cc.hasEverBeenDiscovered == 1 && cc.owner == owner)
            {
                return cc;
            }
        }
        return null;
    }

    /// <summary>
    /// Each cell (x,y) is sampled at lowerLeftCornerPos + 0.5 × (x,y) + 0.3 against the area with
    /// padding 0.5. Example: corner (5.5,5.5) and cell (3,4) sample (7.3,7.8). Run this after
    /// connectedCircleRects is filled, or the arms come out blocked, and before FindUnReservedNode,
    /// which needs the array.
    /// </summary>
    public void ResetReservations()
    {
        reservations = new float[reservationsGridSize, reservationsGridSize];
        reservationsValidNodes.Clear();
        var cellOffset = 0.3f;
        for (var x = 0; x < reservationsGridSize; x++)
        {
            for (var y = 0; y < reservationsGridSize; y++)
            {
                if (PointIsInCircle(cellOffset + lowerLeftCornerPos.x + 0.5f * x, cellOffset + lowerLeftCornerPos.y + 0.5f * y, 0.5f) <= 0)
                {
                    reservations[x, y] = 9999f;
                }
                else
                {
                    reservations[x, y] = 0.0f;
                    reservationsValidNodes.Add(new Vector2(x, y));
                }
            }
        }
    }

    /// <summary>
    /// Returns grid indices, not a world position. Example: position (7.3,7.8) with corner
    /// (5.5,5.5) maps to cell (3,4). Coordinates outside the grid are clamped to its edge.
    /// </summary>
    public Vector2 FindUnReservedNode(Vector2 tpos)
    {
        var X = Mathf.FloorToInt(2 *(tpos.x - lowerLeftCornerPos.x));
        var Y = Mathf.FloorToInt(2 * (tpos.y - lowerLeftCornerPos.y));
        
        X = Mathf.Clamp(X, 0, reservationsGridSize - 1);
        Y = Mathf.Clamp(Y, 0, reservationsGridSize - 1);

        if (reservations[X, Y] < general.levelDuration)
            return new Vector2(X, Y);
        
        int c;
        
        // Searches square rings of growing radius c, in the order top row, left column, bottom
        // row, right column, each spanning c cells either side. An 18-cell grid tries c = 1 to 12.
        // When every ring is full, the result falls back to Vector2.zero.
        for (c = 1; c < reservationsGridSize * 0.7f; c++)
        {
            int i;
            
            //T
            var tY = Y + c;
            if (tY >= 0 && tY < reservationsGridSize)
            {
                for (i = X - c; i <= X + c; i++)
                {
                    if (i >= 0 && i < reservationsGridSize && reservations[i, tY] < general.levelDuration)
                        return new Vector2(i, tY);
                }
            }
            //L
            var lX = X - c;
            if (lX >= 0 && lX < reservationsGridSize)
            {
                for (i = Y - c; i <= Y + c; i++)
                {
                    if (i >= 0 && i < reservationsGridSize && reservations[lX, i] < general.levelDuration)
                        return new Vector2(lX, i);
                }
            }
            //B
            var bY = Y - c;
            if (bY >= 0 && bY < reservationsGridSize)
            {
               for ( i = X - c; i <= X + c; i++)
               {
                   if (i >= 0 && i < reservationsGridSize && reservations[i, bY] < general.levelDuration)
                       return new Vector2(i, bY);
               }
            }
            //R
            var rX = X + c;
            if (rX >= 0 && rX < reservationsGridSize)
            {
                for (i = Y - c; i <= Y + c; i++)
                {
                    if (i >= 0 && i < reservationsGridSize && reservations[rX, i] < general.levelDuration)
                        return new Vector2(rX, i);
                }
            }
        }
        return Vector2.zero;
    }
}
