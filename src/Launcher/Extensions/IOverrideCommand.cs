namespace Launcher.Extensions
{
    /// <summary>
    /// A loaded-list command that replaces the whole list, so the commands queued before it can be dropped.
    /// </summary>
    internal interface IOverrideCommand
    {
    }
}
