// The host's part of the game: runs the scene that the command line names (built in Scenes.cs)
// on the engine stand-in, delivers the user's clicks and prints what the scripts do.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Threading;
using Robomodo.Util;
using UnityEngine;
using Object = UnityEngine.Object;

public static class Program
{
    /// <summary>
    /// The first argument picks a scenario, and the rest go to it. For example, "runner reversed"
    /// calls Runner(true, false). A missing or unknown name prints the usage and returns 1.
    /// </summary>
    public static int Main(string[] args)
    {
        // With the invariant culture, float.Parse and printed numbers use '.' on every machine, so
        // arguments and output read the same everywhere.
        CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
        string[] rest = args.Skip(1).ToArray();
        switch (args.Length > 0 ? args[0] : "")
        {
            case "gamecircle": GameCircle(rest); return 0;
            case "tuning": Tuning(); return 0;
            case "runner": Runner(rest.Contains("reversed"), rest.Contains("break")); return 0;
            case "targets": Targets(rest); return 0;
            case "spin": Spin(rest); return 0;
            case "slider": Slider(rest); return 0;
            case "palette": Palette(rest); return 0;
        }
        Console.WriteLine("usage: example <gamecircle|tuning|runner|targets|spin|slider|palette> [arguments]");
        return 1;
    }

    static void GameCircle(string[] clicks)
    {
        // One frame runs before any click. After each echoed click another frame runs, so its
        // effects are printed before the next label is handled.
        GameObject scene = Scenes.GameCircle();
        EngineLoop.Frame();
        foreach (string label in clicks)
        {
            Console.WriteLine("> click \"" + label + "\"");
            EngineLoop.Click(label);
            EngineLoop.Frame();
        }
        Object.Destroy(scene);
    }

    /// <summary>
    /// Frames run 5 ms apart until EngineLoop.Busy turns false, and only then are the tuning values
    /// printed. The do-while loop always runs at least one frame.
    /// </summary>
    static void Tuning()
    {
        new GameObject("GameManager").AddComponent<GameManager>();
        do
        {
            Thread.Sleep(5);
            EngineLoop.Frame();
        }
        while (EngineLoop.Busy);
        LiveTuning.DebugPrint();
    }

