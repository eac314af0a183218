/*
 * Names three server groups; with no explicit values, their values are 0, 1 and 2 in declaration
 * order.
 */
namespace Launcher.Steam.Servers
{
    public enum LoadTargetKind
    {
        OfficialServers,
        MonetizedServers,
        BannedServers,
    }
}
