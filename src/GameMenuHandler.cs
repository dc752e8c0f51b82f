/*
 * Mirrors the volume and music sliders into StaticClass every frame, keeps the environment audio
 * at the lower of the two, and handles the menu buttons by name.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;


public class GameMenuHandler : MonoBehaviour
{

    public GameObject objectiveScreen;
    public Slider volume, music;

    public GameObject env;

    void Start()
    {
        StaticClass.volume = volume.value;
        StaticClass.music = music.value;

    }
    void Update()
    {
        StaticClass.volume = volume.value;
        StaticClass.music = music.value;

        // The environment source takes the lower of the two sliders.
        if (StaticClass.music < StaticClass.volume)
        {
            env.GetComponent<AudioSource>().volume = StaticClass.music;
        }
        else
        {
            env.GetComponent<AudioSource>().volume = StaticClass.volume;
        }

    }
    /// <summary>
    /// Each branch resets Time.timeScale to 1 and clears paused, since game over sets timeScale to
    /// 0 and it carries across scene loads; an unrecognised name does nothing.
    /// </summary>
    public void OnButton(string name)
    {
        if (name == "MainMenu")
        {
            Time.timeScale = 1;
            StaticClass.paused = false;
            SceneManager.LoadScene("MainMenu");
            WatchDog._iswin = true;
        }
        if (name == "Restart")
        {
            Time.timeScale = 1;
            StaticClass.paused = false;
            SceneManager.LoadScene("GamePlay");
            WatchDog._islose = true;
        }
        if (name == "Next")
        {
            Time.timeScale = 1;
            StaticClass.paused = false;
            WatchDog._isLevelOver = true;
            // Example: at level 9, Next moves to level 10 and reloads GamePlay; at level 10 it
            // returns to the main menu without changing the index.
            if (StaticClass.levelIndex < 10)
            {
                StaticClass.levelIndex = StaticClass.levelIndex + 1;
                SceneManager.LoadScene("GamePlay");
            }
            else
            {
                SceneManager.LoadScene("MainMenu");
            }
        }

        if (name == "ObjectiveOK")
        {
            Time.timeScale = 1;
            StaticClass.paused = false;
            objectiveScreen.SetActive(false);
        }

    }
}
