// ReSharper disable InconsistentNaming
namespace Launcher.Steam
{
    /// <summary>
    /// Plain record pairing a DLC's id and name with an availability flag.
    /// </summary>
    public class DlcInfo
    {
        public string name;
        public uint dlcId;
        public bool available;

        public DlcInfo()
        {
        }
    }
}
