/*
 * Scene tests for the world's scripts: enemies, spawning, traffic, props and the cutscene. Each
 * test builds its objects with the SceneTest helpers plus the two local builders below, advances
 * time with Host.Step, and checks animator flags, positions, bar fill amounts, log lines and
 * whether objects still exist. The gunman tests share one layout, with the gunman at z = 30 and
 * the player at the origin, so the distances in their time checks follow from that layout.
 */
using System.Linq;
using FluffyUnderware.Curvy.Controllers;
using UnityEngine;
using UnityEngine.AI;
using UnityStandardAssets.ImageEffects;
using Xunit;

public class WorldTests : SceneTest
{
    /// <summary>
    /// Builds an Enemy-tagged walker with an Animator, an AudioSource and a NavMeshAgent moving at
    /// 10 units per second, then adds the script under test last, after the parts it may look up.
    /// </summary>
    static T Walker<T>(string name, Vector3 at, float stoppingDistance) where T : MonoBehaviour, new()
    {
        var go = Make(name, "Enemy", at: at);
        go.AddComponent<Animator>();
        go.AddComponent<AudioSource>();
        var agent = go.AddComponent<NavMeshAgent>();
        agent.speed = 10f;
        agent.stoppingDistance = stoppingDistance;
        return go.AddComponent<T>();
    }

    /// <summary>
    /// The gunman starts 30 units from the player with a trigger sphere, and its pistol starts
    /// hidden. The pistol's child order is relied on: Muzzle is child 0 and Flash is child 1.
    /// </summary>
    CharacterCall Gunman(HealthStaminaHandler bars)
    {
        var gunman = Walker<CharacterCall>("Gunman", new Vector3(0f, 0f, 30f), 5f);
        gunman.gameObject.AddComponent<SphereCollider>().isTrigger = true;
        gunman.Pistol = Make("Pistol", parent: gunman.gameObject, active: false, at: new Vector3(0f, 0f, 30f));
        Make("Muzzle", parent: gunman.Pistol, at: new Vector3(0f, 0f, 30f));
        Make("Flash", parent: gunman.Pistol, active: false);
        return gunman;
    }

    [Fact]
    public void Gunman_chases_fires_and_dies_on_the_second_call()
    {
        var bars = Bars();
        bars.HealthBar.fillAmount = 0.5f;
        // Disabling the handler stops its own per-frame updates, so HealthBar changes here are the
        // ones the test watches.
        bars.enabled = false;
        var gunman = Gunman(bars);
        Host.Step(0.02f);
        // Time runs only after GoTrue. With speed 10 and stopping distance 5, the gunman needs 25
        // units, or 2.5 seconds, to reach the player.
        gunman.GoTrue();
        Host.Step(1f);
        Assert.True(gunman.GetComponent<Animator>().GetBool("Run"));
        Assert.False(gunman.Pistol.activeSelf);
        // After one second it has covered about 10 of those units, so z is below 25 and the pistol
        // is still hidden.
        Assert.True(gunman.transform.position.z < 25f);
        Host.Step(2f);
        Assert.True(gunman.Pistol.activeSelf && gunman.GetComponent<Animator>().GetBool("GunFire"));
        Assert.True(bars.HealthBar.fillAmount < 0.5f);
        var health = bars.HealthBar.fillAmount;
        // The test expects no second hit within the next 0.9 seconds, so health may drop by less
        // than 0.001.
        Host.Step(0.9f);
        Assert.True(health - bars.HealthBar.fillAmount < 0.001f);

        gunman.InstantiateMuzleFlash();
        // Child 1 is the Flash object made in Gunman, not the Muzzle.
        var flash = gunman.Pistol.transform.GetChild(1).gameObject;
        Assert.True(flash.activeSelf && gunman.GetComponent<AudioSource>().isPlaying);
        Host.Step(0.5f);
        Assert.False(flash.activeSelf);

        // Moving the player 100 units away makes the gunman put the pistol away and run again.
        bars.Player.transform.position = new Vector3(0f, 0f, 100f);
        Host.Step(0.02f);
        Assert.False(gunman.Pistol.activeSelf);
        Assert.True(Playing(gunman.gameObject, "Running"));
        gunman.GoTrue();
        Assert.True(Playing(gunman.gameObject, "Death"));
        // Bars() starts Stars at 0.5, so the kill is expected to add about 0.04.
        Assert.Equal(0.54f, bars.Stars.fillAmount, 2);
        var at = gunman.transform.position;
        Host.Step(0.5f);
        Assert.True(Playing(gunman.gameObject, "Death"));
        Assert.Equal(at, gunman.transform.position);
        Host.Step(1.5f);
        // A destroyed GameObject compares as false through Unity's bool conversion, so this checks
        // that it is gone.
        Assert.False(gunman.gameObject);
    }

