// Stand-in for the games service plug-in's BasicApi: the app state client and the listener that
// its loads and saves call back.
namespace GooglePlayGames.BasicApi
{
    public interface AppStateClient
    {
        void LoadState(int slot, OnStateLoadedListener listener);

        void UpdateState(int slot, byte[] data, OnStateLoadedListener listener);
    }

    public interface OnStateLoadedListener
    {
        void OnStateLoaded(bool success, int slot, byte[] data);

        void OnStateSaved(bool success, int slot);
    }
}

namespace GooglePlayGames.BasicApi.SavedGame
{
}
