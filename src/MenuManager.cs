/*
 * Drives the game's menu panels by sliding them along y between a shown position of 0 and a hidden
 * offset each frame, and fading the new-game choice text in and out. Public button handlers and
 * `GameOver` only set request flags such as `showMainPanel`, `newGame`, `showOptionsPanel` or
 * `showGameOverPanel`. `LateUpdate` turns those flags into a step of the matching `Show*` method
 * each frame. `escapeMenu` reverses the direction so the active panel slides out. When a panel
 * finishes arriving, the `Show*` method records it in `_GLOBAL.menuState`; when it finishes
 * leaving, the method clears its own flag and `escapeMenu`.
 */
using UnityEngine;
using UnityEngine.UI;

public class MenuManager : MonoBehaviour
{
	public RectTransform mainPanel, optionsPanel, gameOverPanel, CH_L_Button, CH_D_Button;
	public Button menuButton, CH_D, CH_L;
	public GameState gameState;
	public Image menuImage, CH_Highlight, CH_Text, scoreImage, newBestImage, bestImage, previousBestImage;
	public Text scoreText, scoreTextGameOver, bestText, bestTextGameOver, _scoreText, _bestText;

	private bool showGameOverPanel, showOptionsPanel, showMainPanel, newGame, loading, escapeMenu;
	private int levelIndex;
	private Color choiseColor = Color.white;
	/// <summary>
	/// Y offsets the panels slide out to when hidden; the right-hand choice button uses the
	/// mirrored negative offset.
	/// </summary>
	private float mainPanelPos = 1530, choiseButtonPos = 930;
	/// <summary>
	/// Scratch vector shared by every slide method; each one reloads it from its panel before use.
	/// </summary>
	private Vector3 tempVector2 = Vector2.zero;

	/// <summary>
	/// Outside the main menu, restores the panel recorded in `_GLOBAL.menuState` and enables the
	/// menu button. In the main menu, the button and score labels are hidden instead.
	/// </summary>
	void Start ()
	{
		if (gameState.levelName != "MainMenu")
		{
			InitMenu();

			menuImage.enabled = true;
			menuButton.interactable = true;
		}
		else
		{
			menuImage.enabled = false;
			menuButton.interactable = false;
			_scoreText.enabled = false;
			scoreText.enabled  = false;
			_bestText.enabled  = false;
			bestText.enabled   = false;
		}
	}

	void LateUpdate ()
	{
		// In the main menu, any finished touch asks for the main panel.
		if (gameState.levelName == "MainMenu" && gameState.input.touchCount > 0 && gameState.input.touch.phase == TouchPhase.Ended)
		{
			showMainPanel = true;
		}

		if (!showGameOverPanel)
		{
			#region MainPanel

			if (showMainPanel)
			{
				if (!escapeMenu)
				{
					if (mainPanel.anchoredPosition.y != 0)
					{
						ShowMainPanel(true);
					}
				}
				else 
				{
					// While a sub-panel or the choice is open, escape must close that one first;
					// the main panel stays until its own escape, because the sub-panel clears
					// `escapeMenu` when it finishes.
					if (!newGame && !showOptionsPanel)
					{
						if (mainPanel.anchoredPosition.y != mainPanelPos)
						{
							ShowMainPanel(false);
						}
					}
				}
			}

			#endregion


			#region OptionsPanel


			if (showOptionsPanel)
			{
				if (!escapeMenu)
				{
					if (optionsPanel.anchoredPosition.y != 0)
					{
						ShowOptionsPanel(true);
					}
				}
				else 
				{
					if (!newGame)
					{
						if (optionsPanel.anchoredPosition.y != mainPanelPos)
						{
							ShowOptionsPanel(false);
						}
					}
				}
			}

			#endregion


			#region NewGamePanel

			if (newGame)
			{
				if (!loading)
				{
					if (!escapeMenu)
					{
						if (CH_L_Button.anchoredPosition.y != 0)
						{
							ShowChoise(true);
						}
						else if (!loading)
						{
							ShowChoiseMisc(true);
						}
					}
					else
					{
						// Backing out of the choice runs in two stages: the text fades to alpha 0
						// first, then the buttons slide apart.
						if (CH_Text.color.a != 0)
						{
							ShowChoiseMisc(false);
						}
						else
						{
							ShowChoise(false);
						}
					}
				}
				else
				{
					// After a level is picked, only the fade-out runs; `ShowChoiseMisc` loads the
					// scene once alpha reaches 0.
					ShowChoiseMisc(false);
				}
			}

			#endregion
		}
		else if (showGameOverPanel)
		{
			#region GameOverPanel

			if (!escapeMenu)
			{
				if (gameOverPanel.anchoredPosition.y != 0)
				{
					ShowGameOverPanel(true);
				}
			}
			else 
			{
				if (gameOverPanel.anchoredPosition.y != mainPanelPos)
				{
					ShowGameOverPanel(false);
				}
			}

			#endregion
		}

		if (Input.GetKeyUp(KeyCode.Escape))
		{
			EscapeMenu();
		}

		// The banner is requested only while no main or game-over panel is up and it is not
		// already flagged as shown.
		if (!showMainPanel && !gameState.bannerShow && !showGameOverPanel)
		{
			gameState.ads.ShowBanner();
		}
	}