    [Fact]
    public void Gunman_leaves_thirty_seconds_after_reaching_the_player_or_five_after_touching()
    {
        var bars = Bars();
        var gunman = Gunman(bars);
        Host.Step(0.02f);
        gunman.GoTrue();
        // GoTrue comes before the 31 seconds. Reaching the player takes 2.5 seconds, so 30 seconds
        // later gives 32.5, which falls between 31 and 33.
        Host.Step(31f);
        Assert.True(gunman.gameObject);
        Host.Step(2f);
        Assert.False(gunman.gameObject);

        var other = Gunman(bars);
        // This puts the second gunman 0.5 units from the player at the origin, so its trigger
        // touches the player at once. It then has to be muted and gone within five seconds.
        other.transform.position = new Vector3(0.5f, 0f, 0f);
        Host.Step(0.02f);
        Assert.True(other.GetComponent<AudioSource>().mute);
        Host.Step(5f);
        Assert.False(other.gameObject);
    }

    [Fact]
    public void Ranged_enemy_fires_near_walks_at_middle_range_and_idles_far()
    {
        var bars = Bars();
        bars.HealthBar.fillAmount = 0.5f;
        bars.enabled = false;
        var enemy = Target("Enemy", new Vector3(0f, 0f, 20f)).gameObject;
        var script = enemy.AddComponent<EnemyFiringScript>();
        script.Speed = 5f;
        script.Gun = Make("Gun", parent: enemy);
        script.Gun.AddComponent<AudioSource>();
        script.Gun.AddComponent<EnemyGunScript>();
        var animator = enemy.GetComponent<Animator>();
        // The enemy stands 20 units from the player, which is the firing range. Yaw 180 means it
        // faces down z toward the origin.
        Host.Step(1.1f);
        Assert.True(animator.GetBool("Fire"));
        Assert.True(bars.HealthBar.fillAmount < 0.5f);
        Assert.True(script.Gun.GetComponent<AudioSource>().isPlaying);
        Assert.DoesNotContain(Host.Log, l => l.StartsWith("Error"));
        Assert.Equal(180f, enemy.transform.eulerAngles.y, 1);
        var health = bars.HealthBar.fillAmount;
        Host.Step(0.5f);
        // Half a second later no second shot has landed.
        Assert.Equal(health, bars.HealthBar.fillAmount);

        // Once Die is set, the script has to leave Fire off.
        animator.SetBool("Fire", false);
        animator.SetBool("Die", true);
        Host.Step(0.1f);
        Assert.False(animator.GetBool("Fire"));

        // At 50 units the enemy walks. One second at Speed 5 takes x from 50 to 45, and yaw 270
        // faces it along -x toward the player.
        enemy.transform.position = new Vector3(50f, 0f, 0f);
        Host.Step(1f);
        Assert.True(animator.GetBool("Walk"));
        Assert.Equal(45f, enemy.transform.position.x, 2);
        Assert.Equal(270f, enemy.transform.eulerAngles.y, 1);

        // At 90 units it neither walks nor fires, and it does not move.
        enemy.transform.position = new Vector3(90f, 0f, 0f);
        Host.Step(1f);
        Assert.False(animator.GetBool("Walk") || animator.GetBool("Fire"));
        Assert.Equal(90f, enemy.transform.position.x);
    }

    [Fact]
    public void Robot_chases_transforms_and_leaves_its_first_child()
    {
        Bars();
        // This walker stops at 3 units from the player, 17 units away, and must be closer than 15
        // units after one second.
        var robot = Walker<EnemyRobotScript>("Robot", new Vector3(0f, 0f, 20f), 3f);
        // Mech is child 0, the one the robot is expected to detach and activate when it goes. Car
        // is child 1.
        var mech = Make("Mech", parent: robot.gameObject, active: false);
        Make("Car", parent: robot.gameObject);
        Host.Step(1f);
        Assert.True(robot.transform.position.z < 15f);
        Host.Step(0.8f);
        Assert.True(Playing(robot.gameObject, "Transform") && robot.GetComponent<AudioSource>().isPlaying);
        Host.Step(1f);
        Assert.False(robot.gameObject);
        Assert.True(mech && mech.activeSelf && mech.transform.parent == null);
    }

    [Fact]
    public void Enemy_wears_one_of_its_three_textures()
    {
        var skin = With<EnemyTextures>("Enemy");
        skin.mesh = With<SkinnedMeshRenderer>("Mesh");
        // All three textures are distinct objects, so Contains checks that the one chosen came
        // from this array.
        skin.textures = new[] { new Texture(), new Texture(), new Texture() };
        Host.Step(0.02f);
        Assert.Contains(skin.mesh.material.mainTexture, skin.textures);
    }

