/*
 * Checks the gun, kick, punch, panther, fireball and car-wreck behaviour in a simulated scene.
 * Each test builds its objects with the SceneTest helpers, moves simulated time with Host.Step,
 * presses keys with Host.Hold and Host.Release, and then asserts on active flags, HP, bar fill
 * amounts and static flags of the game classes. Weapons fills the four fields below and must run
 * before Aim or any test that uses them. Colliders are spheres, so a target whose centre lies on
 * the aim line is hit.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class AttackTests : SceneTest
{
    /// <summary>
    /// The four fields below are set only by Weapons and stay null in tests that never call it.
    /// </summary>
    HealthStaminaHandler bars;
    FireManagerScript fire;
    bulletInstantiation gun;
    /// <summary>
    /// One inactive prefab shared by all four gun slots, so each shot is a clone of it.
    /// </summary>
    GameObject bullet;

    // The fire manager as the game scene holds it: two cameras, the gun buttons, four guns.
    void Weapons()
    {
        // The fire manager's Player comes from the same helper that owns the health, stars and exp
        // bars that the shooting tests read.
        bars = Bars();
        fire = With<FireManagerScript>("FireManager");
        // The gun starts disabled because the aim-mode test expects ShootStart to turn it on and
        // ShootEnd to turn it off again.
        gun = fire.gameObject.AddComponent<bulletInstantiation>();
        gun.enabled = false;
        fire.Player = bars.Player;
        fire.NormalCam = Make("NormalCam");
        // The fire camera sits at height 2, the same as the spawner, so looking straight ahead
        // along z lines up with targets placed at (0, 2, z).
        fire.FireCam = Make("FireCam", active: false, at: new Vector3(0f, 2f, 0f));
        fire.FireCam.AddComponent<Camera>();
        fire.Cube2 = Make("Cube2", active: false);
        // Five sprites for four guns: slot 0 is the punch icon and slot n + 1 belongs to gun n, as
        // the gun-changer test shows.
        fire.Guns = Enumerable.Range(0, 5).Select(i => new Sprite()).ToArray();
        fire.fireButton1 = Make("Fire1", active: false);
        fire.fireButton2 = Make("Fire2", active: false);
        fire.PunchButton = Make("Punch");
        fire.GunChangerButton = With<Button>("Changer");
        fire.GunChangerButton.gameObject.AddComponent<Image>();
        fire.GunsObjects = Enumerable.Range(0, 4).Select(i => Make("Gun" + i, active: false)).ToArray();
        bullet = Make("Bullet", active: false);
        bullet.AddComponent<Rigidbody>();
        // Rates of 0.5 s mean that a held fire button gives a second hit 0.52 s after the first,
        // as the fire-button test expects.
        gun.bullet = new[] { bullet, bullet, bullet, bullet };
        gun.fireRate = new[] { 0.5f, 0.5f, 0.5f, 0.5f };
        gun.spawner = Make("Spawner", at: new Vector3(0f, 2f, 0f));
        gun.crosshairImage = new Texture2D(32, 32);
        gun.FireCamera = fire.FireCam;
        gun.heli = Make("Heli", active: false);
        // One frame runs the new components once before any test drives them.
        Host.Step(0.02f);
    }

    // Aims the fire camera at a target straight ahead and opens aim mode.
    void Aim(float distance = 20f)
    {
        // ShootStart switches to the fire camera. LookAt from (0, 2, 0) toward (0, 2, distance)
        // makes its forward exactly +z. The default of 20 matches the targets the tests place at z
        // = 20.
        fire.ShootStart();
        fire.FireCam.transform.LookAt(new Vector3(0f, 2f, distance));
        Host.Step(0.02f);
    }

    /// <summary>
    /// A car counts as burning while its FireParticles object is active, because the setup below
    /// leaves it inactive.
    /// </summary>
    static bool Burning(carSplittingScript car) => car.FireParticles.activeSelf;

    static carSplittingScript Car(string tag, Vector3 at)
    {
        var car = With<carSplittingScript>("Car", tag, at);
        // The default SphereCollider radius is 0.5, so a shot along z at the car's height meets
        // it.
        car.gameObject.AddComponent<SphereCollider>();
        car.FireParticles = Make("Fire", active: false);
        // The body carries a Renderer so the wreck test can read its material colour.
        car.MeshToChange = With<Renderer>("Body").gameObject;
        return car;
    }

    [Fact]
    public void Gun_changer_cycles_punch_and_four_guns()
    {
        Weapons();
        var image = fire.GunChangerButton.GetComponent<Image>();
        fire.GunChanger();
        Assert.Equal(0, FireManagerScript.currentGun);
        Assert.Same(fire.Guns[1], image.sprite);
        Assert.True(fire.fireButton1.activeSelf && fire.fireButton2.activeSelf && !fire.PunchButton.activeSelf);
        Assert.Equal(new[] { true, false, false, false }, fire.GunsObjects.Select(g => g.activeSelf));
        fire.GunChanger();
        fire.GunChanger();
        fire.GunChanger();
        Assert.Equal(3, FireManagerScript.currentGun);
        Assert.Equal(new[] { false, false, false, true }, fire.GunsObjects.Select(g => g.activeSelf));
        fire.GunChanger();
        Assert.Same(fire.Guns[0], image.sprite);
        Assert.True(fire.PunchButton.activeSelf && !fire.fireButton1.activeSelf);
        Assert.All(fire.GunsObjects, g => Assert.False(g.activeSelf));
    }

    [Fact]
    public void Aim_mode_switches_cameras_and_the_gun()
    {
        Weapons();
        fire.ShootStart();
        Assert.True(fire.FireCam.activeSelf && !fire.NormalCam.activeSelf && gun.enabled);
        Assert.True(FireManagerScript.StartShooting);
        fire.ShootEnd();
        Assert.True(!fire.FireCam.activeSelf && fire.NormalCam.activeSelf && !gun.enabled);
        Assert.True(FireManagerScript.AnimationEnd);
        Assert.Equal(90f, bars.Player.transform.eulerAngles.y, 2);
    }

    [Fact]
    public void Kick_plays_shows_Cube2_and_lasts_two_seconds()
    {
        Weapons();
        fire.Kick();
        Assert.True(Playing(bars.Player, "Kick") && fire.Cube2.activeSelf && FireManagerScript.ShouldKick);
        Host.Step(2f);
        Assert.False(FireManagerScript.ShouldKick);
        bars.Player.GetComponent<Animator>().Play("Idle");
        Host.Hold(KeyCode.Alpha5);
        Host.Step(0.02f);
        Assert.True(Playing(bars.Player, "Kick"));

        var zone = With<hittingScript>("KickZone", at: new Vector3(10f, 0f, 0f));
        zone.gameObject.AddComponent<SphereCollider>().isTrigger = true;
        zone.Kick = Make("KickControl", active: false);
        var enemy = Target("Enemy", new Vector3(10f, 0f, 0f));
        Host.Step(0.02f);
        Assert.True(zone.Kick.activeSelf);
        enemy.transform.position = new Vector3(20f, 0f, 0f);
        Host.Step(0.02f);
        Assert.False(zone.Kick.activeSelf);
    }

    [Fact]
    public void F_key_fires_bullets_and_hurts_an_enemy_at_most_every_two_seconds()
    {
        Weapons();
        var enemy = Target("Enemy", new Vector3(0f, 2f, 20f));
        Aim();
        Host.Hold(KeyCode.F);
        Host.Step(0.02f);
        var shot = Object.FindObjectsOfType(typeof(Rigidbody)).Cast<Rigidbody>().Single();
        Assert.True(shot.velocity.z > 399f);
        Host.Step(1.5f);
        Assert.Equal(80f, enemy.HP);
        Host.Step(0.6f);
        Assert.Equal(60f, enemy.HP);
        Host.Step(1f);
        Assert.False(shot.gameObject);
    }

    [Fact]
    public void F_key_kills_pedestrians_and_police_and_raises_the_stars()
    {
        Weapons();
        var walker = Target("Pedestrians", new Vector3(0f, 2f, 20f)).gameObject;
        walker.AddComponent<PadestrianHandler>();
        var officer = Target("PoliceOfficer", new Vector3(0f, 2f, 40f)).gameObject;
        Aim();
        Host.Hold(KeyCode.F);
        Host.Step(0.02f);
        Host.Release(KeyCode.F);
        Assert.True(Playing(walker, "Death"));
        Assert.Equal(0.54f, bars.Stars.fillAmount, 2);
        Host.Step(3f);
        Assert.False(walker);
        Host.Hold(KeyCode.F);
        Host.Step(0.02f);
        Assert.True(Playing(officer, "Death"));
        Assert.Equal(0.55f, bars.Stars.fillAmount, 2);
        Host.Step(3f);
        Assert.False(officer);
    }

    [Fact]
    public void Fire_button_hurts_each_shot_burns_cars_and_drains_exp()
    {
        Weapons();
        fire.GunChanger();
        fire.GunChanger();
        var enemy = Target("Enemy", new Vector3(0f, 2f, 20f));
        Aim();
        gun.FireFunction();
        Host.Step(0.02f);
        Assert.True(GettingSpawnPoints.DestructionStarted);
        Assert.Equal(80f, enemy.HP);
        Assert.Equal(0.54f, bars.Stars.fillAmount, 2);
        Assert.Equal(1f - 5f * 0.02f, bars.ExpBar.fillAmount, 3);
        Host.Step(0.52f);
        Assert.Equal(60f, enemy.HP);

        // The enemy is moved off the aim line so that the car, not the enemy, takes the next half
        // second of shots.
        enemy.transform.position = new Vector3(50f, 0f, 0f);
        var car = Car("Destroyable", new Vector3(0f, 2f, 20f));
        Host.Step(0.5f);
        gun.StopFire();
        Host.Step(1f);
        Assert.True(Burning(car));
        Assert.Equal(60f, enemy.HP);
        // Moved to z = 10, the enemy is nearer than the car. Holding F for 1.5 s then costs it
        // only one hit (60 to 40), because the F-key limit applies.
        enemy.transform.position = new Vector3(0f, 2f, 10f);
        Host.Hold(KeyCode.F);
        Host.Step(1.5f);
        Assert.Equal(40f, enemy.HP);
    }

    [Fact]
    public void Robot_punch_knocks_out_an_enemy_and_burns_a_car()
    {
        var fist = With<robotpunchattack>("Fist");
        fist.gameObject.AddComponent<SphereCollider>();
        var enemy = Target("Enemy", new Vector3(0.5f, 0f, 0f));
        var car = Car("Destroyable", new Vector3(-0.5f, 0f, 0f));
        Host.Step(1.1f);
        Assert.False(enemy.gameObject);
        Assert.True(Burning(car));
    }

    [Fact]
    public void Panther_hurts_enemies_burns_cars_and_kills_pedestrians_while_attacking()
    {
        var panther = With<DogAttackHandler>("Panther");
        panther.gameObject.AddComponent<SphereCollider>().isTrigger = true;
        var enemy = Target("Enemy", new Vector3(0.5f, 0f, 0f));
        var car = Car("Destroyable", new Vector3(0f, 0f, 20f));
        Make("Door", parent: car.gameObject, at: new Vector3(-0.5f, 0f, 0f)).AddComponent<SphereCollider>();
        var walker = Target("Pedestrians", new Vector3(0f, 0.5f, 0f)).gameObject;
        walker.AddComponent<PadestrianHandler>();
        Host.Step(1.1f);
        Assert.False(enemy.gameObject);
        Assert.True(Burning(car));
        Assert.False(Playing(walker, "Death"));

        // Taking the walker out of reach for one frame and back after setting the flag gives a
        // fresh contact. The walker is then removed within 3.02 s.
        walker.transform.position = new Vector3(0f, 5f, 0f);
        Host.Step(0.02f);
        MoveBehaviour.pantherattack = true;
        walker.transform.position = new Vector3(0f, 0.5f, 0f);
        Host.Step(3.02f);
        Assert.False(walker);
    }

    [Fact]
    public void Fireball_flies_forward_and_goes_on_an_enemy_or_after_six_seconds()
    {
        Make("SpawnPoint", "FireballSpawnPoint").transform.eulerAngles = new Vector3(0f, 90f, 0f);
        var ball = Make("Fireball", active: false);
        ball.AddComponent<Rigidbody>();
        ball.AddComponent<SphereCollider>().isTrigger = true;
        ball.AddComponent<ThrowAttackHandler>().speed = 10f;
        var stray = Object.Instantiate(ball, Vector3.forward * 100f, Quaternion.identity);
        var hit = Object.Instantiate(ball, default, Quaternion.identity);
        Target("Enemy", new Vector3(5f, 0f, 0f));
        Host.Step(0.5f);
        Assert.True(stray.transform.position.x > 4.9f);
        Assert.False(hit);
        Host.Step(5.4f);
        Assert.True(stray);
        Host.Step(0.2f);
        Assert.False(stray);
    }

    [Fact]
    public void A_split_car_burns_explodes_turns_black_and_goes()
    {
        var car = Car("Destroyable", default);
        car.ExploisionEffect = Make("Explosion", active: false);
        car.SplitCar();
        Host.Step(1f);
        Assert.True(Burning(car));
        Host.Step(3f);
        Assert.False(Burning(car));
        Assert.True(car.ExploisionEffect.activeSelf);
        Assert.Equal(Color.black, car.MeshToChange.GetComponent<Renderer>().material.color);
        Host.Step(3.9f);
        Assert.True(car.gameObject);
        Host.Step(0.1f);
        Assert.False(car.gameObject);
    }

    [Fact]
    public void Car_runs_over_a_pedestrian()
    {
        With<TriggerPedestrians>("Car").gameObject.AddComponent<BoxCollider>();
        var walker = Target("Pedestrians", new Vector3(0f, 0f, 1f)).gameObject;
        Host.Step(0.02f);
        Assert.True(Playing(walker, "Death"));
        Host.Step(3f);
        Assert.False(walker);
    }
}
