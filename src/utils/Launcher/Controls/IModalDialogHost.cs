/*
 * Contract a modal dialog's host exposes so dialog content can show the overlay, close with a
 * nullable result, swap heading, message, icon and button bar, and report size or visibility
 * changes.
 */
using System;
using System.Windows;

namespace Launcher.Controls
{
    public interface IModalDialogHost
    {
        void ShowOverlay(bool show);
        void CloseDialog(bool? result);
        void SetButtonBar(FrameworkElement buttonBar);
        void SetHeading(FrameworkElement heading);
        void SetMessage(Object message);
        void SetMessageIcon(Object icon);
        void HideMessage();
        void FreezeForResize();
        void UnfreezeForResize();
        void OnRequestedSizeChanged();
        void OnScrollVisibilityChanged();
        void OnMessageSpinnerVisibilityChanged();
    }
}