    static void Runner(bool reversed, bool breakMove)
    {
        LiveTuning.SetDefaultValues();
        Spline[] lanes = Scenes.Lanes(500, 20);
        PlayerPhysics player = Scenes.Player(breakMove);
        Scenes.RunnerObjects();

        ObstacleCombination linear = new ObstacleCombination { weight = 2, range = new Vector2(0.1f, 0.12f) };
        // Lanes is a flags value, so LEFT | MIDDLE asks for this obstacle in two lanes at once.
        linear.obstacleSetups.Add(new ObstacleSetup { obstacle = ObjectManager.ObstacleType.BREAKABLE_2, lanes = ObjectManager.SegmentLane.LEFT | ObjectManager.SegmentLane.MIDDLE });
        linear.obstacleSetups.Add(new ObstacleSetup { obstacle = ObjectManager.ObstacleType.HAZARD_JUMP_2, lanes = ObjectManager.SegmentLane.RIGHT, splineOffset = 0.04f });
        linear.collectibles = new CollectibleSetup { type = CollectibleSetup.LineType.LINEAR, amount = 5, lanes = ObjectManager.SegmentLane.MIDDLE, range = new Vector2(0.01f, 0.03f), laneSwitch = new Vector2(3, 0) };
        ObstacleCombination arc = new ObstacleCombination { weight = 1, range = new Vector2(0.1f, 0.12f) };
        arc.obstacleSetups.Add(new ObstacleSetup { obstacle = ObjectManager.ObstacleType.HAZARD_SLIDE_2, lanes = ObjectManager.SegmentLane.LEFT | ObjectManager.SegmentLane.MIDDLE | ObjectManager.SegmentLane.RIGHT });
        arc.obstacleSetups.Add(new ObstacleSetup { obstacle = ObjectManager.ObstacleType.HAZARD_LANE_2, lanes = ObjectManager.SegmentLane.LEFT | ObjectManager.SegmentLane.RIGHT, splineOffset = 0.03f });
        arc.collectibles = new CollectibleSetup { type = CollectibleSetup.LineType.ARC, amount = 5, lanes = ObjectManager.SegmentLane.MIDDLE, range = new Vector2(0.01f, 0.02f) };
        RandomObstacles obstacles = Scenes.Segment(linear, arc);

        Console.WriteLine("spawning a " + (reversed ? "reversed " : "") + "segment");
        obstacles.SpawnObstacles(lanes, reversed);
        EngineLoop.Run(0.2f);
        foreach (LevelObject spawned in Object.FindObjectsOfType<LevelObject>())
        {
            Console.WriteLine("  " + spawned.name + " at " + spawned.transform.position + " rotation " + spawned.transform.rotation);
        }

        // The speed factor and delay increment are set on every AnimObject before the run starts,
        // so the speeds printed when each swing starts come after these settings.
        AnimObject[] swings = Object.FindObjectsOfType<AnimObject>();
        foreach (AnimObject s in swings)
        {
            s.SetAnimSpeedFactor(0.5f);
            s.SetAnimDelayIncrement(0.25f);
        }
        // The loop below runs frames until every hazard has been reached and every swing has
        // started playing.
        List<_TriggeredObject> ahead = Object.FindObjectsOfType<_TriggeredObject>().ToList();
        List<AnimObject> waiting = swings.ToList();
        Console.WriteLine("the player runs" + (breakMove ? " with its break move on" : ""));
        while (ahead.Count > 0 || waiting.Count > 0)
        {
            EngineLoop.Frame();
            // A hazard counts as reached once the player's z is at or past it. ToList copies the
            // matches, so removing them from ahead inside the loop does not disturb the
            // enumeration.
            foreach (_TriggeredObject hazard in ahead.Where(h => h.transform.position.z <= player.position.z).ToList())
            {
                ahead.Remove(hazard);
                hazard.ActivateObject(player);
                Breakable b = hazard as Breakable;
                // For a Breakable, a mesh that is still enabled is reported as not broken.
                // Otherwise the position of EffectsManager's first effect is printed.
                Console.WriteLine(string.Format("  t={0:F2} {1} reached: {2}", Time.time, hazard.name,
                    b == null ? "triggered" : b.mesh.enabled ? "did not break" : "broke, effect at " + EffectsManager.Instance.effects[0].transform.position));
            }
            foreach (AnimObject s in waiting.Where(s => s.objectAnim.animBase.isPlaying).ToList())
            {
                waiting.Remove(s);
                Console.WriteLine(string.Format("  t={0:F2} {1} plays \"swing\" at speed {2}", Time.time, s.name, s.objectAnim.animBase["swing"].speed));
            }
        }

        obstacles.DespawnObstacle();
        Console.WriteLine("despawned; objects left in the segment: " + Object.FindObjectsOfType<LevelObject>().Length);
    }

