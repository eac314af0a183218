namespace Launcher.Controls
{
    /// <summary>
    /// Marks a <see cref="ModalDialogUserControl"/> whose height changes while it is shown: for it the
    /// <see cref="ModalDialogFrame"/> takes the requested height as a minimum and grows with the content.
    /// </summary>
    internal interface IModalResizingDialog
    {
    }
}
