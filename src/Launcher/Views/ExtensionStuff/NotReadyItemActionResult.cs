/*
 * Enums for why an item is not ready and for the results of two not-ready actions; each enum
 * starts with None as its zero default.
 */
namespace Launcher.Views
{
    public enum NotReadyReason
    {
        None,
        NotReady,
        Corrupted,
        BeingProcessed,
        NotInstalled,
    }
    public enum NotReadyItemActionResult
    {
        None,
        Cancel,
        PlayWithoutMods,
        Autoresolved,
    }
    public enum NotReadyForLoadActionResult
    {
        None,
        Cancel,
        LoadAvailable,
        UnloadAll,
    }
}
