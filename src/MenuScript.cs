/*
 * Drives the main menu: on start it reads saved counters, quality, audio and unlock flags from
 * PlayerPrefs, writes default unlock flags and shows the first stat line. Button handlers switch
 * between the main, mode select, level select, settings and info panels. They also set boolean
 * flags that Update reads to route the Escape key one step back. Each settings toggle updates its
 * UI sprite or toggle, the live component and the stored preference together, saving after every
 * change. Update also tries one ad two seconds after start, rotates three stat lines every three
 * seconds and shows a smoothed FPS while settings are open.
 */
using UnityEngine;

using UnityEngine.UI;
using UnityEngine.Advertisements;
using UnityStandardAssets.ImageEffects;

public class MenuScript : MonoBehaviour
{
    private const int MAX_STATS = 3;

    /// <summary>
    /// These flags mirror which panel is open; Update checks them in the order level select, mode
    /// select, settings when Escape is released, so each Show or Hide method must set its flag
    /// together with its panel.
    /// </summary>
    private bool IsLevelSelectActive;
    private bool IsModeSelectActive;
    private bool IsSettingsScreenActive;

    /// <summary>
    /// isAdShown latches after the first ShowAd call, so adTimer only counts toward one attempt per
    /// menu instance.
    /// </summary>
    private bool isAdShown;
    private float adTimer;

    private string GOOGLEPLAY_URL = "https://play.google.com/store/apps/details?id=com.example.app";
    /// <summary>
    /// Smoothed frame time used only for the FPS readout; it starts at zero and is blended toward
    /// each frame's delta.
    /// </summary>
    private float deltaTime;
    private int currentQuality = 1;
    private bool IsMotionBlurEnabled = true;
    private bool IsMusicEnabled = true;
    private bool IsSoundEnabled = true;
    private int StatId;
    private float statTimer;
    /// <summary>
    /// Only indices 0 to 2 are filled in Start and shown, because StatId wraps back to 0 after 2.
    /// </summary>
    private string[] StatTexts = new string[10];

    public GameObject[] BtnLevelThumbs;
    public GameObject[] BtnModeThumbs;
    public GameObject BtnNextLevelsPage;
    public GameObject BtnPrevLevelsPage;
    /// <summary>
    /// Pack handed to GameScript when a level loads, and the pack whose unlock keys gate the level
    /// buttons.
    /// </summary>
    public GameScript.eLvlPack selectedlevelPack;
    public GameScript mainScript;
    /// <summary>
    /// Page passed to ShowLevelButtons by ShowLevelSelect; 0 shows thumbnails 0 to 4 and 1 shows 5
    /// onward.
    /// </summary>
    private int currentPage;
    public GameObject MainPanel;
    public GameObject InfoPanel;
    public GameObject SettingsPanel;
    public GameObject ModeSelectPanel;
    public GameObject LevelSelectPanel;
    public Text TxtFPS;
    public Text TxtQualityLevel;
    public Toggle ToggleBtnMotionBlur;
    public Image ImgSnd;
    public Image ImgMusic;
    public Sprite TexSndOn;
    public Sprite TexSndOff;
    public Sprite TexMusicOn;
    public Sprite TexMusicOff;
    public SlideTextScript StatsMessage;

