/*
 * Drives the gameplay scene's animals, barrels, glass, fly camera and blood effect through direct
 * calls, sent messages and counted frames, then checks health, mission counters, indicators,
 * sounds and object lifetimes. The base class resets the engine, saved data and managers before
 * each test, so counters such as totalKills and headShots start at zero. Waits are expressed as
 * frame counts: a test runs just short of a delay, checks that nothing happened yet, then runs a
 * few more frames. Frame counts, damage values and positions are tied to the scene that
 * Scenes.Gameplay builds.
 */
using System.Collections.Generic;
using System.Linq;
using BehaviorDesigner.Runtime;
using UnityEngine;
using Xunit;
using State = GameManager.GameState;

public class AnimalTests : GameTest
{
    readonly GameObject scene;
    readonly AnimalController first, second;
    readonly RadarController radar;

    /// <summary>
    /// Setting GAMEPLAY and running one frame lets the animals start before their components are
    /// looked up.
    /// </summary>
    public AnimalTests()
    {
        scene = Scenes.Gameplay(menu);
        Game.SetCurrentGameState(State.GAMEPLAY);
        Frames(1);
        first = At(scene, "Wave/Animal1").GetComponent<AnimalController>();
        second = At(scene, "Wave/Animal2").GetComponent<AnimalController>();
        radar = At(scene, "MiniMission").GetComponent<RadarController>();
    }

    /// <summary>
    /// The child collider passed in the hit decides the body part. Blood is expected at the fixed
    /// point (1,2,3), and the ray only supplies a direction.
    /// </summary>
    void Shoot(AnimalController animal, string part, float damage)
    {
        RaycastHit hit = new RaycastHit { collider = At(animal.gameObject, part).GetComponent<Collider>(), point = new Vector3(1, 2, 3), distance = 20f };
        animal.HitByBullet(hit, damage, new Ray(Vector3.zero, Vector3.forward));
    }

    [Fact]
    public void AnimalStartsInItsWaveWithItsTreeRadarAndDamage()
    {
        // The second animal gets an avoidance priority one higher than the first, so the two
        // animals in the wave do not share a priority.
        Assert.Equal(first.Agent.avoidancePriority + 1, second.Agent.avoidancePriority);
        Assert.Same(At(scene, "Wave").GetComponent<EnemyWave>(), first.enemyWave);
        var variables = first.GetComponent<BehaviorTree>().variables;
        // The tree should hold exactly nine variables. Adding or removing one in the animal setup
        // breaks this count.
        Assert.Equal(9, variables.Count);
        Assert.Equal(40f, variables["FieldOfViewDistance"]);
        Assert.Equal(new[] { "Point1", "Point2" }, ((List<GameObject>)variables["WavePoint"]).Select(p => p.name));
        Assert.Equal(new[] { first.gameObject, second.gameObject }, radar.enemies);
        Assert.Equal(50f, first.health.getCurrentHealth());
        Assert.Equal(6f, first.damage);
    }

    [Fact]
    public void AttackDamageFollowsTheMissionNumber()
    {
        // Mission and expected damage pairs. Damage does not rise with the mission number: 5 gives
        // 6, 6 and 10 give 8, 11 gives 10 and 20 drops back to 8.
        int[] missions = { 5, 6, 10, 11, 20 };
        float[] damage = { 6, 8, 8, 10, 8 };
        for (int i = 0; i < missions.Length; i++)
        {
            UserPrefs.currentMissionNo = missions[i];
            first.setDamage();
            Assert.Equal(damage[i], first.damage);
        }
    }

    [Fact]
    public void BodyHitTellsTheTreeAndShowsBloodAtTheHit()
    {
        // A body hit of 20 takes the 50 starting health to 30 at full value. It also marks the
        // tree as having seen and been hit, but does not count a kill.
        Shoot(first, "Body", 20f);
        Assert.Equal(30f, first.health.getCurrentHealth());
        Assert.Equal(true, first.behaviourTree.variables["hasSeen"]);
        Assert.Equal(true, first.behaviourTree.variables["isHit"]);
        Assert.Equal(new Vector3(1, 2, 3), GameObject.Find("Blood(Clone)").transform.position);
        Assert.Equal(0, MissionManager.totalKills);

        // While the last-bullet animation is playing, a further hit must not spawn blood. The
        // earlier clone is destroyed first, so Find can only see a new one.
        Game.SetCurrentGameState(State.LASTBULLETANIMATION);
        Object.Destroy(GameObject.Find("Blood(Clone)"));
        Shoot(first, "Body", 20f);
        Assert.Null(GameObject.Find("Blood(Clone)"));
    }

