// The host's scene builders: for each scene name, the objects and links that the scripts read,
// as Unity's scene files and inspector would give them. Sprites and clips are named blanks.
using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Scenes
{
    public const float Step = 1f / 60f;
    /// <summary>The fire-trigger slider's value when the bow is fully drawn.</summary>
    public const float FullDraw = 10f;

    /// <summary>
    /// Runs before Main's first Scenes.Load, so the builder is in place before the first LoadScene
    /// takes effect.
    /// </summary>
    static Scenes()
    {
        SceneManager.builder = Build;
    }

    /// <summary>Loads the scene as the first frame of a run does.</summary>
    public static void Load(string name)
    {
        SceneManager.LoadScene(name);
        // LoadScene only records the name; this zero-length frame builds the scene at its end,
        // after its Start and Update passes, so the new scripts first run on the next frame.
        Engine.Frame(0f);
    }

    /// <summary>Runs the frames of that many seconds of game time.</summary>
    public static void Run(float seconds)
    {
        // The count is seconds / Step rounded: 1 second gives 60 frames, 0.005 gives none, so game
        // time only moves in whole steps.
        for (int i = 0; i < Math.Round(seconds / Step); i++)
        {
            Engine.Frame(Step);
        }
    }

    /// <summary>The fire button: the trigger slider to full and the draw on.</summary>
    public static void Draw()
    {
        // The first UIHandler among the scene's components; of the scenes built here, only the
        // four levels have one.
        UIHandler ui = (UIHandler)UnityEngine.Object.FindObjectOfType(typeof(UIHandler));
        if (ui == null)
        {
            Console.WriteLine("No fire button in this scene");
            return;
        }
        // Both are set between frames, so the next frame's scripts are the first to see them.
        ui.fireTrigger.value = FullDraw;
        ui.fireTriggerStart = true;
    }

    static void Build(string name)
    {
        Console.WriteLine("Loaded scene " + name);
        // Any other name prints the line above but builds an empty scene.
        switch (name)
        {
            case "Splash": Splash(); break;
            case "MainMenu": MainMenu(); break;
            case "Vehicleselect": Shop(); break;
            case "LevelSelection": Grid(); break;
            // All four level names get the same layout.
            case "Level1": case "Level2": case "Level3": case "Level4": Hunt(); break;
        }
    }

    static void Splash()
    {
        GameObject g = Make("Splash");
        // The scene loader sits on the same object as the script holding it, as in each scene
        // below.
        g.AddComponent<Splash>().loader = g.AddComponent<bl_SceneLoader>();
    }

    static void MainMenu()
    {
        GameObject g = Make("MainMenu");
        g.AddComponent<AudioSource>();
        MainMenuBttn_Click menu = g.AddComponent<MainMenuBttn_Click>();
        menu.loader = g.AddComponent<bl_SceneLoader>();
        menu.soundBttnTexture = Sprites("SoundOn", "SoundOff");
        menu.soudnBttn = Add<Image>("SoundButton");
        menu.warning_panel = Make("WarningPanel");
        // Starts inactive, so GameObject.Find does not see it until it is set active.
        menu.warning_panel.SetActive(false);
    }

    static void Shop()
    {
        GameObject g = Make("Shop");
        CarSelection shop = g.AddComponent<CarSelection>();
        shop.loader = g.AddComponent<bl_SceneLoader>();
        shop.TotalCoin = Add<Text>("CoinText");
        shop.lockIcon = new[] { Add<Image>("LockIcon") };
        shop.buy = Add<Button>("BuyButton");
        // Each entry is the child text's object, not its parent Cost, which is a root object of
        // its own.
        shop.CostText = new[] { Add<Text>("CostText", Make("Cost").transform).gameObject };
        shop.BuyText = new[] { Add<Text>("BuyText", Make("BuyLabel").transform).gameObject };
        // Index 0 is the avatar panel and 1 the bow panel; the two images below are their
        // children, so an inactive panel also takes its image out of the active hierarchy.
        shop.SelectionPanel = new[] { Make("AvatarPanel"), Make("BowPanel") };
        shop.switchbutton = Add<Text>("SwitchButton");
        shop.bow = Sprites("Bow1", "Bow2", "Bow3", "Bow4");
        shop.Bow_Image = Add<Image>("BowImage", shop.SelectionPanel[1].transform);
        shop.Avatar = Sprites("Avatar1", "Avatar2");
        shop.Avatar_Image = Add<Image>("AvatarImage", shop.SelectionPanel[0].transform);
        shop.specs = new[] { Add<Image>("Spec1"), Add<Image>("Spec2"), Add<Image>("Spec3"), Add<Image>("Spec4") };
        shop.storePanel = Make("StorePanel");
        shop.storePanel.SetActive(false);
        // Made but linked to no field of the shop.
        Add<Button>("Next");
        Add<Button>("Prev");
    }

    static void Grid()
    {
        GameObject g = Make("LevelSelection");
        g.AddComponent<AudioSource>();
        LevelSelection grid = g.AddComponent<LevelSelection>();
        grid.loader = g.AddComponent<bl_SceneLoader>();
        grid.click = Add<AudioSource>("Click");
        grid.click.clip = new AudioClip { name = "click" };
        grid.btnContainer = Add<Image>("Levels");
        // Twenty buttons under the container, each with three children in this order: Label (index
        // 0), Stars (1) holding three grey stars, Lock (2).
        for (int i = 1; i <= 20; i++)
        {
            Transform button = Add<Button>("Button" + i, grid.btnContainer.transform).transform;
            Add<Text>("Label", button);
            Transform stars = Make("Stars", button).transform;
            for (int j = 0; j < 3; j++)
            {
                // Grey at 0.3 with full alpha, the Color constructor's default.
                Add<Image>("Star", stars).color = new Color(0.3f, 0.3f, 0.3f);
            }
            Make("Lock", button);
        }
    }

    /// <summary>Level1 to Level4: the camera looks along +z at the Deer; the Boar walks a loop behind it.</summary>
    static void Hunt()
    {
        // With no rotation set the camera's forward is +z, so a ray from (0, 1, 0) runs through
        // the Deer's inner zone at (0, 1, 10) and meets that sphere of radius 0.5 at 9.5; the head
        // and outer zones lie off that line.
        Add<Camera>("Main Camera", null, new Vector3(0, 1, 0));
        Make("EnemySliderFacePos", null, new Vector3(0, 1, -1));
        GameObject g = Make("GameController");
        g.AddComponent<gamecontroller>();
        g.AddComponent<Level>();
        UIHandler ui = g.AddComponent<UIHandler>();
        ui.UI = new[] { Make("StartPanel"), Make("HudPanel"), Make("PausePanel") };
        ui.timer = Make("Timer");
        ui.vehicleControll = new[] { Make("FireButton"), Make("AimPad") };
        ui.fireTrigger = Add<Slider>("FireTrigger");
        Animal("Deer", new Vector3(0, 0, 10), new Vector3(0, 0, 30));
        // Animal returns the Boar's object, so PathFollow sits beside its HealthScript and
        // Ranaway.
        PathFollow walk = Animal("Boar", new Vector3(-5, 0, 20), new Vector3(-20, 0, 40)).AddComponent<PathFollow>();
        walk.repeat = true;
        walk.path = Make("BoarPath").transform;
        // A rectangle from x = -5 to 5 and z = 20 to 26, starting at the Boar's own position;
        // BoarPath is at the origin, so these offsets are also world positions.
        foreach (Vector3 p in new[] { new Vector3(-5, 0, 20), new Vector3(5, 0, 20), new Vector3(5, 0, 26), new Vector3(-5, 0, 26) })
        {
            Add<Renderer>("Waypoint", walk.path, p);
        }
        // Speed is set after AddComponent has already run the script's Awake.
        Add<AS_rotation>("Windmill", null, new Vector3(8, 0, 15)).Speed = new Vector3(0, 1, 0);
        Add<camera>("ArrowCamera");
    }

    /// <summary>Hit zones side by side (head, inner, outer), a health bar under a lookat parent, two clips.</summary>
    static GameObject Animal(string name, Vector3 position, Vector3 fleeTo)
    {
        GameObject g = Make(name, null, position);
        g.AddComponent<Animator>();
        g.AddComponent<AudioSource>();
        g.AddComponent<animal>();
        HealthScript health = g.AddComponent<HealthScript>();
        // Damage per hit zone, which gamecontroller.release subtracts from the bar's value.
        health.head = 100;
        health.inner = 60;
        health.outer = 30;
        health.DeadSound = new[] { new AudioClip { name = "hurt" }, new AudioClip { name = "death" } };
        // The bar's parent is a child of the animal 2.5 above it, so it moves with the animal; the
        // slider object is a child of that parent at the same place.
        health.die = Add<Slider>(name + "Health", Add<lookat>(name + "Bar", g.transform, new Vector3(0, 2.5f, 0)).transform);
        // Head, inner and outer sit one unit apart along x; only the head is made smaller, 0.3
        // against the default 0.5.
        Add<SphereCollider>("head", g.transform, new Vector3(-1, 1.5f, 0)).radius = 0.3f;
        Add<SphereCollider>("inner", g.transform, new Vector3(0, 1, 0));
        Add<SphereCollider>("outer", g.transform, new Vector3(1, 1, 0));
        // The flee target is a root object, so it stays put while the animal moves.
        g.AddComponent<Ranaway>().targetPos = Make(name + "Flee", null, fleeTo).transform;
        return g;
    }

    static Sprite[] Sprites(params string[] names)
    {
        return Array.ConvertAll(names, n => new Sprite { name = n });
    }

    /// <summary>The component T on a new object.</summary>
    static T Add<T>(string name, Transform parent = null, Vector3 position = default) where T : Component, new()
    {
        // AddComponent runs the component's Awake before this returns, so fields set on the result
        // are still unset during Awake.
        return Make(name, parent, position).AddComponent<T>();
    }

    /// <summary>A new object at position, counted from its parent's.</summary>
    static GameObject Make(string name, Transform parent = null, Vector3 position = default)
    {
        GameObject g = new GameObject(name);
        // Parenting comes before placing, so position counts from the parent: a parent at (0, 0,
        // 10) and position (0, 1.5, 0) give (0, 1.5, 10).
        g.transform.SetParent(parent);
        g.transform.position = (parent == null ? Vector3.zero : parent.position) + position;
        return g;
    }
}
