// Part of the stand-in for Bohemia's Steam client wrapper (SteamLayerWrap); see README.md, "Stand-ins".
namespace SteamLayerWrap
{
    /// <summary>Bytes downloaded of a Workshop item (ISteamUGC::GetItemDownloadInfo).</summary>
    public class DownloadProgressWrap
    {
        public ulong Done { get; set; }
        public ulong Total { get; set; }

        public double Percentage
        {
            get { return Total == 0 ? 0 : Done * 100.0 / Total; }
        }
    }
}