    private void Start()
    {
        StatTexts[0] = PlayerPrefs.GetInt(GameScript.SD_NUMCROSS, 0) + " CROSS";
        StatTexts[1] = PlayerPrefs.GetInt(GameScript.SD_NUMDEATHS, 0) + " FAILS";
        int numTrophies = 0;
        // Counts trophy keys 0 to 9 that hold exactly 1; for example, keys 0, 3 and 7 set gives
        // "3/10 TROPHIES".
        for (int i = 0; i < 10; i++)
        {
            if (PlayerPrefs.GetInt(GameScript.SD_BRONZETROPHY + i, 0) == 1)
                numTrophies++;
        }
        StatTexts[2] = numTrophies + "/10 TROPHIES";
        StatsMessage.ShowMessage(StatTexts[StatId]);
        
        // The saved quality index defaults to 1 and is applied to Unity before its name is looked
        // up for the label.
        currentQuality = PlayerPrefs.GetInt(GameScript.QUALITY, 1);
        QualitySettings.SetQualityLevel(currentQuality);
        TxtQualityLevel.text = "QUALITY : " + QualitySettings.names[currentQuality];

        // Motion blur is switched off and stored as 0 on every start, whatever was saved, and the
        // camera's MotionBlur component, if present, is disabled to match.
        IsMotionBlurEnabled = false;
        PlayerPrefs.SetInt(GameScript.MOTIONBLUR, 0);
        ToggleBtnMotionBlur.isOn = IsMotionBlurEnabled;
        if (!IsMotionBlurEnabled)
        {
            if (Camera.main.GetComponent<MotionBlur>() != null)
                Camera.main.GetComponent<MotionBlur>().enabled = false;
        }
        else
            ToggleMotionBlur();

        // Music and sound default to on; only the off state swaps a sprite here, and the on sprite
        // is whatever the Image already shows.
        IsMusicEnabled = (PlayerPrefs.GetInt(GameScript.MUSIC, 1) == 1);
        IsSoundEnabled = (PlayerPrefs.GetInt(GameScript.SOUND, 1) == 1);
        
        if (!IsMusicEnabled)
            ImgMusic.sprite = TexMusicOff;
        if (!IsSoundEnabled)
            ImgSnd.sprite = TexSndOff;

        // Pack A is always marked unlocked.
        if (PlayerPrefs.GetInt(GameScript.SD_A_LVL_PACK, 0) == 0)
            PlayerPrefs.SetInt(GameScript.SD_A_LVL_PACK, 1);
        // Pack B unlocks once A's level 9 has a saved time above zero, which also unlocks B's
        // level 0; while B is still locked and the mode button exists, that button is disabled
        // instead. The else branch re-applies the unlock when B is already unlocked or the button
        // is missing.
        if (PlayerPrefs.GetInt(GameScript.SD_B_LVL_PACK, 0) == 0 && BtnModeThumbs[1] != null)
        {
            //last of A pack completed
            if (PlayerPrefs.GetInt(GameScript.SD_A_LVL_TIME+"9", 0) > 0)
            {
                PlayerPrefs.SetInt(GameScript.SD_B_LVL_PACK, 1);
                PlayerPrefs.SetInt(GameScript.SD_B_LVL_PACK + "0", 1);
            }
            else
                BtnModeThumbs[1].GetComponent<Button>().interactable = false;
        }
        else if (PlayerPrefs.GetInt(GameScript.SD_A_LVL_TIME + "9", 0) > 0)
        {
            PlayerPrefs.SetInt(GameScript.SD_B_LVL_PACK, 1);
            PlayerPrefs.SetInt(GameScript.SD_B_LVL_PACK + "0", 1);
        }

        // A first run is detected by A's level 0 flag reading 0: A level 0 is unlocked, and A
        // levels 1 to 9 and all B levels 0 to 9 are locked. Each key is the pack key with the
        // index appended, for example the A key plus "3".
        if (PlayerPrefs.GetInt(GameScript.SD_A_LVL_PACK + "0", 0) == 0)
        {
            for (int i = 0; i < 10; i++)
            {
                if(i == 0)
                    PlayerPrefs.SetInt(GameScript.SD_A_LVL_PACK + i, 1);
                else
                    PlayerPrefs.SetInt(GameScript.SD_A_LVL_PACK + i, 0);

                PlayerPrefs.SetInt(GameScript.SD_B_LVL_PACK + i, 0);
            }
        }
        // Persists all the unlock and motion blur writes made above in one save.
        PlayerPrefs.Save();


    }

    public void PackSelect(GameScript.eLvlPack pack)
    {
        selectedlevelPack = pack;
    }

    public void LoadLevel(int levelId)
    {
        // Uses the stored pack, so PackSelect or ShowLevelSelect must have set it before a level
        // button is clicked.
        mainScript.LoadLevel(selectedlevelPack, levelId);
    }

    public void ShowModeSelect()
    {
        MainPanel.SetActive(false);
        IsModeSelectActive = true;
        ModeSelectPanel.SetActive(true);
    }

    public void HideModeSelect()
    {
        MainPanel.SetActive(true);
        IsModeSelectActive = false;
        ModeSelectPanel.SetActive(false);
    }

    /// <summary>
    /// mode 0 selects pack A and 1 selects pack B; any other value keeps the previous pack. The
    /// page shown is currentPage, which is not reset here.
    /// </summary>
    public void ShowLevelSelect(int mode = 0)
    {
        if (mode == 0)
            selectedlevelPack = GameScript.eLvlPack.eAPack;
        else if (mode == 1)
            selectedlevelPack = GameScript.eLvlPack.eBPack;
        ModeSelectPanel.SetActive(false);
        IsModeSelectActive = false;
        LevelSelectPanel.SetActive(true);
        IsLevelSelectActive = true;
        ShowLevelButtons(currentPage);
    }

