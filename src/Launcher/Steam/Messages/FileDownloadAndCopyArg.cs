using SteamLayerWrap;

namespace Launcher.Steam.Messages
{
    /// <summary>A Workshop file that was downloaded and copied to its destination.</summary>
    public class FileDownloadAndCopyArg
    {
        public FileDownloadAndCopyArg(FileDownloadCopyWrap wrap)
        {
            FileHandle = wrap.FileHandle;
            Destination = wrap.Destination;
        }

        public ulong FileHandle { get; private set; }
        public string Destination { get; private set; }
    }
}
