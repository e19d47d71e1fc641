/*
 * Connects the game to Google Play Games services. On the main menu it signs the player in when
 * autologin is set. It sends scores to a leaderboard and unlocks achievements, both chosen by the
 * current scene, and it opens the platform's leaderboard and achievement screens. The levelName
 * captured in Start decides which leaderboard or achievement list is used, and scenes other than
 * "Light" and "Dark" report nothing. The nested CloudSaver stores one best score in a cloud slot
 * as four big-endian bytes and keeps the larger value when copies conflict.
 */
using UnityEngine;
using UnityEngine.SocialPlatforms;
using GooglePlayGames;
using GooglePlayGames.BasicApi;
using GooglePlayGames.BasicApi.SavedGame;

public class PlayerRate : MonoBehaviour
{
	string levelName;
	string res;

	public GameState gameState;

	public CloudSaver cloudSaver;

	/// <summary>
	/// Replaces any CloudSaver assigned in the inspector with a fresh one. It also records the
	/// scene name once, which every later report relies on.
	/// </summary>
	void Start ()
	{
		cloudSaver = new CloudSaver ();

		PlayGamesPlatform.DebugLogEnabled = false;
		levelName = Application.loadedLevelName;
		if (levelName == "MainMenu" && gameState.autologin) {
			PlayGamesPlatform.Instance.Authenticate ((bool authenticated) => {
				
			});
		}
	}

	/// <summary>
	/// Reports nothing unless the player is already signed in. It never triggers a sign-in, and the
	/// result callback is ignored.
	/// </summary>
	public void ReportScore (int score)
	{
		if (PlayGamesPlatform.Instance.IsAuthenticated ()) {
			if (levelName == "Light") {
				PlayGamesPlatform.Instance.ReportScore (score, _GLOBAL.lightScore, (bool succes) => {
				});
			} else if (levelName == "Dark") {
				PlayGamesPlatform.Instance.ReportScore (score, _GLOBAL.darkScore, (bool succes) => {
				});
			}
		}
	}

	/// <summary>
	/// Maps a tile value that is a power of two from 2 to 8192 onto achievement index log2(nominal)
	/// - 1. For example, 64 gives 2^6, so index 5. Any other value falls back to index 0. Progress
	/// 100 unlocks the achievement outright.
	/// </summary>
	public void ReportIconAchievment (int nominal)
	{
		if (PlayGamesPlatform.Instance.IsAuthenticated ()) {
			res = "0";
			if (levelName == "Light") {
				switch (nominal) {
				case 2:
					res = _GLOBAL.achievementLight [0];
					break;
				case 4:
					res = _GLOBAL.achievementLight [1];
					break;
				case 8:
					res = _GLOBAL.achievementLight [2];
					break;
				case 16:
					res = _GLOBAL.achievementLight [3];
					break;
				case 32:
					res = _GLOBAL.achievementLight [4];
					break;
				case 64:
					res = _GLOBAL.achievementLight [5];
					break;
				case 128:
					res = _GLOBAL.achievementLight [6];
					break;
				case 256:
					res = _GLOBAL.achievementLight [7];
					break;
				case 512:
					res = _GLOBAL.achievementLight [8];
					break;
				case 1024:
					res = _GLOBAL.achievementLight [9];
					break;
				case 2048:
					res = _GLOBAL.achievementLight [10];
					break;
				case 4096:
					res = _GLOBAL.achievementLight [11];
					break;
				case 8192:
					res = _GLOBAL.achievementLight [12];
					break;
				default:					
					res = _GLOBAL.achievementLight [0];
					break;
				}
				PlayGamesPlatform.Instance.ReportProgress (res, 100.0f, (bool succes) => {
				});
			} else if (levelName == "Dark") {
				switch (nominal) {
				case 2:
					res = _GLOBAL.achievementDark [0];
					break;
				case 4:
					res = _GLOBAL.achievementDark [1];
					break;
				case 8:
					res = _GLOBAL.achievementDark [2];
					break;
				case 16:
					res = _GLOBAL.achievementDark [3];
					break;
				case 32:
					res = _GLOBAL.achievementDark [4];
					break;
				case 64:
					res = _GLOBAL.achievementDark [5];
					break;
				case 128:
					res = _GLOBAL.achievementDark [6];
					break;
				case 256:
					res = _GLOBAL.achievementDark [7];
					break;
				case 512:
					res = _GLOBAL.achievementDark [8];
					break;
				case 1024:
					res = _GLOBAL.achievementDark [9];
					break;
				case 2048:
					res = _GLOBAL.achievementDark [10];
					break;
				case 4096:
					res = _GLOBAL.achievementDark [11];
					break;
				case 8192:
					res = _GLOBAL.achievementDark [12];
					break;
				default:					
					res = _GLOBAL.achievementDark [0];
					break;
				}
				PlayGamesPlatform.Instance.ReportProgress (res, 100.0f, (bool succes) => {
				});
			}					
		}
	}

