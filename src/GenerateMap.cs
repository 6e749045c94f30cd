/*
 * Builds a square grid of circles, picks a corner start circle for players[1] and a boss circle
 * placed away from it, then sets each circle's difficulty, richness and terrain from its distance
 * to the start. After that it links neighbouring circles with random connections and places the
 * starting things on the start circle. GenerationProcess sets the order: circles must be in
 * general.circles and circlesGrid before the start and boss picks, and startPos must be set before
 * GetDifficulty scores the other circles. The class also creates things, dead things, effects and
 * orbs under thingsGroup, and answers connection queries. Connection holds a link's geometry, and
 * ConnectionData stores list indices for saving.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class GenerateMap : MonoBehaviour
{
    /// <summary>
    /// Filled in Awake from the object named "Manager", so every other method here depends on Awake
    /// having run first.
    /// </summary>
    GameObject manager;
    General general;
    ManageContent manageContent;
    ManageUI manageUI;

    /// <summary>
    /// Parent transform for every object this class instantiates, circles included, so clearing it
    /// removes the whole generated map.
    /// </summary>
    public GameObject thingsGroup;
    public GameObject prefThing, prefCircle, prefSplashEffect, prefDead, prefParticlesSparkles, prefParticlesDust, prefParticlesBlood, prefParticlesFireWorks, prefParticlesResurrect, prefOrb;

    /// <summary>
    /// Both are copied from general.mapSize, so the grid is always square.
    /// </summary>
    public int mapWidth;
    public int mapHeight;
    
    void Awake()
    {
        manager = GameObject.Find("Manager");
        general = manager.GetComponent<General>();
        manageContent = manager.GetComponent<ManageContent>();
        manageUI = manager.GetComponent<ManageUI>();
    }

    public void GenerationProcess()
    {
        mapWidth = general.mapSize;
        mapHeight = general.mapSize;
        //CREATE EMPTY CIRCLES
        for (int x = 0; x < mapWidth; x++)
        {
            for (int y = 0; y < mapHeight; y++)
            {
                // Grid pitch is circleSizeInNodes + 2 * halfConnectionLength. For example, size 10
                // and half length 2 give a pitch of 14, so cell (2,1) lands at (28,14).
                Vector2 currentPos = new Vector2(x * (general.circleSizeInNodes + 2 * general.halfConnectionLength), y * (general.circleSizeInNodes + 2 * general.halfConnectionLength));
                // Every circle starts with terrainTypes[0] and the minimum base richness. The loop
                // further down overwrites these values for every circle except the start and the
                // boss.
                CreateCircle(currentPos.x, currentPos.y, manageContent.terrainTypes[0], general.circleBaseRichnessMin, general.circleBaseRichnessMin, 0);
            }
        }
        //FIND PLAYER START PLACE
        int maxLoops = 100 * general.mapSize * general.mapSize;
        // This is the inset from the corner. Map sizes 2–3 use the corner itself, sizes 4–5 use
        // one cell in, and every other size uses two cells in. For example, mapSize 6 with corner
        // case 1 gives circlesGrid[3,2].
        int playerdis = 2;
        // This is only a placeholder, because the switch below always replaces it.
        Circle tempPlayerCircle = general.circles[0];
        switch(general.mapSize)
        {
            case 2: playerdis = 0; break;
            case 3: playerdis = 0; break;
            case 4: playerdis = 1; break;
            case 5: playerdis = 1; break;
        }
        // The floor of a value in [0, 3.99] is 0–3, so each of the four corners is reachable.
        switch(Mathf.RoundToInt(Mathf.Floor(Random.Range(0f, 3.99f)))) //Random a corner
        {
            case 0: tempPlayerCircle = general.circlesGrid[0 + playerdis, 0 + playerdis]; break;
            case 1: tempPlayerCircle = general.circlesGrid[general.mapSize - 1 - playerdis, 0 + playerdis]; break;
            case 2: tempPlayerCircle = general.circlesGrid[0 + playerdis, general.mapSize - 1 - playerdis]; break;
            case 3: tempPlayerCircle = general.circlesGrid[general.mapSize - 1 - playerdis, general.mapSize - 1 - playerdis]; break;
        }
        general.playerStartCircle = tempPlayerCircle;
        general.playerStartCircle.terrainType = manageContent.terrainTypes[0]; //Superfertile since start
        // The start circle is skipped by the terrain loop below, so this richness and terrain stay
        // in place.
        general.playerStartCircle.richness = 1000;
        general.playerStartCircle.RefreshWithTerrainType();
        // GetDifficulty measures distance from startPos, so it must be set before the per-circle
        // loop.
        general.startPos = general.playerStartCircle.currentPos;

        //FIND BOSS PLACE
        float minDistToBossFromPlayer = (general.circleSizeInNodes + 2 * general.halfConnectionLength) * 0.5f * general.mapSize;
        // The minimum boss distance is half the map width in world units, for example pitch 14 ×
        // 0.5 × 6 = 42. For maps of size 3 or less, -1 turns the distance test off, so only "not
        // the start circle" applies.
        if (general.mapSize <= 3)
        {
            minDistToBossFromPlayer = -1;
        }
        maxLoops = 100 * general.mapSize * general.mapSize;
        // The floor of [0, Count − 0.001] yields an index from 0 to Count − 1.
        general.bossCircle = general.circles[Mathf.RoundToInt(Mathf.Floor(Random.Range(0f, general.circles.Count - 0.001f)))];
        // The boss is re-rolled until it differs from the start and is far enough away. After
        // 100·mapSize² failed tries the last pick is kept even if it breaks either condition.
        while (general.playerStartCircle == general.bossCircle || Vector2.Distance(general.bossCircle.currentPos, general.playerStartCircle.currentPos) < minDistToBossFromPlayer)
        {
            general.bossCircle = general.circles[Mathf.RoundToInt(Mathf.Floor(Random.Range(0f, general.circles.Count - 0.001f)))];
            maxLoops -= 1;
            if (maxLoops <= 0)
            {
                Debug.Log("Failed to find boss circle");
                break;
            }
        }
        //BOSS CIRCLE IS EXTRA DIFFICULT
        float aiDifficultyOverWrite = (general.circleSizeInNodes + 2 * general.halfConnectionLength) * 0.5f * general.mapSize;
        // The boss is scored as if it were half a map width away, then scaled by
        // min(bossDifficultyMultiplierMax, 2·mapSize). For example, distance 42 gives 9·(8.4)² ≈
        // 635 before the global factor and rounding, and then ×12 on a size-6 map if the cap
        // allows. Only the boss's difficulty changes here; its terrain and richness keep their
        // initial values.
        general.bossCircle.difficulty = Mathf.Min(general.bossDifficultyMultiplierMax, general.mapSize * 2f) * GetDifficulty(general.bossCircle, aiDifficultyOverWrite);

        //SET FINAL TERRAIN TO CIRCLES ACCORDING TO DIFFUCULTY
        foreach (Circle tempCircle in general.circles)
        {
            // The start and boss circles are excluded so the values assigned above are not
            // replaced.
            if (tempCircle != general.playerStartCircle && tempCircle != general.bossCircle)
            {
                float tempCircleDifficulty = GetDifficulty(tempCircle, 0);
                // Richness follows difficulty but never drops below circleBaseRichnessMin.
                float tempCircleRichness = Mathf.Max(tempCircleDifficulty, general.circleBaseRichnessMin);
                TerrainType tempTerrainType = GetRandomTerrainType(tempCircleDifficulty);
                tempCircle.difficulty = tempCircleDifficulty;
                tempCircle.richness = tempCircleRichness;
                tempCircle.terrainType = tempTerrainType;
                tempCircle.RefreshWithTerrainType();
            }
        }

        //SET INITIAL CONNECTIONS
        CreateInitialConnections();

        //CREATE STARTING PLACE FOR PLAYER1
        Circle circleStart = general.playerStartCircle;
        // This places two things of thingTypes[0], owned by players[1], at the start circle's
        // centre.
        for (int i = 0; i < 2; i++)
        {
            CreateThing(circleStart.transform.position.x, circleStart.transform.position.y, manageContent.thingTypes[0], circleStart, general.players[1], null, 0);
        }
        // Ownership is refreshed after the first things exist. The circle's walls are then removed
        // and replaced by one thing at each of wallPoints 0–3.
        general.playerStartCircle.RefreshOwnerAndTheAIValue(general.players[1]);
        general.playerStartCircle.RemoveHostiles();
        circleStart.RemoveWalls();
        CreateThing(circleStart.transform.position.x, circleStart.transform.position.y, manageContent.thingTypes[92], circleStart, general.players[1], circleStart.wallPoints[0], 0);
        CreateThing(circleStart.transform.position.x, circleStart.transform.position.y, manageContent.thingTypes[92], circleStart, general.players[1], circleStart.wallPoints[1], 0);
        CreateThing(circleStart.transform.position.x, circleStart.transform.position.y, manageContent.thingTypes[92], circleStart, general.players[1], circleStart.wallPoints[2], 0);
        CreateThing(circleStart.transform.position.x, circleStart.transform.position.y, manageContent.thingTypes[92], circleStart, general.players[1], circleStart.wallPoints[3], 0);

        // The pathfinder is reset only once every circle and connection is in place.
        general.aStar.Reset();
        manageUI.CameraToCircle(general.playerStartCircle);
    }

    /// <summary>
    /// Candidates are drawn at random without replacement. A candidate is accepted when
    /// Random.Range(0, rarity) &lt; 1 and its minimum spawn difficulty is at most tdifficulty;
    /// otherwise it is discarded. A rarity of 4 passes about 25% of the time, and a rarity of 1 or
    /// less always passes. Each type is tried at most once, and the method returns null if all of
    /// them fail.
    /// </summary>
    TerrainType GetRandomTerrainType(float tdifficulty)
    {
        List<TerrainType> tempTerrainList = new List<TerrainType>(manageContent.terrainTypes);
        while(tempTerrainList.Count > 0)
        {
            // This uses the float overload, so flooring [0, Count − 0.01] gives a valid index from
            // 0 to Count − 1.
            int tempInd = Mathf.RoundToInt(Mathf.Floor(Random.Range(0, tempTerrainList.Count - 0.01f)));
            if (Random.Range(0f, tempTerrainList[tempInd].rarity) < 1 && tempTerrainList[tempInd].minCircleDifficultyToSpawnIn <= tdifficulty)
            {
                return tempTerrainList[tempInd];
            }
            tempTerrainList.RemoveAt(tempInd);
        }
        Debug.Log("Failed to find terrain type");
        return null;
    }

    /// <summary>
    /// Difficulty grows with the square of distance: 9·(0.2d)² = 0.36d². It is then clamped to
    /// circleBaseDifficultyMin, multiplied by general.difficulty and rounded. For example, d = 14
    /// gives 70.56 before the clamp. An OverWriteDistance of 0 means "use the real distance to
    /// startPos", so the start circle itself gets the base minimum.
    /// </summary>
    public float GetDifficulty(Circle tcircle, float OverWriteDistance)
    {
        float tempDifficulty;

        float tempDistance;
        if (OverWriteDistance == 0)
        {
            tempDistance = Vector2.Distance(tcircle.currentPos, general.startPos);
        } else
        {
            tempDistance = OverWriteDistance;
        }
        tempDifficulty = 9 * Mathf.Pow(0.2f * tempDistance, 2);
        if(tempDifficulty < general.circleBaseDifficultyMin)
        {
            Debug.Log("Circle got difficulty below min base dif");
        }
        tempDifficulty = Mathf.Max(general.circleBaseDifficultyMin, tempDifficulty);
        tempDifficulty *= general.difficulty;
        tempDifficulty = Mathf.Round(tempDifficulty);
        return tempDifficulty;
    }

    public void RemoveAllGameObjects()
    {
        // Arrows and dead things are found by tag rather than from lists, so any object carrying
        // those tags in the scene is destroyed.
        List<GameObject> arrows = new List<GameObject>( GameObject.FindGameObjectsWithTag("Arrow") );
        for (int i=0; i<arrows.Count; i++)
        {
            Destroy(arrows[i].gameObject);
        }
        List<GameObject> deadThings = new List<GameObject>(GameObject.FindGameObjectsWithTag("DeadThing"));
        for (int i = 0; i < deadThings.Count; i++)
        {
            Destroy(deadThings[i].gameObject);
        }
        //Remove all remaining things if exits
        for (int i = 0; i < general.allThings.Count; i++)
        {
            // Unity's Destroy takes effect at the end of the frame, so the references stay usable
            // until the list is cleared below.
            Destroy(general.allThings[i].gameObject);
        }
        general.allThings.Clear();
        //Remove all circles
        for (int i=0; i<general.circles.Count; i++)
        {
            Destroy(general.circles[i].gameObject);
        }
        general.circles.Clear();

        //Remove all buttons created
        List<ThingButton> thingButtons = new List<ThingButton>(manageUI.thingButtonsGroup.GetComponentsInChildren<ThingButton>());
        // Thing buttons are found as children of the UI group, not through a list kept here.
        for (int i=0; i<thingButtons.Count; i++)
        {
            Destroy(thingButtons[i].gameObject);
        }
        // Connections are plain objects, not GameObjects, so clearing the list is enough to drop
        // them.
        general.connections.Clear();
    }

    /// <summary>
    /// When wallPoint is given, the thing is placed at the wall point and xx and yy are ignored.
    /// The thing is registered in its circle and in general.allThings with duplicate checks, and in
    /// the player's list and per-type counters, which are indexed by the thing type's id.
    /// </summary>
    public Thing CreateThing(float xx, float yy, ThingType tthingType, Circle tcircle, Player tplayer, WallPoint wallPoint, int ignoreFreePlaceFinding)
    {
        Vector3 placeInWorld;
        if (wallPoint != null)
        {
            placeInWorld = new Vector3(wallPoint.currentPos.x, wallPoint.currentPos.y, 0);
        } else
        {
            placeInWorld = new Vector3(xx, yy, 0);
        }
      
        GameObject thingGO = Instantiate(prefThing, placeInWorld, Quaternion.identity) as GameObject;
        thingGO.transform.SetParent(thingsGroup.transform);
        Thing thing = thingGO.GetComponent<Thing>();
        thing.Init(tthingType, tcircle, tplayer, wallPoint, ignoreFreePlaceFinding);
        if (!tcircle.things.Contains(thing))
        {
            tcircle.AddThing(thing);
        }
        if(!general.allThings.Contains(thing))
        {
            general.allThings.Add(thing);
        }
        tplayer.things.Add(thing);
        tplayer.thingsOfType[tthingType.id] += 1;
        // The lifetime creation counter only rises outside save loading, so restoring a saved game
        // does not count its things twice.
        if (general.saving.loadingIsInProgress == 0)
        {
            tplayer.thingsOfTypeCreatedEver[tthingType.id] += 1;
        }
        return thing;
    }

    /// <summary>
    /// Coordinates are snapped with ToGrid before the circle is placed. The circle is added to
    /// general.circles and circlesGrid before Init runs.
    /// </summary>
    public Circle CreateCircle(float xx, float yy, TerrainType tterrainType, float tdifficulty, float trichness, int dontUnDiscover)
    {
        Vector3 placeInWorld = new Vector3(general.ToGrid(xx), general.ToGrid(yy), 0);
        GameObject circleGO = Instantiate(prefCircle, placeInWorld, Quaternion.identity) as GameObject;
        circleGO.transform.SetParent(thingsGroup.transform);
        Circle circle = circleGO.GetComponent<Circle>();
        general.circles.Add(circle);
        // The grid cell is taken from the snapped world position over the circle pitch, as
        // CircleWithPoint looks it up, so circlesGrid must already be allocated large enough for
        // these indices.
        int tempx = Mathf.RoundToInt(Mathf.Floor(placeInWorld.x / (general.circleSizeInNodes + 2 * general.halfConnectionLength)));
        int tempy = Mathf.RoundToInt(Mathf.Floor(placeInWorld.y / (general.circleSizeInNodes + 2 * general.halfConnectionLength)));
        general.circlesGrid[tempx, tempy] = circle;
        circle.Init(tterrainType, tdifficulty, trichness);
        return circle;
    }

    public SplashEffect CreateSplashEffect(float xx, float yy, ThingType tthingType)
    {
        Vector3 tempPos = new Vector3(xx, yy, 0);

        GameObject splashGO = Instantiate(prefSplashEffect, tempPos, Quaternion.identity) as GameObject;
        splashGO.transform.SetParent(thingsGroup.transform);

        SplashEffect splash = splashGO.GetComponent<SplashEffect>();
        splash.Init(tthingType);
        return splash;
    }

    /// <summary>
    /// Purchases are always made for players[1]. The thing is created only if HasResourcesToBuy
    /// returns 1, and resources are taken after it exists. If the player cannot afford it, the
    /// method returns null and changes nothing.
    /// </summary>
    public Thing Buy(float xx, float yy, ThingType tthingType, Circle tcircle, WallPoint wallPoint)
    {
        if (general.HasResourcesToBuy(general.players[1], tthingType) == 1)
        {
            Thing tempThing = CreateThing(xx, yy, tthingType, tcircle, general.players[1], wallPoint, 0);
            general.RemoveResourcesForBuying(general.players[1], tthingType);
            return tempThing;
        }
        return null;
    }

    /// <summary>
    /// Each dead thing is recorded both in the global list and in its circle's list, with duplicate
    /// checks.
    /// </summary>
    public DeadThing CreateDeadThing(float xx, float yy, Circle tcircle, ThingType tthingType, Thing killingThing)
    {
        Vector3 tempPos = new Vector3(xx, yy, 0);

        GameObject deadThingGO = Instantiate(prefDead, tempPos, Quaternion.identity) as GameObject;
        deadThingGO.transform.SetParent(thingsGroup.transform);

        DeadThing deadThing = deadThingGO.GetComponent<DeadThing>();
        deadThing.Init(tcircle, tthingType, killingThing);
        if (!general.deadThings.Contains(deadThing))
        {
            general.deadThings.Add(deadThing);
        }
        if (!tcircle.deadThings.Contains(deadThing))
        {
            tcircle.deadThings.Add(deadThing);
        }
        return deadThing;
    }

    /// <summary>
    /// ttype 0–4 selects the sparkles, dust, blood, fireworks or resurrect prefab. Any other value
    /// instantiates nothing and returns null.
    /// </summary>
    public ParticlesInWorld CreateParticlesInWorld(Vector2 currentPos, int ttype)
    {
        GameObject particlesPref = null;
        Vector3 tempPos = new Vector3(currentPos.x, currentPos.y);
        switch(ttype)
        {
            case (0): particlesPref = prefParticlesSparkles; break;
            case (1): particlesPref = prefParticlesDust; break;
            case (2): particlesPref = prefParticlesBlood; break;
            case (3): particlesPref = prefParticlesFireWorks; break;
            case (4): particlesPref = prefParticlesResurrect; break;
        }
        if (particlesPref != null)
        {
            GameObject particlesGO = Instantiate(particlesPref, tempPos, Quaternion.identity) as GameObject;
            particlesGO.transform.SetParent(thingsGroup.transform);

            ParticlesInWorld particlesThing = particlesGO.GetComponent<ParticlesInWorld>();
            return particlesThing;
        }
        return null;
    }
    /// <summary>
    /// The orb is parented under thingsGroup like the other spawned objects, and Init receives the
    /// target and the type code.
    /// </summary>
    public Orb CreateOrb(Thing targetThing, int ttype, Vector3 pos)
    {
        GameObject orbGo = Instantiate(prefOrb, pos, Quaternion.identity) as GameObject;
        orbGo.transform.SetParent(thingsGroup.transform);

        Orb orb = orbGo.GetComponent<Orb>();
        orb.Init(targetThing, ttype);
        return orb;
    }

    /// <summary>
    /// Returns an offset from the circle's centre, not a world position: half the circle size along
    /// the direction from the centre to the point. Direction 0 is −x, 1 is +y, 2 is +x and 3 is −y.
    /// For example, size 10 with direction 2 gives (5,0); any other direction code gives (0,0).
    /// </summary>
    public Vector2 WallLocationFromCircleAndPoint(Circle tcircle, float xx, float yy)
    {
        float tempx=0;
        float tempy=0;
        int tempDirection = General.PointDirection(tcircle.transform.position.x, tcircle.transform.position.y, xx, yy);
        switch (tempDirection)
        {
            case 0: tempx = -general.circleSizeInNodes / 2; break;
            case 1: tempy = general.circleSizeInNodes / 2; break;
            case 2: tempx = general.circleSizeInNodes / 2; break;
            case 3: tempy = -general.circleSizeInNodes / 2; break;
        }
        return new Vector2(tempx, tempy);
    }

    /// <summary>
    /// Checks if it is able to create a new connection between the two circles 
    /// </summary>
    public int ValidForNewConnection(Circle c1, Circle c2)
    {
        // The method returns 1 or 0 as a flag rather than a bool.
        if (c1 == c2)
        {
            return 0;
        }
        // Circle centres farther apart than 1.2 × circleSizeInNodes are rejected. When the pitch
        // is at least the circle size, diagonal neighbours (pitch·√2 away) always fail this test.
        if (Vector2.Distance(c1.currentPos, c2.currentPos) > 1.2 * general.circleSizeInNodes)
        {
            return 0;
        }
        foreach (Connection tempConnection in general.connections)
        {
            // Links are undirected, so both orientations count as an existing connection.
            if ( (tempConnection.circle1 == c1 && tempConnection.circle2 == c2) || (tempConnection.circle2 == c1 && tempConnection.circle1 == c2))
            {
                return 0;
            }
        }
        return 1;
    }

    

    public void CreateInitialConnections()
    {
        List<Circle> shufCircles = new List<Circle>();
        int connections;
        //General connections 
        foreach (Circle tempCircle1 in general.circles)
        {
            shufCircles.Clear();
            foreach (Circle tempCircle2 in general.circles)
            {
                // Candidates are collected in general.circles order using the same distance limit
                // as ValidForNewConnection.
                if (tempCircle1 != tempCircle2 && Vector2.Distance(tempCircle1.currentPos, tempCircle2.currentPos) <= 1.2 * general.circleSizeInNodes)
                {
                    shufCircles.Add(tempCircle2);
                }
                // The list is capped at four candidates.
                if(shufCircles.Count >= 4)
                {
                    break;
                }
            }
            // The count comes from the global list, so it includes links that earlier circles
            // already made to this one.
            connections = ConnectionsWithCircle(tempCircle1);
            for (int i = 0; i < 4; i++)
            {
                if (shufCircles.Count <= 0)
                {
                    break;
                }
                if (connections > 0)
                {
                    // With int arguments Random.Range returns an int in [0, connections), so ">
                    // 0.1" means "≥ 1". The loop stops with probability (connections −
                    // 1)/connections: never at 1 link, half the time at 2. The start circle never
                    // stops early.
                    if (Random.Range(0, connections) > 0.1 && tempCircle1 != general.playerStartCircle)
                    {
                        break;
                    }
                }
                // An invalid pick is not removed from the list, so that attempt is spent without
                // adding a link.
                int tempInd = Mathf.RoundToInt(Mathf.Floor(Random.Range(0, shufCircles.Count -  0.01f)));
                if ( ValidForNewConnection(tempCircle1, shufCircles[tempInd]) == 1 )
                {
                    // The new connection is registered immediately, so later circles see it in
                    // both ValidForNewConnection and ConnectionsWithCircle.
                    CreateConnection(tempCircle1, shufCircles[tempInd], null, general.players[2]);
                    shufCircles.RemoveAt(tempInd);
                    connections += 1;
                }
            }
        }
        //Setup vars inside the computer
        ListConnectionsForCircles();
    }

    /// <summary>
    /// The connection is added to the global list and to both circles' lists. Direction 0 or 2
    /// marks it horizontal. rectEntire is a 2×2 square centred on the midpoint, and rectC1 and
    /// rectC2 are its halves on each circle's side. For example, in a horizontal link with c1 on
    /// the left, rectC1 spans x−1 to x and rectC2 spans x to x+1.
    /// </summary>
    public Connection CreateConnection(Circle c1, Circle c2, ThingType tthingType, Player tplayer)
    {
        Connection tempConnection = new Connection(c1, c2);
        general.connections.Add(tempConnection);
        c1.connections.Add(tempConnection);
        c2.connections.Add(tempConnection);

        int tempDirection = General.PointDirection(c1.transform.position.x, c1.transform.position.y, c2.transform.position.x, c2.transform.position.y);
        if (tempDirection == 0 || tempDirection == 2)
        {
            tempConnection.isHorisontal = 1;
        }

        float tempSize = 2.0f;
        tempConnection.rectEntire = new Rect(new Vector2(tempConnection.x - 1, tempConnection.y - 1), new Vector2(tempSize, tempSize));
        if (tempConnection.isHorisontal == 1)
        {
            if (c1.currentPos.x < c2.currentPos.x)
            {
                tempConnection.rectC1 = new Rect(new Vector2(tempConnection.x - 1, tempConnection.y - 1), new Vector2(0.5f * tempSize, tempSize));
                tempConnection.rectC2 = new Rect(new Vector2(tempConnection.x, tempConnection.y - 1), new Vector2(0.5f * tempSize, tempSize));
            } else
            {
                tempConnection.rectC1 = new Rect(new Vector2(tempConnection.x, tempConnection.y - 1), new Vector2(0.5f * tempSize, tempSize));
                tempConnection.rectC2 = new Rect(new Vector2(tempConnection.x - 1, tempConnection.y - 1), new Vector2(0.5f * tempSize, tempSize));
            }
        } else
        {
            if (c1.currentPos.y < c2.currentPos.y)
            {
                tempConnection.rectC1 = new Rect(new Vector2(tempConnection.x - 1, tempConnection.y - 1), new Vector2(tempSize, 0.5f * tempSize));
                tempConnection.rectC2 = new Rect(new Vector2(tempConnection.x - 1, tempConnection.y), new Vector2(tempSize, 0.5f * tempSize));
            }
            else
            {
                tempConnection.rectC1 = new Rect(new Vector2(tempConnection.x - 1, tempConnection.y), new Vector2(tempSize, 0.5f * tempSize));
                tempConnection.rectC2 = new Rect(new Vector2(tempConnection.x - 1, tempConnection.y - 1), new Vector2(tempSize, 0.5f * tempSize));
            }
        }
        return tempConnection;
    }

    /// <summary>
    /// Linear scan of every connection, so the cost grows with the total connection count.
    /// </summary>
    public int ConnectionsWithCircle(Circle tcircle)
    {
        int tempCount = 0;

        foreach (Connection tempConnection in general.connections)
        {
            if(ConnectionHasCircle(tempConnection, tcircle) == 1)
            {
                tempCount += 1;
            }
        }
        return tempCount;
    }
    
    /// <summary>
    /// For each connection, both circles get the other circle, the direction toward it and their
    /// own half-rect appended together. This keeps index i aligned across connectedCircles,
    /// connectedCircleDirections and connectedCircleRects.
    /// </summary>
    public void ListConnectionsForCircles()
    {
        int tempAngle1, tempAngle2;
        foreach (Connection tempConnection in general.connections)
        {
            tempAngle1 = General.PointDirection(tempConnection.circle1.transform.position.x, tempConnection.circle1.transform.position.y, tempConnection.circle2.transform.position.x, tempConnection.circle2.transform.position.y);
            tempAngle2 = General.PointDirection(tempConnection.circle2.transform.position.x, tempConnection.circle2.transform.position.y, tempConnection.circle1.transform.position.x, tempConnection.circle1.transform.position.y);

            tempConnection.circle1.connectedCircles.Add(tempConnection.circle2);
            tempConnection.circle1.connectedCircleDirections.Add(tempAngle1);
            tempConnection.circle1.connectedCircleRects.Add(tempConnection.rectC1);
            tempConnection.circle2.connectedCircles.Add(tempConnection.circle1);
            tempConnection.circle2.connectedCircleDirections.Add(tempAngle2);
            tempConnection.circle2.connectedCircleRects.Add(tempConnection.rectC2);
        }
        foreach (Circle tempCircle in general.circles)
        {
            // Hiding the visuals and resetting reservations happens after every neighbour list has
            // been filled.
            tempCircle.HideNonExistingConnectionVisuals();
            tempCircle.ResetReservations();
        }
    }

    /// <summary>
    /// Returns 1 if the circle is either end of the connection, 0 otherwise.
    /// </summary>
    public int ConnectionHasCircle(Connection tconnection, Circle tcircle)
    {
        if (tconnection.circle1 == tcircle)
        {
            return 1;
        }
        if (tconnection.circle2 == tcircle)
        {
            return 1;
        }
        return 0;
    }
    
    /// <summary>
    /// Only c1's own connection list is searched. The method returns null for a null argument, for
    /// the same circle twice, or when no link exists.
    /// </summary>
    public Connection ConnectionBetweenCircles(Circle c1, Circle c2)
    {
        if (c1 == null || c2 == null)
        {
            Debug.Log("Connection Between Circles, c1: " + c1 + " c2: " + c2);
            return null;
        }
        if (c1 == c2)
        {
            Debug.Log("c1 = c2");
            return null;
        }
        foreach (Connection tempConnection in c1.connections)
        {
            if(ConnectionHasCircle(tempConnection, c2) == 1)
            {
                return tempConnection;
            }
        }
        return null;
    }

    /// <summary>
    /// Finds the connection whose midpoint is nearest to the point, considering only distances
    /// strictly under half a circle size. Returns null if none qualifies.
    /// </summary>
    public Connection ConnectionCloseToPoint(float xx, float yy)
    {
        Connection temp = null;
        Vector2 currentPos = new Vector2(xx, yy);
        float tdistOld = (general.circleSizeInNodes/2);
        float tdist;
        foreach(Connection tempConnection in general.connections)
        {
            tdist = Vector2.Distance(currentPos, tempConnection.currentPos);
            if (tdist < tdistOld)
            {
                tdistOld = tdist;
                temp = tempConnection;
            }
        }
        return temp;
    }
}

/// <summary>
/// A link between two circles, stored as plain data without a GameObject. CreateConnection fills in
/// its rects and orientation flag.
/// </summary>
public class Connection
{
    //Variables
    public int isHorisontal;
    //Transforms
    public float x;
    public float y;
    /// <summary>
    /// This is the midpoint of the two circles' transform positions and the anchor for every rect.
    /// </summary>
    public Vector2 currentPos;
    /// <summary>
    /// These are set by CreateConnection, not by the constructor.
    /// </summary>
    public Rect rectEntire;
    public Rect rectC1;
    public Rect rectC2;
    /// <summary>
    /// Each end point is the midpoint plus General.TranslateTowardsPoint of the two circle
    /// positions with argument 1. circle2Point swaps the arguments.
    /// </summary>
    public Vector2 circle1Point;
    public Vector2 circle2Point;
    //Lists of objects
    public Circle circle1;
    public Circle circle2;
    /// <summary>
    /// Starts as null; ConnectionData saves its index in general.allThings.
    /// </summary>
    public Thing thing;

    //Done when connection is created
    public Connection(Circle tcircle1, Circle tcircle2)
    {
        //Set normal variables
        circle1 = tcircle1;
        circle2 = tcircle2;
        thing = null;
        isHorisontal = 0;

        //Set middle vector of the two circles as the connection position
        x = (tcircle1.transform.position.x + tcircle2.transform.position.x) / 2;
        // The midpoint uses transform positions, while the end points below use currentPos.
        y = (tcircle1.transform.position.y + tcircle2.transform.position.y) / 2;

        currentPos = new Vector2(x, y);

        circle1Point = currentPos + General.TranslateTowardsPoint(circle2.currentPos, circle1.currentPos, 1);
        circle2Point = currentPos + General.TranslateTowardsPoint(circle1.currentPos, circle2.currentPos, 1);
    }
}

/// <summary>
/// A serializable snapshot that refers to circles and things by their index in General's lists. It
/// stays meaningful only while those lists keep the same order.
/// </summary>
[System.Serializable]
public class ConnectionData
{
    public int id;
    public float x;
    public float y;
    public int circle1Id;
    public int circle2Id;
    public int thingId;

    /// <summary>
    /// id is an index into general.connections, and Refresh reads that slot, so it must be in
    /// range.
    /// </summary>
    public ConnectionData(int tid)
    {
        id = tid;
    }

    public void Refresh()
    {
        // The Manager object is looked up on each Refresh call rather than cached.
        General general = GameObject.Find("Manager").GetComponent<General>();
        Connection tempConnection = general.connections[id];
        x = general.connections[id].x;
        y = general.connections[id].y;
        circle1Id = general.circles.IndexOf(tempConnection.circle1);
        circle2Id = general.circles.IndexOf(tempConnection.circle2);
        // List.IndexOf returns -1 when the thing is null and no null entry exists, so -1 marks a
        // link with no thing.
        thingId = general.allThings.IndexOf(tempConnection.thing);
    }
}
