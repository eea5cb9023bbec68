/*
 * Spawns one weighted-random combination of obstacles and collectibles along three lane splines of
 * a segment, and later despawns them. Awake builds a weight list whose entries hold combination
 * indices. SpawnObstacles stores the reversed flag and starts a coroutine that waits a frame,
 * picks a combination and draws one base time from its range. The coroutine then spawns each
 * obstacle one per frame and hands the same base time to the collectible coroutine. Every spawned
 * object goes into currentObjects, which DespawnObstacle empties. Lane masks are bit fields over
 * spline indices 0 to 2.
 */
using System.Linq;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Helpers;
using Robomodo.Util;

[System.Serializable]
public class CollectibleSetup
{
    public enum LineType
    {
        LINEAR,
        ARC
    }

    public LineType type;
    public int amount;
    public ObjectManager.SegmentLane lanes;
    /// <summary>
    /// Offsets from the combination's base time: x is where the first collectible goes and y where
    /// the last one goes.
    /// </summary>
    public Vector2 range;
    public Vector2 laneSwitch;    // first # is collectible # that it's occurring at, second is lane it is going to
}

[System.Serializable]
public class ObstacleSetup
{
    public ObjectManager.ObstacleType obstacle;
    public ObjectManager.SegmentLane lanes;
    public float splineOffset;
}

[System.Serializable]
public class ObstacleCombination
{
    public int weight;
    public Vector2 range;
    public List<ObstacleSetup> obstacleSetups;
    public CollectibleSetup collectibles;

    public ObstacleCombination()
    {
        weight = 1;
        obstacleSetups = new List<ObstacleSetup>();
        collectibles = new CollectibleSetup();
    }
}

public class RandomObstacles : MonoBehaviour
{
    public enum obstacleDifficulty
    {
        EASY,
        MEDIUM,
        HARD,
        INSANE
    }

    public obstacleDifficulty Difficulty = obstacleDifficulty.EASY;

    public List<ObstacleCombination> obstacleCombinations;

    /// <summary>
    /// Mirrors obstacleCombinations as it was at Awake: each entry's object is the combination
    /// index and its weight is that combination's weight.
    /// </summary>
    private List<WeightedObject> obstacleWeights;
    private List<LevelObject> currentObjects;

    /// <summary>
    /// Read as each obstacle spawns, not captured when the coroutine starts, so a later
    /// SpawnObstacles call affects obstacles still pending.
    /// </summary>
    private bool reversedSegment;

    void Awake()
    {
        obstacleWeights = new List<WeightedObject>();
        currentObjects = new List<LevelObject>();

        // Populate list of weighted obstacle objects
        for (int i = 0; i < obstacleCombinations.Count; i++) 
        {
            obstacleWeights.Add(new WeightedObject(i, obstacleCombinations[i].weight));
        }
    }

    public void SpawnObstacles(Spline[] splines, bool reversed = false)
    {
        reversedSegment = reversed;

        if (obstacleCombinations.Count <= 0)
        {
            return;
        }

        StartCoroutine("DelayedSpawnObstacles", splines);
    }

    IEnumerator DelayedSpawnObstacles(Spline[] splines)
    {
        yield return 0;

        // Choose random obstacle combination based on weight, then choose random time within that range to maintain consistency
        int index = (int) Functions.Choose(obstacleWeights).obj;

        ObstacleCombination combination = obstacleCombinations[index];

        // Every obstacle and collectible of the combination is offset from this one time, so their
        // layout relative to each other stays fixed.
        float baseTime = RoboRandom.Range(combination.range.x, combination.range.y);

        // Spawn each obstacle in the combination
        for (int i = 0; i < combination.obstacleSetups.Count; i++)
        {
            SpawnObstacle(combination.obstacleSetups[i], baseTime, splines);

            // Stagger obstacle spawning over several frames
            yield return 0;
        }

        // At least two collectibles are needed because their spacing divides by amount minus one,
        // and a zero mask would leave no lane to pick.
        if (combination.collectibles.amount > 1 && combination.collectibles.lanes != 0)
        {
            StartCoroutine(DelayedSpawnCollectibles(combination.collectibles, baseTime, splines));
        }
    }

    private void SpawnObstacle(ObstacleSetup setup, float baseTime, Spline[] splines)
    {
        // Choose random lane to spawn in
        int lane = GetRandomLane((int) setup.lanes);
        // splineOffset moves this obstacle along the spline relative to the shared base time.
        float time = baseTime + setup.splineOffset;

        // Get position near plane and move up a bit
        Vector3 pos = splines[lane].GetPositionOnSpline(time) + new Vector3(0, 0.5f, 0);
        Quaternion rot = splines[lane].GetOrientationOnSpline(time);

        // Change orientation of objects if reversed segment
        if(reversedSegment)
        {
            // Turns the obstacle to face the other way along the spline; the listed types are also
            // shifted 2.5 units along world X.
            rot *= Quaternion.Euler( 0, 180, 0);

            switch(setup.obstacle)
            {
                case ObjectManager.ObstacleType.HAZARD_SLIDE_2:
                case ObjectManager.ObstacleType.HAZARD_LANE_2:
                case ObjectManager.ObstacleType.BREAKABLE_2:
                case ObjectManager.ObstacleType.HAZARD_JUMP_2:
                case ObjectManager.ObstacleType.HAZARD_JUMP_SLIDE_2:
                    pos.x -= 2.5f;
                    break;

                case ObjectManager.ObstacleType.HAZARD_NO_JUMP_2:
                    pos.x -= 2.5f;
                    break;
            }
        }

        // Add to list of spawned objects
        currentObjects.Add(ObjectManager.Instance.SpawnObstacle(setup.obstacle, pos, rot));
    }

