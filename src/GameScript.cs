/*
 * Runs one crossing level: it times the run, receives a win or loss from the player script, and
 * stores counters, best times and unlock flags in PlayerPrefs. Level scenes and unlock flags share
 * names built from a pack prefix and a level index 0 to 9, so ALV plus 3 is both a scene name and
 * the flag that unlocks it. Best times are kept in centiseconds and checked against per-level
 * tables to give 0 to 3 stars, which go to the UI handler with the result.
 */
using UnityEngine;
using UnityEngine.UI;

public class GameScript : MonoBehaviour
{

	public enum eBronzeTrophy
	{
		eBRO_FIRSTFAIL = 0,//Fail the crossing 1st time
		eBRO_FIRSTPASS, //Succeed the crossing 1st time
		eBRO_TENFAILS, //Fail the crossing 10 times
		eBRO_HATRICKCROSS, //3 successes in a row
		eBRO_DOUBLECROSS, //2 successes in a row
		eBRO_FIFTYCROSS, //50 consecutive successful tries
		eBRO_HUNDREDCROSS, //100 consecutive successful tries
		eBRO_FIFTYFAILS, //50 consecutive fail tries
		eBRO_HUNDREDFAILS, //100 consecutive fail tries
		eBRO_MASTERCROSSER, // Get Rating of 3 starts on all levels
		eBRO_MAX,
	};

	public enum eLvlPack
	{
		eAPack = 0,
		eBPack,
		eCPack,
		eDPack,
	};


	public enum eSilverTrophy
	{
		/// <summary>
		/// Values continue after eBRO_MAX, which is 10, starting at 11.
		/// </summary>
		eSIL_TWOHUNDREDFAILS = 11,
		eSIL_FIVEHUNDREDFAILS,
		eSIL_ONEFIFTYCROSS,
		eSIL_TWOHUNDREDCROSS,
		eSIL_ALLSTARCROSSER,
		eSIL_SUPERSTARCROSSER,
		eSIL_INSANECROSSER,
		eSIL_MAX,
	};

	public static string MUSIC = "MUSIC";
	public static string SOUND = "SFX";
	public static string QUALITY = "QUALITY";
	public static string MOTIONBLUR = "MOTIONBLUR";

	public static string SD_CAMID = "CAMID";

	public static string SD_BRONZETROPHY = "TROPHYBRONZE";
	public static string SD_SILVERTROPHY = "TROPHYSILVER";

	public static string SD_NUMDEATHS = "NUMDEATHS";
	public static string SD_NUMCROSS = "NUMCROSS";

	public static string SD_A_LVL_PACK = "ALV";
	public static string SD_A_LVL_TIME = "ATIME";

	public static string SD_B_LVL_PACK = "BLV";
	public static string SD_B_LVL_TIME = "BTIME";

	public static string SCN_MENU = "MenuScene";
	public static int AdShownTimes = 1;

	/// <summary>
	/// One row per level 0 to 9. Times in centiseconds below the first, second or third value give
	/// 3, 2 or 1 stars.
	/// </summary>
	int[,] APackRatingThreshold = { 
		{ 200, 400, 600 }, 
		{ 200, 400, 600 }, 
		{ 200, 400, 600 }, 
		{ 200, 400, 600 }, 
		{ 200, 400, 600 }, 
		{ 200, 400, 600 }, 
		{ 250, 450, 650 }, 
		{ 250, 450, 650 }, 
		{ 300, 500, 700 }, 
		{ 1100, 1800, 2500 } };


	int[,] BPackRatingThreshold = { 
		{ 200, 400, 600 }, 
		{ 200, 400, 600 }, 
		{ 600, 800, 1000 }, 
		{ 1100, 1500, 1800 }, 
		{ 300, 500, 800 }, 
		{ 200, 400, 600 }, 
		{ 200, 400, 600 }, 
		{ 200, 400, 600 }, 
		{ 2500, 2800, 3000 }, 
		{ 2500, 2800, 3000 } };

	public CharScript player;
	public int currentLevel;
	public eLvlPack currentPack;
	public float gameTimer;
	public UIScript uiHandler;
	/// <summary>
	/// Set by any game over, won or lost; it stops the timer in Update.
	/// </summary>
	bool isLevelWon = false;

	/// <summary>
	/// Static, so the streak survives the scene reloads used for restart and the next level.
	/// </summary>
	public static int consecutiveWins;
	public CameraScript camScript;


