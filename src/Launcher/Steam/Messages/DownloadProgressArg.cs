/*
 * Copies the handle and Done value out of a FileDownloadProgressWrap into read-only properties.
 * The resulting object keeps no reference to the wrap.
 */
using SteamLayerWrap;

namespace Launcher.Steam.Messages
{
    /// <summary>Progress of a Workshop file download.</summary>
    public class DownloadProgressArg
    {
        public DownloadProgressArg(FileDownloadProgressWrap wrap)
        {
            FileHandle = wrap.FileHandle;
            Done = wrap.Done;
        }

        public ulong FileHandle { get; private set; }
        public ulong Done { get; private set; }
    }
}