    static void Targets(string[] args)
    {
        // A new SaveData replaces any earlier state. Its tutorial flag is set when the word
        // tutorial is among the arguments.
        GameManager.SaveData = new SaveData { TutorialShooting = args.Contains("tutorial") };
        foreach (string held in args.Where(a => a.Contains("=")))
        {
            string[] pair = held.Split('=');
            // For an argument such as X=3, where X is an ArrowType name in any letter case, 3 is
            // stored as that type's count. A name not in ArrowType throws ArgumentException, and a
            // count that is not a number throws FormatException.
            GameManager.SaveData.arrows[(TargetManager.ArrowType)Enum.Parse(typeof(TargetManager.ArrowType), pair[0], true)] = int.Parse(pair[1]);
        }
        // A shot is a lane number, or "aim": the lane of a target in range, else the middle.
        string[] shots = args.Where(a => a == "aim" || (a.Length == 1 && char.IsDigit(a[0]))).ToArray();

        Spline[] lanes = Scenes.Lanes(300, 0);
        PlayerPhysics player = Scenes.Player(false);
        TargetManager manager = Scenes.Targets();
        // The handler is kept in a variable so that RemoveHandler at the end receives this exact
        // delegate.
        Action<PlayerPhysics.UpdateArrowMessage> onArrows = m => Console.WriteLine("  arrows: " + m.arrowType + " x" + m.count);
        MessageRouter.Instance.AddHandler(onArrows);

        manager.InitializeTargets(lanes);
        Target[] targets = Object.FindObjectsOfType<Target>();
        Console.WriteLine(targets.Length + " targets" + (GameManager.SaveData.TutorialShooting ? " (tutorial)" : "") + ":");
        foreach (Target t in targets)
        {
            Console.WriteLine("  lane " + Scenes.LaneOf(lanes, t) + " at " + t.transform.position);
        }

        manager.EnableTargets(true);
        HashSet<Target> seen = new HashSet<Target>();
        int shot = 0;
        // The loop runs until the player passes z 300, the same figure given to Lanes.
        while (player.position.z < 300)
        {
            EngineLoop.Frame();
            // seen.Add is true only the first time, so a target entering range is printed once.
            foreach (Target t in targets.Where(t => t.Active && t.InRange && seen.Add(t)))
            {
                Console.WriteLine(string.Format("t={0:F2} target at z={1:F0} in range", Time.time, t.transform.position.z));
            }
            // A target is reported once it is inactive and all four effects have stopped.
            // seen.Remove limits this to targets announced in range and to one report each.
            foreach (Target t in targets.Where(t => !t.Active && !t.targetVFX1.isPlaying && !t.targetVFX2.isPlaying && !t.targetVFX3.isPlaying && !t.targetVFX4.isPlaying && seen.Remove(t)))
            {
                Console.WriteLine(string.Format("t={0:F2} target at z={1:F0} missed, streak {2}", Time.time, t.transform.position.z, player.ConsecutiveTargets));
            }
            // Shot n fires at the first frame with Time.time of at least 2 + n. The 0.001 slack
            // keeps a frame that lands just short of the mark, e.g. 1.9995 for shot 0, from
            // waiting a frame more.
            if (shot < shots.Length && Time.time >= 2f + shot - 0.001f)
            {
                Target aimed = targets.FirstOrDefault(t => t.InRange);
                string next = shots[shot++];
                // For "aim", the lane is taken from the first target in range, looked up before
                // the shot; with none in range, it shoots lane 1.
                int lane = next != "aim" ? int.Parse(next) : aimed == null ? 1 : Scenes.LaneOf(lanes, aimed);
                Console.WriteLine(string.Format("t={0:F2} shoot lane {1} with {2}", Time.time, lane, TargetManager.getArrowType()));
                Console.WriteLine("  result " + manager.ShootTarget(lane) + ", arrows left " + manager.getNumArrows() + " " + TargetManager.getArrowType());
            }
        }

        manager.EnableTargets(false);
        // The 0.2 of run time after disabling comes before the remaining targets and stands are
        // counted.
        EngineLoop.Run(0.2f);
        MessageRouter.Instance.RemoveHandler(onArrows);
        Console.WriteLine("disabled: targets left " + Object.FindObjectsOfType<Target>().Length + ", stands left " + Object.FindObjectsOfType<TargetStand>().Length + ", tutorial " + GameManager.SaveData.TutorialShooting);
    }

    static void Spin(string[] args)
    {
        LiveTuning.SetDefaultValues();
        // Arguments are positional: bonus type, rank, then coins, e.g. "spin ActionBonus 2 500".
        // The coins default to 1000 when the third is absent, and "mp" anywhere sets an opponent.
        GameManager.SaveData.coins = args.Length > 2 ? int.Parse(args[2]) : 1000;
        PersistentData.Opponent = args.Contains("mp") ? "opponent-0001" : null;
        SpinBonusItem item = Scenes.Spin(new ScoreBonus
        {
            Type = (ScoreBonus.BonusType)Enum.Parse(typeof(ScoreBonus.BonusType), args.Length > 0 ? args[0] : "ActionBonus"),
            Rank = args.Length > 1 ? int.Parse(args[1]) : 1
        });
        UIManager ui = UIManager.Instance;
        MessageRouter.Instance.AddHandler<AnalyticEventMessage>(m => Console.WriteLine("  analytics: " + m.Event.Name + " [" + string.Join(", ", m.Event.Values) + "]"));

        Console.WriteLine((PersistentData.Opponent == null ? "single-player" : "multiplayer") + " spin, coins " + GameManager.SaveData.GetCoins());
        EngineLoop.Frame();
        item.Spin(0.5f);
        EngineLoop.Run(3f);
        PrintCard(item);
        // Upgrades are clicked for as long as the upgrade label stays enabled. The first click
        // that opens a popup is confirmed, the panel, coins and rank are printed, and the scenario
        // ends there.
        while (item.UpgrButton.Label.enabled)
        {
            Console.WriteLine("> click upgrade (" + item.UpgrButton.text + ")");
            // SendMessage calls a method named OnClick on the button's components, as a real click
            // would.
            item.UpgrButton.SendMessage("OnClick");
            EngineLoop.Frame();
            if (ui.popup.activeSelf)
            {
                Console.WriteLine("  popup: " + ui.popupTitle.text + " - " + ui.popupMessage.text);
                Console.WriteLine("> click confirm");
                ui.popupConfirm.SendMessage("OnClick");
                Console.WriteLine("  panel: " + ui.Panel + ", coins " + GameManager.SaveData.GetCoins() + ", rank " + item.bonus.Rank);
                return;
            }
            Console.WriteLine("  coins " + GameManager.SaveData.GetCoins() + ", rank " + item.bonus.Rank);
            PrintCard(item);
        }
    }