    [Fact]
    public void Spawner_places_robots_and_during_destruction_police_cars()
    {
        var spawner = With<GettingSpawnPoints>("Spawner");
        spawner.gameObject.AddComponent<Animator>();
        var robot = Make("EnemyRobot", "EnemyRobots", active: false);
        var police = Make("PoliceCar", "PoliceCar", active: false);
        police.AddComponent<DisablePoliceCars>();
        spawner.EnemyObjects = new[] { robot };
        spawner.PoliceCars = new[] { police };
        // One robot spawn point is at x = 10. The seven police points are spaced 10 units apart
        // along z, and each can be disabled by a police car.
        Make("RobotPoint", "EnemySpawnPoint", at: new Vector3(10f, 0f, 0f)).AddComponent<SphereCollider>();
        var points = Enumerable.Range(1, 7).Select(i => Make("Point", "PoliceSpawnPoints", at: new Vector3(0f, 0f, 10f * i))).ToList();
        points.ForEach(p => { p.AddComponent<SphereCollider>(); p.AddComponent<DisablePoliceSpawnPoint>(); });
        Host.Step(0.02f);
        // Robots and police cars are expected only once DestructionStarted is true, which is set
        // after the first frame.
        GettingSpawnPoints.DestructionStarted = true;
        Host.Step(5f);
        var robots = GameObject.FindGameObjectsWithTag("EnemyRobots");
        Assert.Equal(new Vector3(10f, 0f, 0f), robots.Single().transform.position);
        // Holding J while a robot exists must not add a second one.
        Host.Hold(KeyCode.J);
        Host.Step(0.02f);
        Assert.Single(GameObject.FindGameObjectsWithTag("EnemyRobots"));

        Host.Step(5f);
        // Five cars are placed across seven points, yet every point ends up inactive. Fifteen
        // seconds later the points come back, and after fifteen more the cars are gone.
        Assert.Equal(5, GameObject.FindGameObjectsWithTag("PoliceCar").Length);
        Assert.All(points, p => Assert.False(p.activeSelf));
        Host.Step(15f);
        Assert.All(points, p => Assert.True(p.activeSelf));
        Host.Step(15f);
        Assert.Empty(GameObject.FindGameObjectsWithTag("PoliceCar"));

        Object.Destroy(robots[0]);
        Host.Step(0.02f);
        // Once the robot is gone, J is released and held again so it reads as a new press. That
        // press must spawn exactly one robot.
        Host.Release(KeyCode.J);
        Host.Hold(KeyCode.J);
        Host.Step(0.02f);
        Assert.Single(GameObject.FindGameObjectsWithTag("EnemyRobots"));
    }

    [Fact]
    public void Traffic_stops_for_the_player_and_other_cars()
    {
        // At Speed 5, half a second moves the car 2.5 units, from z = -3 to -0.5, so the spline
        // controller drives it along z here.
        var car = With<SplineController>("Car", at: new Vector3(0f, 0f, -3f));
        car.Speed = 5f;
        var stop = Make("Stop", parent: car.gameObject, at: new Vector3(0f, 0f, -3f));
        stop.AddComponent<CarStopHandler>();
        stop.AddComponent<BoxCollider>().isTrigger = true;
        var player = Make("Player", "Player", at: new Vector3(0f, 0f, 20f));
        player.AddComponent<SphereCollider>();
        Host.Step(0.5f);
        Assert.Equal(-0.5f, car.transform.position.z, 2);
        // With the player at the origin, inside the child Stop trigger, the car stops. Moving the
        // player away restores the Speed of 5.
        player.transform.position = default;
        Host.Step(0.1f);
        Assert.Equal(0f, car.Speed);
        player.transform.position = new Vector3(0f, 0f, 20f);
        Host.Step(0.02f);
        Assert.Equal(5f, car.Speed);

        var bus = With<SplineController>("Bus", at: new Vector3(50f, 0f, 0f));
        var front = Make("Front", parent: bus.gameObject, at: new Vector3(50f, 0f, 0f));
        front.AddComponent<TrafficController>();
        front.AddComponent<BoxCollider>().isTrigger = true;
        // The bus controller is disabled so the bus stays where it is while only its Speed value
        // is read.
        bus.enabled = false;
        var other = Make("Van", "traffic", at: new Vector3(50f, 0f, 0.5f));
        other.AddComponent<SphereCollider>();
        bus.Speed = 5f;
        Host.Step(0.02f);
        Assert.Equal(0f, bus.Speed);
        other.transform.position = new Vector3(80f, 0f, 0f);
        // After the van leaves, Speed stays 0 through 1.9 seconds and is back to 5 by 2.1 seconds.
        // The resume delay lies between these.
        Host.Step(1.9f);
        Assert.Equal(0f, bus.Speed);
        Host.Step(0.2f);
        Assert.Equal(5f, bus.Speed);
        other.transform.position = new Vector3(50f, 0f, 0.5f);
        Host.Step(0.02f);
        other.transform.position = new Vector3(80f, 0f, 0f);
        Host.Step(1f);
        // The van left 1 second earlier. After 1.5 seconds more, 2.5 seconds in all, the delay has
        // passed, so the zero Speed comes from the player in the front trigger.
        player.transform.position = new Vector3(50f, 0f, 0f);
        Host.Step(1.5f);
        Assert.Equal(0f, bus.Speed);
    }

