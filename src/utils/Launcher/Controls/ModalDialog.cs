/*
 * Standard size choices for a modal dialog, including a custom size and sizing to content.
 */
using System.Windows;
using System.Windows.Controls.Primitives;
using System.Windows.Interop;
using System.Windows.Threading;

namespace Launcher.Controls
{
    public enum ModalDialogStandardSize
    {
        Large,
        Medium,
        Small,
        Long,
        Custom,
        SizeToContent
    }
}
