namespace Launcher.Extensions.Models
{
    /// <summary>
    /// Values of <see cref="ExtensionInfo.Tag"/>: where an extension comes from.
    /// </summary>
    public static class LauncherAddonTag
    {
        public const int SteamWorkshop = 1;
        public const int Local = 2;
    }
}