	/// <summary>
	/// Places the recorded panel directly at its shown position and sets `escapeMenu`, so the
	/// following frames slide it away again. Any other state leaves every panel where it is.
	/// </summary>
	void InitMenu()
	{
		if (_GLOBAL.menuState == _GLOBAL.menuSubstrateDown)
		{
			showMainPanel = true;
			tempVector2.y = 0;
			mainPanel.anchoredPosition = tempVector2;

			escapeMenu = true;
		}
		else if (_GLOBAL.menuState == _GLOBAL.menuNewGameStarted)
		{
			tempVector2.y = 0;
			CH_L_Button.anchoredPosition = tempVector2;
			CH_D_Button.anchoredPosition = tempVector2;
			newGame = true;
			escapeMenu = true;

			// The choice buttons start non-interactive and are only enabled again when
			// `ShowChoise(true)` completes.
			CH_L.interactable = false;
			CH_D.interactable = false;
		}
		else if (_GLOBAL.menuState == _GLOBAL.menuGameOver)
		{
			showGameOverPanel = true;
			tempVector2.y = 0;
			gameOverPanel.anchoredPosition = tempVector2;
			escapeMenu = true;
		}
	}

	/// <summary>
	/// Flags a new game in PlayerPrefs and reloads the level whose name is stored under
	/// "LevelName".
	/// </summary>
	public void TryAgain()
	{
		PlayerPrefs.SetInt("NewGame", 1);
		gameState.ads.DestroyAllAds();
		Application.LoadLevel(PlayerPrefs.GetString("LevelName"));
	}

	public void MenuButton()
	{
		showMainPanel = true;
		gameState.ads.HideBanner();
	}

	/// <summary>
	/// In the main menu only the choice or options panel can be backed out of; in a level the main
	/// panel can be too. Escape is ignored while a level is loading.
	/// </summary>
	void EscapeMenu()
	{
		if (gameState.levelName == "MainMenu")
		{
			if (newGame || showOptionsPanel)
			{
				if (!loading)
				{
					escapeMenu = true;
				}
			}
		}
		else
		{
			if (!loading)
			{
				if (newGame || showMainPanel || showOptionsPanel)
				{
					escapeMenu = true;
				}
			}
		}
	}

	#region ShowPanels

	/// <summary>
	/// Each call moves the panel a fraction `Time.deltaTime * 10` of the remaining distance. At 60
	/// fps that is about 0.17, so from 1530 the first frame lands near 1275. Within 0.1 of 0 it
	/// snaps and shows an interstitial once. When hiding, it snaps within 10 of 1530.
	/// </summary>
	void ShowGameOverPanel(bool show)
	{
		tempVector2 = gameOverPanel.anchoredPosition;

		if (show)
		{
			if (gameOverPanel.anchoredPosition.y > 0.1f)
			{
				tempVector2.y = Mathf.Lerp(tempVector2.y, 0, Time.deltaTime * 10);
				gameOverPanel.anchoredPosition = tempVector2;
			}
			else if (gameOverPanel.anchoredPosition.y != 0)
			{
				tempVector2.y = 0;
				gameOverPanel.anchoredPosition = tempVector2;
				_GLOBAL.menuState = _GLOBAL.menuGameOver;
				gameState.ads.ShowInter();
			}
		}
		else
		{
			if (gameOverPanel.anchoredPosition.y < mainPanelPos - 10)
			{
				tempVector2.y = Mathf.Lerp(tempVector2.y , mainPanelPos, Time.deltaTime * 10);
				gameOverPanel.anchoredPosition = tempVector2;
			}
			else if (gameOverPanel.anchoredPosition.y != mainPanelPos)
			{
				tempVector2.y = mainPanelPos;
				gameOverPanel.anchoredPosition = tempVector2;
				showGameOverPanel = false;
				escapeMenu = false;
			}
		}
	}

