/*
 * Drives the game's scripts through one session without a running engine: Main builds the
 * persistent managers and the menus scene with Scenes, steps frames with Engine.RunFrame, and
 * fakes clicks by sending OnClick to named nodes. Each numbered stage reads UserPrefs, GameManager
 * or component fields around an action and prints the values before and after it. The stages run
 * in a fixed order: loading must finish before the menus tree is destroyed, and the gameplay tree
 * is then built on the same MenuManager that the menus scene filled.
 */
using System;
using UnityEngine;
using State = GameManager.GameState;

/// <summary>
/// Plays the engine's part: builds the menus scene, runs frames and clicks through a mission,
/// printing what the game's code computed at each step.
/// </summary>
public static class Program
{
    /// <summary>
    /// Read through SingeltonBase on every use rather than cached.
    /// </summary>
    static GameManager Game { get { return SingeltonBase<GameManager>.Instance; } }

    /// <summary>
    /// Zero or a negative count runs no frames.
    /// </summary>
    static void Frames(int count)
    {
        for (int i = 0; i < count; i++)
            Engine.RunFrame();
    }

    /// <summary>
    /// Paths are slash-separated below root and must match the node names Scenes gives, such as a
    /// ButtonName's text or a mission's number; a missing node makes Find return null and this
    /// throws. The one frame afterwards lets the handlers' Update work run before the caller reads
    /// state.
    /// </summary>
    static void Click(GameObject root, string path)
    {
        root.transform.Find(path).gameObject.SendMessage("OnClick");
        Frames(1);
    }

