/*
 * Runs a three-character selection screen with a coin shop kept in PlayerPrefs. OnButton moves the
 * preview forward or back through characters[0..2] and hides the next button when the shown
 * character is above CharactersUnlocked. On Next it stores the 1-based choice in
 * StaticClass.characterIndex and opens the level screen. OnBuy spends CurrentCash to raise
 * CharactersUnlocked, and Update keeps the coin label in step with the stored cash.
 */
using UnityEngine;
using UnityEngine.UI;

public class CharacterSelectionHandler : MonoBehaviour {

    public GameObject[] characters;
	public GameObject levelScreen;
    public GameObject loadingScreen;
    public GameObject nextButton;
    public GameObject lowCoins;
    public GameObject coins;
    /// <summary>
    /// For each index below CharactersUnlocked, OnEnable, UnlockCars and OnBuy hide the entry's
    /// first three children, so each entry needs at least three.
    /// </summary>
    public GameObject[] characterProperties;
    public AudioClip buttonSound;
    public GameObject mainMenu;
    public GameObject characterPreview;
    /// <summary>
    /// Exactly one of c1, c2 and c3 is true, marking the shown character; c1 starts true so the
    /// first character is selected before OnEnable runs.
    /// </summary>
    bool c1 = true;
    bool c2;
    bool c3;
    private void OnEnable()
    {
        c1 = true;
        c2 = c3 = false;
        // GetInt gives 0 for a missing key, so on a first run nothing is hidden; with 2 unlocked,
        // entries 0 and 1 are cleared.
        for(int i=0; i < PlayerPrefs.GetInt("CharactersUnlocked"); i++)
        {
            characterProperties[i].transform.GetChild(0).gameObject.SetActive(false);
            characterProperties[i].transform.GetChild(1).gameObject.SetActive(false);
            characterProperties[i].transform.GetChild(2).gameObject.SetActive(false);
        }
        // The count of 3 is fixed, so characters must hold at least three objects.
        for (int i = 0; i < 3; i++)
        {
            characters[i].SetActive(false);
        }
        characters[0].SetActive(true);
        // The first character is never locked, so the next button is always offered for it.
        nextButton.SetActive(true);
    }