	/// <summary>
	/// Same easing and snapping as `ShowGameOverPanel`; arriving marks the state as
	/// `menuSubstrateDown`, and leaving clears `showOptionsPanel`.
	/// </summary>
	void ShowOptionsPanel(bool show)
	{
		tempVector2 = optionsPanel.anchoredPosition;

		if (show)
		{
			if (optionsPanel.anchoredPosition.y > 0.1f)
			{
				tempVector2.y = Mathf.Lerp(tempVector2.y, 0, Time.deltaTime * 10);
				optionsPanel.anchoredPosition = tempVector2;
			}
			else if (optionsPanel.anchoredPosition.y != 0)
			{
				tempVector2.y = 0;
				optionsPanel.anchoredPosition = tempVector2;
				_GLOBAL.menuState = _GLOBAL.menuSubstrateDown;
			}
		}
		else
		{
			if (optionsPanel.anchoredPosition.y < mainPanelPos - 10)
			{
				tempVector2.y = Mathf.Lerp(tempVector2.y , mainPanelPos, Time.deltaTime * 10);
				optionsPanel.anchoredPosition = tempVector2;
			}
			else if (optionsPanel.anchoredPosition.y != mainPanelPos)
			{
				tempVector2.y = mainPanelPos;
				optionsPanel.anchoredPosition = tempVector2;
				showOptionsPanel = false;
				escapeMenu = false;
			}
		}
	}

	/// <summary>
	/// Same easing and snapping as the other panels; leaving clears `showMainPanel` and
	/// `escapeMenu`.
	/// </summary>
	void ShowMainPanel(bool show)
	{
		tempVector2 = mainPanel.anchoredPosition;

		if (show)
		{
			if (mainPanel.anchoredPosition.y > 0.1f)
			{
				tempVector2.y = Mathf.Lerp(tempVector2.y, 0, Time.deltaTime * 10);
				mainPanel.anchoredPosition = tempVector2;
			}
			else if (mainPanel.anchoredPosition.y != 0)
			{
				tempVector2.y = 0;
				mainPanel.anchoredPosition = tempVector2;
				_GLOBAL.menuState = _GLOBAL.menuSubstrateDown;
			}
		}
		else
		{
			if (mainPanel.anchoredPosition.y < mainPanelPos - 10)
			{
				tempVector2.y = Mathf.Lerp(tempVector2.y , mainPanelPos, Time.deltaTime * 10);
				mainPanel.anchoredPosition = tempVector2;
			}
			else if (mainPanel.anchoredPosition.y != mainPanelPos)
			{
				tempVector2.y = mainPanelPos;
				mainPanel.anchoredPosition = tempVector2;
				showMainPanel = false;
				escapeMenu = false;
			}
		}
	}

	/// <summary>
	/// Slides the left choice button between 0 and `choiseButtonPos`. The right one is set to the
	/// same vector times -1, mirrored through the origin. Buttons become interactive only after
	/// they snap in, and lose interactivity as soon as they start leaving.
	/// </summary>
	void ShowChoise(bool turn)
	{
		tempVector2 = CH_L_Button.anchoredPosition;

		if (turn)
		{
			if (CH_L_Button.anchoredPosition.y > 0.1f)
			{
				tempVector2.y = Mathf.Lerp(tempVector2.y, 0, Time.deltaTime * 10);
				CH_L_Button.anchoredPosition = tempVector2;
				CH_D_Button.anchoredPosition = tempVector2 * -1;
			}
			else 
			{
				tempVector2.y = 0;
				CH_L_Button.anchoredPosition = tempVector2;
				CH_D_Button.anchoredPosition = tempVector2;
				// Alpha is reset to 0 here so the following `ShowChoiseMisc(true)` fades in from
				// transparent.
				TurnChoiseImages(true);
				CH_L.interactable = true;
				CH_D.interactable = true;
			}
		}
		else
		{
			if (CH_L_Button.anchoredPosition.y < choiseButtonPos - 10)
			{
				tempVector2.y = Mathf.Lerp(tempVector2.y , choiseButtonPos, Time.deltaTime * 10);
				CH_L_Button.anchoredPosition = tempVector2;
				CH_D_Button.anchoredPosition = tempVector2 * -1;

				if (CH_L.interactable)
				{
					CH_L.interactable = false;
					CH_D.interactable = false;
				}
			}
			else
			{
				tempVector2.y = choiseButtonPos;
				CH_L_Button.anchoredPosition = tempVector2;
				CH_D_Button.anchoredPosition = tempVector2 * -1;
				TurnChoiseImages(false);
				escapeMenu = false;
				newGame = false;
			}
		}
	}

