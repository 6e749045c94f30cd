/*
 * Holds the data for one terrain kind: its identity, colours, five sprites, gameplay multipliers
 * and lists of thing types with count and rarity values. The constructor sets only neutral
 * defaults (every factor 1, walkable ground, rarity 0), so callers must assign everything else
 * afterwards.
 */
using UnityEngine;
using System.Collections.Generic;

public class TerrainType
{
    public TerrainType(int tid, Sprite tsprite0, Sprite tsprite1, Sprite tsprite2, Sprite tsprite3, Sprite tsprite4) {
        id = tid;

        sprite0 = tsprite0;
        sprite1 = tsprite1;
        sprite2 = tsprite2;
        sprite3 = tsprite3;
        sprite4 = tsprite4;

        name = "A terrain";
        color = Color.gray;
        colorDarker = Color.black;
        speedFactor = 1f;
        regenFactor = 1f;
        coolDownFactor = 1f;
        // Flags are ints used as 0 or 1 rather than bools. The default terrain is ground, not
        // water.
        isWater = 0;
        isGround = 1;
        canBeAiStart = 1;
        aiFaction = 0;
        minCircleDifficultyToSpawnIn = 0;

        // With rarity at 0, a terrain has no weight until a caller sets one.
        rarity = 0f;
    }
    public int id; // Could be public to not generate gc

    public string name;
    public Color color;
    public Color colorDarker;

    public float speedFactor;
    public float regenFactor;
    public float coolDownFactor;

    public int isWater;
    public int isGround;

    public List<ThingType> thingTypes = new List<ThingType>();
    public List<float> thingTypeCountMin = new List<float>();
    public List<float> thingTypeCountMax = new List<float>();
    public List<float> thingTypeRarityOnThisTerrain = new List<float>();

    public int canBeAiStart;
    public int aiFaction;
    public int minCircleDifficultyToSpawnIn;

    public float rarity;

    public Sprite sprite0;
    public Sprite sprite1;
    public Sprite sprite2;
    public Sprite sprite3;
    public Sprite sprite4;
}