    /// <summary>
    /// Repeats the OnEnable clearing loop so that every entry up to the new unlock count is
    /// refreshed after a purchase.
    /// </summary>
    void UnlockCars()
    {
        for (int i = 0; i < PlayerPrefs.GetInt("CharactersUnlocked"); i++)
        {
            characterProperties[i].transform.GetChild(0).gameObject.SetActive(false);
            characterProperties[i].transform.GetChild(1).gameObject.SetActive(false);
            characterProperties[i].transform.GetChild(2).gameObject.SetActive(false);
        }
    }
    private void Update()
    {
        // Read every frame, so a purchase shows in the label at once.
        coins.GetComponent<Text>().text = PlayerPrefs.GetInt("CurrentCash").ToString();
    }
    public void OnBuy(int id)
    {
        Camera.main.GetComponent<AudioSource>().PlayOneShot(buttonSound);

        // Example: with 700 cash, OnBuy(1) leaves 200 and unlocks at least 2 characters; OnBuy(2)
        // then falls through to the low-cash branch.
        if (id == 1 && PlayerPrefs.GetInt("CurrentCash") >= 500)
        {
            nextButton.SetActive(true);
            PlayerPrefs.SetInt("CurrentCash", PlayerPrefs.GetInt("CurrentCash") - 500);
            // The count is only raised, so buying character 2 after character 3 leaves it at 3.
            if (PlayerPrefs.GetInt("CharactersUnlocked") < 2)
            {
                PlayerPrefs.SetInt("CharactersUnlocked", 2);
            }
            characterProperties[id].transform.GetChild(0).gameObject.SetActive(false);
            characterProperties[id].transform.GetChild(1).gameObject.SetActive(false);
            characterProperties[id].transform.GetChild(2).gameObject.SetActive(false);

            UnlockCars();
        }
        else if (id == 2 && PlayerPrefs.GetInt("CurrentCash") >= 1000)
        {
            nextButton.SetActive(true);
            PlayerPrefs.SetInt("CurrentCash", PlayerPrefs.GetInt("CurrentCash") - 1000);
            if (PlayerPrefs.GetInt("CharactersUnlocked") < 3)
            {
                PlayerPrefs.SetInt("CharactersUnlocked", 3);
            }
            characterProperties[id].transform.GetChild(0).gameObject.SetActive(false);
            characterProperties[id].transform.GetChild(1).gameObject.SetActive(false);
            characterProperties[id].transform.GetChild(2).gameObject.SetActive(false);

            UnlockCars();
        }
        else
        {
            // Any id other than 1 or 2, and any purchase without enough cash, ends here.
            Debug.Log("Low Cash");
            lowCoins.SetActive(true);
        }
    }
    public void OnButton(string name)
    {
        Camera.main.GetComponent<AudioSource>().PlayOneShot(buttonSound);

        if (name == "NextCharacter")
        {
            if (c1)
            {
                characters[0].SetActive(false);
                characters[1].SetActive(true);
                // Example: with CharactersUnlocked at 1, character 2 is shown but the next button
                // is hidden, so it cannot be chosen.
                if (PlayerPrefs.GetInt("CharactersUnlocked") < 2)
                {
                    nextButton.SetActive(false);

                }
                else
                {
                    nextButton.SetActive(true);
                }
                c1 = false;
                c2 = true;
            }
            else if (c2)
            {
                characters[1].SetActive(false);
                characters[2].SetActive(true);
                if (PlayerPrefs.GetInt("CharactersUnlocked") < 3)
                {
                    nextButton.SetActive(false);

                }
                else
                {
                    nextButton.SetActive(true);
                }
                c2 = false;
                c3 = true;
            }
            else if (c3)
            {
                // Next from the third character wraps around to the first.
                characters[2].SetActive(false);
                characters[0].SetActive(true);
                nextButton.SetActive(true);
                c3 = false;
                c1 = true;
            }
        }
        else if (name == "PreviousCharacter")
        {
            // Previous from the first character wraps around to the third, with the same lock
            // check as moving forward onto it.
            if (c1)
            {
                characters[0].SetActive(false);
                characters[2].SetActive(true);
                if (PlayerPrefs.GetInt("CharactersUnlocked") < 3)
                {
                    nextButton.SetActive(false);

                }
                else
                {
                    nextButton.SetActive(true);
                }
                c1 = false;
                c3 = true;
            }
            else if (c2)
            {
                characters[1].SetActive(false);
                characters[0].SetActive(true);
                nextButton.SetActive(true);
                c2 = false;
                c1 = true;
            }
            else if (c3)
            {
                characters[2].SetActive(false);
                characters[1].SetActive(true);
                if (PlayerPrefs.GetInt("CharactersUnlocked") < 2)
                {
                    nextButton.SetActive(false);

                }
                else
                {
                    nextButton.SetActive(true);
                }
                c3 = false;
                c2 = true;
            }
        }
        else if (name == "Next")
        {
            // The stored index is 1-based: c1 gives 1, c2 gives 2, c3 gives 3.
            if (c1)
            {
                StaticClass.characterIndex = 1;
            }
            else if (c2)
            {
                StaticClass.characterIndex = 2;
            }
            else if (c3)
            {
                StaticClass.characterIndex = 3;
            }

            levelScreen.SetActive(true);
            characterPreview.SetActive(false);
              
        }
        else if (name == "Back")
        {
            // Back deactivates this screen, so OnEnable resets the selection to the first
            // character next time it opens.
            mainMenu.SetActive(true);
            this.gameObject.SetActive(false);
        }
    }
}
