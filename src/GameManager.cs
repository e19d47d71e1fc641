/*
 * Drives one game scene. Awake starts a new board or rebuilds the saved one. LateUpdate turns the
 * input direction into one GameLogic move, animates it frame by frame through MoveElements, checks
 * for game over, and clears the input flag only when the animation is done. The board, level name
 * and score are saved to PlayerPrefs on pause and quit unless the game has ended.
 */
using UnityEngine;

public class GameManager : MonoBehaviour {

    public GameState gameState;

    public float moveSpeed = 1f;
   
    public Transform initialElement;
    public Transform parent;
    public bool paused;
    public bool game = true;
    public AudioSoundManager audioManager;

    public Sprite[] elementsSprites = new Sprite[11];

    public bool saved;

    public bool gameOver;

	void Awake () {
        // A "NewGame" value above zero forces a fresh board, and it is reset to 0 afterwards, so
        // the next start loads the save unless the value is set again.
        if (PlayerPrefs.GetInt("NewGame") > 0)
        {
            InitializeGame();
        }
        else
        {
            LoadGame();
        }

        PlayerPrefs.SetInt("NewGame", 0); 
	}

    public GameLogic grid;

    private void InitializeGame() {
        grid.Init(initialElement, true);
    }

	void LateUpdate () {

        if (game && paused != true)
        {
            // A new move is read only while the previous one is not animating, so input arriving
            // meanwhile waits in eventSent or nextEvent.
            if (grid.moving != true) {
                
                if (gameState.input.eventSent == true || gameState.input.nextEvent == true)
                {
                    if (gameState.input.moveDir == _GLOBAL.moveDir[0]) {
                        grid.MoveLeft();
                    }
                    else if (gameState.input.moveDir == _GLOBAL.moveDir[1]) {
                        grid.MoveRight();
                    }
                    else if (gameState.input.moveDir == _GLOBAL.moveDir[2]) {
                        grid.MoveUp();
                    }
                    else if (gameState.input.moveDir == _GLOBAL.moveDir[3]) {
                        grid.MoveBottom();
                    }
                }

                if (gameState.input.eventSent == true || gameState.input.nextEvent == true)
                {
                    // Still not moving right after a move call means nothing slid or merged, so
                    // FindSolutions decides whether any move is left.
                    if (grid.moving != true)
                    {
                        if (grid.FindSolutions() != true)
                        {
                            gameState.GameOver();
                            gameOver = true;
                        }
                    }
                }
            }

            if (grid.moving == true) {
                // This also runs in the frame the move was made, so the animation starts at once.
                grid.MoveElements(gameState.input.moveDir);
            }

            // Only one flag is cleared per finished move, eventSent first, so a queued nextEvent
            // is handled on a later frame.
            if (gameState.input.eventSent == true && grid.moving == false)
            {
                gameState.input.eventSent = false;
            }
            else if (gameState.input.nextEvent == true && grid.moving == false)
            {
                gameState.input.nextEvent = false;
            }
        }
	}

    private void LoadGame() {
        int[] pos = PlayerPrefsX.GetIntArray("ElPos"); // position saved
        int[] nom = PlayerPrefsX.GetIntArray("ElNom"); // nominal value saved
       
        // Both arrays hold one entry per cell, with -1 for an empty cell. Mismatched or missing
        // arrays start a new game instead.
        if (pos.Length == nom.Length && pos.Length != 0)
        {
            grid.Init(initialElement, false);
            for (int i = 0; i < pos.Length; i++)
            {
                if (pos[i] != -1)
                {
                    grid.Add(pos[i], nom[i]);
                }
            }

            // The saved score is added through AddScore, which also refreshes the score and best
            // texts.
            gameState.AddScore(PlayerPrefs.GetInt("LoadingScore"));
        }
        else
        {
            InitializeGame();
        }
    }

    /// <summary>
    /// Entries are indexed by cell, and the move methods keep gridPos equal to the cell index, so
    /// pos normally holds each cell's own index.
    /// </summary>
    private void SaveData() {
        int[] nom = new int[16]; // value to save
        int[] pos = new int[16]; // position to save
        int index;
        for (int i = 0; i < grid.size; i++)
        {
            for (int j = 0; j < grid.size; j++)
            {
                index = grid.GetPos(i, j);
                // Parked and destroy tiles are saved as empty, since destroy tiles are parked once
                // their move ends.
                if (!grid.grid[i, j].isParked && !grid.grid[i, j].destroy)
                {
                    nom[index] = grid.grid[i, j].nominal;
                    pos[index] = grid.grid[i, j].gridPos;
                }
                else
                {
                    nom[index] = -1;
                    pos[index] = -1;
                }
            }
        }

        PlayerPrefsX.SetIntArray("ElNom", nom);
        PlayerPrefsX.SetIntArray("ElPos", pos);
        PlayerPrefs.SetInt("Loading", 1); //loading enabled
        PlayerPrefs.SetString("LoadingLevel", gameState.levelName); //levelname saved
        PlayerPrefs.SetInt("LoadingScore", gameState.score); //score saved
    }

    void OnApplicationPause()
    {
        if (!gameOver)
        {
            SaveData();
            PlayerPrefs.SetInt("Loading", 1);
        }
    }

    public void ReportIcon(int nom)
    {
        gameState.playerRate.ReportIconAchievment(nom);
    }

    void OnApplicationQuit()
    {
        if (!gameOver)
        {
            SaveData();
            PlayerPrefs.SetInt("Loading", 1);
        }
    }
}