	// Use this for initialization
	void Start()
	{
		gameTimer = 0;
		QualitySettings.vSyncCount = 0;  // VSync must be disabled
		Application.targetFrameRate = 60;
	}

	public void HandleGameOver(bool isGameWon)
	{
		isLevelWon = true;
		// Wins in a row, for the streak trophies that the UI gives below.
		consecutiveWins = isGameWon ? consecutiveWins + 1 : 0;

		if (isGameWon)
		{

			PlayerPrefs.SetInt (GameScript.SD_NUMCROSS, PlayerPrefs.GetInt (GameScript.SD_NUMCROSS, 0) + 1);
			PlayerPrefs.Save ();
			// The first 0.5 seconds are not counted: 4.237 s becomes 3.737 s, rounded to 374
			// centiseconds.
			int lvlTimeInCtSec = (int)Mathf.Round ((gameTimer - 0.5f) * 100); 

			int bestLevelTime = GetCurrentLevelTime (currentPack, currentLevel);
			// A stored 0 means no time yet. Packs other than B store under the A key.
			if ((bestLevelTime == 0) || (lvlTimeInCtSec < bestLevelTime))
			{
				if (currentPack == eLvlPack.eBPack)
				{
					PlayerPrefs.SetInt (GameScript.SD_B_LVL_TIME + currentLevel, lvlTimeInCtSec);
				} else
				{
					PlayerPrefs.SetInt (GameScript.SD_A_LVL_TIME + currentLevel, lvlTimeInCtSec);
				}
				PlayerPrefs.Save ();
			}
			// The new-best flag is false on a first clear, where the stored best is 0. The rating
			// uses the time just run, not the stored best.
			uiHandler.HandleGameOver (isGameWon, (lvlTimeInCtSec < bestLevelTime), GetLevelRating (currentPack, currentLevel, lvlTimeInCtSec));
			UnlockNextLevel ();
		} else
		{
			PlayerPrefs.SetInt (GameScript.SD_NUMDEATHS, PlayerPrefs.GetInt (GameScript.SD_NUMDEATHS, 0) + 1);
			PlayerPrefs.Save ();
			uiHandler.HandleGameOver (false, false, 0);
		}
	}


	/// <summary>
	/// Stored best time in centiseconds, or 0 when none exists; packs other than A and B always
	/// give 0.
	/// </summary>
	protected int GetCurrentLevelTime(eLvlPack pack, int curLevel = 0)
	{
		switch (pack)
		{
		case eLvlPack.eAPack:
			return PlayerPrefs.GetInt (GameScript.SD_A_LVL_TIME + curLevel, 0);

		case eLvlPack.eBPack:
			return PlayerPrefs.GetInt (GameScript.SD_B_LVL_TIME + curLevel, 0);

		default:
			return 0;
		}

	}

	public void UnlockNextLevel()
	{
		//Cannot increment after level 9, no more levels of that LvlPack
		if (currentLevel < 9)
		{
			switch (currentPack)
			{
			case eLvlPack.eAPack:
				// The flag is written and saved only when it is not yet set.
				if (PlayerPrefs.GetInt (GameScript.SD_A_LVL_PACK + (currentLevel + 1), 0) == 0)
				{
					PlayerPrefs.SetInt (GameScript.SD_A_LVL_PACK + (currentLevel + 1), 1);
					PlayerPrefs.Save ();
				}
				break;

			case eLvlPack.eBPack:
				if (PlayerPrefs.GetInt (GameScript.SD_B_LVL_PACK + (currentLevel + 1), 0) == 0)
				{
					PlayerPrefs.SetInt (GameScript.SD_B_LVL_PACK + (currentLevel + 1), 1);
					PlayerPrefs.Save ();
				}
				break;

			}

		}
	}

	/// <summary>
	/// Scene names are the pack prefix plus the index, such as BLV2; packs C and D load nothing.
	/// </summary>
	public void LoadLevel(eLvlPack packId, int levelId)
	{
		switch (packId)
		{
		case eLvlPack.eAPack:
			Application.LoadLevel (GameScript.SD_A_LVL_PACK + levelId);
			break;

		case eLvlPack.eBPack:
			Application.LoadLevel (GameScript.SD_B_LVL_PACK + levelId);
			break;
		}

	}

