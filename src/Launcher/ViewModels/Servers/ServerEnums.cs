/*
 * Enums for file-patching permission, the reason a server row was constructed, and the platform.
 */
namespace Launcher.ViewModels.Servers
{
    public enum AllowedFilePatchingMode
    {
        DenyForEveryone,
        AllowForHeadClient,
        AllowForEveryone,
    }

    public enum ConstructionReason
    {
        None,
        SteamInvite,
        SteamGameJoin,
        ServerBrowserListing,
        ConnectParameter,
    }

    public enum Platform
    {
        /// <summary>
        /// Unknown is the zero default.
        /// </summary>
        Unknown,
        Windows,
        Linux,
        MacOS,
    }
}