    [Fact]
    public void HeadHitDoublesTheDamageAndCountsAHeadshotOnlyWhenItKillsBelowZero()
    {
        // A head hit doubles the damage: 10 becomes 20, which takes 50 down to 30. The next 15
        // becomes 30, which leaves exactly 0. The animal dies, but no headshot is counted because
        // health is not below zero.
        Shoot(first, "Head", 10f);
        Assert.Equal(30f, first.health.getCurrentHealth());
        Shoot(first, "Head", 15f);
        Assert.True(first.isDead);
        Assert.Equal(0, MissionManager.headShots);

        // A 30 head hit on a fresh 50-health animal does 60 and ends at -10. This counts one
        // headshot, shows the headshot indicator and spawns its own blood.
        Shoot(second, "Head", 30f);
        Assert.Equal(1, MissionManager.headShots);
        Assert.True(menu.headShot.activeSelf);
        Assert.NotNull(GameObject.Find("HeadShotBlood(Clone)"));
    }

    [Fact]
    public void LethalHitKillsOnceAndTheBodyLeavesTheWaveAndGoes()
    {
        // The second lethal shot on an animal that is already dead must not add another kill.
        Shoot(first, "Body", 60f);
        Shoot(first, "Body", 60f);
        Assert.Equal(1, MissionManager.totalKills);
        Assert.Equal(0f, first.Agent.speed);
        Assert.All(first.GetComponentsInChildren<CapsuleCollider>(), c => Assert.False(c.enabled));
        Assert.Equal("death", first.soundSource.played.Single(c => c.name == "death").name);
        // The dead animal is removed from both the wave's list and the radar's list. The tag
        // change stops it being found as an enemy.
        Assert.Equal(new[] { second.gameObject }, first.enemyWave.enemies);
        Assert.Equal(new[] { second.gameObject }, radar.enemies);
        Assert.Equal("Untagged", first.tag);
        // The body survives the first frames after death and is destroyed by frame 95. Unity's
        // overloaded == reports a destroyed object as null.
        Frames(95);
        Assert.True(first == null);

        // An explosion kills through a separate path from bullets, yet still counts a kill and
        // empties the radar.
        second.HitByExplosion(100f);
        Assert.True(second.isDead);
        Assert.Equal(2, MissionManager.totalKills);
        Assert.Empty(radar.enemies);
    }

    [Fact]
    public void AttackPlaysItsSoundAfterTheWaitAndHurtsThePlayerOnItsSide()
    {
        // The attack sound is delayed: it has not played after 70 frames but has played by frame
        // 80.
        second.Attack();
        Frames(70);
        Assert.DoesNotContain(second.soundSource.played, c => c.name == "attack");
        Frames(10);
        Assert.Contains(second.soundSource.played, c => c.name == "attack");

        vp_DamageHandler player = At(scene, "Player").GetComponent<vp_DamageHandler>();
        // One hit from the right leaves the player at 7, shows the right scratch and tilts it
        // about z. A hit from the left is expected to take the player from 7 to 1 and leaves the
        // left scratch untilted.
        second.attackIndicationRight();
        Assert.Equal(7f, player.health);
        Assert.True(menu.rightScratch.activeSelf);
        Assert.Equal(Quaternion.Euler(0, 0, 18.4349f).z, menu.rightScratch.transform.rotation.z, 3);
        UserPrefs.currentMissionNo = 2;
        first.attackIndicationLeft();
        Assert.Equal(1f, player.health);
        Assert.True(menu.leftScratch.activeSelf);
        Assert.Equal(0f, menu.leftScratch.transform.rotation.z, 3);
    }

    [Fact]
    public void AttackOnAPlayerInDroidModeSendsItTheDamage()
    {
        GameObject player = At(scene, "Player");
        // Destroying happens at the end of the frame, so one frame is run before the droid is
        // added. The attack then finds only the droid's Damage receiver.
        Object.Destroy(player.GetComponent<vp_DamageHandler>());
        Frames(1);
        Droid droid = player.AddComponent<Droid>();
        second.attackIndicationRight();
        Assert.Equal(6f, droid.damage);
    }