    static void Main()
    {
        MenuManager menu = Scenes.Managers();
        GameObject menus = Scenes.Menus(menu);
        Frames(2);
        Console.WriteLine("1. menus open: state " + Game.GetCurrentGameState());
        Click(menus, "MainMenu/MISSIONS");
        Frames(1);
        Console.WriteLine("   MISSIONS: state " + Game.GetCurrentGameState());

        int env = UserPrefs.currentEnvironmentNo;
        // The [env, 0] reads take the first entry of each per-environment list.
        Console.WriteLine("2. missions screen: played " + UserPrefs.playedLevelsCount[env] + " (mission " + UserPrefs.playedLevels[env, 0]
            + "), unlocked " + UserPrefs.unlockedLevelsCount[env] + " (mission " + UserPrefs.unlockedLevels[env, 0]
            + "), weapons unlocked " + UserPrefs.unlockedWeaponsCount + ", selected weapon " + UserPrefs.selectedWeapons[0]);
        Click(menus, "MissionsScreen/1");
        Console.WriteLine("   level 1: mission " + UserPrefs.currentMissionNo + ", state " + Game.GetCurrentGameState());

        // Energy is kept from before the click so it can be printed beside the value after PLAY.
        int energy = UserPrefs.energy;
        Click(menus, "MissionsScreen/PLAY");
        Console.WriteLine("3. PLAY: energy " + energy + " -> " + UserPrefs.energy + ", state " + Game.GetCurrentGameState()
            + ", scene asked for: " + string.Join(", ", Application.requestedLevels));
        UISlider bar = menus.transform.Find("LoadingScreen/LoadingBar").GetComponent<UISlider>();
        // The bar is polled one frame at a time until it reaches 1, and each value is printed with
        // one decimal.
        while (bar.value < 1f)
        {
            Frames(1);
            Console.WriteLine("   loading bar " + bar.value.ToString("F1"));
        }
        Console.WriteLine("   scene loaded: " + Application.loadedLevelName);

        // The engine replaces the menus scene with the gameplay scene.
        UnityEngine.Object.Destroy(menus);
        // The same MenuManager is handed on, so the gameplay scene's screens go into the array the
        // menus scene filled.
        GameObject gameplay = Scenes.Gameplay(menu);
        Frames(1);
        AnimalController first = gameplay.transform.Find("Wave/Animal1").GetComponent<AnimalController>();
        AnimalController second = gameplay.transform.Find("Wave/Animal2").GetComponent<AnimalController>();
        RadarController radar = gameplay.transform.Find("MiniMission").GetComponent<RadarController>();
        EnemyWave wave = gameplay.transform.Find("Wave").GetComponent<EnemyWave>();
        Console.WriteLine("4. gameplay: state " + Game.GetCurrentGameState() + ", wave " + wave.enemies.Count + " animals, radar tracks " + radar.enemies.Count);
        // Two body hits and then a head hit on the first animal; Scenes.Animal tags only the Head
        // part.
        foreach (string part in new[] { "Body", "Body", "Head" })
        {
            RaycastHit hit = new RaycastHit { collider = first.transform.Find(part).GetComponent<Collider>(), point = first.transform.position, distance = 20f };
            // HitByBullet is called directly with no weapon firing, so the shot and hit tallies
            // are raised by hand before each hit.
            MissionManager.totalShots++;
            MissionManager.totalHits++;
            first.HitByBullet(hit, 20f, new Ray(Vector3.zero, Vector3.forward));
            Console.WriteLine("   hit on " + part + ": health " + first.health.getCurrentHealth() + ", dead " + first.isDead
                + ", kills " + MissionManager.totalKills + ", headshots " + MissionManager.headShots);
        }
        Console.WriteLine("   wave " + wave.enemies.Count + " animals, radar tracks " + radar.enemies.Count);
        Frames(100);
        // A destroyed Unity object converts to false.
        Console.WriteLine("   after 3 s the body is " + (first ? "still there" : "gone"));

        vp_DamageHandler player = gameplay.transform.Find("Player").GetComponent<vp_DamageHandler>();
        second.Attack();
        Frames(80);
        // Health is read after the attack frames and before attackIndicationLeft, so the printed
        // change is what that call did.
        float health = player.health;
        second.attackIndicationLeft();
        Console.WriteLine("5. attack: sound " + second.soundSource.played[second.soundSource.played.Count - 1].name
            + ", player health " + health + " -> " + player.health);

        // GameObject.Find looks only at active objects, and the Barrel template sits under the
        // inactive Prefabs node, so this finds the copy named Barrel(Clone).
        BarrelExploder barrel = GameObject.Find("Barrel(Clone)").GetComponent<BarrelExploder>();
        int shots = 0;
        // shots rises after each call, so on exit it equals the number of initExplosion calls made
        // before Explosion became active.
        for (; !barrel.cubeExplosion.activeSelf; shots++)
            barrel.initExplosion(barrel.transform.position);
        Console.WriteLine("6. barrel: explodes at shot " + shots);
        GameObject.Find("Glass").SendMessage("OnCollisionEnter", new Collision(new GameObject("Bullet") { tag = "Bullet" }));
        int shards = 0;
        // Looks up Triangle 0, Triangle 8, Triangle 16 and so on, stopping at the first name Find
        // does not return.
        while (GameObject.Find("Triangle " + shards * 8))
            shards++;
        Console.WriteLine("   glass hit by a bullet: " + shards + " shards");
        Transform camera = gameplay.transform.Find("FlyCamera");
        int reached = 0, frames = 0;
        // The loop runs until reached passes the waypoint count. With three waypoints, the camera
        // must come within magnitudeMax of waypoints 0, 1 and 2 and then 0 again, because the
        // modulo wraps the fourth target back to the first.
        for (; reached <= WaypointCam.waypoints.Length; frames++)
        {
            Frames(1);
            if ((WaypointCam.waypoints[reached % WaypointCam.waypoints.Length].position - camera.position).magnitude < camera.GetComponent<FlyCam>().magnitudeMax)
                reached++;
        }
        // Integer division by 30 frames per second, so 95 frames prints 3 s.
        Console.WriteLine("   fly-through camera: past its " + WaypointCam.waypoints.Length + " waypoints and back at the first after " + frames / 30 + " s");

        int gold = SingeltonBase<PlayerDataController>.Instance.playerData.getPlayerGold();
        int xp = UserPrefs.totalXp, cash = UserPrefs.totalCash;
        // ChangeState plays the click sound, records the previous state and asks MenuManager to
        // show the LEVELCOMPLETE screen.
        Game.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND, State.LEVELCOMPLETE);
        Frames(3);
        Console.WriteLine("7. mission end: state " + Game.GetCurrentGameState() + ", gold " + gold + " -> "
            + SingeltonBase<PlayerDataController>.Instance.playerData.getPlayerGold() + ", XP " + xp + " -> " + UserPrefs.totalXp
            + ", level " + UserPrefs.levelNo + " " + UserPrefs.levelTitle);
        Console.WriteLine("   summary: mission 2 unlocked " + MissionScreenStatus.LevelIsUnlocked(2, env) + ", cash " + cash + " -> " + UserPrefs.totalCash);
        // Only when the state ended at LEVELUP is the cancel button clicked, which reaches the
        // LevelManager on cancelBtn.
        if (Game.GetCurrentGameState() == State.LEVELUP)
        {
            Click(gameplay, "LevelUpScreen/cancelBtn");
            Console.WriteLine("   level-up screen closed by its cancel button: state " + Game.GetCurrentGameState());
        }
        Click(gameplay, "MissionEndScreen/MissionEnd/NEXT");
        Frames(5);
        Console.WriteLine("   NEXT: scene loaded " + Application.loadedLevelName);
    }
}
