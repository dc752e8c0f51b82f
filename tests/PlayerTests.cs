/*
 * Checks the player's bars and what follows when one empties, the reset after game over, the
 * health pickup, sprinting and damage sent with SendMessage. Bars builds the player, the car and
 * their bars. AnimatorPlayerScript.RobotActive decides whether an empty bar kills the robot's
 * Animator or the car's. Time moves with Host.Step.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class PlayerTests : SceneTest
{
    [Fact]
    public void Bars_refill_stars_drain_and_an_empty_bar_ends_the_game()
    {
        var bars = Bars();
        bars.HealthBar.fillAmount = 0.5f;
        Host.Step(1f);
        Assert.Equal(0.51f, bars.HealthBar.fillAmount, 3);
        Assert.Equal(0.49f, bars.Stars.fillAmount, 3);

        AnimatorPlayerScript.RobotActive = true;
        bars.HealthBar.fillAmount = 0f;
        Host.Step(0.02f);
        Assert.True(bars.Player.GetComponent<Animator>().GetBool("Dead"));
        Host.Step(2.9f);
        Assert.False(bars.GameOverPanel.activeSelf);
        Host.Step(0.1f);
        Assert.True(bars.GameOverPanel.activeSelf);
        Assert.Equal(0f, Time.timeScale);
        Assert.True(StaticClass.paused && WatchDog._isLevelOver);
    }

    [Fact]
    public void An_empty_stamina_or_exp_bar_kills_the_car_while_it_is_the_form()
    {
        var bars = Bars();
        bars.StaminaBar.fillAmount = 0f;
        Host.Step(0.02f);
        Assert.True(bars.PlayerCar.GetComponent<Animator>().GetBool("DeathTrigger"));
        Assert.False(bars.Player.GetComponent<Animator>().GetBool("Dead"));

        AnimatorPlayerScript.RobotActive = true;
        bars.ExpBar.fillAmount = 0f;
        Host.Step(0.02f);
        Assert.True(bars.Player.GetComponent<Animator>().GetBool("Dead"));
        Host.Step(3f);
        Assert.True(bars.GameOverPanel.activeSelf);
    }

    [Fact]
    public void Reset_after_game_over_clears_the_city_and_the_flags()
    {
        var bars = Bars();
        bars.CarCanvas = Make("CarCanvas", active: false);
        bars.RobotCanvas = Make("RobotCanvas");
        bars.PausePanel = Make("Pause");
        bars.GameOverPanel.SetActive(true);
        bars.PlayerCar.SetActive(false);
        bars.MainCamera = With<AudioSource>("Camera").gameObject;
        bars.GamePlay = new AudioClip();
        var muted = With<AudioSource>("Radio");
        muted.mute = true;
        var doomed = new[] { "Enemy", "PoliceCar", "PoliceMan", "EnemyRobots" }.Select(t => Make(t, t)).ToList();
        var walker = Make("Walker", "Pedestrians");
        bars.HealthBar.fillAmount = 0f;
        FireManagerScript.ShouldKick = GettingSpawnPoints.DestructionStarted = PunchHandler.PunchOccured = true;
        MissionHandler.MissionDefiner = "Escort";

        bars.ResetScene();
        Host.Step(0.02f);
        Assert.True(bars.CarCanvas.activeSelf && bars.PlayerCar.activeSelf);
        Assert.False(bars.RobotCanvas.activeSelf || bars.Player.activeSelf || bars.PausePanel.activeSelf || bars.GameOverPanel.activeSelf);
        Assert.True(bars.HealthBar.fillAmount == 1f);
        Assert.All(doomed, g => Assert.False(g));
        Assert.False(walker.activeSelf);
        Assert.False(FireManagerScript.ShouldKick || GettingSpawnPoints.DestructionStarted || PunchHandler.PunchOccured);
        Assert.Equal("", MissionHandler.MissionDefiner);
        var music = bars.MainCamera.GetComponent<AudioSource>();
        Assert.True(music.isPlaying && music.clip == bars.GamePlay);
        Assert.False(muted.mute);
        Assert.False(bars.PlayerCar.GetComponent<Animator>().GetBool("DeathTrigger"));
    }

    [Fact]
    public void Health_pickup_heals_hides_and_returns_after_a_minute()
    {
        var bars = Bars();
        bars.HealthBar.fillAmount = 0.4f;
        var box = With<IncreaseHealthScript>("HealthBox");
        box.gameObject.AddComponent<BoxCollider>().isTrigger = true;
        Host.Step(0.02f);
        Assert.Equal(0.7f, bars.HealthBar.fillAmount, 2);
        Assert.False(box.gameObject.activeSelf);
        bars.Player.transform.position = new Vector3(5f, 0f, 0f);
        Host.Step(59.9f);
        Assert.False(box.gameObject.activeSelf);
        Host.Step(0.1f);
        Assert.True(box.gameObject.activeSelf);
    }

    [Fact]
    public void Sprint_sets_the_animation_and_drains_stamina()
    {
        var bars = Bars();
        var sprint = With<sprinthandler>("SprintButton");
        bars.enabled = false;
        Host.Step(0.02f);
        sprint.StartSprint();
        var animator = bars.Player.GetComponent<Animator>();
        Assert.True(animator.GetBool("SprintAnim"));
        Assert.Equal(1f - 0.02f * 0.02f, bars.StaminaBar.fillAmount, 6);
        sprint.StopSprint();
        Assert.True(animator.GetBool("SprintEnd"));
        Assert.False(animator.GetBool("SprintAnim"));
    }

    [Fact]
    public void Damage_package_lowers_HP_plays_a_hit_and_destroys_at_zero()
    {
        var target = Target("Enemy", new Vector3(1f, 0f, 2f));
        target.hitsound = new[] { new AudioClip() };
        target.effect = Make("Explosion", active: false);
        target.SendMessage("ApplyDamage", new DamagePackage { Damage = 30, Owner = target.gameObject });
        Assert.Equal(70f, target.HP);
        var hit = GameObject.FindObjectsOfType(typeof(AudioSource)).Cast<AudioSource>().Single();
        Assert.True(hit.isPlaying && hit.clip == target.hitsound[0]);

        target.SendMessage("ApplyDamage", new DamagePackage { Damage = 70 });
        Host.Step(0.02f);
        Assert.False(target.gameObject);
        var effect = Object.FindObjectsOfType(typeof(Transform)).Cast<Transform>().Single(t => t.gameObject.name == "Explosion" && t.gameObject.activeSelf);
        Assert.Equal(2f, effect.position.z);
    }
}
