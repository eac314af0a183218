/*
 * Carries the dialog result a view model asks its window to close with.
 */
using System;

namespace SharedResources.Mvvm
{
    public class RequestCloseDialogEventArgs : EventArgs
    {
        public RequestCloseDialogEventArgs(bool? dialogResult)
        {
            DialogResult = dialogResult;
        }

        public bool? DialogResult { get; }
    }
}