	/// <summary>
	/// Eases the alpha of the text and highlight at rate `Time.deltaTime * 5`, snapping at 0.99 or
	/// 0.01. A fully faded-out state with `loading` set is what actually starts the chosen scene.
	/// </summary>
	void ShowChoiseMisc(bool turn)
	{
		choiseColor.a = CH_Text.color.a;

		if (turn)
		{
			if (choiseColor.a < 0.99f)
			{
				choiseColor.a = Mathf.Lerp(choiseColor.a, 1 , Time.deltaTime * 5);
				CH_Text.color = choiseColor;
				CH_Highlight.color = choiseColor;
			}
			else
			{
				choiseColor.a = 1;
				CH_Text.color = choiseColor;
				CH_Highlight.color = choiseColor;
			}
		}
		else
		{
			if (choiseColor.a > 0.01f)
			{
				choiseColor.a = Mathf.Lerp(choiseColor.a, 0 , Time.deltaTime * 5);
				CH_Text.color = choiseColor;
				CH_Highlight.color = choiseColor;
			}
			else
			{
				choiseColor.a = 0;
				CH_Text.color = choiseColor;
				CH_Highlight.color = choiseColor;
				if (loading)
				{
					_GLOBAL.menuState = _GLOBAL.menuNewGameStarted;
					PlayerPrefs.SetInt("NewGame", 1);
					gameState.ads.DestroyAllAds();
					// `LoadLevel(true)` gives index 0, so "Light"; any other choice gives "Dark".
					if (levelIndex == 0)
					{
						Application.LoadLevel("Light");
					}
					else
					{
						Application.LoadLevel("Dark");
					}
				}
			}
		}
	}

	/// <summary>
	/// Showing resets alpha to 0 before enabling; hiding keeps the current alpha and disables both
	/// images.
	/// </summary>
	void TurnChoiseImages(bool turn)
	{
		if (turn)
		{
			choiseColor.a = 0;
		}

		CH_Text.color = choiseColor;
		CH_Highlight.color = choiseColor;
		CH_Highlight.enabled = turn;
		CH_Text.enabled = turn;
	}

	#endregion

	#region DisplayChoises

	/// <summary>
	/// The new-game choice and options are exclusive; each refuses to open while the other is up.
	/// </summary>
	public void NewGame()
	{
		if (!newGame && !showOptionsPanel)
		{
			newGame = true;
		}
	}

	/// <summary>
	/// In the main menu, resumes the level saved under "LoadingLevel"; names other than "Light" or
	/// "Dark" load nothing. In a level it just closes the open panel.
	/// </summary>
	public void KeepGoing()
	{
		string temp = PlayerPrefs.GetString("LoadingLevel");

		if (gameState.levelName == "MainMenu")
		{
			gameState.ads.DestroyAllAds();
			if (temp == "Light")
			{
				Application.LoadLevel("Light");
			}
			else if (temp == "Dark")
			{
				Application.LoadLevel("Dark");
			}
		}
		else
		{
			escapeMenu = true;
		}
	}

	public void Options()
	{
		if (!showOptionsPanel && !newGame)
		{
			showOptionsPanel = true;
		}
	}

	#endregion

	/// <summary>
	/// A score equal to the best counts as a new best, so the previous best is shown beside the
	/// new-best image. Otherwise the current best text is copied.
	/// </summary>
	public void GameOver()
	{
		scoreTextGameOver.text = scoreText.text;

		// Flags, per level name, that the stored previous best should be updated.
		if (gameState.prevBest < gameState.best)
		{
			if (gameState.levelName == "Dark")
			{
				PlayerPrefs.SetInt("ChangePrevBestDark", 1);
			}
			else if (gameState.levelName == "Light")
			{
				PlayerPrefs.SetInt("ChangePrevBestLight", 1);
			}
		}

		if (gameState.score == gameState.best)
		{
			bestTextGameOver.text = gameState.prevBest.ToString();
			scoreImage.enabled      = false;
			newBestImage.enabled    = true;
			bestImage.enabled       = false;
			previousBestImage.enabled = true;
		}
		else
		{
			bestTextGameOver.text = bestText.text;
			scoreImage.enabled      = true;
			newBestImage.enabled    = false;
			bestImage.enabled       = true;
			previousBestImage.enabled = false;
		}

		showGameOverPanel = true;
	}

	/// <summary>
	/// Ignored once loading has begun. Setting `loading` makes `LateUpdate` fade out the choice,
	/// which then loads the scene.
	/// </summary>
	public void LoadLevel(bool level)
	{
		if (!loading)
		{
			if (level)
			{
				levelIndex = 0;
			}
			else 
			{
				levelIndex = 1;
			}

			loading = true;
			gameState.OnApplicationLoad();
			gameState.audioManager.PlayChoise();
		}
	}
}
