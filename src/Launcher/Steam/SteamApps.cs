/*
 * Maps one game name and one DLC name to fixed uint values.
 */
namespace Launcher.Steam
{
    public enum SteamGameAppIds : uint
    {
        DayZ = 221100,
    }

    public enum SteamDlcAppIds : uint
    {
        Bliss
            = 1151700
    }
}
