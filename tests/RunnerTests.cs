/*
 * Checks how a segment lays obstacle combinations and collectible lines on three lane splines, and
 * how single hazards react to the player. The constructor builds the lanes, a player and the
 * runner objects through Scenes. Spawn lays out one segment, runs 0.2 seconds and reads back the
 * active LevelObjects, while SpawnHazard puts one obstacle at (0, 0, 10) with no rotation.
 * Expected positions come from the splines' own GetPositionOnSpline.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class RunnerTests : EngineTest
{
    private readonly Spline[] lanes;
    private readonly PlayerPhysics player;

    public RunnerTests()
    {
        lanes = Scenes.Lanes(500, 20);
        player = Scenes.Player(true);
        Scenes.RunnerObjects();
    }

    private static ObstacleCombination Combination(CollectibleSetup collectibles, params ObstacleSetup[] setups)
    {
        // A range of 0.1 to 0.1 pins the combination at t 0.1; each setup's splineOffset adds to
        // that, giving 0.1 and 0.12 in the first test.
        ObstacleCombination combination = new ObstacleCombination { range = new Vector2(0.1f, 0.1f), collectibles = collectibles };
        combination.obstacleSetups.AddRange(setups);
        return combination;
    }

    /// <summary>
    /// The lanes parameter is a SegmentLane mask and hides the Spline[] field of the same name
    /// inside this method.
    /// </summary>
    private static ObstacleSetup Obstacle(ObjectManager.ObstacleType type, ObjectManager.SegmentLane lanes, float offset)
    {
        return new ObstacleSetup { obstacle = type, lanes = lanes, splineOffset = offset };
    }

    private LevelObject[] Spawn(bool reversed, params ObstacleCombination[] combinations)
    {
        RandomObstacles segment = Scenes.Segment(combinations);
        segment.SpawnObstacles(lanes, reversed);
        EngineLoop.Run(0.2f);
        return Object.FindObjectsOfType<LevelObject>();
    }

    private T SpawnHazard<T>(ObjectManager.ObstacleType type)
    {
        return ObjectManager.Instance.SpawnObstacle(type, new Vector3(0, 0, 10), Quaternion.identity).GetComponent<T>();
    }

    [Fact]
    public void SegmentSpawnsItsCombinationOnTheSplinesAndDespawnsIt()
    {
        CollectibleSetup coins = new CollectibleSetup { type = CollectibleSetup.LineType.LINEAR, amount = 5, lanes = ObjectManager.SegmentLane.MIDDLE, range = new Vector2(0f, 0.04f), laneSwitch = new Vector2(3, 2) };
        RandomObstacles segment = Scenes.Segment(Combination(coins,
            Obstacle(ObjectManager.ObstacleType.BREAKABLE_2, ObjectManager.SegmentLane.LEFT, 0f),
            Obstacle(ObjectManager.ObstacleType.HAZARD_SLIDE_2, ObjectManager.SegmentLane.RIGHT, 0.02f)));

        segment.SpawnObstacles(lanes);
        EngineLoop.Run(0.2f);

        LevelObject[] spawned = Object.FindObjectsOfType<LevelObject>();
        // Obstacles stand 0.5 above their spline point while coins sit on it; LEFT maps to
        // lanes[0] and RIGHT to lanes[2].
        Vector3 up = new Vector3(0, 0.5f, 0);
        AssertNear(lanes[0].GetPositionOnSpline(0.1f) + up, spawned.Single(o => o.name == "BreakableFence(Clone)").transform.position);
        AssertNear(lanes[2].GetPositionOnSpline(0.12f) + up, spawned.Single(o => o.name == "SlideBar(Clone)").transform.position);
        // Five coins over a range of 0 to 0.04 fall 0.01 apart from t 0.1; with laneSwitch (3, 2)
        // the first two stay in the middle lane, the third sits halfway to lanes[2] and the last
        // two are on it.
        Vector3[] expected =
        {
            lanes[1].GetPositionOnSpline(0.1f),
            lanes[1].GetPositionOnSpline(0.11f),
            (lanes[1].GetPositionOnSpline(0.12f) + lanes[2].GetPositionOnSpline(0.12f)) / 2f,
            lanes[2].GetPositionOnSpline(0.13f),
            lanes[2].GetPositionOnSpline(0.14f)
        };
        // Coins are matched by index, so this relies on FindObjectsOfType giving them in the order
        // they were made.
        LevelObject[] coinsSpawned = spawned.Where(o => o.name == "Coin(Clone)").ToArray();
        Assert.Equal(5, coinsSpawned.Length);
        for (int i = 0; i < 5; i++)
        {
            AssertNear(expected[i], coinsSpawned[i].transform.position);
        }

        segment.DespawnObstacle();
        Assert.Empty(Object.FindObjectsOfType<LevelObject>());
    }

    [Fact]
    public void SpawnsKeepToTheLaneMaskSkipZeroWeightsAndReuseDespawnedObjects()
    {
        // With weight 0 this combination must never be picked, so every round has to yield the
        // slide bar.
        ObstacleCombination never = Combination(new CollectibleSetup(), Obstacle(ObjectManager.ObstacleType.HAZARD_LANE_2, ObjectManager.SegmentLane.MIDDLE, 0f));
        never.weight = 0;
        ObstacleCombination sides = Combination(new CollectibleSetup(), Obstacle(ObjectManager.ObstacleType.HAZARD_SLIDE_2, ObjectManager.SegmentLane.LEFT | ObjectManager.SegmentLane.RIGHT, 0f));
        RandomObstacles segment = Scenes.Segment(never, sides);
        HashSet<float> xs = new HashSet<float>();
        HashSet<LevelObject> instances = new HashSet<LevelObject>();

        // The mask allows two lanes but each round spawns one bar, so thirty rounds are run to
        // meet both x values, -2.5 and 2.5.
        for (int i = 0; i < 30; i++)
        {
            segment.SpawnObstacles(lanes);
            EngineLoop.Run(0.1f);
            LevelObject spawned = Assert.Single(Object.FindObjectsOfType<LevelObject>());
            Assert.Equal("SlideBar(Clone)", spawned.name);
            xs.Add(spawned.transform.position.x);
            instances.Add(spawned);
            segment.DespawnObstacle();
        }

        Assert.Equal(new HashSet<float> { -2.5f, 2.5f }, xs);
        // Every round hands back the same instance, so despawned objects are reused.
        Assert.Single(instances);
    }

    [Fact]
    public void ReversedSegmentTurnsAndShiftsItsObstacles()
    {
        ObstacleCombination jump = Combination(new CollectibleSetup(), Obstacle(ObjectManager.ObstacleType.HAZARD_JUMP_2, ObjectManager.SegmentLane.MIDDLE, 0f));

        LevelObject reversed = Assert.Single(Spawn(true, jump));

        Vector3 along = lanes[1].GetOrientationOnSpline(0.1f) * Vector3.forward;
        // Reversed, the middle-lane jump is shifted 2.5 towards -x, lifted 0.5 and faces against
        // the spline's direction at t 0.1.
        AssertNear(lanes[1].GetPositionOnSpline(0.1f) + new Vector3(-2.5f, 0.5f, 0), reversed.transform.position);
        AssertNear(along * -1f, reversed.transform.rotation * Vector3.forward);
    }

    [Fact]
    public void ArcCollectiblesFollowTheJumpFromTakeOffToALowerLanding()
    {
        CollectibleSetup arc = new CollectibleSetup { type = CollectibleSetup.LineType.ARC, amount = 5, lanes = ObjectManager.SegmentLane.MIDDLE, range = new Vector2(0f, 0.04f) };

        LevelObject[] coins = Spawn(false, Combination(arc));

        Assert.Equal(5, coins.Length);
        // The arc starts at the height of t 0.1 and ends at that of t 0.15, past the range's 0.14,
        // with the middle coin more than 1 unit above the first.
        Assert.Equal(lanes[1].GetPositionOnSpline(0.1f).y, coins[0].transform.position.y, 3);
        Assert.Equal(lanes[1].GetPositionOnSpline(0.15f).y, coins[4].transform.position.y, 3);
        Assert.True(coins[2].transform.position.y > coins[0].transform.position.y + 1f);
        // Only the coin's z enters the actual value, so this checks that the fourth coin is level
        // with t 0.13 and that lanes[1] lies at x 0 there.
        AssertNear(lanes[1].GetPositionOnSpline(0.13f), new Vector3(0, lanes[1].GetPositionOnSpline(0.13f).y, coins[3].transform.position.z));
    }

    [Fact]
    public void BreakableBreaksAtThePlayerOnceUntilReset()
    {
        Breakable fence = SpawnHazard<Breakable>(ObjectManager.ObstacleType.BREAKABLE_2);

        // Breaking turns off both meshes and the collider, plays effect 0 at the player and plays
        // "breakable" on the environment source.
        fence.ActivateObject(player);

        Assert.False(fence.mesh.enabled || fence.mesh2.enabled || fence.collider.enabled);
        ParticleSystem effect = EffectsManager.Instance.effects[0];
        Assert.True(effect.isPlaying);
        AssertNear(player.position, effect.transform.position);
        AudioSource source = AudioManager.Instance.sources[(int)AudioManager.SourceType.ENVIRONMENT_OBJECT];
        Assert.True(source.isPlaying);
        Assert.Equal("breakable", source.clip.name);
        fence.ResetObject();
        Assert.True(fence.mesh.enabled && fence.mesh2.enabled && fence.collider.enabled && !fence.Activated);
    }

    [Fact]
    public void BreakableWithoutTheBreakMoveStaysWholeAndFiresOnlyOnce()
    {
        Breakable fence = SpawnHazard<Breakable>(ObjectManager.ObstacleType.BREAKABLE_2);
        player.breakMove = false;

        // Without the break move the fence stays whole yet loses its collider and counts as
        // activated; a second call with the move on does nothing until ResetObject.
        fence.ActivateObject(player);
        player.breakMove = true;
        fence.ActivateObject(player);

        Assert.True(fence.mesh.enabled && fence.Activated);
        Assert.False(fence.collider.enabled || EffectsManager.Instance.effects[0].isPlaying);
        fence.ResetObject();
        fence.ActivateObject(player);
        Assert.False(fence.mesh.enabled);
    }

    [Fact]
    public void AnimatedHazardPlaysAfterItsDelayAndIncrementAtTheFactorsSpeed()
    {
        AnimObject swing = SpawnHazard<AnimObject>(ObjectManager.ObstacleType.HAZARD_JUMP_2);
        swing.SetAnimSpeedFactor(0.5f);
        swing.SetAnimDelayIncrement(0.25f);
        _TriggeredObject log = swing.objectAnim.hazardObj;
        // The log hazard is activated up front; by the end it no longer counts as activated.
        log.ActivateObject(player);

        swing.ActivateObject(player);
        Assert.False(swing.collider.enabled);
        // Not playing at 0.7 seconds but playing by 0.8 puts the start between them; the swing
        // state's speed then reads 0.75 after a factor of 0.5 was set.
        EngineLoop.Run(0.7f);
        Assert.False(swing.objectAnim.animBase.isPlaying);
        EngineLoop.Run(0.1f);

        Assert.True(swing.objectAnim.animBase.isPlaying);
        Assert.Equal(0.75f, swing.objectAnim.animBase["swing"].speed);
        Assert.False(log.Activated);
    }

    [Fact]
    public void ResetBeforeTheDelayCancelsThePlayAndSamplesTheFirstFrame()
    {
        AnimObject swing = SpawnHazard<AnimObject>(ObjectManager.ObstacleType.HAZARD_JUMP_2);
        AnimationState state = swing.objectAnim.animBase["swing"];
        swing.ActivateObject(player);
        EngineLoop.Run(0.3f);
        state.time = 0.3f;

        swing.ResetObject();
        // A full second after the reset, the delayed play still has not started.
        EngineLoop.Run(1f);

        Assert.False(swing.objectAnim.animBase.isPlaying);
        Assert.Equal(0f, state.time);
        Assert.True(swing.collider.enabled && !swing.Activated);
    }
}
