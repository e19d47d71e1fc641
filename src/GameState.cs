/*
 * Holds the per-scene state that the other components share: scene name, sound setting, score and
 * best score, and references to the menu, input, ads, ratings and audio. Awake writes defaults on
 * the first launch and records the scene, and Start loads the best score of the Dark or Light
 * level. The best score is written back under a per-level key on pause, quit, game over and
 * OnApplicationLoad.
 */
using UnityEngine;
using System.Collections.Generic;

public class GameState : MonoBehaviour {

    public string levelName;

    private static Dictionary<string, int> fc;

    public ADS ads;

    public PlayerRate playerRate;

    public int score;
    public int best;
    public int prevBest;

    public MenuManager menu;

    public bool autologin;

    public float fps;

    public InputManager input;

    public AudioSoundManager audioManager;

    public bool soundOn = true;
    public bool bannerShow = true;
		
	void Start () {
        GetBest();
	}

    void Awake()
    {
        // -1 lets the platform's default frame rate apply.
        Application.targetFrameRate = -1;

        // PlayerPrefs.GetInt returns 0 for a missing key, so zero here means the first launch, and
        // soundOn then keeps its default of true.
        if (PlayerPrefs.GetInt("FirstLaunch") != 0)
        {
            if (PlayerPrefs.GetInt("SoundOn") != 0)
            {
                soundOn = true;
            }
            else
            {
                soundOn = false;
            }
        }
        else
        {
            PlayerPrefs.SetInt("FirstLaunch", 1);
            PlayerPrefs.SetInt("SoundOn", 1);
            PlayerPrefs.SetInt("Autologin", 1);
        }

        LevelNameDetect();
    }

    private void BannerState(bool state) {
        bannerShow = state;
    }

    private void LevelNameDetect() {
        // Any scene other than Dark or Light is treated as MainMenu, and only Dark and Light are
        // stored under "LevelName".
        switch (Application.loadedLevelName) {
            case "MainMenu":
                levelName = "MainMenu";
                break;
            case "Dark":
                levelName = "Dark";
                PlayerPrefs.SetString("LevelName", "Dark");
                break;
            case "Light":
                levelName = "Light";
                PlayerPrefs.SetString("LevelName", "Light");
                break;
            default:
                levelName = "MainMenu";
                break;
        }
    }
	
    /// <summary>
    /// Best follows the score at once: with best 100, a score of 96 plus 8 gives 104 for both.
    /// </summary>
    public void AddScore(int points) {
        score += points;
        menu.scoreText.text = score.ToString();

        if (score > best) {
            best = score;
            menu.bestText.text = best.ToString();
        }
    }

    void GetBest() {
        if (levelName == "Dark")
        {
            best = PlayerPrefs.GetInt("BestDark");
            prevBest = PlayerPrefs.GetInt("PrevBestDark");

            // A positive "ChangePrevBestDark" copies the current best into the stored previous
            // best, and the flag itself is left as it is.
            if (PlayerPrefs.GetInt("ChangePrevBestDark") > 0)
            {
                prevBest = best;
                PlayerPrefs.SetInt("PrevBestDark", prevBest);
            }
        }
        else if (levelName == "Light")
        {
            best = PlayerPrefs.GetInt("BestLight");
            prevBest = PlayerPrefs.GetInt("PrevBestLight");

            if (PlayerPrefs.GetInt("ChangePrevBestLight") > 0)
            {
                prevBest = best;
                PlayerPrefs.SetInt("PrevBestLight", prevBest);
            }
        }
        menu.bestText.text = best.ToString();
    }

    void OnApplicationPause()
    {
        // Best is written only when positive, to the current level's key, so nothing is stored in
        // MainMenu.
        if (best > 0)
        {
            if (levelName == "Dark")
            {
                PlayerPrefs.SetInt("BestDark", best);
            }
            else if (levelName == "Light")
            {
                PlayerPrefs.SetInt("BestLight", best);
            }
        } 
    }
	
    public void OnApplicationLoad()
    {
        if (best > 0)
        {
            if (levelName == "Dark")
            {
                PlayerPrefs.SetInt("BestDark", best);
            }
            else if (levelName == "Light")
            {
                PlayerPrefs.SetInt("BestLight", best);
            }
        } 
    }

    /// <summary>
    /// Besides saving the best score, it shows the menu's game-over state, hides the banner and
    /// reports the best score.
    /// </summary>
    public void GameOver()
    {
        if (best > 0)
        {
            if (levelName == "Dark")
            {
                PlayerPrefs.SetInt("BestDark", best);
            }
            else if (levelName == "Light")
            {
                PlayerPrefs.SetInt("BestLight", best);
            }
        }

        menu.GameOver(); 
        ads.HideBanner();
        playerRate.ReportScore(best);
        
    }
	
    void OnApplicationQuit()
    {
        if (best > 0)
        {
            if (levelName == "Dark")
            {
                PlayerPrefs.SetInt("BestDark", best);
            }
            else if (levelName == "Light")
            {
                PlayerPrefs.SetInt("BestLight", best);
            }
        }
    }
}
