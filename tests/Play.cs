using System;
using System.IO;
using System.Linq;
using GooglePlayGames;
using UnityEngine;
using Xunit;

// The engine's state is static: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Plays the game as the console player does: a start, then commands, each followed by two seconds.
static class Play
{
    static string prefs;
    static StringWriter printed;

    // A new install: no PlayerPrefs, at Splash and on to the main menu.
    public static void Fresh()
    {
        if (prefs != null)
            File.Delete(prefs);
        prefs = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".txt");
        Restart();
    }

    // The game started again, as a new process: signed out, no menu state, PlayerPrefs as saved.
    public static void Restart()
    {
        PlayGamesPlatform.Instance = new PlayGamesPlatform();
        _GLOBAL.menuState = null;
        printed = new StringWriter();
        Console.SetOut(printed);
        Player.Start(prefs);
    }

    public static void Do(params string[] commands)
    {
        foreach (string command in commands)
            Player.Command(command);
    }

    // What the game printed since the last call.
    public static string Printed()
    {
        string text = printed.ToString();
        printed.GetStringBuilder().Clear();
        return text;
    }

    public static void Frames(int count)
    {
        for (int i = 0; i < count; i++)
            Engine.Frame();
    }

    // A touch that begins mid-screen and ends moved by dx, dy in the next frame.
    public static void Swipe(float dx, float dy)
    {
        Player.Touch(540, 960, 540 + dx, 960 + dy);
    }

    public static GameState State { get { return GameObject.Find("GameState").GetComponent<GameState>(); } }

    public static MenuManager Menu { get { return State.menu; } }

    public static GameLogic Logic { get { return GameObject.Find("GameManager").GetComponent<GameManager>().grid; } }

    // The board row by row, 0 for an empty cell.
    public static int[] Board()
    {
        GameLogic.Tile[,] grid = Logic.grid;
        return Enumerable.Range(0, 16).Select(i => grid[i / 4, i % 4].isParked ? 0 : grid[i / 4, i % 4].nominal).ToArray();
    }

    // The board is the one expected with one new 2 in a cell that was empty.
    public static void AssertMovedTo(params int[] expected)
    {
        int[] board = Board();
        int[] changed = Enumerable.Range(0, 16).Where(i => board[i] != expected[i]).ToArray();
        Assert.Single(changed);
        Assert.Equal(0, expected[changed[0]]);
        Assert.Equal(2, board[changed[0]]);
    }

    // A game of that mode saved with these cells (0 for empty) and score, then the game started
    // again and continued from the menu.
    public static void Continue(string level, int score, params int[] cells)
    {
        PlayerPrefsX.SetIntArray("ElPos", cells.Select((v, i) => v == 0 ? -1 : i).ToArray());
        PlayerPrefsX.SetIntArray("ElNom", cells.Select(v => v == 0 ? -1 : v).ToArray());
        PlayerPrefs.SetString("LoadingLevel", level);
        PlayerPrefs.SetInt("LoadingScore", score);
        PlayerPrefs.Save();
        Restart();
        Do("tap", "continue");
    }

    // A full board with no move left.
    public static readonly int[] Locked = { 2, 4, 2, 4, 4, 2, 4, 2, 2, 4, 2, 4, 4, 2, 4, 2 };
}
