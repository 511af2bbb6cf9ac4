// Stand-ins for the two Unity scenes (not written): each builder makes the objects that the scripts'
// fields and look-ups name, sets the fields that the Inspector would and wires each button. Art and
// sound are blank placeholders: a named Sprite, a named AudioClip.
using System;
using System.IO;
using System.Reflection;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public static class Scenes
{
    static readonly string[] Actions = { "Forward", "Backward", "Left", "Right", "Skill1", "Skill2", "Skill3", "Skill4", "Pause", "CameraUp", "CameraDown", "CameraLeft", "CameraRight", "MoveCameraToPlayerPosition" };

    static GameObject Make(string name, Transform parent = null)
    {
        GameObject g = new GameObject(name);
        g.transform.SetParent(parent, false);
        return g;
    }

    static T Make<T>(string name, Transform parent = null) where T : Component, new() => Make(name, parent).AddComponent<T>();

    static Text Label(string name, Transform parent, string text = "")
    {
        Text label = Make<Text>(name, parent);
        label.text = text;
        return label;
    }

    static Button Button(string name, Transform parent, UnityAction action)
    {
        Button button = Make<Button>(name, parent);
        button.onClick.AddListener(action);
        return button;
    }

    static GameObject Hidden(GameObject g)
    {
        g.SetActive(false);
        return g;
    }

    /// <summary>A star image, shown by show as "*" while active.</summary>
    static GameObject Star(string name, Transform parent) => Hidden(Label(name, parent, "*").gameObject);

    static GameObject Prefab<T>(string name, string tag = "Untagged") where T : Component, new()
    {
        GameObject prefab = Engine.Prefab(name);
        prefab.tag = tag;
        prefab.AddComponent<T>();
        return prefab;
    }

    /// <summary>Scene 0: the menu.</summary>
    public static void Menu()
    {
        GameObject audio = Make("AudioManager");
        AudioCollection clips = audio.AddComponent<AudioCollection>();
        foreach (FieldInfo clip in typeof(AudioCollection).GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.DeclaredOnly))
        {
            clip.SetValue(clips, new AudioClip(clip.Name));
        }
        audio.AddComponent<AudioManager>();
        GameObject scene = Make("SceneController");
        scene.AddComponent<SaveData>();
        SceneController sceneController = scene.AddComponent<SceneController>();
        InputManager input = Make<InputManager>("InputManager");

        TransitionController transition = Make<TransitionController>("Transition");
        transition.MainMenuPosition = Make("MainMenuPosition").transform;
        transition.NavigatedButton = Make("MainButtons");
        Transform main = transition.NavigatedButton.transform;
        Button("Intermediate", main, () => { transition.ClickSound(); transition.EnterLvSelectionMenuIntermediateMode(0.5f); });
        Button("Advanced", main, () => { transition.ClickSound(); transition.EnterLvSelectionMenuAdvancedMode(0.5f); });
        Button("Custom", main, () => { transition.ClickSound(); transition.EnterCustomMode(0.5f); });
        Button("Controls", main, () => { transition.ClickSound(); transition.EnterControlsPanel(0.5f); });

        Transform levels = transition.LevelSelectionMenu = Make("LevelSelectionMenu").transform;
        levels.position = new Vector3(0, -1000, 0);
        GameObject selectionObject = Make("LevelSelection", levels);
        selectionObject.AddComponent<LevelManager>().textAsset = new TextAsset(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "LevelData.json")));
        selectionObject.AddComponent<TotalStarsUI>().stars = Label("TotalStars", levels);
        LevelSelection selection = selectionObject.AddComponent<LevelSelection>();
        selection.Parent = Make("LevelButtons", levels);
        selection.LevelButton = LevelButton();
        Button("LevelsBack", levels, () => transition.ExitLvSelectionMenu(0.5f));

        Transform custom = transition.CustomScene = Make("CustomPanel").transform;
        custom.position = new Vector3(1000, 0, 0);
        CustomSceneManager customManager = custom.gameObject.AddComponent<CustomSceneManager>();
        customManager.SceneController = sceneController;
        customManager.rowText = Label("CustomRows", custom);
        customManager.columnText = Label("CustomColumns", custom);
        customManager.questsText = Label("CustomQuests", custom);
        customManager.gold = Make<InputField>("CustomGold", custom);
        customManager.gold.text = "500";
        customManager.time = Make<InputField>("CustomTime", custom);
        customManager.time.text = "120";
        Button("RowsUp", custom, customManager.IncreaseRow);
        Button("RowsDown", custom, customManager.DecreaseRow);
        Button("ColumnsUp", custom, customManager.IncreaseColumn);
        Button("ColumnsDown", custom, customManager.DecreaseColumn);
        Button("QuestsUp", custom, customManager.IncreaseQuest);
        Button("QuestsDown", custom, customManager.DecreaseQuest);
        Button("Play", custom, customManager.GotoGamepaly);
        Button("CustomBack", custom, () => transition.ExitCustom(0.5f));

        Transform controls = transition.ControlsPanel = Make("ControlsPanel").transform;
        controls.position = new Vector3(-1000, 0, 0);
        foreach (string action in Actions)
        {
            // Each rebind button is named by its key, with its label as the first child.
            GameObject key = Make(action, controls);
            typeof(InputManager).GetField(action == "MoveCameraToPlayerPosition" ? "CamToPlayer" : action).SetValue(input, Label(action + "Key", key.transform));
            key.AddComponent<Button>().onClick.AddListener(() => input.ChangeKey(key));
        }
        Button("SaveKeys", controls, input.SaveKey);
        Button("ControlsBack", controls, () => transition.ExitControlsPanel(0.5f));

        SoundButton sound = Make<SoundButton>("Sound");
        sound.soundOnImage = Make<Image>("SoundOn", sound.transform);
        sound.gameObject.AddComponent<Button>().onClick.AddListener(sound.GetEventAudioManager);

        ExitPanel exit = Make<ExitPanel>("Exit");
        exit.exitPanel = Make("ExitPanel", exit.transform);
        Label("ExitQuestion", exit.exitPanel.transform, "Quit the game?");
        Button("Yes", exit.exitPanel.transform, exit.Yes);
        Button("No", exit.exitPanel.transform, exit.No);
        Hidden(exit.exitPanel);

        Make<GoogleMobileAdsScript>("BannerAd");
    }

    static GameObject LevelButton()
    {
        GameObject prefab = Engine.Prefab("LevelButton");
        LevelSelectionButton button = prefab.AddComponent<LevelSelectionButton>();
        prefab.AddComponent<Button>().onClick.AddListener(button.EnterGameplay);
        button.RowAndColumn = Label("RowAndColumn", prefab.transform);
        button.GivenGold = Label("GivenGold", prefab.transform);
        button.GivenQuest = Label("GivenQuest", prefab.transform);
        button.GivenTime = Label("GivenTime", prefab.transform);
        button.Star1 = Make("Star1", prefab.transform);
        button.Star2 = Make("Star2", prefab.transform);
        button.Star3 = Make("Star3", prefab.transform);
        button.GoldenStar1 = Star("GoldenStar1", prefab.transform);
        button.GoldenStar2 = Star("GoldenStar2", prefab.transform);
        button.GoldenStar3 = Star("GoldenStar3", prefab.transform);
        return prefab;
    }

    /// <summary>Scene 1: the gameplay, with the GameManager made first.</summary>
    public static void Gameplay()
    {
        GameManager game = Make<GameManager>("GameManager");
        game.maze = Make<Maze>("Maze");
        game.maze.wall = Prefab<Collider>("Wall", "Wall");
        game.maze.floor = Engine.Prefab("Floor");
        game.maze.GroundPlane = Engine.Prefab("GroundPlane");
        game.fogOfWar = Make<FogOfWar>("FogOfWar");
        game.fogOfWar.Prefab = Prefab<Collider>("Fog", "Fog");
        game.fogOfWar.radius = 1.5f;
        game.questCreator = Make<QuestCreator>("Quests");
        game.questCreator.QuestPrefab = Prefab<Quest>("Quest");
        game.questCreator.gameObject.AddComponent<QuestUI>().QuestDisplay = Label("QuestCount", null);
        game.Timer = Make<Timer>("Timer").gameObject;
        game.Timer.GetComponent<Timer>().TimerText = Label("TimeLeft", null);
        GoldManager gold = Make<GoldManager>("GoldManager");
        gold.TotalGoldUI = Label("Gold", null);
        gold.gameObject.AddComponent<UI_Effect>();
        game.GoldManager = gold.gameObject;

        GameObject abilityButtons = Make("AbilityButtons");
        for (int i = 1; i <= 4; i++)
        {
            AbilityButton abilityButton = Make<AbilityButton>("Ability" + i, abilityButtons.transform);
            abilityButton.gameObject.AddComponent<Button>();
            abilityButton.image = abilityButton.gameObject.AddComponent<Image>();
            abilityButton.Amount = Label("Ability" + i + "Amount", abilityButton.transform);
        }
        AbilityManager abilityManager = Make<AbilityManager>("AbilityManager");
        abilityManager.AbilityButtonGroup = abilityButtons;
        game.AbilityManager = abilityManager.gameObject;

        game.InventoryObject = Make("Shop");
        Transform shop = game.InventoryObject.transform;
        ItemInventory inventory = Make<ItemInventory>("Inventory", shop);
        for (int i = 1; i <= 4; i++)
        {
            PurchasedItem slot = Make<PurchasedItem>("Slot" + i, inventory.transform);
            slot.transform.localPosition = new Vector3(100 * i, 0, 0);
            slot.ItemID = -1;
            slot.ItemIcon = slot.gameObject.AddComponent<Image>();
            slot.AmountUI = Label("Slot" + i + "Amount", slot.transform);
            slot.gameObject.AddComponent<Button>().onClick.AddListener(slot.SellButton);
        }
        Ability[] abilities = Abilities();
        float[] prices = { 100, 150, 80, 200, 120, 60, 50 };
        for (int i = 0; i < abilities.Length; i++)
        {
            string name = abilities[i].gameObject.name;
            ItemHolder item = Make<ItemHolder>("Buy" + name, shop);
            item._name = name;
            item._item_ID = i + 1;
            item._price = prices[i];
            item._IsConsumable = name != "Lantern" && name != "Gamble";
            item.ability = abilities[i];
            item._icon = item.gameObject.AddComponent<Image>();
            item._icon.sprite = new Sprite(name);
            item._nameUI = Label(name + "Name", item.transform);
            item._priceUI = Label(name + "Price", item.transform, prices[i].ToString());
            item._GoldManager = gold.gameObject;
            item._ItemInventory = inventory.gameObject;
            item.gameObject.AddComponent<Button>().onClick.AddListener(item.BuyButton);
        }
        Button("Finish", shop, inventory.FinishInventoryStage);
        GoogleMobileRewardAdsScript ads = Make<GoogleMobileRewardAdsScript>("AdPanel", shop);
        ads.goldManager = gold;
        ads.RewardedAdUIDisplay = Hidden(Button("WatchAd", ads.transform, ads.UserChoseToWatchAd).gameObject);

        game.Camera = Make<Camera>("MainCamera").gameObject;
        Camera minimapCamera = Make<Camera>("MinimapCamera");
        minimapCamera.transform.rotation = Quaternion.Euler(90, 0, 0);
        game.MinimapCamera = minimapCamera.gameObject;
        game.maze.Camera = game.Camera;
        game.maze.MinimapCamera = game.MinimapCamera;
        EntireMapControl map = Make<EntireMapControl>("MiniMap");
        map.camera = minimapCamera;
        map.Minimap = minimapCamera.targetTexture = new RenderTexture("Minimap");
        map.EntireMap = new RenderTexture("EntireMap");
        map.mapJoystick = Make<Joystick>("MapJoystick");
        game.MiniMap = map.gameObject;
        GameObject fullMap = Make("FullMap");
        Button("OpenMap", null, () => { fullMap.SetActive(true); minimapCamera.targetTexture = map.EntireMap; });
        Button("CloseMap", fullMap.transform, () => { map.TurnOffMap(); fullMap.SetActive(false); });
        Hidden(fullMap);
        GameObject characterJoystick = Make<Joystick>("CharacterJoystick").gameObject;
        characterJoystick.tag = "CharacterJoystick";
        game.PlatformCheck = Make<PlatformCheck>("PlatformCheck");
        game.PlatformCheck.Joystick = characterJoystick;
        game.PlatformCheck.mapJoystick = map.mapJoystick.gameObject;
        game.PlatformCheck.AdmobUI = ads.gameObject;

        NotificationPanel panel = Make<NotificationPanel>("NotificationPanel");
        game.NotificationPanel = panel.gameObject;
        panel.button = Make<Button>("PanelButton", panel.transform).gameObject;
        panel.buttonImage = panel.button.AddComponent<Image>();
        panel.restartSprite = new Sprite("restart");
        panel.result = Label("Result", panel.transform, "Paused");
        panel.starGroup = Make("Stars", panel.transform);
        panel.stars = new[] { Star("ResultStar1", panel.starGroup.transform), Star("ResultStar2", panel.starGroup.transform), Star("ResultStar3", panel.starGroup.transform) };
        Hidden(panel.starGroup);
        Button panelSound = Button("PanelSound", panel.transform, panel.GetEventAudioManager);
        panel.SoundOnImage = Make<Image>("PanelSoundOn", panelSound.transform);
        Button("Menu", panel.transform, game.GotoMenu);
        Hidden(panel.gameObject);
        game.PauseButton = Button("PauseButton", null, () => { panel.gameObject.SetActive(true); game.Pause(); }).gameObject;
        game.PlayerPrefab = Player();
    }

    static GameObject Player()
    {
        GameObject player = Prefab<Rigidbody>("Player", "Player");
        player.AddComponent<Collider>().radius = 0.2f;
        Make<Animator>("Model", player.transform);
        player.AddComponent<CharacterAnimator>();
        player.AddComponent<JoystickController>();
        player.AddComponent<CharacterMovement>().speed = 2;
        return player;
    }

    /// <summary>The seven shop abilities, each with the prefabs it drops.</summary>
    static Ability[] Abilities()
    {
        GameObject light = Prefab<LightPrefab>("Light");
        BombCreator bomb = Prefab<BombCreator>("Bomb").GetComponent<BombCreator>();
        bomb.prefab = Prefab<Bomb>("BombDrop");
        bomb.radius = 1.5f;
        LightCreator lantern = Prefab<LightCreator>("Lantern").GetComponent<LightCreator>();
        lantern.prefab = light;
        lantern.radius = 2;
        RandomLightCreator randomLight = Prefab<RandomLightCreator>("RandomLight").GetComponent<RandomLightCreator>();
        randomLight.prefab = light;
        randomLight.radius = 2;
        QuestVision questVision = Prefab<QuestVision>("QuestVision").GetComponent<QuestVision>();
        questVision.prefab = light;
        questVision.radius = 1;
        TeleportationPortal portal = Prefab<TeleportationPortal>("Portal").GetComponent<TeleportationPortal>();
        portal.prefab = Prefab<Portal>("PortalGate");
        Collider gate = portal.prefab.AddComponent<Collider>();
        gate.isTrigger = true;
        gate.radius = 0.3f;
        portal.duration = 1;
        SpeedEmpowered speed = Prefab<SpeedEmpowered>("Speed").GetComponent<SpeedEmpowered>();
        speed.speedBoostEffect = Engine.Prefab("SpeedEffect");
        speed.duration = 5;
        speed.SpeedBonus = 2;
        GambleSkill gamble = Prefab<GambleSkill>("Gamble").GetComponent<GambleSkill>();
        gamble.LosingEffect = Engine.Prefab("LoseEffect");
        gamble.WinningEffect = Engine.Prefab("WinEffect");
        gamble.amountOfTime = 20;
        gamble.effectDuration = 1;
        return new Ability[] { bomb, lantern, randomLight, questVision, portal, speed, gamble };
    }
}
