/*
 * Identifies a mod only by its numeric Steam id, the Steam counterpart of LocalModDescriptor.
 */
namespace Launcher.Extensions.ViewModels
{
    internal class SteamModDescriptor : IModDescriptor
    {
        public ulong SteamId { get; set; }

        public SteamModDescriptor(ulong steamId)
        {
            this.SteamId = steamId;
        }
    }
}
