// Stand-in for the games service's plug-in (GooglePlayGames): sign-in always succeeds, scores and
// achievements are kept by id and its two screens print them, and the app state is kept by slot.
// Callbacks come at once. No server is reached.
using System;
using System.Collections.Generic;
using GooglePlayGames.BasicApi;

namespace GooglePlayGames
{
    public class PlayGamesPlatform
    {
        public static PlayGamesPlatform Instance = new PlayGamesPlatform();
        public static bool DebugLogEnabled;

        bool signedIn;
        Dictionary<string, long> scores = new Dictionary<string, long>();
        Dictionary<string, double> achievements = new Dictionary<string, double>();
        Dictionary<int, byte[]> states = new Dictionary<int, byte[]>();

        public void Authenticate(Action<bool> callback)
        {
            if (!signedIn)
                Console.WriteLine("[games] signed in");
            signedIn = true;
            callback(true);
        }

        public bool IsAuthenticated()
        {
            return signedIn;
        }

        public void ReportScore(long score, string board, Action<bool> callback)
        {
            scores[board] = score;
            callback(true);
        }

        public void ReportProgress(string achievementID, double progress, Action<bool> callback)
        {
            achievements[achievementID] = progress;
            callback(true);
        }

        public void ShowLeaderboardUI()
        {
            Console.WriteLine("[games] leaderboards:" + List(scores));
        }

        public void ShowAchievementsUI()
        {
            Console.WriteLine("[games] achievements:" + List(achievements));
        }

        static string List<T>(Dictionary<string, T> kept)
        {
            string text = "";
            foreach (KeyValuePair<string, T> pair in kept)
                text += " " + pair.Key + " " + pair.Value;
            return kept.Count == 0 ? " none" : text;
        }

        public void UpdateState(int slot, byte[] data, OnStateLoadedListener listener)
        {
            states[slot] = data;
            listener.OnStateSaved(true, slot);
        }

        // A slot that was never saved gives no bytes.
        public void LoadState(int slot, OnStateLoadedListener listener)
        {
            byte[] data;
            states.TryGetValue(slot, out data);
            listener.OnStateLoaded(true, slot, data);
        }
    }
}
