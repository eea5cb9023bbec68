// The host's part of each scene: builds its objects in code as the scene file would hold them. A
// scene object is made inactive, its fields set, then activated, so that Awake sees the fields.
// The tests build their scenes here too.
using System.Linq;
using UnityEngine;

public static class Scenes
{
    public static T Add<T>(string name) where T : Component
    {
        GameObject go = new GameObject(name);
        go.SetActive(false);
        return go.AddComponent<T>();
    }

    public static T Child<T>(Component parent, string name) where T : Component
    {
        GameObject go = new GameObject(name);
        go.transform.parent = parent.transform;
        return go.AddComponent<T>();
    }

    /// <summary>
    /// The demo scene's object, with the player signed in on the device.
    /// </summary>
    public static GameObject GameCircle()
    {
        AGSClient.SignedInPlayerId = "player-0001";
        AGSClient.SignedInPlayerAlias = "RunnerOne";
        GameObject scene = new GameObject("GameCircle");
        scene.SetActive(false);
        scene.AddComponent<GameCircleDemoSceneScript>();
        scene.AddComponent<GameCircleManager>();
        scene.SetActive(true);
        return scene;
    }

    /// <summary>
    /// The audio and effects managers, with every clip and effect that the scripts ask for.
    /// </summary>
    static void Managers()
    {
        AudioManager audio = Add<AudioManager>("AudioManager");
        audio.sources = new AudioSource[] { audio.gameObject.AddComponent<AudioSource>(), audio.gameObject.AddComponent<AudioSource>(), audio.gameObject.AddComponent<AudioSource>() };
        audio.clips = new[] { "breakable", "gestureanim", "slotloop", "craft", "actionBonus" }.Select(c => new AudioClip { name = c }).ToArray();
        audio.gameObject.SetActive(true);

        EffectsManager fx = Add<EffectsManager>("EffectsManager");
        fx.effects = new[] { "VFX_WoodenBreakable", "VFX_TutorialSwipeLeft", "VFX_TutorialSwipeUp", "VFX_TutorialSwipeRight" }.Select(e => new GameObject(e).AddComponent<ParticleSystem>()).ToArray();
        fx.cameraTransform = new GameObject("Camera").transform;
        fx.cameraTransform.position = new Vector3(0, 3, -6);
        fx.gameObject.SetActive(true);
    }

    /// <summary>
    /// Three straight lanes 2.5 apart along z, falling by drop over their length.
    /// </summary>
    public static Spline[] Lanes(float length, float drop)
    {
        Spline[] lanes = new Spline[3];
        for (int i = 0; i < 3; i++)
        {
            lanes[i] = new GameObject("Lane" + i).AddComponent<Spline>();
            float x = (i - 1) * 2.5f;
            lanes[i].nodes = new Vector3[] { new Vector3(x, 0, 0), new Vector3(x, -drop, length) };
        }
        return lanes;
    }

    public static PlayerPhysics Player(bool breakMove)
    {
        PlayerController controller = Add<PlayerController>("Player");
        controller.playerPhysics = controller.gameObject.AddComponent<PlayerPhysics>();
        controller.playerPhysics.breakMove = breakMove;
        controller.gameObject.SetActive(true);
        return controller.playerPhysics;
    }

    static LevelObject Prefab(string name)
    {
        LevelObject prefab = Add<LevelObject>(name);
        prefab.gameObject.AddComponent<BoxCollider>();
        return prefab;
    }

    static Breakable AddBreakable(GameObject go)
    {
        go.AddComponent<BoxCollider>();
        Breakable breakable = go.AddComponent<Breakable>();
        breakable.mesh = Child<Renderer>(breakable, "Planks");
        breakable.mesh2 = Child<Renderer>(breakable, "Splinters");
        return breakable;
    }

    /// <summary>
    /// The managers and an ObjectManager with a coin and the obstacles: a slide bar, a lane wall, a
    /// breakable fence, and a log that swings (its "swing" clip) half a second after the trigger
    /// and is itself breakable.
    /// </summary>
    public static ObjectManager RunnerObjects()
    {
        Managers();
        ObjectManager objects = Add<ObjectManager>("ObjectManager");
        objects.collectiblePrefab = Prefab("Coin");
        LevelObject breakable = Prefab("BreakableFence");
        AddBreakable(breakable.gameObject);
        LevelObject swing = Prefab("SwingingLog");
        Animation animation = swing.gameObject.AddComponent<Animation>();
        animation.AddClip(new AnimationClip { name = "swing" }, "swing");
        AnimObject animObject = swing.gameObject.AddComponent<AnimObject>();
        animObject.objectAnim = new AnimObjectAnim { animDelay = 0.5f, animName = "swing", animBase = animation, hazardObj = AddBreakable(new GameObject("Log")) };
        animObject.objectAnim.hazardObj.transform.parent = swing.transform;
        objects.obstaclePrefabs = new LevelObject[] { Prefab("SlideBar"), Prefab("LaneWall"), breakable, swing };
        objects.gameObject.SetActive(true);
        return objects;
    }

