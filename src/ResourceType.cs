using UnityEngine;

/// <summary>
/// Identifies one harvestable resource; the color starts white until it is set.
/// </summary>
public class ResourceType
{
    public ResourceType(int tid)
    {
        id = tid;
        name = "A resource";
        color = Color.white;
    }

    public int id; // Could be public to not generate gc

    public string name;
    public Color color;
}
