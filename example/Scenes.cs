// The scene files' part: each scene's objects made as Unity makes them from the scene file, with the
// fields that the Inspector fills. Sprites and sounds are blank placeholders.
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Builds each scene's objects as its scene file would. EngineHost.Load calls a builder with waking
/// held back and then wakes every component still active in the hierarchy, so anything switched off
/// here gets no Awake or OnEnable until it is turned on.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// Filled by the MainMenu builder in button order; Program taps and lists the level buttons
    /// through it.
    /// </summary>
    public static LevelSelection[] levelButtons;

    // The scenes of the build settings.
    public static void List()
    {
        // The scenes are keyed by the Scene enum's names, which is what every caller passes to
        // Load.
        EngineHost.scenes[Constants.Scene.Splash.ToString()] = Splash;
        EngineHost.scenes[Constants.Scene.MainMenu.ToString()] = MainMenu;
        EngineHost.scenes[Constants.Scene.Gameplay.ToString()] = Gameplay;
    }

    static GameObject Child(Transform parent, string name)
    {
        // A new GameObject adds itself to the engine's object list at once, and setting parent
        // also records it among the parent's children, so activation and GetChild can find it.
        GameObject child = new GameObject(name);
        child.transform.parent = parent;
        return child;
    }

    static Text Label(Transform parent, string name)
    {
        return Child(parent, name).AddComponent<Text>();
    }

    static void Splash()
    {
        // InAppManager and AddsManager share one object, and AddsManager.Instance is set only when
        // the load wakes it after this builder returns.
        GameObject manager = new GameObject("InAppManager");
        manager.AddComponent<InAppManager>();
        AddsManager adds = manager.AddComponent<AddsManager>();
        // The key is non-empty; OpenIAB.init in this build reports billing unsupported when the
        // key it is given for the Google store is null or empty.
        adds.inappBaseKey = "placeholder-store-public-key";
        // InappReward matches these entries by their sku string, and coins counts only for the
        // Coins reward.
        adds.inAppSku = new[]
        {
            new AddsManager.InAppSku { sku = "coins_500", reward = AddsManager.Reward.Coins, coins = 500 },
            new AddsManager.InAppSku { sku = "remove_ads", reward = AddsManager.Reward.RemoveAds },
            new AddsManager.InAppSku { sku = "unlock_all", reward = AddsManager.Reward.UnlockAll }
        };
        new GameObject("LoadExamples").AddComponent<LoadExamples>();
    }

    static void MainMenu()
    {
        MainUIController ui = new GameObject("MainUIController").AddComponent<MainUIController>();
        ui.loading = Child(ui.transform, "Loading");
        // It stays hidden until MainUIController.loadingOn shows it.
        ui.loading.SetActive(false);
        Transform levels = Child(ui.transform, "Levels").transform;
        Transform levels2 = Child(ui.transform, "Levels (2)").transform;
        // levelNo is set apart from the object name: the fourth button, on the second page, plays
        // level 15.
        levelButtons = new[]
        {
            LevelButton(levels, "Level", 0), LevelButton(levels, "Level (1)", 1),
            LevelButton(levels, "Level (2)", 2), LevelButton(levels2, "Level (6)", 15)
        };
    }

    static LevelSelection LevelButton(Transform page, string name, int levelNo)
    {
        GameObject button = Child(page, name);
        button.AddComponent<Image>();
        button.AddComponent<Button>();
        LevelSelection level = button.AddComponent<LevelSelection>();
        level.levelNo = levelNo;
        level.levelTxt = Label(button.transform, "LevelText");
        // This label must stay LevelText's first child, because Program reads the level number
        // through GetChild(0).
        Label(level.levelTxt.transform, "Number");
        level.levelLock = Child(button.transform, "Lock");
        level.starPanel = Child(button.transform, "Stars");
        // The panel starts hidden, so the stars made under it are not woken with the scene.
        level.starPanel.SetActive(false);
        level.star = new GameObject[3];
        for (int i = 0; i < level.star.Length; i++)
        {
            level.star[i] = Child(level.starPanel.transform, "Star");
        }
        level.levelTimeText = Label(button.transform, "Time");
        level.tapSound = new AudioClip { name = "tap" };
        level.source = button.AddComponent<AudioSource>();
        level.source.clip = level.tapSound;
        return level;
    }

    static void Gameplay()
    {
        LevelsController controller = new GameObject("LevelsController").AddComponent<LevelsController>();
        // It starts hidden, and the gameplay tests expect level setup to switch it on.
        controller.ennviroment = new GameObject("Environment");
        controller.ennviroment.SetActive(false);
        controller.gunsScope = new[] { new Sprite { name = "Sniper scope" }, new Sprite { name = "Rifle scope" } };
        // FPSController sits under a Player root: the tests expect the start position on
        // FPSController itself and the start rotation on its root.
        controller.ourPlayer = Child(new GameObject("Player").transform, "FPSController");
        controller.player = controller.ourPlayer.AddComponent<PlayerWeapons>();
        controller.player.ZoomImage = Child(controller.ourPlayer.transform, "Zoom");
        controller.player.ZoomImage.AddComponent<Image>();
        // The array index is the level number that the saved current level selects; the tests play
        // index 0 and index 1.
        controller.levels = new[]
        {
            Level("Level 1", 60, 40, 20, 50, 2, "Clear the bar: headshot 2 of them",
                new Vector3(0, 1, -10), new[] { Wave(3, 1), Wave(2, 0) },
                Item(Constants.ItemId.bottle, 3), Item(Constants.ItemId.cup, 2)),
            Level("Level 2", 90, 60, 30, 75, 3, "Guard the office: mind the hostage",
                new Vector3(5, 1, 20), new[] { Wave(4, 1), Wave(3, 1) },
                Item(Constants.ItemId.Laptop, 1), Item(Constants.ItemId.TV, 2))
        };

        UIController ui = new GameObject("Canvas").AddComponent<UIController>();
        controller._UIController = ui;
        ui.startPanel = Child(ui.transform, "StartPanel");
        ui.startPanel.SetActive(false);
        ui.startText = Label(ui.startPanel.transform, "Message");
        ui.itemsText = Label(ui.startPanel.transform, "Items");
        ui.gameOverPanel = Child(ui.transform, "GameOverPanel");
        ui.gameOverPanel.SetActive(false);
        ui.gameOverText = Label(ui.gameOverPanel.transform, "Reason");
        ui.levelCompletePanel = Child(ui.transform, "LevelCompletePanel");
        ui.levelCompletePanel.SetActive(false);
        ui.stars = new GameObject[3];
        for (int i = 0; i < ui.stars.Length; i++)
        {
            ui.stars[i] = Child(ui.levelCompletePanel.transform, "Star");
            // Each star is also switched off on its own, so turning the panel on shows no star
            // until LevelComplete lights the ones won.
            ui.stars[i].SetActive(false);
        }
    }

    static GameObject Level(string name, int time, int time3Star, int time2Star, int cash, int headShots, string message,
        Vector3 start, Level.Wave[] waves, params Constants.itemInfo[] items)
    {
        Level level = new GameObject(name).AddComponent<Level>();
        level.levelTime = time;
        level.time3Star = time3Star;
        level.time2Star = time2Star;
        level.cashFor1Star = cash;
        level.headShotCount = headShots;
        level.LevelStartMessage = message;
        // Each level gets a Start child whose transform holds the spawn point that the tests
        // compare the player with.
        level.playerStartPosition = Child(level.transform, "Start").transform;
        level.playerStartPosition.position = start;
        level.playerStartPosition.rotation = new Quaternion(0, 0.7f, 0, 0.7f);
        level.levelsWave = waves;
        for (int i = 0; i < waves.Length; i++)
        {
            // Each wave gets its own child object, and the tests expect only the first one active
            // after setup.
            waves[i].waveParent = Child(level.transform, "Wave " + (i + 1));
        }
        level.ItemsList = items;
        return level.gameObject;
    }

    static Level.Wave Wave(int props, int friendly)
    {
        // The first argument fills levelsProp, which the tests expect to be copied into wavesEnemy
        // when the wave starts.
        return new Level.Wave { levelsProp = props, levelsFriendly = friendly };
    }

    static Constants.itemInfo Item(Constants.ItemId id, int count)
    {
        return new Constants.itemInfo { itemId = id, itemCount = count };
    }
}
