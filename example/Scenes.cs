using System.Collections.Generic;
using BehaviorDesigner.Runtime;
using ButtonNames;
using UnityEngine;
using Screen = MenuManagerEnums.MenuManager;
using State = GameManager.GameState;

/// <summary>
/// Builds in code what the menus scene and a gameplay scene hold, with the game's own classes and
/// the fields a scene would set. Each tree is built inactive and woken whole, as a scene loads.
/// </summary>
public static class Scenes
{
    public static GameObject Node(string name, GameObject parent = null, bool active = true)
    {
        GameObject go = new GameObject(name);
        go.SetActive(active);
        if (parent != null)
            go.transform.parent = parent.transform;
        return go;
    }

    /// <summary>A label that can count up.</summary>
    public static GameObject Label(string name, GameObject parent)
    {
        GameObject label = Node(name, parent);
        label.AddComponent<UILabel>();
        label.AddComponent<CounterAnimation>();
        return label;
    }

    public static GameObject Sprite(string name, GameObject parent)
    {
        GameObject sprite = Node(name, parent);
        sprite.AddComponent<UISprite>();
        return sprite;
    }

    /// <summary>A button of a screen, with its label and sprite.</summary>
    public static GameObject Button(string name, GameObject parent, ButtonName buttonName, Screen screen)
    {
        GameObject button = Node(name, parent);
        MenuButton menuButton = button.AddComponent<MenuButton>();
        menuButton.buttonName = buttonName;
        menuButton.screen = screen;
        button.AddComponent<UIImageButton>();
        Label("Label", button);
        Sprite("Sprite", button);
        return button;
    }

    static AudioClip Clip(string name)
    {
        return new AudioClip { name = name };
    }

    /// <summary>The managers that live through every scene, and the LevelManager.</summary>
    public static MenuManager Managers()
    {
        GameObject root = Node("Managers", null, false);
        root.AddComponent<PlayerDataController>();
        root.AddComponent<GameManager>();
        SoundManager sound = root.AddComponent<SoundManager>();
        sound.buttonClickSound = Clip("click");
        sound.indoorGamePlaySound = Clip("indoor");
        sound.outdoorGamePlaySound = Clip("outdoor");
        sound.glassBreakingSound = Clip("glass");
        root.AddComponent<PlayerRankController>();
        root.AddComponent<GAManager>();
        root.AddComponent<AdsManager>();
        MenuManager menu = root.AddComponent<MenuManager>();
        menu.loadingScreen = Node("LoadingPanel", root, false);
        Node("LevelManager", root).AddComponent<LevelManager>();
        root.SetActive(true);
        return menu;
    }

    /// <summary>The menus scene: the main menu, missions and loading screens.</summary>
    public static GameObject Menus(MenuManager menu)
    {
        GameObject root = Node("MenusScene", null, false);
        menu.screens[(int)State.MAINMENU] = MainMenu(root);
        menu.screens[(int)State.MISSIONSSCREEN] = MissionsScreen(root);
        menu.screens[(int)State.LOADING] = LoadingScreen(root);
        root.SetActive(true);
        return root;
    }

    public static GameObject MainMenu(GameObject parent)
    {
        GameObject screen = Node("MainMenu", parent, false);
        screen.tag = "MainMenu";
        MainMenuManager manager = screen.AddComponent<MainMenuManager>();
        manager.background = Sprite("Background", screen).GetComponent<UISprite>();
        manager.cashLabel = Label("Cash", screen).GetComponent<UILabel>();
        manager.goldLabel = Label("Gold", screen).GetComponent<UILabel>();
        Node("androidPanel", screen);
        foreach (ButtonName b in new[] { ButtonName.MISSIONS, ButtonName.STORE, ButtonName.SETTINGS, ButtonName.ADDCASH, ButtonName.FACEBOOK,
            ButtonName.TWITTER, ButtonName.MOREGAMES, ButtonName.ACHIEVEMENT, ButtonName.LEADERBOARD, ButtonName.FREECASH })
            Button(b.ToString(), screen, b, Screen.MainMenuManager);
        return screen;
    }