	/// <summary>
	/// Passing -1 reads the stored best time, and levelId must be 0 to 9 to index the tables. A
	/// level whose unlock flag is 0, or that has no time, gets 0 stars. For example, pack A level 6
	/// with 430 is not below 250 but is below 450, so it gets 2 stars; 650 or more gets 0.
	/// </summary>
	public int GetLevelRating(eLvlPack packId, int levelId, int lvlTime = -1)
	{
		//0 = not completed yet
		//1 = complete
		//2 = very good
		//3 = awesome

		int ratingStar = 0;
		// Packs C and D match no case and return 0 stars.
		int levelTime = 10000;
		switch (packId)
		{
		case eLvlPack.eAPack:
			if (lvlTime != -1)
			{
				levelTime = lvlTime;
			} else
			{
				levelTime = GetCurrentLevelTime (packId, levelId);
			}
			if ((PlayerPrefs.GetInt (GameScript.SD_A_LVL_PACK + levelId, 0) == 0) || (levelTime == 0))
			{
				ratingStar = 0;
			} else if (levelTime < APackRatingThreshold [levelId, 0])
			{
				ratingStar = 3;
			} else if (levelTime < APackRatingThreshold [levelId, 1])
			{
				ratingStar = 2;
			} else if (levelTime < APackRatingThreshold [levelId, 2])
			{
				ratingStar = 1;
			} else
			{
				ratingStar = 0;
			}
			break;

		case eLvlPack.eBPack:
			if (lvlTime != -1)
			{
				levelTime = lvlTime;
			} else
			{
				levelTime = GetCurrentLevelTime (packId, levelId);
			}
			if ((PlayerPrefs.GetInt (GameScript.SD_B_LVL_PACK + levelId, 0) == 0) || (levelTime == 0))
			{
				ratingStar = 0;
			} else if (levelTime < BPackRatingThreshold [levelId, 0])
			{
				ratingStar = 3;
			} else if (levelTime < BPackRatingThreshold [levelId, 1])
			{
				ratingStar = 2;
			} else if (levelTime < BPackRatingThreshold [levelId, 2])
			{
				ratingStar = 1;
			} else
			{
				ratingStar = 0;
			}
			break;
		}
		return ratingStar;
	}

	public void LoadNextLevel()
	{

		// Level 9 is the last of a pack, so finishing it returns to the menu.
		if (currentLevel >= 9)
		{
			BackToMenu ();
			return;
		}

		switch (currentPack)
		{
		case eLvlPack.eAPack:
			Application.LoadLevel (GameScript.SD_A_LVL_PACK + (currentLevel + 1));
			break;

		case eLvlPack.eBPack:
			Application.LoadLevel (GameScript.SD_B_LVL_PACK + (currentLevel + 1));
			break;
		}
	}

	public void RestartLevel()
	{
		// Reloads the active scene by build index, which also resets this script's timer and
		// flags.
		Application.LoadLevel (Application.loadedLevel);
	}

	public void StartCrossing()
	{
		if (player != null)
		{
			// Sent by name so that CharScript's private setRunning can be reached.
			player.SendMessage ("setRunning");
		}
		uiHandler.RobotStartRunning ();
	}

	public void BackToMenu()
	{
		PlayerPrefs.DeleteKey (GameScript.SD_CAMID);
		PlayerPrefs.Save ();
		Application.LoadLevel (GameScript.SCN_MENU);
	}

	// Update is called once per frame
	void Update()
	{
		if (player != null)
		{
			if ((player.IsAlive) && (!isLevelWon))
			{
				gameTimer += Time.deltaTime;

				if (gameTimer > 0.5f)
				{
					// The shown time skips the first 0.5 seconds and rounds to hundredths: 2.3456
					// s shows as 1.85.
					uiHandler.TimeText.text = string.Empty + (Mathf.Round ((gameTimer - 0.5f) * 100) * 0.01);
				}
			}
		}

		// Only one input acts per frame, checked in this order: restart, start running, menu.
		// Unlike StartCrossing, Space starts the player without notifying the UI.
		if ((Input.GetKeyDown (KeyCode.R)) || (Input.GetButtonDown ("Fire2")))
		{
			Application.LoadLevel (Application.loadedLevel);
		} else if (Input.GetKeyDown (KeyCode.Space))
		{
			if (player != null)
			{
				player.SendMessage ("setRunning");
			}
		} else if (Input.GetKeyUp (KeyCode.Escape))
		{
			BackToMenu ();
		}
	}

}
