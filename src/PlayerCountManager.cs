/*
 * Runs the player-count selector. A zero-based index saved under the PlayerCount pref picks a
 * label, a scene name, the game mode's player-count enum and how many cannons and controls are
 * shown. ShowCurrentLevelSelection reads the index back from prefs and refreshes everything, so
 * IncreasePlayers and LowerPlayers save the index before they call it. textNames and levelNames
 * are read with the same index, and playerCannons and playerControls need at least four entries
 * each.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using TMPro;
using UnityEngine.UI;

public class PlayerCountManager : MonoBehaviour
{
    public string[] textNames;
    public string[] levelNames;
    public TextMeshProUGUI myTextMesh;

    /// <summary>
    /// Zero-based: 0 means one player and 3 means four.
    /// </summary>
    private int selectedPlayerCount;

    public Button increaseButton;
    public Button lowerButton;

    public GameObject[] playerCannons;
    public GameObject[] playerControls;

    public TextMeshProUGUI highscoreTextMesh;


    // Start is called before the first frame update
    void Start()
    {
        ShowCurrentLevelSelection();
    }

    public void LoadCurrentSelectedLevel()
    {
        // Uses the index that ShowCurrentLevelSelection last read from prefs.
        SceneManager.LoadScene(levelNames[selectedPlayerCount]);
    }

    public void WaitAndLoadCurrentSelectedLevel()
    {
        StartCoroutine(WaitAndLoadLevel());
    }

    private IEnumerator WaitAndLoadLevel()
    {
        yield return new WaitForSeconds(0.5f);

        SceneManager.LoadScene(levelNames[selectedPlayerCount]);
    }

    public void ShowCurrentLevelSelection()
    {
        // Falls back to 0, which is one player, when no value has been saved yet.
        selectedPlayerCount = PlayerPrefs.GetInt("PlayerCount", 0);

        // A saved value outside 0 to 3 matches none of these checks and leaves the enum as it was.
        if(selectedPlayerCount == 0)
        {
            GameModeManager.instance.playerCountEnum = GameModeManager.PlayerCountEnum.OnePlayer;
        }
        if (selectedPlayerCount == 1)
        {
            GameModeManager.instance.playerCountEnum = GameModeManager.PlayerCountEnum.TwoPlayer;
        }
        if (selectedPlayerCount == 2)
        {
            GameModeManager.instance.playerCountEnum = GameModeManager.PlayerCountEnum.ThreePlayer;
        }
        if (selectedPlayerCount == 3)
        {
            GameModeManager.instance.playerCountEnum = GameModeManager.PlayerCountEnum.FourPlayer;
        }

        // The enum is set above before this call.
        int savedHighscore = GameModeManager.instance.LoadHighscore();
        highscoreTextMesh.text = "BEST SCORE: " + savedHighscore;

        // textNames needs an entry for the saved index, because CheckButtons clamps the index only
        // after this line.
        myTextMesh.text = textNames[selectedPlayerCount];

        CheckButtons();

        CheckPlayerCannonsAndControls();
    }

    public void CheckPlayerCannonsAndControls()
    {
        // Shows entries 0 through selectedPlayerCount inclusive. For example, index 2 shows three
        // cannons and three controls.
        for (int i = 0; i <= selectedPlayerCount; i++)
        {
            if(playerCannons[i].activeSelf == false)
            {
                playerCannons[i].SetActive(true);
                playerControls[i].SetActive(true);

            }
            else
            {
                playerCannons[i].SetActive(true);
                playerControls[i].SetActive(true);
            }
                
        }

        // Hides every remaining slot up to index 3.
        for (int i = selectedPlayerCount + 1; i < 4; i++)
        {
            playerCannons[i].SetActive(false);
            playerControls[i].SetActive(false);

        }
    }

    public void CheckButtons()
    {
        // max selection
        if(selectedPlayerCount >= 3)
        {
            // Clamps to the top of the range and turns off the increase button.
            selectedPlayerCount = 3;

            increaseButton.interactable = false;

        }
        else
        {
            increaseButton.interactable = true;

        }


        // min selection
        if(selectedPlayerCount <= 0)
        {
            // Clamps to the bottom of the range and turns off the lower button.
            selectedPlayerCount = 0;

            lowerButton.interactable = false;
        }
        else
        {
            lowerButton.interactable = true;

        }
    }

    public void IncreasePlayers()
    {
        // Example: at 3, ++ gives 4, and CheckButtons pulls it back to 3 before it is saved.
        // ShowCurrentLevelSelection then reads the saved value again.
        selectedPlayerCount++;
        CheckButtons();

        // After an increase the count is above zero, so lowering is allowed.
        lowerButton.interactable = true;

        PlayerPrefs.SetInt("PlayerCount", selectedPlayerCount);

        ShowCurrentLevelSelection();
    }

    public void LowerPlayers()
    {
        // Example: at 0, -- gives -1, and CheckButtons sets it back to 0 before it is saved.
        selectedPlayerCount--;
        CheckButtons();

        increaseButton.interactable = true;

        PlayerPrefs.SetInt("PlayerCount", selectedPlayerCount);

        ShowCurrentLevelSelection();
    }

}
