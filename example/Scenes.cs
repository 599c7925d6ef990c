/*
 * Assembles in code the object trees a scene file would hold: the persistent managers, the menus
 * scene and a gameplay scene, each made from GameObjects with the game's components and the fields
 * a scene would set. Each root is created inactive and filled first, so no Awake or Start runs
 * until SetActive(true) at the end, when every reference (enemy lists, screen slots, clips) is
 * already in place; EnemyWave.Awake, for one, reads its enemies list then. Screens go into
 * MenuManager.screens at the index of their GameState. Node names double as the paths Program
 * finds and clicks.
 */
using System.Collections.Generic;
using System.Linq;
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
    /// <summary>
    /// Sets activeSelf before parenting. A child made active under an inactive root still waits for
    /// the root to be activated, while a parentless active node is awake at once, so components
    /// added to it afterwards run Awake immediately.
    /// </summary>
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
        // CounterAnimation writes to the UILabel on its own object, so the two go together.
        // Counting from 0 to 100 over its default 30 frames steps by (100 + 29) / 30 = 4 and
        // reaches 100 after 25 updates.
        label.AddComponent<CounterAnimation>();
        return label;
    }

    /// <summary>An object placed at a point of the world.</summary>
    static GameObject Point(string name, GameObject parent, Vector3 position)
    {
        GameObject point = Node(name, parent);
        point.transform.position = position;
        return point;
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
        // MenuButton records which button this is and which screen's manager handles it. The
        // children are named Label and Sprite, and StoreScreen later finds the Label child by that
        // name.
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
        // Only the name is set; Program prints the name of the last clip an animal's AudioSource
        // played.
        return new AudioClip { name = name };
    }

    /// <summary>The managers that live through every scene, and the LevelManager.</summary>
    public static MenuManager Managers()
    {
        // Kept inactive until every component and reference below is set. PlayerDataController is
        // added ahead of GameManager, whose Awake loads UserPrefs and the player data through that
        // singleton.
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
        // The loading panel stays inactive inside the active root until something shows it.
        menu.loadingScreen = Node("LoadingPanel", root, false);
        Node("LevelManager", root).AddComponent<LevelManager>();
        root.SetActive(true);
        return menu;
    }

    /// <summary>
    /// The menus scene: the screens of the menu states, and the pop-ups their openers show
    /// (thank-you, unlock all episodes, welcome back); the interstitial ads listen on the main menu.
    /// </summary>
    public static GameObject Menus(MenuManager menu)
    {
        GameObject root = Node("MenusScene", null, false);
        GameObject main = MainMenu(root);
        menu.screens[(int)State.MAINMENU] = main;
        GameObject missions = MissionsScreen(root);
        menu.screens[(int)State.MISSIONSSCREEN] = missions;
        menu.screens[(int)State.LOADING] = LoadingScreen(root);
        // The store takes the missions screen's MissionScreenStatus, so it has to be built after
        // MissionsScreen.
        menu.screens[(int)State.STORE] = StoreScreen(root, missions.GetComponent<MissionScreenStatus>());
        menu.screens[(int)State.SETTINGS] = SettingsScreen(root);
        // AddComponent returns the component, and .gameObject turns it back into the node for the
        // screen slot.
        menu.screens[(int)State.UNLOCKMISSION] = PopUp("UnlockMissionScreen", root, Screen.UnlockMissionMenuManager, ButtonName.OK, ButtonName.CANCEL).AddComponent<UnlockMissionMenuManager>().gameObject;
        PopUp("ThankyouScreen", root, Screen.ThankyouMenuManager, ButtonName.OK).AddComponent<ThankyouMenuManager>();
        PopUp("UnlockAllScreen", root, Screen.UnlockAllEpisodesMenuManager, ButtonName.CANCEL, ButtonName.BUY_ALL_EPISODES).AddComponent<UnlockAllEpisodesMenuManager>();
        WelcomeBackMenuManager welcome = Node("WelcomeBack", root, false).AddComponent<WelcomeBackMenuManager>();
        welcome.cash = Label("Cash", welcome.gameObject).GetComponent<UILabel>();
        welcome.gold = Label("Gold", welcome.gameObject).GetComponent<UILabel>();
        welcome.Main = main;
        root.SetActive(true);
        return root;
    }

    static GameObject PopUp(string name, GameObject parent, Screen screen, params ButtonName[] buttons)
    {
        // Pop-ups start inactive, and each button is named by its ButtonName text, so OK becomes a
        // child named OK.
        GameObject popUp = Node(name, parent, false);
        foreach (ButtonName b in buttons)
            Button(b.ToString(), popUp, b, screen);
        return popUp;
    }

    /// <summary>
    /// The store: a button per weapon, health kit and shield, each shield beside a label with its
    /// damage.
    /// </summary>
    public static GameObject StoreScreen(GameObject parent, MissionScreenStatus missions)
    {
        // Built through PopUp, so the store starts inactive with its five navigation buttons.
        GameObject screen = PopUp("StoreScreen", parent, Screen.StoreMenuManager,
            ButtonName.HOME, ButtonName.BACK, ButtonName.BANK, ButtonName.MISSIONS, ButtonName.FREECASH);
        screen.AddComponent<StoreMenuManager>();
        StoreMenuStatus status = screen.AddComponent<StoreMenuStatus>();
        status.missionScreenStatus = missions;
        List<GameObject> weapons = new List<GameObject>();
        // Weapons are numbered from 1, so a weaponsCount of 3 gives Weapon1 to Weapon3. These are
        // the only store buttons handed to StoreMenuStatus.
        for (int i = 1; i <= WeaponController.weaponsCount; i++)
            weapons.Add(Button("Weapon" + i, screen, ButtonName.EQUIP, Screen.StoreMenuManager));
        status.weaponButtons = weapons.ToArray();
        for (int i = 1; i <= WeaponController.healthKitCount; i++)
            Button("HealthKit" + i, screen, ButtonName.BUYHEALTHKIT, Screen.StoreMenuManager);
        for (int i = 1; i <= WeaponController.shieldsCount; i++)
        {
            GameObject slot = Node("ShieldSlot" + i, screen);
            // The index treats itemsList as weapons first, then health kits, then shields: with 4
            // weapons and 2 kits, Shield1 is entry 4 + 2 + 1 - 1 = 6. An entry there that is not a
            // Shield makes the cast throw.
            Shield shield = (Shield)WeaponController.itemsList[WeaponController.weaponsCount + WeaponController.healthKitCount + i - 1];
            Label("gun1Damage", slot).GetComponent<UILabel>().text = shield.Damage.ToString();
            Button("Shield" + i, slot, ButtonName.BUYSHIELD, Screen.StoreMenuManager).transform.Find("Label").GetComponent<UILabel>().text = "BUY";
        }
        return screen;
    }

    /// <summary>The settings: the aim sensitivity slider with its add and subtract buttons.</summary>
    public static GameObject SettingsScreen(GameObject parent)
    {
        GameObject screen = Node("SettingsScreen", parent, false);
        GameObject sliderObject = Node("Slider", screen);
        UISlider slider = sliderObject.AddComponent<UISlider>();
        // The slider reports to its own node, where the controller marked isSlider sits. The add
        // and subtract controllers share that slider but leave isSlider unset.
        slider.eventReceiver = sliderObject;
        AimSenitivityController sensitivity = sliderObject.AddComponent<AimSenitivityController>();
        sensitivity.slider = slider;
        sensitivity.isSlider = true;
        Node("AddSprite", screen).AddComponent<AimSenitivityController>().slider = slider;
        Node("SubtractSprite", screen).AddComponent<AimSenitivityController>().slider = slider;
        return screen;
    }

    public static GameObject MainMenu(GameObject parent)
    {
        GameObject screen = Node("MainMenu", parent, false);
        screen.tag = "MainMenu";
        screen.AddComponent<ShowTapdaqAd>();
        MainMenuManager manager = screen.AddComponent<MainMenuManager>();
        manager.background = Sprite("Background", screen).GetComponent<UISprite>();
        manager.cashLabel = Label("Cash", screen).GetComponent<UILabel>();
        manager.goldLabel = Label("Gold", screen).GetComponent<UILabel>();
        Node("androidPanel", screen, false);
        // Ten navigation buttons, each named by its ButtonName, which gives Program the path
        // MainMenu/MISSIONS.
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
        // The count comes from totalMissions of environment 0. Buttons are named 1, 2, 3 and so
        // on, giving Program the path MissionsScreen/1, and each carries a lock and a select
        // sprite.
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
        // Kept in mission order, with index 0 for mission 1.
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
        // One entry per mission of environment 0; i % 3 cycles through the first three enum
        // values, so index 4, which is mission 5, gets value 1.
        loading.LevelEnviornmentID = new LoadingLevelScript.LEVEL_ENVIORNMENT_ID[UserPrefs.totalMissions[0]];
        for (int i = 0; i < loading.LevelEnviornmentID.Length; i++)
            loading.LevelEnviornmentID[i] = (LoadingLevelScript.LEVEL_ENVIORNMENT_ID)(i % 3);
        return screen;
    }

    /// <summary>The level-up screen, shown for LEVELUP.</summary>
    public static GameObject LevelUpScreen(MenuManager menu, GameObject parent)
    {
        // Registers itself at LEVELUP rather than leaving that to the caller. Both the screen and
        // its cancel button carry a LevelManager, so clicking cancelBtn sends OnClick to the one
        // on the button.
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
    /// its radar and their destination points, a barrel, a glass pane, a fly-through camera, the
    /// HUD with its alerts, and the screens of the mission's end, level-up and loading.
    /// </summary>
    public static GameObject Gameplay(MenuManager menu)
    {
        GameObject root = Node("GameplayScene", null, false);
        GameObject player = Node("Player", root);
        player.AddComponent<vp_DamageHandler>();
        GameObject prefabs = Node("Prefabs", root, false);
        ModeController mode = Node("ModeController", root).AddComponent<ModeController>();
        mode.player = player;
        // The two blood effects sit under the inactive Prefabs node, each with a
        // BloodParticleCollision.
        mode.bloodEffect = Node("Blood", prefabs);
        mode.headShotBloodEffect = Node("HeadShotBlood", prefabs);
        mode.bloodEffect.AddComponent<BloodParticleCollision>();
        mode.headShotBloodEffect.AddComponent<BloodParticleCollision>();
        Node("TutorialController", root).AddComponent<TutorialController>();
        // MiniMission and its RadarController share one node, which Program finds as MiniMission
        // to read the radar's tracked enemies.
        MiniMission part = Node("MiniMission", root).AddComponent<MiniMission>();
        part.radarNew = part.gameObject.AddComponent<RadarController>();
        GameObject waveObject = Node("Wave", root);
        EnemyWave wave = waveObject.AddComponent<EnemyWave>();
        wave.minimission = part;
        GameObject destinations = Node("Destinations", root);
        // Both animals share this one list of two destinations, at x = -20 and x = 20, 40 units
        // ahead.
        List<GameObject> points = new List<GameObject> { Point("Point1", destinations, new Vector3(-20, 0, 40)), Point("Point2", destinations, new Vector3(20, 0, 40)) };
        // Animals go into the wave's list before the root wakes, so EnemyWave.Awake hands itself
        // to both.
        wave.enemies.Add(Animal("Animal1", waveObject, new Vector3(0, 0, 20), points));
        wave.enemies.Add(Animal("Animal2", waveObject, new Vector3(10, 0, 30), points));
        Barrel(root, prefabs);
        Glass(root);
        FlyThrough(root);
        GameObject hud = Node("HUD", root);
        // The HUD and its three alerts are given to MenuManager, and the alerts start inactive.
        menu.hud = hud;
        menu.leftScratch = Alert("LeftScratch", hud);
        menu.rightScratch = Alert("RightScratch", hud);
        menu.headShot = Alert("HeadShot", hud);
        GameObject end = MissionEndScreen(root);
        MissionEndMenuManager endMenu = end.GetComponent<MissionEndMenuManager>();
        // One end screen serves LEVELFAIL, LEVELCOMPLETE and REVIVE. RATEUS shows only the first
        // rate-us child, and the revive panel is also handed to MenuManager directly.
        menu.reviveScreen = endMenu.ReviveMenu;
        menu.screens[(int)State.LEVELFAIL] = end;
        menu.screens[(int)State.LEVELCOMPLETE] = end;
        menu.screens[(int)State.REVIVE] = end;
        menu.screens[(int)State.RATEUS] = endMenu.RateUsMenu_1;
        LevelUpScreen(menu, root);
        // Replaces the LOADING slot the menus scene filled, so loading from gameplay uses this
        // scene's own screen.
        menu.screens[(int)State.LOADING] = LoadingScreen(root);
        root.SetActive(true);
        return root;
    }

    static GameObject Animal(string name, GameObject wave, Vector3 position, List<GameObject> destinations)
    {
        GameObject animal = Point(name, wave, position);
        animal.tag = "Enemy";
        animal.AddComponent<NavMeshAgent>();
        animal.AddComponent<Animator>();
        animal.AddComponent<BehaviorTree>();
        AnimalController controller = animal.AddComponent<AnimalController>();
        controller.destinationPosList = destinations;
        controller.soundSource = animal.AddComponent<AudioSource>();
        controller.hitSound = Clip("hit");
        controller.deathSound = Clip("death");
        controller.attackSound = Clip("attack");
        controller.moanSound = Clip("moan");
        // The ragdoll disappearance component starts disabled.
        animal.AddComponent<RagdollDisappearnce>().enabled = false;
        // Only the Head child is tagged; Body is untagged. Each has a CapsuleCollider, which
        // Program passes as the collider of its hits.
        GameObject head = Node("Head", animal);
        head.tag = "Head";
        head.AddComponent<CapsuleCollider>();
        Node("Body", animal).AddComponent<CapsuleCollider>();
        return animal;
    }

    /// <summary>A barrel marker and the barrel it spawns, which explodes when shot.</summary>
    static void Barrel(GameObject parent, GameObject prefabs)
    {
        GameObject barrel = Node("Barrel", prefabs);
        BarrelExploder exploder = barrel.AddComponent<BarrelExploder>();
        // The barrel lives under the inactive Prefabs node with its Fire and Explosion children
        // inactive. Program counts shots until Explosion turns active.
        exploder.barrel = Node("Body", barrel);
        exploder.fireParticle = Node("Fire", barrel, false);
        exploder.cubeExplosion = Node("Explosion", barrel, false);
        exploder.meshCollider = barrel.AddComponent<MeshCollider>();
        // The marker at (4, 0, 9) carries BarrelCreator with the barrel as its Object_.
        Point("BarrelMarker", parent, new Vector3(4, 0, 9)).AddComponent<BarrelCreator>().Object_ = barrel;
    }

    /// <summary>A glass pane with a small mesh of 32 triangles, which breaks into four shards.</summary>
    static void Glass(GameObject parent)
    {
        GameObject glass = Point("Glass", parent, new Vector3(0, 1, 0));
        Mesh mesh = new Mesh();
        // 96 vertices along the x axis, each with one normal and one uv, because a mesh's
        // per-vertex arrays must match its vertex count. The 96 indices make 96 / 3 = 32
        // triangles.
        mesh.vertices = Enumerable.Range(0, 96).Select(i => new Vector3(i, 0, 0)).ToArray();
        mesh.normals = Enumerable.Repeat(Vector3.forward, 96).ToArray();
        mesh.uv = Enumerable.Repeat(new Vector2(0, 1), 96).ToArray();
        // Indices run backwards, so the first triangle is vertices 95, 94 and 93.
        mesh.triangles = Enumerable.Range(0, 96).Reverse().ToArray();
        glass.AddComponent<MeshFilter>().mesh = mesh;
        glass.AddComponent<MeshRenderer>().material = new Material { name = "glass" };
        // BrakeMesh sits on the node that Program sends OnCollisionEnter to.
        glass.AddComponent<BrakeMesh>();
    }

    /// <summary>A fly-through camera on a path: the path's own point, then its two child waypoints.</summary>
    static void FlyThrough(GameObject parent)
    {
        GameObject path = Point("Waypoints", parent, new Vector3(0, 0, 50));
        // WaypointCam sits on the path node, whose children lie at x = 50 and x = -50, 100 units
        // ahead.
        path.AddComponent<WaypointCam>();
        Point("Waypoint1", path, new Vector3(50, 0, 100));
        Point("Waypoint2", path, new Vector3(-50, 0, 100));
        // The camera starts 5 units behind the origin with rotateSpeed 2.
        Point("FlyCamera", parent, new Vector3(0, 0, -5)).AddComponent<FlyCam>().rotateSpeed = 2f;
    }

    /// <summary>An indicator that shrinks from full size to nothing each time it is shown.</summary>
    static GameObject Alert(string name, GameObject hud)
    {
        GameObject alert = Node(name, hud, false);
        TweenScale tween = alert.AddComponent<TweenScale>();
        // The target scale is zero, so the tween ends at nothing.
        tween.to = Vector3.zero;
        AlertAnimations animations = alert.AddComponent<AlertAnimations>();
        animations.tweenScale = tween;
        animations.isResetOnEnable = true;
        return alert;
    }

    /// <summary>The mission-complete summary with its four counting labels.</summary>
    public static GameObject MissionCompleteScreen(GameObject parent)
    {
        // Built as a pop-up with OK and RETRY, so it starts inactive; each of its four labels can
        // count up through its CounterAnimation.
        GameObject screen = PopUp("MissionCompleteScreen", parent, Screen.MissionCompleteMenuManager, ButtonName.OK, ButtonName.RETRY);
        MissionCompleteMenuManager complete = screen.AddComponent<MissionCompleteMenuManager>();
        complete.accuracyLabel = Label("Accuracy", screen);
        complete.cashLabel = Label("Cash", screen);
        complete.headShotsLabel = Label("HeadShots", screen);
        complete.hitsLabel = Label("Hits", screen);
        return screen;
    }

    /// <summary>
    /// The mission-end screen, shown for LEVELFAIL, LEVELCOMPLETE and REVIVE; the mission-complete
    /// summary is its MissionComplete panel.
    /// </summary>
    public static GameObject MissionEndScreen(GameObject parent)
    {
        GameObject screen = Node("MissionEndScreen", parent, false);
        MissionEndMenuManager end = screen.AddComponent<MissionEndMenuManager>();
        // The manager gets its own node as MissionEndScreen. Every panel starts inactive except
        // the two loading nodes.
        end.MissionEndScreen = screen;
        end.zombieKilled = Label("ZombieKilled", screen);
        end.missionCompleteBonus = Label("MissionCompleteBonus", screen);
        end.totalGold = Label("TotalGold", screen);
        end.totalCash = Label("TotalCash", screen);
        end.goldvalue = Label("GoldValue", screen).GetComponent<UILabel>();
        end.MissionEnd = Node("MissionEnd", screen, false);
        // NEXT is handled by the MissionFailMenuManager screen and is reached at
        // MissionEndScreen/MissionEnd/NEXT.
        Button("NEXT", end.MissionEnd, ButtonName.NEXT, Screen.MissionFailMenuManager);
        // The mission-complete pop-up becomes the MissionComplete panel.
        end.MissionComplete = MissionCompleteScreen(screen);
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
        // The watch-video and gold sprites each get a BoxCollider beside their UISprite.
        end.watchVideo.gameObject.AddComponent<BoxCollider>();
        end.GoldSprite = Sprite("GoldSprite", screen).GetComponent<UISprite>();
        end.GoldSprite.gameObject.AddComponent<BoxCollider>();
        return screen;
    }
}