    [Fact]
    public void Punched_traffic_car_logs_the_hit_and_five_seconds_later()
    {
        var car = With<PuchEffect>("TrafficCar");
        car.PunchEffectHandler();
        // The log texts are checked exactly as the script writes them, spelling included.
        Assert.Equal("Traffice Car Hitted", Host.Log.Last());
        // The second line must show up between 4.9 and 5.0 seconds after the punch.
        Host.Step(4.9f);
        Assert.DoesNotContain("Enabled Called", Host.Log);
        Host.Step(0.1f);
        Assert.Equal("Enabled Called", Host.Log.Last());
    }

    [Fact]
    public void Marker_shows_only_near_the_player()
    {
        var marker = With<DISTANCECALCULATION>("Marker", at: new Vector3(0f, 0f, 10f));
        marker.distance = 5f;
        var arrow = Make("Arrow", parent: marker.gameObject);
        var player = Make("Player", "Player");
        // With the player at the origin the marker is 10 units away, more than its distance of 5,
        // so the arrow hides. At z = 6 the gap is 4, and it shows.
        Host.Step(0.02f);
        Assert.False(arrow.activeSelf);
        player.transform.position = new Vector3(0f, 0f, 6f);
        Host.Step(0.02f);
        Assert.True(arrow.activeSelf);
    }

    [Fact]
    public void Street_light_falls_and_a_seen_object_drops_its_box()
    {
        var light = With<StreetLightsScript>("Light");
        light.gameObject.AddComponent<SphereCollider>();
        var body = light.gameObject.AddComponent<Rigidbody>();
        body.isKinematic = true;
        // Both default spheres have radius 0.5, so a car 0.8 units away overlaps the light.
        With<SphereCollider>("Car", at: new Vector3(0.8f, 0f, 0f));
        Host.Step(0.02f);
        Assert.False(body.isKinematic);

        var seen = With<VisibleInvisibleScript>("Building", at: new Vector3(50f, 0f, 0f));
        var box = seen.gameObject.AddComponent<BoxCollider>();
        // OnBecameVisible is sent by hand because no camera is set up in this test.
        seen.SendMessage("OnBecameVisible");
        Assert.False(box.enabled);
    }

    [Fact]
    public void Cutscene_flashes_blurs_slows_and_loads()
    {
        var scene = With<CutSceneHandler>("CutScene");
        scene.loading = Make("Loading", active: false);
        scene.flash = Make("Flash", active: false);
        scene.flash.AddComponent<SplineController>();
        scene.cam = Make("Camera");
        var blur = scene.cam.AddComponent<MotionBlur>();
        blur.enabled = false;
        var sound = scene.cam.AddComponent<AudioSource>();
        scene.enemies = new[] { Target("Enemy", default).gameObject };
        // Elapsed times add up as follows: the flash shows by 4.04 s. At 10.04 s blur is on and
        // time runs at half speed. By 20.04 s speed is normal again. Blur is off by 22.04 s, and
        // at 23.54 s the sound is off and loading shows.
        Host.Step(4.04f);
        Assert.True(scene.flash.activeSelf);
        Host.Step(6f);
        Assert.True(blur.enabled);
        Assert.Equal(0.5f, Time.timeScale);
        Host.Step(10f);
        Assert.Equal(1f, Time.timeScale);
        Host.Step(2f);
        Assert.False(blur.enabled);
        Assert.True(sound.enabled);
        Host.Step(1.5f);
        Assert.False(sound.enabled);
        Assert.True(scene.loading.activeSelf);

        // Ending the flash knocks down each listed enemy and stops the flash's spline controller.
        scene.OnFlashEnd();
        Assert.True(Playing(scene.enemies[0], "Knockdown"));
        Assert.False(scene.flash.GetComponent<SplineController>().enabled);
    }
}
