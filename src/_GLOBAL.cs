/*
 * A Unity component that only holds shared values: scene names, per-mode best scores, the menu
 * state, menu animation names, move direction names, and achievement, leaderboard and ad unit
 * identifier strings. It has no methods. Every member is const or static, so other code reads and
 * writes them through the class name without needing an instance. The values live on the type
 * rather than on any scene object.
 */
using UnityEngine;

/// <summary>
/// Although this derives from MonoBehaviour, nothing here needs an attached instance, because no
/// member is per-instance.
/// </summary>
public class _GLOBAL : MonoBehaviour {


    // Scenes names, consts
    public const string levelMainMenu = "MainMenu";

    /// <summary>
    /// Being const, these names are copied into any code that uses them at compile time, unlike the
    /// static strings below.
    /// </summary>
    public const string levelDark = "Dark";
    public const string levelLight = "Light";

    // Statistics
    public static string menuState; // to be used in MainMenu to to determine how to display UI

    /// <summary>
    /// The best scores are held only in memory here and start at 0 for each mode.
    /// </summary>
    public static int bestDark = 0;
    public static int bestLight = 0;

    // Menu animations
    public static string menuSubstrateDown = "SubstrateDown";

    /// <summary>
    /// These are plain static fields, not const, so any code can reassign them at runtime. A change
    /// is then seen by every later reader.
    /// </summary>
    public static string menuNewGameStarted = "NewGameStarted";
    public static string menuGameOver = "GameOver";

    // Move Directions
    public static string[] moveDir = new string[] {"Left", "Right", "Top", "Bottom"};

    // Achievement Light mode
    public static string[] achievementLight = new string[] {"ACHIEVEMENT_LIGHT_ID_01",
                                                        "ACHIEVEMENT_LIGHT_ID_02",
                                                        "ACHIEVEMENT_LIGHT_ID_03",
                                                        "ACHIEVEMENT_LIGHT_ID_04",
                                                        "ACHIEVEMENT_LIGHT_ID_05",
                                                        "ACHIEVEMENT_LIGHT_ID_06",
                                                        "ACHIEVEMENT_LIGHT_ID_07",
                                                        "ACHIEVEMENT_LIGHT_ID_08",
                                                        "ACHIEVEMENT_LIGHT_ID_09",
                                                        "ACHIEVEMENT_LIGHT_ID_10",
                                                        "ACHIEVEMENT_LIGHT_ID_11",
                                                        "ACHIEVEMENT_LIGHT_ID_12",
                                                        "ACHIEVEMENT_LIGHT_ID_13"};

    // Achievement Dark Mode
    public static string[] achievementDark = new string[] {"ACHIEVEMENT_DARK_ID_01",
                                                        "ACHIEVEMENT_DARK_ID_02",
                                                        "ACHIEVEMENT_DARK_ID_03",
                                                        "ACHIEVEMENT_DARK_ID_04",
                                                        "ACHIEVEMENT_DARK_ID_05",
                                                        "ACHIEVEMENT_DARK_ID_06",
                                                        "ACHIEVEMENT_DARK_ID_07",
                                                        "ACHIEVEMENT_DARK_ID_08",
                                                        "ACHIEVEMENT_DARK_ID_09",
                                                        "ACHIEVEMENT_DARK_ID_10",
                                                        "ACHIEVEMENT_DARK_ID_11",
                                                        "ACHIEVEMENT_DARK_ID_12",
                                                        "ACHIEVEMENT_DARK_ID_13"};

    // Leaderboard Score
        public static string lightScore = "LEADERBOARD_LIGHT_ID";
        /// <summary>
        /// Each mode has its own leaderboard identifier, matching the separate light and dark best
        /// scores above.
        /// </summary>
        public static string darkScore = "LEADERBOARD_DARK_ID";
    // Ad units

    public static string[] ads = new string[] {
        "AD_UNIT_ID_GENERAL", // General Ad Unit
        "AD_UNIT_ID_INTERSTITIAL", // Interstitial Ad Unit
        "AD_UNIT_ID_BANNER"  // Banner Ad Unit
    };

}
