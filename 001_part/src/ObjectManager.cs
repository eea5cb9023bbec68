/*
 * Pools level objects per prefab. Spawn takes the last despawned copy from that prefab's list, or
 * instantiates a new one that keeps a reference to the list in its pool field, then places,
 * activates and resets it. The lists are made on first use in a dictionary that Awake creates, so
 * spawning before Awake throws. Instance is the last ObjectManager to wake.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Spawns level objects from the prefabs that the scene sets, reusing despawned copies first.
/// </summary>
public class ObjectManager : MonoBehaviour
{
    /// <summary>
    /// Values are powers of two so lanes combine with |. For example, LEFT | MIDDLE is 3.
    /// </summary>
    [System.Flags]
    public enum SegmentLane
    {
        LEFT = 1,
        MIDDLE = 2,
        RIGHT = 4
    }

    public enum ObstacleType
    {
        HAZARD_SLIDE_2,
        HAZARD_LANE_2,
        BREAKABLE_2,
        HAZARD_JUMP_2,
        HAZARD_JUMP_SLIDE_2,
        HAZARD_NO_JUMP_2
    }

    public LevelObject collectiblePrefab;
    public LevelObject targetPrefab;
    public LevelObject targetStandPrefab;
    /// <summary>
    /// Indexed by ObstacleType; a type with no prefab spawns nothing.
    /// </summary>
    public LevelObject[] obstaclePrefabs = new LevelObject[0];

    private Dictionary<LevelObject, List<LevelObject>> pools;

    private static ObjectManager _instance = null;
    public static ObjectManager Instance { get { return _instance; } }

    void Awake()
    {
        _instance = this;
        pools = new Dictionary<LevelObject, List<LevelObject>>();
    }

    public LevelObject SpawnTarget(Vector3 position)
    {
        return Spawn(targetPrefab, position, Quaternion.identity);
    }

    public LevelObject SpawnTargetStand(Vector3 position)
    {
        return Spawn(targetStandPrefab, position, Quaternion.identity);
    }

    public LevelObject SpawnCollectible(Vector3 position)
    {
        return Spawn(collectiblePrefab, position, Quaternion.identity);
    }

    public LevelObject SpawnObstacle(ObstacleType type, Vector3 position, Quaternion rotation)
    {
        // A type past the array's end gets a null prefab and spawns nothing, just like an empty
        // slot. For example, with three prefabs set, HAZARD_JUMP_2 (index 3) returns null.
        int index = (int) type;
        return Spawn(index < obstaclePrefabs.Length ? obstaclePrefabs[index] : null, position, rotation);
    }

    /// <summary>
    /// Returns null where no prefab is set; else a pooled or new copy, placed, active and reset.
    /// </summary>
    private LevelObject Spawn(LevelObject prefab, Vector3 position, Quaternion rotation)
    {
        if (prefab == null)
        {
            return null;
        }

        List<LevelObject> pool;
        // The prefab asset itself is the key, so every spawner using the same prefab shares one
        // pool.
        if (!pools.TryGetValue(prefab, out pool))
        {
            pool = new List<LevelObject>();
            pools[prefab] = pool;
        }

        LevelObject obj;
        if (pool.Count > 0)
        {
            // Taking the last element makes RemoveAt cheap, and the most recently despawned copy
            // is reused first.
            obj = pool[pool.Count - 1];
            pool.RemoveAt(pool.Count - 1);
        }
        else
        {
            obj = Instantiate(prefab);
            // Only a new copy needs its pool set; a reused copy already refers to this same list.
            obj.pool = pool;
        }

        obj.transform.position = position;
        obj.transform.rotation = rotation;
        // The object is switched on before Active and Reset are applied, so Reset runs on an
        // enabled object at its new place.
        obj.gameObject.SetActive(true);
        obj.Active = true;
        obj.Reset();
        return obj;
    }
}