	/// <summary>
	/// When the player is not signed in, it signs in first and opens the UI from the callback. The
	/// callback ignores the authenticated flag, so the UI is requested even if sign-in fails.
	/// </summary>
	public void ShowLeaderboards ()
	{
		if (!PlayGamesPlatform.Instance.IsAuthenticated ()) {
			PlayGamesPlatform.Instance.Authenticate ((bool authenticated) => {
				PlayGamesPlatform.Instance.ShowLeaderboardUI ();
			});
		} else {
			PlayGamesPlatform.Instance.ShowLeaderboardUI ();
		}
	}

	public void ShowAchievements ()
	{
		if (!PlayGamesPlatform.Instance.IsAuthenticated ()) {
			PlayGamesPlatform.Instance.Authenticate ((bool authenticated) => {
				PlayGamesPlatform.Instance.ShowAchievementsUI ();
			});
		} else {
			PlayGamesPlatform.Instance.ShowAchievementsUI ();
		}
	}

	/// <summary>
	/// Unlike ShowLeaderboards, this signs in only when the player has autologin enabled.
	/// </summary>
	public void Auth ()
	{
		if (gameState.autologin) {
			PlayGamesPlatform.Instance.Authenticate ((bool authenticated) => {
			});
		}
	}

	public void Rate ()
	{
		Application.OpenURL ("market://details?id=com.talleren.ad2048");
	}

	public class CloudSaver : OnStateLoadedListener
	{
		public int best;
		public int serverBest;

		public int slot = 0;

		// Failed loads and saves left before they are no longer sent again.
		int loadAttempt = 100;
		int saveAttempt = 100;

		public CloudSaver ()
		{
		}

		/// <summary>
		/// Writes best most significant byte first. For example, 300 becomes bytes 0, 0, 1, 44.
		/// OnStateLoaded and OnStateConflict read the bytes back in the same order.
		/// </summary>
		public void SaveState ()
		{
			byte[] data = new byte[4];
			data [0] = (byte)(best >> 24);
			data [1] = (byte)(best >> 16);
			data [2] = (byte)(best >> 8);
			data [3] = (byte)(best);
			PlayGamesPlatform.Instance.UpdateState (slot, data, this);
		}

		public void LoadState ()
		{
			PlayGamesPlatform.Instance.LoadState (slot, this);
		}

		public void OnStateLoaded (bool success, int slot, byte[] data)
		{
			// A failed load is requested again straight away until 100 loads have failed; a slot that
			// was never saved gives no bytes and leaves serverBest as it was.
			if (success && data != null)
				serverBest = (data [0] << 24) | (data [1] << 16) | (data [2] << 8) | data [3];
			else if (!success && --loadAttempt > 0)
				LoadState ();
		}

		public void OnStateSaved (bool success, int slot)
		{
			// A failed save is sent again straight away with the current best value, until 100 saves
			// have failed.
			if (!success && --saveAttempt > 0)
				SaveState ();
		}

		/// <summary>
		/// Decodes both copies with the same byte order as SaveState, so each copy is expected to
		/// hold at least four bytes. On a tie the server copy is kept.
		/// </summary>
		public byte[] OnStateConflict (int slot, byte[] local, byte[] server)
		{
			int localData = (local [0] << 24) | (local [1] << 16) | (local [2] << 8) | local [3];
			int serverData = (server [0] << 24) | (server [1] << 16) | (server [2] << 8) | server [3];
			if (localData > serverData) {
				return local;
			} else {
				return server;
			}
		}
	}
}