    IEnumerator DelayedSpawnCollectibles(CollectibleSetup setup, float start, Spline[] splines)
    {
        int lane = GetRandomLane((int) setup.lanes);
        // Example: range (0.1, 0.3) with 5 collectibles gives steps of 0.05, placing them at start
        // plus 0.1, 0.15, 0.2, 0.25 and 0.3.
        float time = start + setup.range.x;

        // divide up section we want to place collectibles over by amount of collectibles, subtract one because increase happens in middle
        float timeIncrease = (setup.range.y - setup.range.x) / (setup.amount - 1);

        switch (setup.type)
        {
            case CollectibleSetup.LineType.LINEAR:
                for (int i = 0; i < setup.amount; i++)
                {
                    // laneSwitch.x counts from 1 while i counts from 0. With laneSwitch (3, 2),
                    // the third collectible sits halfway between the current lane and spline 2,
                    // and the rest follow spline 2. laneSwitch.y is a spline index, not a mask.
                    if (i + 1 == (int)setup.laneSwitch.x)
                    {
                        int newLane = (int)setup.laneSwitch.y;

                        // Spawn collectible between old position and new position
                        Vector3 laneOnePos = splines[lane].GetPositionOnSpline(time);
                        laneOnePos += (splines[newLane].GetPositionOnSpline(time) - laneOnePos) / 2.0f;
                        currentObjects.Add(ObjectManager.Instance.SpawnCollectible(laneOnePos));

                        lane = newLane;
                    }
                    else
                    {
                        Vector3 pos = splines[lane].GetPositionOnSpline(time);
                        currentObjects.Add(ObjectManager.Instance.SpawnCollectible(pos));
                    }

                    time += timeIncrease;

                    // For every 5 collectibles, wait a frame - stagger the spawning
                    if (i % 5 == 0)
                    {
                        // Reached when i is 0, 5, 10 and so on, so a frame passes after the 1st,
                        // 6th and 11th collectible.
                        yield return 0;
                    }
                }
                break;

            case CollectibleSetup.LineType.ARC:
                // Get trajectory to create arc between two lanes
                float totalTime = 0f;
                float spawnTime = 0f;

                Vector3 startPos = splines[lane].GetPositionOnSpline(time);
                // The end point lies amount steps past the first time, one step beyond the last
                // collectible's spline time.
                Vector3 endPos = splines[lane].GetPositionOnSpline(time + timeIncrease * setup.amount);
                Vector3 prevPos = startPos;

                PlayerPhysics physics = PlayerController.Instance.playerPhysics;

                float jumpSpeed, apexHeight, apexTime;
                physics.CalculateJumpTrajectoryParameters(0, startPos.y - endPos.y, out jumpSpeed, out apexHeight, out apexTime, out totalTime);
                
                // Spreads the jump duration so the first collectible sits at trajectory time 0 and
                // the last at totalTime.
                float calcTime = totalTime / (setup.amount - 1.0f);
                
                for (int i = 0; i < setup.amount; i++)
                {
                    // Only the height follows the jump trajectory; the along-spline position still
                    // comes from time. This branch never yields, so all arc collectibles spawn in
                    // one frame.
                    Vector3 pos = splines[lane].GetPositionOnSpline(time);

                    // Offset position based on itemspacing and curve position
                    pos.y = (startPos + physics.GetJumpTrajectoryPositionAtTime(spawnTime, jumpSpeed, Vector3.zero, endPos.z - startPos.z, totalTime)).y;

                    prevPos = pos;

                    currentObjects.Add(ObjectManager.Instance.SpawnCollectible(pos));

                    spawnTime += calcTime;
                    time += timeIncrease;
                }
                break;
        }
    }

    public void DespawnObstacle()
    {
        // Null entries are skipped, and the list is cleared afterwards whether or not entries were
        // null.
        for (int i = 0; i < currentObjects.Count; i++)
        {
            if (currentObjects[i] != null)
            {
                currentObjects[i].Despawn();
            }
        }

        currentObjects.Clear();
    }

    private int GetRandomLane(int mask)
    {
        List<int> lanes = new List<int>(0);

        // Only bits 0 to 2 are read: mask 5 (binary 101) yields lanes 0 and 2. At least one of
        // them must be set, or the random index has no entry to pick.
        for (int i = 0; i < 3; i++)
        {
            // bitwise and to see if we have a match between our value and this lane
            if ((mask & (1 << i)) != 0)
            {
                lanes.Add(i);
            }
        }

        return lanes[RoboRandom.Range(0, lanes.Count)];
    }
}
