namespace Launcher.Steam
{
    /// <summary>
    /// Normal is zero, so an unset priority means normal bandwidth.
    /// </summary>
    public enum DownloadPriority
    {
        /// <summary>
        /// This is a normal item receiving normal download bandwidth. 
        /// </summary>
        Normal,

        /// <summary>
        /// High priority items only happen if they are interrupting another item to
        /// happen instantly, or happen before some others.
        /// </summary>
        High
    }
}
