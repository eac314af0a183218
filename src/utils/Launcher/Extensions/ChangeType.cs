/*
 * Kinds of change to an extension list, passed as the mode of dependency chain calculations.
 */
namespace Launcher.Extensions
{
    public enum ChangeType
    {
        Add,
        Remove,
        Clear,
        LoadAll,
        LoadBatch,
        Refresh
    }
}
