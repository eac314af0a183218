/*
 * Reports the WPF render mode and can switch to software rendering.
 */
using System.Windows.Interop;

namespace Launcher
{
    public interface IWpfRenderFacade
    {
        RenderMode CurrentRenderMode { get; }
        bool IsSoftwareRenderMode { get; }
        void SetSotwareRenderMode();
    }
}
