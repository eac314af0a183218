namespace Launcher.Controls
{
    /// <summary>
    /// Content of the modal dialog frame that sizes itself: the frame only keeps a minimum height for it.
    /// </summary>
    public interface IModalResizingDialog
    {
    }
}
