// The host's scenes: what the engine would read from the game's scene files, built in code with
// blank placeholder art (empty objects, placeholder clips and material).
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

public static class Scenes
{
    public static void Build(string name)
    {
        // Any name starting with "Level " builds the same level, so "Level 1" and "Level 25"
        // differ only in loadedLevelName; an unknown name only logs, and the scene stays empty
        // because Frame has already removed the old objects.
        if (name == "Menu") Menu();
        else if (name == "Help") Help();
        else if (name.StartsWith("Level ")) Level();
        else Debug.Log("No scene named " + name);
    }

    /// <summary>An object of the loaded scene by name, inactive ones too.</summary>
    public static GameObject Find(string name)
    {
        // Unlike GameObject.Find, which skips objects not active in the hierarchy; with duplicate
        // names the earliest built object wins.
        return GameObject.all.Find(g => g.name == name);
    }

    /// <summary>
    /// Builds run while Application.loading is true, so SetActive here wakes no script; Frame
    /// activates the root objects once the whole scene exists, which lets every field below be
    /// filled before any Awake or OnEnable.
    /// </summary>
    static GameObject Make(string name, GameObject parent = null, bool active = true)
    {
        GameObject g = new GameObject(name);
        if (parent != null) g.transform.parent = parent.transform;
        // New objects start active, so only active false changes anything here.
        g.SetActive(active);
        return g;
    }

    static Text Label(string name, GameObject parent)
    {
        return Make(name, parent).AddComponent<Text>();
    }

    /// <summary>
    /// Built in both the menu and the level; RPlayer.Awake takes the AudioSource from its own
    /// object, so both components must sit on the same object.
    /// </summary>
    static void Sound()
    {
        GameObject g = Make("RPlayer");
        g.AddComponent<AudioSource>();
        RPlayer player = g.AddComponent<RPlayer>();
        // The clip names appear in the "AudioSource plays" log line, which the tests count.
        player.click = new AudioClip { name = "click" };
        player.crash = new AudioClip { name = "crash" };
        player.levelcomplete = new AudioClip { name = "levelcomplete" };
        player.fail = new AudioClip { name = "fail" };
        Make("AdManager").AddComponent<AdManager>();
    }

