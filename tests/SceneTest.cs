using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts on an empty world with the scripts' static state cleared, and builds the
/// objects its scene holds.
/// </summary>
public abstract class SceneTest
{
    protected SceneTest()
    {
        Host.Reset();
        StaticClass.characterIndex = StaticClass.levelIndex = 0;
        StaticClass.paused = WatchDog._iswin = WatchDog._islose = WatchDog._isLevelOver = false;
        AnimatorPlayerScript.RobotActive = MoveBehaviour.pantherattack = GettingSpawnPoints.DestructionStarted = false;
        FireManagerScript.currentGun = 0;
        FireManagerScript.ShouldKick = false;
    }

    protected static GameObject Make(string name, string tag = "Untagged", GameObject parent = null, bool active = true, Vector3 at = default)
    {
        var go = new GameObject(name) { tag = tag };
        go.transform.position = at;
        go.transform.parent = parent?.transform;
        go.SetActive(active);
        return go;
    }

    protected static T With<T>(string name, string tag = "Untagged", Vector3 at = default) where T : Component, new() =>
        Make(name, tag, at: at).AddComponent<T>();

    /// <summary>The HealthHandler with its bars, and the player's robot and car.</summary>
    protected static HealthStaminaHandler Bars()
    {
        var bars = With<HealthStaminaHandler>("HealthHandler", "HealthHandler");
        bars.HealthBar = With<Image>("Health");
        bars.StaminaBar = With<Image>("Stamina");
        bars.ExpBar = With<Image>("Exp");
        bars.Stars = With<Image>("Stars");
        bars.Stars.fillAmount = 0.5f;
        bars.GameOverPanel = Make("GameOver", active: false);
        bars.Player = Make("Player", "Player");
        bars.Player.AddComponent<Animator>();
        bars.Player.AddComponent<SphereCollider>();
        bars.PlayerCar = Make("PlayerCar");
        bars.PlayerCar.AddComponent<Animator>();
        return bars;
    }

    /// <summary>A target of the given tag in front of the player, that takes damage.</summary>
    protected static DamageManagerCSharp Target(string tag, Vector3 at)
    {
        var target = With<DamageManagerCSharp>(tag, tag, at);
        target.hitsound = new AudioClip[0];
        target.gameObject.AddComponent<SphereCollider>();
        target.gameObject.AddComponent<Animator>();
        return target;
    }

    protected static bool Playing(GameObject go, string state) => go.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName(state);
}