    [Fact]
    public void IndicatorsShrinkAwayAndPlayAfreshOnTheNextHitWhenReset()
    {
        // A 60-damage headshot on the first animal shows the indicator, which has shrunk to zero
        // scale by frame 31. The second headshot sets it back to full scale.
        Shoot(first, "Head", 30f);
        Frames(31);
        Assert.Equal(Vector3.zero, menu.headShot.transform.localScale);
        Shoot(second, "Head", 30f);
        Assert.Equal(Vector3.one, menu.headShot.transform.localScale);

        second.attackIndicationRight();
        Frames(31);
        // With reset on enable switched off, a second scratch leaves the shrunken scale in place
        // instead of restarting the animation.
        menu.rightScratch.GetComponent<AlertAnimations>().isResetOnEnable = false;
        second.attackIndicationRight();
        Assert.Equal(Vector3.zero, menu.rightScratch.transform.localScale);
    }

    [Fact]
    public void MoanAttackAndHitSoundsKeepTheirSharedSpacing()
    {
        // The 130 frames let any initial sound spacing pass. After that, the six calls on two
        // animals are expected to let through only some sounds, because the spacing is shared
        // across animals.
        Frames(130);
        foreach (AnimalController animal in new[] { first, second })
        {
            animal.playMoanSound();
            animal.PlayAttackSound();
            animal.PlayHitSound();
        }
        Frames(50);
        second.playMoanSound();
        second.PlayAttackSound();
        // The names are joined per source, first animal then second, so the string shows which
        // sounds each animal played rather than their order in time.
        string played = string.Join(",", first.soundSource.played.Concat(second.soundSource.played).Select(c => c.name));
        Assert.Equal("moan,attack,hit,attack", played);
    }
}

/// <summary>A player in droid mode, which takes damage as a message.</summary>
public class Droid : MonoBehaviour
{
    /// <summary>
    /// This handler collects the damage that an attack delivers by message when no vp_DamageHandler
    /// is present.
    /// </summary>
    public float damage;

    void Damage(float amount)
    {
        damage += amount;
    }
}

public class WorldTests : GameTest
{
    readonly GameObject scene;

    public WorldTests()
    {
        scene = Scenes.Gameplay(menu);
        Frames(1);
    }

    [Fact]
    public void BarrelMarkerSpawnsItsObjectInItsPlace()
    {
        // The marker spawns its barrel at its own position and is then switched off.
        Assert.Equal(new Vector3(4, 0, 9), GameObject.Find("Barrel(Clone)").transform.position);
        Assert.False(At(scene, "BarrelMarker").activeSelf);
    }

    [Fact]
    public void BarrelExplodesAfterTheWaitOrAtTheFourthHit()
    {
        foreach (int hits in new[] { 1, 4 })
        {
            // A fresh barrel is made from the marker's prefab for each case, so the one-hit case
            // and the four-hit case do not share state.
            GameObject root = Object.Instantiate(At(scene, "BarrelMarker").GetComponent<BarrelCreator>().Object_, Vector3.zero, Quaternion.identity);
            BarrelExploder barrel = root.GetComponent<BarrelExploder>();
            for (int i = 1; i <= hits; i++)
                barrel.initExplosion(new Vector3(i, 0, 0));
            Assert.Equal(hits == 4, barrel.cubeExplosion.activeSelf);
            // One hit lights the fire at the hit point and the barrel explodes on its own after 61
            // frames. The fourth hit explodes it at once.
            if (hits == 1)
            {
                Assert.True(barrel.fireParticle.activeSelf);
                Assert.Equal(new Vector3(1, 0, 0), barrel.fireParticle.transform.position);
                Frames(61);
                Assert.True(barrel.cubeExplosion.activeSelf);
            }
            Assert.False(barrel.barrel.activeSelf || barrel.fireParticle.activeSelf || barrel.meshCollider.enabled);
            // After it explodes, the barrel's root stays active for 140 more frames and is
            // switched off within the next 12.
            Frames(140);
            Assert.True(root.activeSelf);
            Frames(12);
            Assert.False(root.activeSelf);
        }
    }

