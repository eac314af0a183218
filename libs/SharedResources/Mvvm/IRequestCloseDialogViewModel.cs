using System;

namespace SharedResources.Mvvm
{
    /// <summary>A view model that asks its dialog window to close with a dialog result.</summary>
    public interface IRequestCloseDialogViewModel
    {
        event EventHandler<RequestCloseDialogEventArgs> RequestClose;
    }
}