    static void PrintCard(SpinBonusItem item)
    {
        Console.WriteLine("  [" + item.BaseButton.text + "] icon " + item.BaseButton.iconName + ", width " + item.BaseButton.width);
        Console.WriteLine("  " + item.DescButton.text);
        Console.WriteLine("  " + item.CurrentRankLabel.text + " " + item.CurrentRankValueLabel.text + " | " + item.NextRankLabel.text + " " + item.NextRankValueLabel.text);
        Console.WriteLine("  upgrade: " + (item.UpgrButton.Label.enabled ? item.UpgrButton.text : "hidden"));
        Console.WriteLine("  ranks: " + string.Join(" ", new[] { item.Rank1Button, item.Rank2Button, item.Rank3Button, item.Rank4Button, item.Rank5Button }.Select(b => b.iconName)));
    }

    static void Slider(string[] args)
    {
        UIAlphanumericSlider slider = Scenes.Slider();
        EngineLoop.Frame();

        Transform grid = slider.Grid.transform;
        Console.WriteLine(grid.childCount + " letters, cell height " + slider.Grid.cellHeight + ":");
        for (int i = 0; i < grid.childCount; i++)
        {
            Console.WriteLine("  " + grid.GetChild(i).GetComponent<UILabel>().text + " at " + grid.GetChild(i).localPosition);
        }

        // Arguments before --inactive are focused in turn, and those after it are made inactive;
        // without the marker, all are focused. For example, "slider A C --inactive B" focuses A
        // then C and deactivates B.
        int split = Array.IndexOf(args, "--inactive");
        foreach (string letter in split < 0 ? args : args.Take(split))
        {
            slider.focus = UIAlphanumericSlider.GetSection(letter);
            // Reading focus back after setting it shows whether the section index and the slider
            // value agree.
            Console.WriteLine("focus " + letter + ": slider value " + slider.Slider.sliderValue + ", focus read back " + slider.focus);
        }
        foreach (string letter in split < 0 ? new string[0] : args.Skip(split + 1))
        {
            int section = UIAlphanumericSlider.GetSection(letter);
            slider.SetSectionActive(section, false);
            // The grid child at the section's index is read as that letter's label, so the
            // children must be in section order.
            Console.WriteLine("inactive " + letter + ": alpha " + grid.GetChild(section).GetComponent<UILabel>().alpha + ", active " + slider.IsSectionActive(section));
        }
    }

    static void Palette(string[] positions)
    {
        foreach (string p in positions)
        {
            // The invariant culture set in Main makes "0.5" parse the same everywhere.
            float position = float.Parse(p);
            // global:: is needed here because this method's own name, Palette, hides the Palette
            // class. The Color32 cast prints each channel as a byte from 0 to 255.
            Console.WriteLine(p + ": FIRE " + (Color32)global::Palette.FIRE.Evaluate(position) + "  METAL " + (Color32)global::Palette.METAL.Evaluate(position) + "  RG " + (Color32)global::Palette.RG.Evaluate(position));
        }
    }
}
