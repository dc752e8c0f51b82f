// The example: does the engine's part of starting the game's two scenes on the stand-in in stubs/
// (it builds the objects the scenes hold and runs frames), and prints what the scripts change.
using System;
using FluffyUnderware.Curvy.Controllers;
using UnityEngine;
using UnityEngine.UI;

static class Program
{
    static GameObject Make(string name, string tag = "Untagged", GameObject parent = null, bool active = true)
    {
        var go = new GameObject(name) { tag = tag };
        go.transform.parent = parent?.transform;
        go.SetActive(active);
        return go;
    }

    static T With<T>(string name, string tag = "Untagged") where T : Component, new() => Make(name, tag).AddComponent<T>();

    static void Main()
    {
        Host.Reset();
        With<AudioSource>("Main Camera", "MainCamera").gameObject.AddComponent<Camera>();

        // The character picker, as the menu scene holds it: the cards, their lock and price children.
        var cards = new GameObject[3];
        var properties = new GameObject[3];
        for (int i = 0; i < 3; i++)
        {
            cards[i] = Make("Character" + i);
            properties[i] = Make("Card" + i);
            for (int j = 0; j < 3; j++) Make("Lock" + j, parent: properties[i]);
        }
        var pickerObject = Make("CharacterSelection", active: false);
        var picker = pickerObject.AddComponent<CharacterSelectionHandler>();
        picker.characters = cards;
        picker.characterProperties = properties;
        picker.levelScreen = Make("LevelScreen", active: false);
        picker.nextButton = Make("NextButton");
        picker.lowCoins = Make("LowCoins", active: false);
        picker.coins = With<Text>("Coins").gameObject;
        picker.mainMenu = Make("MainMenu");
        picker.characterPreview = Make("CharacterPreview");
        PlayerPrefs.SetInt("CurrentCash", 200);
        pickerObject.SetActive(true);
        Host.Step(0.1f);
        Console.WriteLine($"Picker: cash {picker.coins.GetComponent<Text>().text}, character 0 shown: {cards[0].activeSelf}");
        picker.OnButton("Next");
        Console.WriteLine($"Picked character {StaticClass.characterIndex}; level screen open: {picker.levelScreen.activeSelf}");

        // The game scene.
        Host.Reset();
        var health = With<HealthStaminaHandler>("HealthHandler", "HealthHandler");
        health.HealthBar = With<Image>("HealthBar");
        health.StaminaBar = With<Image>("StaminaBar");
        health.ExpBar = With<Image>("ExpBar");
        health.Stars = With<Image>("Stars");
        health.Stars.fillAmount = 0f;
        health.GameOverPanel = Make("GameOverPanel", active: false);

        var player = Make("Player", "Player");
        player.AddComponent<Animator>();
        player.AddComponent<SphereCollider>();
        health.Player = player;
        health.PlayerCar = Make("PlayerCar");
        health.PlayerCar.AddComponent<Animator>();
        AnimatorPlayerScript.RobotActive = true;

        var look = With<GameCharacterSelector>("CharacterSelector");
        look.robotMesh = With<SkinnedMeshRenderer>("RobotMesh").gameObject;
        look.heliMaterial = new Material();
        look.robots = new Texture[] { new Texture2D(64, 64) { name = "Robot1" }, new Texture2D(64, 64), new Texture2D(64, 64) };
        look.balls = new Texture[] { new Texture2D(64, 64) { name = "Ball1" }, new Texture2D(64, 64), new Texture2D(64, 64) };

        var fireObject = Make("FireManager");
        var fire = fireObject.AddComponent<FireManagerScript>();
        var gun = fireObject.AddComponent<bulletInstantiation>();
        gun.enabled = false;
        fire.Player = player;
        fire.NormalCam = Make("NormalCam");
        fire.FireCam = Make("FireCam", active: false);
        var fireCamera = fire.FireCam.AddComponent<Camera>();
        fire.FireCam.transform.position = new Vector3(0f, 2f, 0f);
        fire.Cube2 = Make("Cube2", active: false);
        fire.Guns = new Sprite[] { new Sprite(), new Sprite(), new Sprite(), new Sprite(), new Sprite() };
        fire.fireButton1 = Make("FireButton1", active: false);
        fire.fireButton2 = Make("FireButton2", active: false);
        fire.PunchButton = Make("PunchButton");
        fire.GunChangerButton = With<Button>("GunChanger");
        fire.GunChangerButton.gameObject.AddComponent<Image>();
        fire.GunsObjects = new[] { Make("Gun0"), Make("Gun1"), Make("Gun2"), Make("Gun3") };
        var bullet = Make("Bullet", active: false);
        bullet.AddComponent<Rigidbody>();
        gun.bullet = new[] { bullet, bullet, bullet, bullet };
        gun.fireRate = new[] { 0.5f, 0.3f, 0.2f, 0.1f };
        gun.spawner = Make("Spawner");
        gun.crosshairImage = new Texture2D(32, 32);
        gun.FireCamera = fire.FireCam;
        gun.heli = Make("Heli", active: false);

        var enemy = Make("Enemy", "Enemy");
        enemy.transform.position = new Vector3(0f, 2f, 20f);
        enemy.AddComponent<SphereCollider>();
        enemy.AddComponent<Animator>();
        var enemyFire = enemy.AddComponent<EnemyFiringScript>();
        var hp = enemy.AddComponent<DamageManagerCSharp>();
        hp.hitsound = new AudioClip[0];
        enemyFire.Gun = Make("Gun", parent: enemy);
        enemyFire.Gun.AddComponent<AudioSource>();
        enemyFire.Gun.AddComponent<EnemyGunScript>();
        fireCamera.transform.LookAt(enemy.transform);

        void Print(string what) => Console.WriteLine(
            $"{Time.time,5:F1} s  {what,-24} health {health.HealthBar.fillAmount:F3}  stamina {health.StaminaBar.fillAmount:F3}  " +
            $"exp {health.ExpBar.fillAmount:F3}  stars {health.Stars.fillAmount:F2}  enemy HP {(enemy ? hp.HP.ToString() : "destroyed")}");

        Host.Step(0.02f);
        Console.WriteLine($"Robot texture: {look.robotMesh.GetComponent<SkinnedMeshRenderer>().materials[0].mainTexture.name}");
        for (int i = 0; i < 3; i++) { Host.Step(1f); Print("enemy fires"); }
        fire.GunChanger();
        fire.ShootStart();
        Host.Step(0.02f);
        gun.FireFunction();
        Print($"gun {FireManagerScript.currentGun} in hand, firing");
        while (enemy && Time.time < 10f) { Host.Step(0.5f); Print("firing"); }
        gun.StopFire();
        fire.ShootEnd();
        Print(enemy ? "enemy still stands" : "enemy destroyed");
    }
}
