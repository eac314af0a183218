namespace Launcher.Steam
{
    /// <summary>
    /// The values are explicit and ascend from unavailable through downloading to ready.
    /// </summary>
    public enum DlcState
    {
        UNAVAILABLE = 0,  // dlc is not accessible
        AVAILABLE = 1,    // dlc is ready to be installed
        DOWNLOADING = 2,  // dlc is being downloaded
        READY = 3,        // dlc is installed and running
    }
}
