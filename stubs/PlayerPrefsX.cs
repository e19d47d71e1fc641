// Stand-in for the PlayerPrefsX helper script: int arrays kept in PlayerPrefs, as a string of
// comma-separated ints under the array's key. A missing key gives an empty array.
using System;
using UnityEngine;

public static class PlayerPrefsX
{
    public static int[] GetIntArray(string key)
    {
        string text = PlayerPrefs.GetString(key);
        return text == "" ? new int[0] : Array.ConvertAll(text.Split(','), int.Parse);
    }

    public static void SetIntArray(string key, int[] intArray)
    {
        PlayerPrefs.SetString(key, string.Join(",", intArray));
    }
}