    /// <summary>The missions screen: a button per mission named by its number, and the recommended item.</summary>
    public static GameObject MissionsScreen(GameObject parent)
    {
        GameObject screen = Node("MissionsScreen", parent, false);
        screen.AddComponent<MissionsMenuManager>();
        MissionScreenStatus status = screen.AddComponent<MissionScreenStatus>();
        List<GameObject> levels = new List<GameObject>();
        for (int i = 1; i <= UserPrefs.totalMissions[0]; i++)
        {
            GameObject level = Node(i.ToString(), screen);
            MenuButton button = level.AddComponent<MenuButton>();
            button.buttonName = ButtonName.LEVEL;
            button.screen = Screen.MissionsMenuManager;
            level.AddComponent<UIImageButton>();
            Sprite("lock", level);
            Sprite("select", level);
            levels.Add(level);
        }
        status.levels = levels.ToArray();
        status.MissionName = Label("MissionName", screen);
        status.ItemSprite = Sprite("ItemSprite", screen);
        status.ItemButton = Button("ItemButton", screen, ButtonName.BUYGUN, Screen.MissionsMenuManager);
        status.ItemButton.AddComponent<AnimateButton>();
        status.ItemButton.AddComponent<iTween>();
        status.CashSprite = Node("CashSprite", screen);
        status.CashHolder = Node("CashHolder", screen);
        status.ItemPrice = Label("ItemPrice", screen);
        status.Name = Label("Name", screen);
        foreach (ButtonName b in new[] { ButtonName.PLAY, ButtonName.BACK, ButtonName.ADDCASH, ButtonName.STORE, ButtonName.FREECASH })
            Button(b.ToString(), screen, b, Screen.MissionsMenuManager);
        return screen;
    }

    /// <summary>The main loading screen; mission n is set in environment n - 1 of the three, in turn.</summary>
    public static GameObject LoadingScreen(GameObject parent)
    {
        GameObject screen = Node("LoadingScreen", parent, false);
        LoadingLevelScript loading = screen.AddComponent<LoadingLevelScript>();
        loading.isMainLoading = true;
        loading.loadingBar = Node("LoadingBar", screen).AddComponent<UISlider>();
        loading.removeAdsLabel = Node("RemoveAds", screen);
        loading.LevelEnviornmentID = new LoadingLevelScript.LEVEL_ENVIORNMENT_ID[UserPrefs.totalMissions[0]];
        for (int i = 0; i < loading.LevelEnviornmentID.Length; i++)
            loading.LevelEnviornmentID[i] = (LoadingLevelScript.LEVEL_ENVIORNMENT_ID)(i % 3);
        return screen;
    }

    /// <summary>The level-up screen, shown for LEVELUP.</summary>
    public static GameObject LevelUpScreen(MenuManager menu, GameObject parent)
    {
        GameObject screen = Node("LevelUpScreen", parent, false);
        screen.tag = "LevelUpScreen";
        screen.AddComponent<LevelManager>();
        Label("titleLabel", screen);
        Label("lcashLabel", screen);
        Label("lcoinLabel", screen);
        Node("cancelBtn", screen).AddComponent<LevelManager>();
        menu.screens[(int)State.LEVELUP] = screen;
        return screen;
    }