    public static void Menu()
    {
        GameObject ui = Make("UIManager");
        UIManager manager = ui.AddComponent<UIManager>();
        // Pages are built hidden under UIManager and shown later through SetActive.
        manager.levelselection = Make("Levels", ui, false);
        manager.shop = Make("Shop", ui, false);
        manager.loading = Make("Loading", ui, false);
        GameObject garage = Make("Garage", ui, false);
        Upgrade upgrade = garage.AddComponent<Upgrade>();
        upgrade.bikes = new GameObject[19];
        upgrade.lockrs = new GameObject[19];
        // Both arrays have 19 slots to match the loop; each lock holds a Locked and an Unlocked
        // child, which the garage tests check.
        for (int i = 0; i < 19; i++)
        {
            upgrade.bikes[i] = Make("Bike" + (i + 1), garage);
            upgrade.lockrs[i] = Make("Lock" + (i + 1), garage);
            Make("Locked" + (i + 1), upgrade.lockrs[i]);
            Make("Unlocked" + (i + 1), upgrade.lockrs[i]);
        }
        upgrade.nxt = Make("Next", garage).AddComponent<Button>();
        upgrade.prev = Make("Prev", garage).AddComponent<Button>();
        upgrade.unlockall = Make("UnlockAll", garage).AddComponent<Button>();
        upgrade._displaycoins = Label("GarageCoins", garage);
        upgrade.title = Make("GarageTitle", garage);
        upgrade.watchvid = Make("GarageVideo", garage);
        upgrade.back = Make("Back", garage);
        upgrade.coins = Make("GarageCoinsIcon", garage);
        upgrade.vtext = new Text[0];
        // hiddenInapp is a non-public instance field of Upgrade, so it is set by reflection; if
        // Upgrade has no field of that name, GetField returns null and SetValue throws.
        typeof(Upgrade).GetField("hiddenInapp", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(upgrade, Make("HiddenInapp", garage));
        Sound();
    }

    public static void Help()
    {
        // Help and its image are two separate root objects.
        Make("Help").AddComponent<Help>().helpimg = Make("HelpImage").AddComponent<Image>();
    }

    public static void Level()
    {
        GameObject ui = Make("UIManager");
        UIManager manager = ui.AddComponent<UIManager>();
        manager.loading = Make("Loading", ui, false);
        manager.complete = Make("Complete", ui, false);
        Complete complete = manager.complete.AddComponent<Complete>();
        complete._displaycoins = Label("CompleteCoins", manager.complete);
        complete.welldone = Make("WellDone", manager.complete);
        complete.greatjob = Make("GreatJob", manager.complete);
        complete.replay = Make("CompleteReplay", manager.complete);
        complete.home = Make("CompleteHome", manager.complete);
        complete.nxt = Make("CompleteNext", manager.complete);
        complete.vid = Make("CompleteVideo", manager.complete);
        complete.coins = Make("CompleteCoinsIcon", manager.complete);

        // Fail and both of its pages start hidden, so neither page can show until Fail itself is
        // activated.
        GameObject failobj = Make("Fail", ui, false);
        Fail fail = failobj.AddComponent<Fail>();
        fail.instantpage = Make("InstantPage", failobj, false);
        fail.failpage = Make("FailPage", failobj, false);
        fail.colorround = Make("Ring", fail.instantpage).AddComponent<Image>();
        fail.crashvid = Make("CrashVideo", fail.instantpage);
        fail.watchVideoBtn = Make("WatchVideoButton", fail.instantpage);
        fail.FreeResumesBtn = Make("FreeResumesButton", fail.instantpage);
        fail.ResumeNow = Make("ResumeNowButton", fail.instantpage);
        fail._displaycoins = Label("FailCoins", fail.failpage);
        fail.fail = Make("FailTitle", fail.failpage);
        fail.betterluck = Make("BetterLuck", fail.failpage);
        fail.watchvid = Make("FailVideo", fail.failpage);
        fail.coins = Make("FailCoinsIcon", fail.failpage);
        fail.vid2 = Make("FailVideo200", fail.failpage);
        fail.homebtn = Make("FailHome", fail.failpage);
        fail.replaybtn = Make("FailReplay", fail.failpage);

        GameObject checkpoints = Make("CheckPoints");
        checkpoints.AddComponent<CheckPointController>();
        // Two checkpoints: i = 1 gives CheckPoint1 at (100 * 2, 2 * 1, 0) = (200, 2, 0), turned 20
        // degrees about y; CheckPoint0 sits at (100, 0, 0), turned 10.
        for (int i = 0; i < 2; i++)
        {
            GameObject point = Make("CheckPoint" + i, checkpoints);
            point.AddComponent<CheckPoint>();
            point.transform.position = new Vector3(100 * (i + 1), 2 * i, 0);
            point.transform.eulerAngles = new Vector3(0, 10 * (i + 1), 0);
            // Each effect has Base and Top children, which start at the checkpoint's position
            // because their local positions are zero.
            GameObject effect = Make("Effect" + i, point);
            Make("Base" + i, effect);
            Make("Top" + i, effect);
        }

        GameObject bike = Make("rigid_bike");
        // Builds the chain rigid_bike, frame, rider, char_anim from the inside out; only char_anim
        // gets a Collider, and that is the one the touch command and the tests pass.
        Make("char_anim", Make("rider", Make("frame", bike))).AddComponent<Collider>();

        Make("Finish").AddComponent<LCCheck>();

        GameObject cranebase = Make("Crane");
        CraneOperator crane = cranebase.AddComponent<CraneOperator>();
        crane.axis = RevAxis.Z;
        // The arm and its rope hang under the crane base, while the obstacle is a separate root
        // object tied to the crane only through these fields.
        crane.RotObj = Make("CraneArm", cranebase);
        crane.Rope = Make("Rope", crane.RotObj);
        crane.breaktrigger = Make("Obstacle");
        BreakTrigger obstacle = crane.breaktrigger.AddComponent<BreakTrigger>();
        obstacle.crane = crane;
        obstacle.Body = new[] { Make("Wall1", crane.breaktrigger), Make("Wall2", crane.breaktrigger) };

        // UpgradeColors gets a freshly made Material, whose color the tests read after Start.
        Make("BikePaint").AddComponent<UpgradeColors>().mat = new Material { name = "BikeMaterial" };
        Make("Pulse").AddComponent<ScaleTween>();
        Sound();
    }
}