    #region Display Level Selection Page
    /// <summary>
    /// Hides every thumbnail and disables both paging buttons first. Page 0 then shows thumbnails 0
    /// to 4 and enables Next, and page 1 shows 5 to the last and enables Prev; any other page value
    /// leaves everything hidden.
    /// </summary>
    public void ShowLevelButtons(int page = 0)
    {
        int length = BtnLevelThumbs.Length;
        BtnNextLevelsPage.GetComponent<Button>().interactable = false;
        BtnPrevLevelsPage.GetComponent<Button>().interactable = false;

        for (int i = 0; i < length; i++)
        {
            BtnLevelThumbs[i].SetActive(false);
        }

        if (page == 0)
        {
            BtnNextLevelsPage.GetComponent<Button>().interactable = true;
            for (int i = 0; i < 5; i++)
            {
                BtnLevelThumbs[i].SetActive(true);
                BtnLevelThumbs[i].GetComponent<Button>().interactable = true;

                // Thumbnails without LvlBtnScript skip the rating but are still gated by the
                // unlock flags below.
                if (BtnLevelThumbs[i].GetComponent<LvlBtnScript>() != null)
                {
                    BtnLevelThumbs[i].GetComponent<LvlBtnScript>().SetRating(mainScript.GetLevelRating(selectedlevelPack, i, -1));
                }

                // A shown button stays clickable unless its unlock key for the selected pack reads
                // 0 or is absent.
                if (selectedlevelPack == GameScript.eLvlPack.eAPack && PlayerPrefs.GetInt(GameScript.SD_A_LVL_PACK + i, 0) == 0)
                    BtnLevelThumbs[i].GetComponent<Button>().interactable = false;
                else if (selectedlevelPack == GameScript.eLvlPack.eBPack && PlayerPrefs.GetInt(GameScript.SD_B_LVL_PACK + i, 0) == 0)
                    BtnLevelThumbs[i].GetComponent<Button>().interactable = false;
            }
        }
        else if (page == 1)
        {
            BtnPrevLevelsPage.GetComponent<Button>().interactable = true;
            for (int i = 5; i < length; i++)
            {
                BtnLevelThumbs[i].SetActive(true);
                BtnLevelThumbs[i].GetComponent<Button>().interactable = true;

                if (BtnLevelThumbs[i].GetComponent<LvlBtnScript>() != null)
                {
                    BtnLevelThumbs[i].GetComponent<LvlBtnScript>().SetRating(mainScript.GetLevelRating(selectedlevelPack, i, -1));
                }


                if (selectedlevelPack == GameScript.eLvlPack.eAPack && PlayerPrefs.GetInt(GameScript.SD_A_LVL_PACK + i, 0) == 0)
                    BtnLevelThumbs[i].GetComponent<Button>().interactable = false;
                else if (selectedlevelPack == GameScript.eLvlPack.eBPack && PlayerPrefs.GetInt(GameScript.SD_B_LVL_PACK + i, 0) == 0)
                    BtnLevelThumbs[i].GetComponent<Button>().interactable = false;
            }
        }
    }
    #endregion

    /// <summary>
    /// Returns to mode select rather than the main panel, matching the step-back order Escape uses
    /// in Update.
    /// </summary>
    public void HideLevelSelect()
    {
        LevelSelectPanel.SetActive(false);
        IsLevelSelectActive = false;
        ModeSelectPanel.SetActive(true);
        IsModeSelectActive = true;
    }

    public void ShowSettings()
    {
        IsSettingsScreenActive = true;
        SettingsPanel.SetActive(true);
    }

    public void HideSettings()
    {
        IsSettingsScreenActive = false;
        SettingsPanel.SetActive(false);
    }

    public void ShowInfo()
    {
        InfoPanel.SetActive(true);
    }

    public void HideInfo()
    {
        InfoPanel.SetActive(false);
    }

    public void ShowRatingPage()
    {
        Application.OpenURL(GOOGLEPLAY_URL);
    }

    /// <summary>
    /// Flips the stored flag and sets the toggle, the preference and the camera's MotionBlur
    /// component to the new value.
    /// </summary>
    public void ToggleMotionBlur()
    {
        if (IsMotionBlurEnabled)
        {
            ToggleBtnMotionBlur.isOn = false;
            IsMotionBlurEnabled = false;
            PlayerPrefs.SetInt(GameScript.MOTIONBLUR, 0);

            if (Camera.main.GetComponent<MotionBlur>() != null)
                Camera.main.GetComponent<MotionBlur>().enabled = false;
        }
        else
        {
            ToggleBtnMotionBlur.isOn = true;
            IsMotionBlurEnabled = true;
            PlayerPrefs.SetInt(GameScript.MOTIONBLUR, 1);

            if (Camera.main.GetComponent<MotionBlur>() != null)
                Camera.main.GetComponent<MotionBlur>().enabled = true;
        }

        PlayerPrefs.Save();
    }

