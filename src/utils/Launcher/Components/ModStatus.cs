namespace Launcher.Components
{
    /// <summary>
    /// Members take implicit ordinals, so inserting one renumbers every member after it.
    /// </summary>
    public enum ModStatus
    {
        Ok,
        Busy,
        Corrupted,
        UpdateAvailable,
        InstallationQueued,
        Listed,
        InstallationQueuedListed,

        /// <summary>
        /// Steam is not ready (not initialized, DLL missing, Steam client is not running).
        /// </summary>
        NotReady,

        /// <summary>
        /// Mod dependencies missing, or is update to previously failed dependency
        /// </summary>
        DependenciesMissing
    }
}
