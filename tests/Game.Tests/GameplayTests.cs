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

    public AnimalTests()
    {
        scene = Scenes.Gameplay(menu);
        Game.SetCurrentGameState(State.GAMEPLAY);
        Frames(1);
        first = At(scene, "Wave/Animal1").GetComponent<AnimalController>();
        second = At(scene, "Wave/Animal2").GetComponent<AnimalController>();
        radar = At(scene, "MiniMission").GetComponent<RadarController>();
    }

    void Shoot(AnimalController animal, string part, float damage)
    {
        RaycastHit hit = new RaycastHit { collider = At(animal.gameObject, part).GetComponent<Collider>(), point = new Vector3(1, 2, 3), distance = 20f };
        animal.HitByBullet(hit, damage, new Ray(Vector3.zero, Vector3.forward));
    }

    [Fact]
    public void AnimalStartsInItsWaveWithItsTreeRadarAndDamage()
    {
        Assert.Equal(first.Agent.avoidancePriority + 1, second.Agent.avoidancePriority);
        Assert.Same(At(scene, "Wave").GetComponent<EnemyWave>(), first.enemyWave);
        var variables = first.GetComponent<BehaviorTree>().variables;
        Assert.Equal(9, variables.Count);
        Assert.Equal(40f, variables["FieldOfViewDistance"]);
        Assert.Equal(new[] { first.gameObject, second.gameObject }, radar.enemies);
        Assert.Equal(50f, first.health.getCurrentHealth());
        Assert.Equal(6f, first.damage);
    }

    [Fact]
    public void AttackDamageFollowsTheMissionNumber()
    {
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
        Shoot(first, "Body", 20f);
        Assert.Equal(30f, first.health.getCurrentHealth());
        Assert.Equal(true, first.behaviourTree.variables["hasSeen"]);
        Assert.Equal(true, first.behaviourTree.variables["isHit"]);
        Assert.Equal(new Vector3(1, 2, 3), GameObject.Find("Blood(Clone)").transform.position);
        Assert.Equal(0, MissionManager.totalKills);

        Game.SetCurrentGameState(State.LASTBULLETANIMATION);
        Object.Destroy(GameObject.Find("Blood(Clone)"));
        Shoot(first, "Body", 20f);
        Assert.Null(GameObject.Find("Blood(Clone)"));
    }

    [Fact]
    public void HeadHitDoublesTheDamageAndCountsAHeadshotOnlyWhenItKillsBelowZero()
    {
        Shoot(first, "Head", 10f);
        Assert.Equal(30f, first.health.getCurrentHealth());
        Shoot(first, "Head", 15f);
        Assert.True(first.isDead);
        Assert.Equal(0, MissionManager.headShots);

        Shoot(second, "Head", 30f);
        Assert.Equal(1, MissionManager.headShots);
        Assert.True(menu.headShot.activeSelf);
        Assert.NotNull(GameObject.Find("HeadShotBlood(Clone)"));
    }

    [Fact]
    public void LethalHitKillsOnceAndTheBodyLeavesTheWaveAndGoes()
    {
        Shoot(first, "Body", 60f);
        Shoot(first, "Body", 60f);
        Assert.Equal(1, MissionManager.totalKills);
        Assert.Equal(0f, first.Agent.speed);
        Assert.All(first.GetComponentsInChildren<CapsuleCollider>(), c => Assert.False(c.enabled));
        Assert.Equal("death", first.soundSource.played.Single(c => c.name == "death").name);
        Assert.Equal(new[] { second.gameObject }, first.enemyWave.enemies);
        Assert.Equal(new[] { second.gameObject }, radar.enemies);
        Assert.Equal("Untagged", first.tag);
        Frames(95);
        Assert.True(first == null);

        second.HitByExplosion(100f);
        Assert.True(second.isDead);
        Assert.Equal(2, MissionManager.totalKills);
        Assert.Empty(radar.enemies);
    }

    [Fact]
    public void AttackPlaysItsSoundAfterTheWaitAndHurtsThePlayerOnItsSide()
    {
        second.Attack();
        Frames(70);
        Assert.DoesNotContain(second.soundSource.played, c => c.name == "attack");
        Frames(10);
        Assert.Contains(second.soundSource.played, c => c.name == "attack");

        vp_DamageHandler player = At(scene, "Player").GetComponent<vp_DamageHandler>();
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
    public void MoanAttackAndHitSoundsKeepTheirSharedSpacing()
    {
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
        string played = string.Join(",", first.soundSource.played.Concat(second.soundSource.played).Select(c => c.name));
        Assert.Equal("moan,attack,hit,attack", played);
    }
}

public class WorldTests : GameTest
{
    [Fact]
    public void BarrelMarkerSpawnsItsObjectInItsPlace()
    {
        GameObject prefab = Scenes.Node("Barrel", Scenes.Node("Prefabs", null, false));
        GameObject marker = Scenes.Node("Marker", null, false);
        marker.transform.position = new Vector3(4, 0, 9);
        marker.AddComponent<BarrelCreator>().Object_ = prefab;
        marker.SetActive(true);
        Frames(1);
        Assert.Equal(new Vector3(4, 0, 9), GameObject.Find("Barrel(Clone)").transform.position);
        Assert.False(marker.activeSelf);
    }