    [Fact]
    public void BulletSplitsTheGlassOnceIntoShardsThatFlyAndGo()
    {
        BrakeMesh glass = At(scene, "Glass").GetComponent<BrakeMesh>();
        AudioSource sound = SingeltonBase<SoundManager>.Instance.GetComponent<AudioSource>();
        // A collision with an object that is not tagged Bullet must not split the glass.
        glass.SendMessage("OnCollisionEnter", new Collision(new GameObject("Stone")));
        Assert.Null(GameObject.Find("Triangle 0"));
        GameObject bullet = new GameObject("Bullet") { tag = "Bullet" };
        glass.SendMessage("OnCollisionEnter", new Collision(bullet));
        // A second bullet after the split must not play the glass sound again or split the glass a
        // second time.
        glass.SendMessage("OnCollisionEnter", new Collision(bullet));
        Assert.Equal(new[] { "glass" }, sound.played.Select(c => c.name));
        // Shards are named "Triangle " plus an index, and every eighth one (0, 8, 16 and 24) is
        // sampled. The vertices checked belong to shard 8.
        GameObject[] shards = Enumerable.Range(0, 4).Select(i => GameObject.Find("Triangle " + i * 8)).ToArray();
        Assert.Equal(new[] { new Vector3(71, 0, 0), new Vector3(70, 0, 0), new Vector3(69, 0, 0) }, shards[1].GetComponent<MeshFilter>().mesh.vertices);
        Assert.All(shards, s => Assert.True(s.GetComponent<Rigidbody>().velocity.magnitude > 0 && s.GetComponent<BoxCollider>() && s.GetComponent<MeshRenderer>().material.name == "glass"));
        Assert.False(glass.GetComponent<MeshRenderer>().enabled);
        // The original pane is hidden at once and destroyed within 13 frames. The shards are gone
        // 110 frames after that.
        Frames(13);
        Assert.True(glass == null);
        Frames(110);
        Assert.All(shards, s => Assert.True(s == null));
    }

    [Fact]
    public void ForceSplitsTheGlassWithoutASound()
    {
        // Splitting by force makes the same shards as a bullet split but plays no sound.
        At(scene, "Glass").GetComponent<BrakeMesh>().brakeMeshByForce();
        Assert.NotNull(GameObject.Find("Triangle 24"));
        Assert.Empty(SingeltonBase<SoundManager>.Instance.GetComponent<AudioSource>().played);
    }

    [Fact]
    public void FlyCamPassesEachWaypointInTurnAndWrapsAround()
    {
        // The waypoint list includes the parent Waypoints transform as its first point, followed
        // by its two children.
        Assert.Equal(new[] { "Waypoints", "Waypoint1", "Waypoint2" }, WaypointCam.waypoints.Select(w => w.name));
        Transform cam = At(scene, "FlyCamera").transform;
        // The empty entry is a starting value so that passed.Last() always has an entry to compare
        // against. A waypoint is recorded only when it differs from the one recorded last, so
        // staying near a point is not counted twice.
        List<string> passed = new List<string> { "" };
        for (int i = 0; i < 900; i++)
        {
            Frames(1);
            Transform near = WaypointCam.waypoints.FirstOrDefault(w => (w.position - cam.position).magnitude < 10f);
            if (near && near.name != passed.Last())
                passed.Add(near.name);
        }
        // The fifth entry shows the camera returning to the first waypoint after the last one.
        Assert.Equal(new[] { "", "Waypoints", "Waypoint1", "Waypoint2", "Waypoints" }, passed.Take(5));
    }

    [Fact]
    public void BloodParticleCollisionIsLogged()
    {
        // Debug.Log writes through Console here, so the console is redirected to capture the
        // particle collision message. Standard output is then restored with AutoFlush, so later
        // output is not left buffered.
        var output = new System.IO.StringWriter();
        System.Console.SetOut(output);
        GameObject blood = At(scene, "ModeController").GetComponent<ModeController>().getBloodEffect(20f, Vector3.zero, false);
        blood.SendMessage("OnParticleCollision", new GameObject("Ground"));
        System.Console.SetOut(new System.IO.StreamWriter(System.Console.OpenStandardOutput()) { AutoFlush = true });
        Assert.Contains("Message ................", output.ToString());
    }
}
