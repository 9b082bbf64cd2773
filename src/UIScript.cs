using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Advertisements;

/// <summary>
/// This class mainly handles the UI functionality
/// </summary>
public class UIScript : MonoBehaviour {

    /// <summary> The reference to to the main game script </summary>
    public GameScript mainScript;
    /// <summary> This is a button to start crossing </summary>
    public Button BtnCross;
    /// <summary> This button restarts the level </summary>
    public Button BtnRestart;
    /// <summary> This button restarts the level when the test is passed </summary>
    public Button BtnEndRestart;
    /// <summary> This button shows up when the garden cross is successfully completed </summary>
    public Button BtnEndNextLevel;
    /// <summary> This is instance of the SlideText class. This object shows the SUCCESS or FAIL message when the robot stops running </summary>
    public SlideTextScript TestPassMessage;
    /// <summary> This is instance of the SlideText class. This object shows the NEW HIGHSCORE message when user makes a new high score </summary>
    public SlideTextScript NewScoreMessage;
    /// <summary> This is instance of the SlideText class. This object shows the message when user gets a new achievement </summary>
    public SlideTextScript AchievementMessage;
    /// <summary> This Image object shows stars if user succesfully passes a test </summary>
    public Image StarRating;
    /// <summary> Star rating sprites </summary>
    public Sprite sprRate0;
    public Sprite sprRate1;
    public Sprite sprRate2;
    public Sprite sprRate3;
    /// <summary> This Text object shows the time the user spent from the start of the level </summary>
    public Text TimeText;
    /// <summary> This is just a 2.5 sec loop for the consecutive trophies </summary>
    public float TrophyIntervalTimer;
    private int numTrophiesCollected;
    private int trophyId;
    private string[] TrophyTexts = new string[10];

    /// <summary>
    /// Hides the end-of-level buttons and the star rating until a win shows them, and clears the
    /// trophy rotation state.
    /// </summary>
    void Start()
    {
        numTrophiesCollected = 0;
        TrophyIntervalTimer = 0;
        trophyId = 0;
        BtnEndRestart.gameObject.SetActive(false);
        BtnEndNextLevel.gameObject.SetActive(false);
        StarRating.gameObject.SetActive(false);
    }

    /// <summary> A little trick to prevent the user from spamming the Cross button </summary>
    public void RobotStartRunning()
    {
        // Nothing shown here makes Cross interactable again. On a fail, only Restart is
        // re-enabled.
        BtnCross.interactable = false;
    }

    /// <summary> This function is instantiated from the Cross button. It just forwards the control to the Main Script </summary>
    public void StartCrossing()
    {
        mainScript.StartCrossing();
    }

    /// <summary> This function is instantiated from the Restart button. It just forwards the control to the Main Script </summary>
    public void RestartLevel()
    {
        mainScript.RestartLevel();
    }

    /// <summary> This function is instantiated from the BackToMenu button in the Pause Panel </summary>
    public void BackToMenu()
    {
        mainScript.BackToMenu();
    }

    /// <summary> This function is instantiated from the CameraButton. It just forwards the control to the Main Script </summary>
    public void ToggleCamera()
    {
        // Reaches through the main script to its camera script.
        mainScript.camScript.ToggleCamera();
    }

    /// <summary> This function is similar to RestartLevel(). It forwards the control to the Main Script to load the next level </summary>
    public void LoadNextLevel()
    {
        mainScript.LoadNextLevel();
    }

    /// <summary> Game Over usually means, the robot has stopped running. This function displays appropriate TEST_PASSED or TEST_FAILED message </summary>
    public void HandleGameOver(bool isGameWon, bool isHighScore = false, int starRating = 0)
    {
        if(isGameWon)
        {
            // Winning level 9 of the Easy pack shows the unlock message instead of TEST PASSED.
            if (mainScript.currentLevel == 9 && mainScript.currentPack == GameScript.eLvlPack.eAPack)
            {
                TestPassMessage.ShowMessage("TRICKY PACK UNLOCKED");
            }
            else
            {
                TestPassMessage.ShowMessage("TEST PASSED");
            }

            if (isHighScore)
            {
                NewScoreMessage.ShowMessage("NEW HIGHSCORE");
            }

            BtnCross.gameObject.SetActive(false);
            BtnRestart.gameObject.SetActive(false);
            BtnEndRestart.gameObject.SetActive(true);
            BtnEndNextLevel.gameObject.SetActive(true);
            StarRating.gameObject.SetActive(true);

            // A rating outside 0 to 3 matches no case and leaves whatever sprite the image already
            // has.
            switch (starRating)
            {
                case 0:
                    StarRating.sprite = sprRate0;
                    break;
                case 1:
                    StarRating.sprite = sprRate1;
                    break;
                case 2:
                    StarRating.sprite = sprRate2;
                    break;
                case 3:
                    StarRating.sprite = sprRate3;
                    break;
            }
        }
        else
        {
            TestPassMessage.ShowMessage("TEST FAILED");
            BtnRestart.interactable = true;
        }

        ShowTrophyAchieved();
    }