    public static RandomObstacles Segment(params ObstacleCombination[] combinations)
    {
        RandomObstacles obstacles = Add<RandomObstacles>("Segment");
        obstacles.obstacleCombinations = combinations.ToList();
        obstacles.gameObject.SetActive(true);
        return obstacles;
    }

    /// <summary>
    /// The managers, an ObjectManager with the target (its two meshes and four hit effects) and
    /// stand prefabs, and the TargetManager.
    /// </summary>
    public static TargetManager Targets()
    {
        Managers();
        ObjectManager objects = Add<ObjectManager>("ObjectManager");
        Target target = Add<Target>("Target");
        target.meshActive = Child<Renderer>(target, "Lit");
        target.meshInactive = Child<Renderer>(target, "Unlit");
        target.targetVFX1 = Child<ParticleSystem>(target, "HitBasic");
        target.targetVFX2 = Child<ParticleSystem>(target, "HitRue");
        target.targetVFX3 = Child<ParticleSystem>(target, "HitPrimrose");
        target.targetVFX4 = Child<ParticleSystem>(target, "HitKatniss");
        objects.targetPrefab = target;
        objects.targetStandPrefab = Add<TargetStand>("TargetStand");
        objects.gameObject.SetActive(true);
        TargetManager manager = Add<TargetManager>("TargetManager");
        manager.gameObject.SetActive(true);
        return manager;
    }

    /// <summary>
    /// The index of the lane that the target stands on.
    /// </summary>
    public static int LaneOf(Spline[] lanes, Target target)
    {
        return System.Array.FindIndex(lanes, l => System.Math.Abs(l.nodes[0].x - target.transform.position.x) < 0.01f);
    }

    static RGUIButton Button(string name)
    {
        RGUIButton button = Add<RGUIButton>(name);
        button.gameObject.AddComponent<BoxCollider>();
        button.Background = Child<UISprite>(button, "Background");
        button.Icon = Child<UISprite>(button, "Icon");
        button.Label = Child<UILabel>(button, "Label");
        button.Label.transform.localPosition = new Vector3(-240, 0, 0);
        button.gameObject.SetActive(true);
        return button;
    }

    /// <summary>
    /// The managers, a UIManager with its popup, and the card for the bonus, as wide as the
    /// screen's inner width.
    /// </summary>
    public static SpinBonusItem Spin(ScoreBonus bonus)
    {
        Managers();
        UIManager ui = Add<UIManager>("UIManager");
        ui.popup = new GameObject("Popup");
        ui.popupTitle = Child<UILabel>(ui.popup.transform, "Title");
        ui.popupMessage = Child<UILabel>(ui.popup.transform, "Message");
        ui.popupConfirm = Child<BoxCollider>(ui.popup.transform, "Confirm").gameObject;
        ui.popupCancel = Child<BoxCollider>(ui.popup.transform, "Cancel").gameObject;
        ui.popupClose = Child<BoxCollider>(ui.popup.transform, "Close").gameObject;
        ui.popup.SetActive(false);
        ui.gameObject.SetActive(true);

        SpinBonusItem item = Add<SpinBonusItem>("SpinBonusItem");
        item.VFX = Child<ParticleSystem>(item, "SpinVFX");
        item.UIExplosion = Child<ParticleSystem>(item, "UIExplosion");
        item.BaseButton = Button("Base");
        item.DescButton = Button("Desc");
        item.UpgrButton = Button("Upgrade");
        item.Rank1Button = Button("Rank1");
        item.Rank2Button = Button("Rank2");
        item.Rank3Button = Button("Rank3");
        item.Rank4Button = Button("Rank4");
        item.Rank5Button = Button("Rank5");
        item.CurrentRankLabel = Child<UILabel>(item, "CurrentRank");
        item.CurrentRankValueLabel = Child<UILabel>(item, "CurrentRankValue");
        item.NextRankLabel = Child<UILabel>(item, "NextRank");
        item.NextRankValueLabel = Child<UILabel>(item, "NextRankValue");
        item.bonus = bonus;
        item.width = UIManager.RelativeSize.x - SpinBonusItem.PADDING * 4f;
        item.gameObject.SetActive(true);
        return item;
    }

    /// <summary>
    /// The slider with a base sprite 270 high, a vertical grid and a slider with its foreground
    /// and box collider.
    /// </summary>
    public static UIAlphanumericSlider Slider()
    {
        UIAlphanumericSlider slider = Add<UIAlphanumericSlider>("AlphanumericSlider");
        slider.ItemPrefab = new GameObject("Letter").AddComponent<UILabel>();
        slider.Grid = Child<UIGrid>(slider, "Grid");
        slider.Grid.arrangement = UIGrid.Arrangement.Vertical;
        slider.Slider = Child<UISlider>(slider, "Slider");
        slider.Slider.gameObject.AddComponent<BoxCollider>();
        slider.Slider.foreground = new GameObject("Foreground").transform;
        slider.Slider.foreground.parent = slider.Slider.transform;
        slider.BaseSprite = Child<UISprite>(slider, "Base");
        slider.BaseSprite.transform.localScale = new Vector3(40, 270, 1);
        slider.Background = Child<UISprite>(slider, "Background");
        slider.gameObject.SetActive(true);
        return slider;
    }
}
