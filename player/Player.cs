// The game's start: a console player that plays the engine's part. It starts the engine at
// Splash and reads one command a line until quit or the end of its input (which quits too). Each
// command becomes what the engine gives the scripts; then it runs two seconds of frames and prints
// the scene, the open panel, score and best, sound, music, automatic sign-in and the board.
using System;
using UnityEngine;
using UnityEngine.UI;

public static class Player
{
    public static void Main()
    {
        Start("playerprefs.txt");
        string line;
        while ((line = Console.ReadLine()) != null && line.Trim() != "quit")
            Command(line.Trim());
        Command("quit");
    }

    public static void Start(string prefsFile)
    {
        Engine.Start(prefsFile);
        Run();
    }

    public static void Command(string command)
    {
        float x = Screen.width / 2f, y = Screen.height / 2f, third = Screen.width / 3f;
        switch (command)
        {
            case "tap": Touch(x, y, x, y); break;
            case "left": Touch(x, y, x - third, y); break;
            case "right": Touch(x, y, x + third, y); break;
            case "up": Touch(x, y, x, y + third); break;
            case "down": Touch(x, y, x, y - third); break;
            case "escape": Engine.keyUp = KeyCode.Escape; break;
            case "pause":
                Engine.Send("OnApplicationPause");
                PlayerPrefs.Save();
                break;
            case "quit":
                Engine.Send("OnApplicationQuit");
                PlayerPrefs.Save();
                return;
            default:
                GameObject found = GameObject.Find(command);
                Button button = found == null ? null : found.GetComponent<Button>();
                if (button == null)
                    Console.WriteLine("no such command: " + command);
                else if (button.interactable)
                    button.onClick();
                break;
        }
        Run();
    }

    // A touch that begins at one place in a frame and ends at another in the next.
    public static void Touch(float x, float y, float toX, float toY)
    {
        Engine.touches = new[] { new Touch { phase = TouchPhase.Began, position = new Vector2(x, y) } };
        Engine.Frame();
        Engine.touches = new[] { new Touch { phase = TouchPhase.Ended, position = new Vector2(toX, toY) } };
    }

    static void Run()
    {
        for (int i = 0; i < 120; i++)
            Engine.Frame();
        Console.WriteLine(State());
    }

    public static string State()
    {
        GameState state = GameObject.Find("GameState").GetComponent<GameState>();
        MenuManager menu = state.menu;
        AudioSource music = state.audioManager.music;
        string text = Application.loadedLevelName + " | panel " + Panel(menu)
            + " | score " + state.score + " best " + state.best
            + " | sound " + (GameObject.Find("soundOn") != null ? "on" : "off")
            + " | music " + music.clip.name + " " + music.volume.ToString("0.00")
            + " | " + GameObject.Find("autologin").GetComponent<Image>().sprite.name;
        GameObject manager = GameObject.Find("GameManager");
        if (manager != null)
        {
            GameLogic.Tile[,] grid = manager.GetComponent<GameManager>().grid.grid;
            for (int i = 0; i < 4; i++)
            {
                text += "\n";
                for (int j = 0; j < 4; j++)
                    text += (grid[i, j].isParked || grid[i, j].destroy ? "." : grid[i, j].nominal.ToString()).PadLeft(5);
            }
        }
        return text;
    }

    static string Panel(MenuManager menu)
    {
        if (menu.gameOverPanel.anchoredPosition.y == 0)
            return "game over: score " + menu.scoreTextGameOver.text
                + (menu.newBestImage.enabled ? ", new best, previous best " : ", best ") + menu.bestTextGameOver.text;
        if (menu.optionsPanel.anchoredPosition.y == 0)
            return "options";
        if (menu.CH_L_Button.anchoredPosition.y == 0)
            return "choice";
        return menu.mainPanel.anchoredPosition.y == 0 ? "main" : "none";
    }
}