    /// <summary>
    /// Playback is switched through the persistent MusicSingleton when one exists; without it, only
    /// the flag, sprite and preference change.
    /// </summary>
    public void ToggleMusic()
    {
        if (IsMusicEnabled)
        {
            IsMusicEnabled = false;
            PlayerPrefs.SetInt(GameScript.MUSIC, 0);
            ImgMusic.sprite = TexMusicOff;
            if (MusicSingleton.Instance != null)
                MusicSingleton.Instance.Pause();
        }
        else
        {
            IsMusicEnabled = true;
            PlayerPrefs.SetInt(GameScript.MUSIC, 1);
            ImgMusic.sprite = TexMusicOn;
            if (MusicSingleton.Instance != null)
                MusicSingleton.Instance.PlayMusic();
        }

        PlayerPrefs.Save();
    }

    /// <summary>
    /// Only stores the flag and swaps the sprite; nothing here mutes audio directly.
    /// </summary>
    public void ToggleSound()
    {
        if (IsSoundEnabled)
        {
            IsSoundEnabled = false;
            PlayerPrefs.SetInt(GameScript.SOUND, 0);
            ImgSnd.sprite = TexSndOff;
        }
        else
        {
            IsSoundEnabled = true;
            PlayerPrefs.SetInt(GameScript.SOUND, 1);
            ImgSnd.sprite = TexSndOn;
        }

        PlayerPrefs.Save();
    }

    /// <summary>
    /// Cycles through 0 to 5 and back, so 5 becomes 0; the index is saved before it is named and
    /// applied.
    /// </summary>
    public void SelectNextQuality()
    {
        currentQuality++;
        if (currentQuality > 5)
            currentQuality = 0;

        PlayerPrefs.SetInt(GameScript.QUALITY, currentQuality);
        PlayerPrefs.Save();
        TxtQualityLevel.text = "QUALITY : " + QualitySettings.names[currentQuality];
        QualitySettings.SetQualityLevel(currentQuality);
    }

    private void Update()
    {
        if (!isAdShown)
        {
            adTimer += Time.deltaTime;
            // After more than two seconds on the menu, ShowAd runs exactly once.
            if(adTimer > 2.0f)
            {
                isAdShown = true;
                ShowAd();
            }
        }

        //cycle stats
        statTimer += Time.deltaTime;
        // Every 3 seconds the next stat slides in horizontally (xOnly), cycling 0, 1, 2, 0.
        if(statTimer > 3)
        {
            statTimer = 0;
            StatId++;
            if (StatId > 2)
                StatId = 0;

            StatsMessage.ShowMessage(StatTexts[StatId], true);
        }

        if (IsSettingsScreenActive)
        {
            // Exponential moving average with weight 0.1: from 0.020 s and a 0.030 s frame it
            // becomes 0.021 s, shown as ceil(1/0.021) = 48 FPS.
            deltaTime += (Time.deltaTime - deltaTime) * 0.1f;
            TxtFPS.text = "FPS : " + Mathf.CeilToInt(1/deltaTime);
        }

        // Back key steps out one level: level select to mode select, mode select to main,
        // settings to main, otherwise quits.
        if (Input.GetKeyUp(KeyCode.Escape))
        {
            if (IsLevelSelectActive)
            {
                HideLevelSelect();
            }
            else if (IsModeSelectActive)
            {
                HideModeSelect();
            }
            else if (IsSettingsScreenActive)
            {
                HideSettings();
            }
            else
                Application.Quit();
        }
    }

    /// <summary>
    /// Shows an ad only while the shared counter is below 5 and even, and then only if ads are
    /// supported and ready; on that path the counter rises only when an ad is shown, while odd
    /// counts or counts of 5 and above always rise. For example, 0 shows an ad and becomes 1, the
    /// next call turns 1 into 2, and 2 shows an ad and becomes 3. An even count with no ad ready
    /// stays unchanged for the next attempt.
    /// </summary>
    public void ShowAd()
    {
        if (GameScript.AdShownTimes < 5 && GameScript.AdShownTimes % 2 == 0)
        {
            if (Advertisement.isSupported && Advertisement.IsReady())
            {
                GameScript.AdShownTimes++;
                Advertisement.Show();
            }
        }
        else
            GameScript.AdShownTimes++;
    }
}