    /// <summary>
    /// A gameplay scene: the player, the mode and tutorial controllers, a wave of two animals with
    /// its radar, the HUD and the mission-end screen.
    /// </summary>
    public static GameObject Gameplay(MenuManager menu)
    {
        GameObject root = Node("GameplayScene", null, false);
        GameObject player = Node("Player", root);
        player.AddComponent<vp_DamageHandler>();
        GameObject prefabs = Node("Prefabs", root, false);
        ModeController mode = Node("ModeController", root).AddComponent<ModeController>();
        mode.player = player;
        mode.bloodEffect = Node("Blood", prefabs);
        mode.headShotBloodEffect = Node("HeadShotBlood", prefabs);
        Node("TutorialController", root).AddComponent<TutorialController>();
        MiniMission part = Node("MiniMission", root).AddComponent<MiniMission>();
        part.radarNew = part.gameObject.AddComponent<RadarController>();
        GameObject waveObject = Node("Wave", root);
        EnemyWave wave = waveObject.AddComponent<EnemyWave>();
        wave.minimission = part;
        wave.enemies.Add(Animal("Animal1", waveObject, new Vector3(0, 0, 20)));
        wave.enemies.Add(Animal("Animal2", waveObject, new Vector3(10, 0, 30)));
        GameObject hud = Node("HUD", root);
        menu.hud = hud;
        menu.leftScratch = Node("LeftScratch", hud, false);
        menu.rightScratch = Node("RightScratch", hud, false);
        menu.headShot = Node("HeadShot", hud, false);
        GameObject end = MissionEndScreen(root);
        menu.reviveScreen = end.GetComponent<MissionEndMenuManager>().ReviveMenu;
        menu.screens[(int)State.LEVELFAIL] = end;
        menu.screens[(int)State.LEVELCOMPLETE] = end;
        menu.screens[(int)State.REVIVE] = end;
        root.SetActive(true);
        return root;
    }

    static GameObject Animal(string name, GameObject wave, Vector3 position)
    {
        GameObject animal = Node(name, wave);
        animal.tag = "Enemy";
        animal.transform.position = position;
        animal.AddComponent<NavMeshAgent>();
        animal.AddComponent<Animator>();
        animal.AddComponent<BehaviorTree>();
        AnimalController controller = animal.AddComponent<AnimalController>();
        controller.soundSource = animal.AddComponent<AudioSource>();
        controller.hitSound = Clip("hit");
        controller.deathSound = Clip("death");
        controller.attackSound = Clip("attack");
        controller.moanSound = Clip("moan");
        animal.AddComponent<RagdollDisappearnce>().enabled = false;
        GameObject head = Node("Head", animal);
        head.tag = "Head";
        head.AddComponent<CapsuleCollider>();
        Node("Body", animal).AddComponent<CapsuleCollider>();
        return animal;
    }

    /// <summary>The mission-end screen, shown for LEVELFAIL, LEVELCOMPLETE and REVIVE.</summary>
    public static GameObject MissionEndScreen(GameObject parent)
    {
        GameObject screen = Node("MissionEndScreen", parent, false);
        MissionEndMenuManager end = screen.AddComponent<MissionEndMenuManager>();
        end.MissionEndScreen = screen;
        end.zombieKilled = Label("ZombieKilled", screen);
        end.missionCompleteBonus = Label("MissionCompleteBonus", screen);
        end.totalGold = Label("TotalGold", screen);
        end.totalCash = Label("TotalCash", screen);
        end.goldvalue = Label("GoldValue", screen).GetComponent<UILabel>();
        end.MissionEnd = Node("MissionEnd", screen, false);
        end.MissionComplete = Node("MissionComplete", screen, false);
        end.MissionFail = Node("MissionFail", screen, false);
        end.MissionCompleteLoading = Node("MissionCompleteLoading", screen);
        end.MissionFailLoading = Node("MissionFailLoading", screen);
        end.ReviveMenu = Node("ReviveMenu", screen, false);
        end.RateUsMenu_1 = Node("RateUsMenu_1", screen, false);
        end.RateUsMenu_2 = Node("RateUsMenu_2", screen, false);
        end.BG = Node("BG", screen, false);
        end.bloodParticles = Node("BloodParticles", screen, false);
        end.fire = Node("Fire", screen, false);
        end.watchVideo = Sprite("WatchVideo", screen).GetComponent<UISprite>();
        end.watchVideo.gameObject.AddComponent<BoxCollider>();
        end.GoldSprite = Sprite("GoldSprite", screen).GetComponent<UISprite>();
        end.GoldSprite.gameObject.AddComponent<BoxCollider>();
        return screen;
    }
}
