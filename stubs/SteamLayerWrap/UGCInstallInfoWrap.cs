// Part of the stand-in for Bohemia's Steam client wrapper (SteamLayerWrap); see README.md, "Stand-ins".
namespace SteamLayerWrap
{
    /// <summary>Where an installed Workshop item lies (ISteamUGC::GetItemInstallInfo).</summary>
    public class UGCInstallInfoWrap
    {
        public string InstallPath { get; set; }
    }
}
