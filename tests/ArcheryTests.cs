using System.Collections.Generic;
using System.Linq;
using Robomodo.Util;
using UnityEngine;
using Xunit;

public class ArcheryTests : EngineTest
{
    private readonly Spline[] lanes;
    private readonly PlayerPhysics player;
    private readonly TargetManager manager;
    private readonly List<PlayerPhysics.UpdateArrowMessage> messages = new List<PlayerPhysics.UpdateArrowMessage>();

    public ArcheryTests()
    {
        lanes = Scenes.Lanes(300, 0);
        player = Scenes.Player(false);
        manager = Scenes.Targets();
        // Tests start outside the tutorial, which gives ten targets; the tutorial test turns it on
        // before Initialize and gets five.
        GameManager.SaveData.TutorialShooting = false;
        MessageRouter.Instance.AddHandler<PlayerPhysics.UpdateArrowMessage>(messages.Add);
    }

    public override void Dispose()
    {
        // A new messages.Add delegate equals the one added in the constructor, since delegates
        // compare by target and method.
        MessageRouter.Instance.RemoveHandler<PlayerPhysics.UpdateArrowMessage>(messages.Add);
        base.Dispose();
    }

    private Target[] Initialize()
    {
        manager.InitializeTargets(lanes);
        // Index 0 is the target with the lowest z, the one met first.
        return Object.FindObjectsOfType<Target>().OrderBy(t => t.transform.position.z).ToArray();
    }

    /// <summary>
    /// Puts the player 20 short of the target and runs frames until it is in range.
    /// </summary>
    private void Approach(Target target)
    {
        player.transform.position = new Vector3(0, 0, target.transform.position.z - 20f);
        RunUntil(() => target.InRange, 0.2f);
    }

    [Fact]
    public void TargetsComeIntoRangeAndAreMissedOncePassed()
    {
        Target[] targets = Initialize();
        Assert.Equal(10, targets.Length);
        Assert.Equal(10, Object.FindObjectsOfType<TargetStand>().Length);
        // Preset to 4 so the later check for 0 shows that a target passed unshot resets the
        // streak.
        player.ConsecutiveTargets = 4;

        manager.EnableTargets(true);
        RunUntil(() => targets[0].InRange, 5f);
        // 800 is a squared distance, about 28.3 units.
        Assert.True((targets[0].transform.position - player.position).sqrMagnitude < 800f);
        Assert.True(targets[0].meshActive.enabled);
        RunUntil(() => !targets[0].Active, 5f);

        Assert.Equal(0, player.ConsecutiveTargets);
        Assert.False(targets[0].meshActive.enabled || targets[0].meshInactive.enabled || targets[0].targetVFX1.isPlaying);
        // After targets are turned off and a few frames run, no active Target or TargetStand is
        // left.
        manager.EnableTargets(false);
        EngineLoop.Run(0.2f);
        Assert.Empty(Object.FindObjectsOfType<Target>());
        Assert.Empty(Object.FindObjectsOfType<TargetStand>());
    }

    [Fact]
    public void TutorialSpawnsFiveCuesTheSwipeAndEndsWhenShootingStops()
    {
        GameManager.SaveData.TutorialShooting = true;
        Target[] targets = Initialize();
        Assert.Equal(5, targets.Length);

        manager.EnableTargets(true);
        RunUntil(() => targets[0].InRange, 5f);

        AudioSource source = AudioManager.Instance.sources[(int)AudioManager.SourceType.USERINTERFACETRANSITION];
        Assert.Equal("gestureanim", source.clip.name);
        // Lane cues start at index 1; index 0 is the effect a breakable plays in RunnerTests.
        ParticleSystem cue = EffectsManager.Instance.effects[1 + Scenes.LaneOf(lanes, targets[0])];
        Assert.True(cue.isPlaying);
        Assert.Equal(1.575f, cue.transform.position.z - EffectsManager.Instance.cameraTransform.position.z, 3);
        EngineLoop.Run(1f);
        // The tutorial flag survives a second of play and clears only once targets are off and
        // frames have run.
        Assert.True(GameManager.SaveData.TutorialShooting);
        manager.EnableTargets(false);
        EngineLoop.Run(0.2f);
        Assert.False(GameManager.SaveData.TutorialShooting);
    }

    [Fact]
    public void ShotWithNoSpecialArrowsHitsWithBasic()
    {
        Target[] targets = Initialize();
        manager.EnableTargets(true);
        Approach(targets[0]);

        // Return 0 goes with targetVFX1, and this shot sends no arrow message.
        Assert.Equal(0, manager.ShootTarget(Scenes.LaneOf(lanes, targets[0])));

        Assert.True(targets[0].targetVFX1.isPlaying);
        Assert.False(targets[0].Active || targets[0].meshActive.enabled);
        Assert.Empty(messages);
    }

    [Fact]
    public void BestSpecialArrowIsSpentAndReportedFirst()
    {
        // Katniss 1 and Rue 2 to start: the shots return 3 then 1 with targetVFX4 then targetVFX2,
        // both messages name Rue with counts 2 then 1, and getNumArrows gives 1.
        GameManager.SaveData.arrows[TargetManager.ArrowType.Katniss] = 1;
        GameManager.SaveData.arrows[TargetManager.ArrowType.Rue] = 2;
        Target[] targets = Initialize();
        manager.EnableTargets(true);

        Approach(targets[0]);
        Assert.Equal(3, manager.ShootTarget(Scenes.LaneOf(lanes, targets[0])));
        Approach(targets[1]);
        Assert.Equal(1, manager.ShootTarget(Scenes.LaneOf(lanes, targets[1])));

        Assert.True(targets[0].targetVFX4.isPlaying && targets[1].targetVFX2.isPlaying);
        Assert.Equal(new[] { "Rue 2", "Rue 1" }, messages.Select(m => m.arrowType + " " + m.count));
        Assert.Equal(1, manager.getNumArrows());
    }

    [Fact]
    public void TargetNotYetInRangeBlocksTheShotAndStillSpendsTheArrow()
    {
        GameManager.SaveData.arrows[TargetManager.ArrowType.Primrose] = 1;
        Target[] targets = Initialize();

        // Targets were never enabled or approached, so the shot returns -1 and the target stays
        // active, yet Primrose drops from 1 to 0 and one message naming Basic goes out.
        Assert.Equal(-1, manager.ShootTarget(Scenes.LaneOf(lanes, targets[0])));

        Assert.True(targets[0].Active);
        Assert.Equal(0, GameManager.SaveData.GetArrowCount(TargetManager.ArrowType.Primrose));
        Assert.Equal(TargetManager.ArrowType.Basic, Assert.Single(messages).arrowType);
    }
}