    /// <summary>
    /// Each trophy is awarded once, because its saved flag under prefix plus index (for example
    /// SD_BRONZETROPHY + 3) is set to 1. New names are appended after those already collected, so
    /// the list grows over repeated game overs until Start runs again.
    /// </summary>
    void ShowTrophyAchieved()
    {
        // The count checks here use ==, so a trophy fires only on the game over where the saved
        // count equals the threshold exactly. If that moment passes without a check, the trophy is
        // not given later.
        for(int i = 0; i < 10; ++i)
        {
            switch(i)
            {
                case 0:
                    if (PlayerPrefs.GetInt(GameScript.SD_BRONZETROPHY + i,0) == 0 && PlayerPrefs.GetInt(GameScript.SD_NUMDEATHS,0) == 1)
                    {
                        TrophyTexts[numTrophiesCollected] = "FIRST FAIL";
                        ++numTrophiesCollected;
                        PlayerPrefs.SetInt(GameScript.SD_BRONZETROPHY + i,1);
                    }
                    break;
                case 1:
                    if (PlayerPrefs.GetInt(GameScript.SD_BRONZETROPHY + i,0) == 0 && PlayerPrefs.GetInt(GameScript.SD_NUMCROSS,0) == 1)
                    {
                        TrophyTexts[numTrophiesCollected] = "FIRST PASS";
                        ++numTrophiesCollected;
                        PlayerPrefs.SetInt(GameScript.SD_BRONZETROPHY + i,1);
                    }
                    break;
                case 2:
                    if (PlayerPrefs.GetInt(GameScript.SD_BRONZETROPHY + i,0) == 0 && PlayerPrefs.GetInt(GameScript.SD_NUMDEATHS,0) == 10)
                    {
                        TrophyTexts[numTrophiesCollected] = "TEN FAILS";
                        ++numTrophiesCollected;
                        PlayerPrefs.SetInt(GameScript.SD_BRONZETROPHY + i,1);
                    }
                    break;
                case 3:
                    // Cases 3 and 4 test different streak values, so one game over can award at
                    // most one of the two.
                    if (PlayerPrefs.GetInt(GameScript.SD_BRONZETROPHY + i,0) == 0 && GameScript.consecutiveWins == 3)
                    {
                        TrophyTexts[numTrophiesCollected] = "HATTRICK CROSS";
                        ++numTrophiesCollected;
                        PlayerPrefs.SetInt(GameScript.SD_BRONZETROPHY + i,1);
                    }
                    break;
                case 4:
                    if (PlayerPrefs.GetInt(GameScript.SD_BRONZETROPHY + i,0) == 0 && GameScript.consecutiveWins == 2)
                    {
                        TrophyTexts[numTrophiesCollected] = "DOUBLE CROSS";
                        ++numTrophiesCollected;
                        PlayerPrefs.SetInt(GameScript.SD_BRONZETROPHY + i,1);
                    }
                    break;
                case 5:
                    if (PlayerPrefs.GetInt(GameScript.SD_BRONZETROPHY + i,0) == 0 && PlayerPrefs.GetInt(GameScript.SD_NUMCROSS,0) == 50)
                    {
                        TrophyTexts[numTrophiesCollected] = "50-th CROSS!";
                        ++numTrophiesCollected;
                        PlayerPrefs.SetInt(GameScript.SD_BRONZETROPHY + i,1);
                    }
                    break;
                case 6:
                    if (PlayerPrefs.GetInt(GameScript.SD_BRONZETROPHY + i,0) == 0 && PlayerPrefs.GetInt(GameScript.SD_NUMCROSS,0) == 100)
                    {
                        TrophyTexts[numTrophiesCollected] = "100-th CROSS!!";
                        ++numTrophiesCollected;
                        PlayerPrefs.SetInt(GameScript.SD_BRONZETROPHY + i,1);
                    }
                    break;
                case 7:
                    if(PlayerPrefs.GetInt(GameScript.SD_BRONZETROPHY + i,0) == 0 && PlayerPrefs.GetInt(GameScript.SD_NUMDEATHS,0) == 50)
                    {
                        TrophyTexts[numTrophiesCollected] = "50-th FAIL";
                        ++numTrophiesCollected;
                        PlayerPrefs.SetInt(GameScript.SD_BRONZETROPHY + i,1);
                    }
                    break;
                case 8:
                    if(PlayerPrefs.GetInt(GameScript.SD_BRONZETROPHY + i,0) == 0 && PlayerPrefs.GetInt(GameScript.SD_NUMDEATHS,0) == 100)
                    {
                        TrophyTexts[numTrophiesCollected] = "100-th FAIL";
                        ++numTrophiesCollected;
                        PlayerPrefs.SetInt(GameScript.SD_BRONZETROPHY + i,1);
                    }
                    break;
                case 9:
                    // Awarded once a positive time is saved under SD_A_LVL_TIME + "9".
                    if(PlayerPrefs.GetInt(GameScript.SD_BRONZETROPHY + i,0) == 0 && PlayerPrefs.GetInt(GameScript.SD_A_LVL_TIME + "9",0) > 0)
                    {
                        TrophyTexts[numTrophiesCollected] = "MASTER CROSSER!";
                        ++numTrophiesCollected;
                        PlayerPrefs.SetInt(GameScript.SD_BRONZETROPHY + i,1);
                    }
                    break;
            }// End of : switch
        }// End of : for

        for(int j = 0; j < 7; ++j)
        {
            switch(j)
            {
                case 0:
                    // The silver fail counts use >=, so unlike the bronze ones they still fire on
                    // a later game over.
                    if (PlayerPrefs.GetInt(GameScript.SD_SILVERTROPHY + j,0) == 0 && PlayerPrefs.GetInt(GameScript.SD_NUMDEATHS,0) >= 200)
                    {
                        TrophyTexts[numTrophiesCollected] = "200 FAILS !!";
                        ++numTrophiesCollected;
                        PlayerPrefs.SetInt(GameScript.SD_SILVERTROPHY + j,1);
                    }
                    break;
                case 1:
                    if (PlayerPrefs.GetInt(GameScript.SD_SILVERTROPHY + j,0) == 0 && PlayerPrefs.GetInt(GameScript.SD_NUMDEATHS,0) >= 500)
                    {
                        TrophyTexts[numTrophiesCollected] = "500 FAILS !!";
                        ++numTrophiesCollected;
                        PlayerPrefs.SetInt(GameScript.SD_SILVERTROPHY + j,1);
                    }
                    break;
                case 2:
                    if (PlayerPrefs.GetInt(GameScript.SD_SILVERTROPHY + j,0) == 0 && PlayerPrefs.GetInt(GameScript.SD_NUMCROSS,0) == 150)
                    {
                        TrophyTexts[numTrophiesCollected] = "150-th CROSS!!";
                        ++numTrophiesCollected;
                        PlayerPrefs.SetInt(GameScript.SD_SILVERTROPHY + j,1);
                    }
                    break;
                case 3:
                    if (PlayerPrefs.GetInt(GameScript.SD_SILVERTROPHY + j,0) == 0 && PlayerPrefs.GetInt(GameScript.SD_NUMCROSS,0) == 200)
                    {
                        TrophyTexts[numTrophiesCollected] = "200-th CROSS!!";
                        ++numTrophiesCollected;
                        PlayerPrefs.SetInt(GameScript.SD_SILVERTROPHY + j,1);
                    }
                    break;
                case 4:
                    break;
                case 5:
                    break;
                case 6:
                    if (PlayerPrefs.GetInt(GameScript.SD_SILVERTROPHY + j,0) == 0 && PlayerPrefs.GetInt(GameScript.SD_B_LVL_TIME + "9",0) > 0)
                    {
                        TrophyTexts[numTrophiesCollected] = "INSANE CROSSER!";
                        ++numTrophiesCollected;
                        PlayerPrefs.SetInt(GameScript.SD_SILVERTROPHY + j,1);
                    }
                    break;
            }// End of : switch
        }// End of : for

        // Shows the entry at trophyId, which is the current position in the rotation rather than
        // the newest trophy.
        AchievementMessage.ShowMessage(TrophyTexts[trophyId]);
    }

    void Update()
    {
        // Rotation runs only with two or more trophies. A single trophy stays on the message from
        // ShowTrophyAchieved.
        if(numTrophiesCollected > 1)
        {
            TrophyIntervalTimer += Time.deltaTime;
            // Every 2.5 s the next name is shown, wrapping to the start. For example, with 3
            // trophies the order is 0, 1, 2, 0.
            if (TrophyIntervalTimer > 2.5f)
            {
                ++trophyId;
                if (trophyId > numTrophiesCollected - 1)
                    trophyId = 0;
                TrophyIntervalTimer = 0;
                AchievementMessage.ShowMessage(TrophyTexts[trophyId]);
            }
        }
    }
}
