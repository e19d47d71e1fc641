/*
 * Stub app-state client for platforms without App State: loading and updating both throw
 * NotImplementedException at once, without using the slot, data or listener.
 */
using System;
using GooglePlayGames.BasicApi;
using UnityEngine;
namespace GooglePlayGames.Native
{
	internal class UnsupportedAppStateClient : AppStateClient
	{
		public void LoadState (int slot, OnStateLoadedListener listener)
		{
			throw new NotImplementedException ("App State is not supported on this platform.");
		}

		public void UpdateState (int slot, byte[] data, OnStateLoadedListener listener)
		{
			throw new NotImplementedException ("App State is not supported on this platform.");
		}
	}
}