    [Fact]
    public void BarrelExplodesAfterTheWaitOrAtTheFourthHit()
    {
        foreach (int hits in new[] { 1, 4 })
        {
            GameObject root = Scenes.Node("Barrel", null, false);
            BarrelExploder barrel = root.AddComponent<BarrelExploder>();
            barrel.barrel = Scenes.Node("Body", root);
            barrel.fireParticle = Scenes.Node("Fire", root, false);
            barrel.cubeExplosion = Scenes.Node("Explosion", root, false);
            barrel.meshCollider = root.AddComponent<MeshCollider>();
            root.SetActive(true);
            for (int i = 1; i <= hits; i++)
                barrel.initExplosion(new Vector3(i, 0, 0));
            Assert.Equal(hits == 4, barrel.cubeExplosion.activeSelf);
            if (hits == 1)
            {
                Assert.True(barrel.fireParticle.activeSelf);
                Assert.Equal(new Vector3(1, 0, 0), barrel.fireParticle.transform.position);
                Frames(61);
                Assert.True(barrel.cubeExplosion.activeSelf);
            }
            Assert.False(barrel.barrel.activeSelf || barrel.fireParticle.activeSelf || barrel.meshCollider.enabled);
            Frames(140);
            Assert.True(root.activeSelf);
            Frames(12);
            Assert.False(root.activeSelf);
        }
    }

    BrakeMesh Glass()
    {
        GameObject glass = Scenes.Node("Glass", null, false);
        glass.transform.position = new Vector3(0, 1, 0);
        Mesh mesh = new Mesh();
        mesh.vertices = Enumerable.Range(0, 96).Select(i => new Vector3(i, 0, 0)).ToArray();
        mesh.normals = Enumerable.Repeat(Vector3.forward, 96).ToArray();
        mesh.uv = Enumerable.Repeat(new Vector2(0, 1), 96).ToArray();
        mesh.triangles = Enumerable.Range(0, 96).Reverse().ToArray();
        glass.AddComponent<MeshFilter>().mesh = mesh;
        glass.AddComponent<MeshRenderer>().material = new Material { name = "glass" };
        BrakeMesh brake = glass.AddComponent<BrakeMesh>();
        glass.SetActive(true);
        return brake;
    }

    [Fact]
    public void BulletSplitsTheGlassOnceIntoShardsThatFlyAndGo()
    {
        BrakeMesh glass = Glass();
        AudioSource sound = SingeltonBase<SoundManager>.Instance.GetComponent<AudioSource>();
        glass.SendMessage("OnCollisionEnter", new Collision(new GameObject("Stone")));
        Assert.Null(GameObject.Find("Triangle 0"));
        GameObject bullet = new GameObject("Bullet") { tag = "Bullet" };
        glass.SendMessage("OnCollisionEnter", new Collision(bullet));
        glass.SendMessage("OnCollisionEnter", new Collision(bullet));
        Assert.Equal(new[] { "glass" }, sound.played.Select(c => c.name));
        GameObject[] shards = Enumerable.Range(0, 4).Select(i => GameObject.Find("Triangle " + i * 8)).ToArray();
        Assert.Equal(new[] { new Vector3(71, 0, 0), new Vector3(70, 0, 0), new Vector3(69, 0, 0) }, shards[1].GetComponent<MeshFilter>().mesh.vertices);
        Assert.All(shards, s => Assert.True(s.GetComponent<Rigidbody>().velocity.magnitude > 0 && s.GetComponent<BoxCollider>() && s.GetComponent<MeshRenderer>().material.name == "glass"));
        Assert.False(glass.GetComponent<MeshRenderer>().enabled);
        Frames(13);
        Assert.True(glass == null);
        Frames(110);
        Assert.All(shards, s => Assert.True(s == null));
    }

    [Fact]
    public void ForceSplitsTheGlassWithoutASound()
    {
        BrakeMesh glass = Glass();
        glass.brakeMeshByForce();
        Assert.NotNull(GameObject.Find("Triangle 24"));
        Assert.Empty(SingeltonBase<SoundManager>.Instance.GetComponent<AudioSource>().played);
    }

    [Fact]
    public void FlyCamTurnsTowardEachWaypointInTurnAndWrapsAround()
    {
        GameObject path = Scenes.Node("Waypoints", null, false);
        path.AddComponent<WaypointCam>();
        Scenes.Node("A", path).transform.position = new Vector3(100, 0, 0);
        path.SetActive(true);
        Assert.Equal(new[] { "Waypoints", "A" }, WaypointCam.waypoints.Select(w => w.name));
        GameObject cam = Scenes.Node("Camera");
        cam.transform.position = new Vector3(0, 0, -5);
        cam.AddComponent<FlyCam>().rotateSpeed = 3f;
        float mostEast = 0f, mostWest = 0f;
        for (int i = 0; i < 900; i++)
        {
            Frames(1);
            mostEast = System.Math.Max(mostEast, cam.transform.forward.x);
            if (mostEast > 0.9f)
                mostWest = System.Math.Min(mostWest, cam.transform.forward.x);
        }
        Assert.True(mostEast > 0.9f && mostWest < -0.9f);
    }

    [Fact]
    public void BloodParticleCollisionIsLogged()
    {
        var output = new System.IO.StringWriter();
        System.Console.SetOut(output);
        Scenes.Node("Blood").AddComponent<BloodParticleCollision>().SendMessage("OnParticleCollision", new GameObject("Ground"));
        System.Console.SetOut(new System.IO.StreamWriter(System.Console.OpenStandardOutput()) { AutoFlush = true });
        Assert.Contains("Message ................", output.ToString());
    }
}
