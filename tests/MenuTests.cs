/*
 * Checks the menu-side scripts: the character picker, the in-game menu buttons, the sound sliders,
 * the chosen character's textures, panels that hide on a timer, crosshair drawing and the rotating
 * preview. Saved progress goes through PlayerPrefs, and shared choices go through StaticClass
 * fields. Host.LoadedScene records the last scene requested, and Host.Drawn holds what was drawn
 * in the last frame. OpenPicker and Menu build the screens that the tests below drive through
 * OnButton and OnBuy.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuTests : SceneTest
{
    CharacterSelectionHandler picker;
    /// <summary>
    /// Three character cards and three matching lock cards, refilled by each OpenPicker call.
    /// </summary>
    GameObject[] cards = new GameObject[3], locks = new GameObject[3];

    // The picker screen as the menu scene holds it, opened with the given cash and owned count.
    void OpenPicker(int cash, int unlocked)
    {
        // The picker uses Camera.main for its purchase sound, which is why the camera carries the
        // MainCamera tag and an AudioSource.
        With<AudioSource>("Main Camera", "MainCamera").gameObject.AddComponent<Camera>();
        // The screen stays inactive until the prefs are written, so the picker sees the given cash
        // and owned count when it is switched on.
        var screen = Make("Picker", active: false);
        picker = screen.AddComponent<CharacterSelectionHandler>();
        for (int i = 0; i < 3; i++)
        {
            cards[i] = Make("Character" + i);
            locks[i] = Make("Card" + i);
            // Each lock card gets three Lock children, but only the first one is read by Locked.
            for (int j = 0; j < 3; j++) Make("Lock", parent: locks[i]);
        }
        picker.characters = cards;
        picker.characterProperties = locks;
        picker.nextButton = Make("NextButton");
        picker.lowCoins = Make("LowCoins", active: false);
        picker.coins = With<Text>("Coins").gameObject;
        picker.levelScreen = Make("LevelScreen", active: false);
        picker.characterPreview = Make("Preview");
        picker.mainMenu = Make("MainMenu", active: false);
        PlayerPrefs.SetInt("CurrentCash", cash);
        PlayerPrefs.SetInt("CharactersUnlocked", unlocked);
        screen.SetActive(true);
        Host.Step(0.02f);
    }

    static bool Locked(GameObject card) => card.transform.GetChild(0).gameObject.activeSelf;

    [Fact]
    public void Picker_shows_owned_cards_cycles_and_picks()
    {
        OpenPicker(750, 1);
        Assert.Equal("750", picker.coins.GetComponent<Text>().text);
        Assert.False(Locked(locks[0]));
        Assert.True(Locked(locks[1]));
        Assert.True(cards[0].activeSelf && !cards[1].activeSelf);

        picker.OnButton("NextCharacter");
        Assert.True(cards[1].activeSelf && !cards[0].activeSelf);
        Assert.False(picker.nextButton.activeSelf);
        picker.OnButton("PreviousCharacter");
        Assert.True(cards[0].activeSelf && picker.nextButton.activeSelf);

        picker.OnButton("Next");
        Assert.Equal(1, StaticClass.characterIndex);
        Assert.True(picker.levelScreen.activeSelf);
        Assert.False(picker.characterPreview.activeSelf);
        picker.OnButton("Back");
        Assert.True(picker.mainMenu.activeSelf);
        Assert.False(picker.gameObject.activeSelf);
    }

    [Fact]
    public void Picker_wraps_both_ways_and_offers_Next_only_for_owned_characters()
    {
        OpenPicker(0, 2);
        picker.OnButton("PreviousCharacter");
        Assert.True(cards[2].activeSelf);
        Assert.False(picker.nextButton.activeSelf);
        picker.OnButton("PreviousCharacter");
        Assert.True(cards[1].activeSelf && picker.nextButton.activeSelf);
        picker.OnButton("NextCharacter");
        picker.OnButton("NextCharacter");
        Assert.True(cards[0].activeSelf);
        picker.OnButton("PreviousCharacter");
        picker.OnButton("Next");
        Assert.Equal(3, StaticClass.characterIndex);
    }

    [Fact]
    public void Buying_a_character_spends_cash_and_unlocks_it()
    {
        OpenPicker(1600, 1);
        picker.OnBuy(1);
        Assert.Equal(1100, PlayerPrefs.GetInt("CurrentCash"));
        Assert.Equal(2, PlayerPrefs.GetInt("CharactersUnlocked"));
        Assert.False(Locked(locks[1]));
        Assert.True(Camera.main.GetComponent<AudioSource>().isPlaying);
        picker.OnBuy(2);
        Assert.Equal(100, PlayerPrefs.GetInt("CurrentCash"));
        Assert.Equal(3, PlayerPrefs.GetInt("CharactersUnlocked"));
        Assert.False(Locked(locks[2]));
        Assert.False(picker.lowCoins.activeSelf);
    }

    [Fact]
    public void Buying_with_too_little_cash_or_an_unknown_id_shows_low_coins()
    {
        OpenPicker(900, 1);
        picker.OnBuy(2);
        Assert.True(picker.lowCoins.activeSelf);
        picker.lowCoins.SetActive(false);
        picker.OnBuy(0);
        Assert.True(picker.lowCoins.activeSelf);
        Assert.Equal(900, PlayerPrefs.GetInt("CurrentCash"));
        Assert.Equal(1, PlayerPrefs.GetInt("CharactersUnlocked"));
        Assert.True(Locked(locks[2]));
    }

    GameMenuHandler Menu()
    {
        var menu = With<GameMenuHandler>("GameMenu");
        menu.objectiveScreen = Make("Objective");
        menu.volume = With<Slider>("Volume");
        menu.music = With<Slider>("Music");
        menu.env = With<AudioSource>("Env").gameObject;
        return menu;
    }

    [Fact]
    public void Menu_buttons_restart_time_and_ask_for_scenes()
    {
        var menu = Menu();
        Time.timeScale = 0f;
        StaticClass.paused = true;
        menu.OnButton("Restart");
        Assert.Equal(1f, Time.timeScale);
        Assert.False(StaticClass.paused);
        Assert.Equal("GamePlay", Host.LoadedScene);
        Assert.True(WatchDog._islose);

        menu.OnButton("MainMenu");
        Assert.Equal("MainMenu", Host.LoadedScene);
        Assert.True(WatchDog._iswin);

        StaticClass.levelIndex = 3;
        menu.OnButton("Next");
        Assert.Equal(4, StaticClass.levelIndex);
        Assert.Equal("GamePlay", Host.LoadedScene);
        Assert.True(WatchDog._isLevelOver);

        Time.timeScale = 0f;
        menu.OnButton("ObjectiveOK");
        Assert.Equal(1f, Time.timeScale);
        Assert.False(menu.objectiveScreen.activeSelf);
    }

    [Fact]
    public void Next_from_the_last_level_returns_to_the_main_menu()
    {
        StaticClass.levelIndex = 10;
        Menu().OnButton("Next");
        Assert.Equal(10, StaticClass.levelIndex);
        Assert.Equal("MainMenu", Host.LoadedScene);
    }

    [Fact]
    public void Sound_sliders_set_the_levels_and_the_lower_one_plays()
    {
        var menu = Menu();
        menu.volume.value = 0.8f;
        menu.music.value = 0.3f;
        Host.Step(0.02f);
        Assert.Equal(0.8f, StaticClass.volume);
        Assert.Equal(0.3f, StaticClass.music);
        var env = menu.env.GetComponent<AudioSource>();
        Assert.Equal(0.3f, env.volume);
        menu.volume.value = 0.1f;
        Host.Step(0.02f);
        Assert.Equal(0.1f, env.volume);
        menu.music.value = 0.1f;
        Host.Step(0.02f);
        Assert.Equal(0.1f, env.volume);
    }

    [Fact]
    public void Chosen_character_puts_its_textures_on_robot_and_ball()
    {
        StaticClass.characterIndex = 2;
        var look = With<GameCharacterSelector>("Selector");
        look.robotMesh = With<SkinnedMeshRenderer>("Robot").gameObject;
        look.heliMaterial = new Material();
        look.robots = new Texture[] { new Texture(), new Texture(), new Texture() };
        look.balls = new Texture[] { new Texture(), new Texture(), new Texture() };
        Host.Step(0.02f);
        Assert.Same(look.robots[1], look.robotMesh.GetComponent<Renderer>().materials[0].mainTexture);
        Assert.Same(look.balls[1], look.heliMaterial.mainTexture);
    }

    [Fact]
    public void Panels_hide_themselves_after_their_delay()
    {
        var guide = With<GuideControls>("Guide").gameObject;
        var text = With<hideHealthText>("HealthText").gameObject;
        var noAd = With<NoAdHandler>("NoAd").gameObject;
        Host.Step(1.9f);
        Assert.True(guide.activeSelf);
        Host.Step(0.2f);
        Assert.False(guide.activeSelf);
        Assert.True(noAd.activeSelf);
        Host.Step(1f);
        Assert.False(noAd.activeSelf);
        Assert.True(text.activeSelf);
        Host.Step(2f);
        Assert.False(text.activeSelf);

        guide.SetActive(true);
        noAd.SetActive(true);
        Host.Step(2.1f);
        Assert.False(guide.activeSelf);
        Host.Step(3f);
        Assert.True(noAd.activeSelf);
    }

    [Fact]
    public void Crosshairs_are_drawn_at_the_screen_centre()
    {
        var cross = With<CrossHairScript>("Cross");
        cross.crosshair = new Texture2D(32, 32);
        Host.Step(0.02f);
        Assert.Equal((624f, 344f), (Host.Drawn.Single().position.x, Host.Drawn.Single().position.y));
        Screen.width = 1920;
        Host.Step(0.02f);
        Assert.Equal(944f, Host.Drawn.Single().position.x);
        cross.enabled = false;

        var gun = Make("FireManager").AddComponent<bulletInstantiation>();
        gun.crosshairImage = new Texture2D(64, 64);
        gun.FireCamera = With<Camera>("FireCam").gameObject;
        gun.heli = Make("Heli", active: false);
        Host.Step(0.02f);
        Assert.Equal(928f, Host.Drawn.Single().position.x);
        gun.heli.SetActive(true);
        Host.Step(0.02f);
        Assert.Empty(Host.Drawn);
    }

    [Fact]
    public void Preview_turns_three_degrees_a_frame()
    {
        var preview = With<CharacterRotation>("Preview");
        Host.Step(0.2f);
        Assert.Equal(30f, preview.transform.eulerAngles.y, 2);
    }
}
