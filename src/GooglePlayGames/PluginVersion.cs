namespace GooglePlayGames
{
    public class PluginVersion
    {
        /// <summary>
        /// VersionInt and VersionString are separate constants; changing one does not update the
        /// other.
        /// </summary>
        public const int VersionInt = 2320;
        public const string VersionString = "0.9.10";

        /// <summary>
        /// Minimum version of GMS Core that this plugin version is compatible with.
        /// </summary>
        public const long MinGmsCoreVersionCode = 6111000;
    }
}
