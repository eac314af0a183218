/*
 * Reads and switches the process-wide WPF render mode; switching to software-only affects every
 * window in the process.
 */
using System.Windows.Interop;
using System.Windows.Media;

namespace Launcher
{
	internal class RenderFacade : IWpfRenderFacade
	{
		public RenderMode CurrentRenderMode
		{
			get { return RenderOptions.ProcessRenderMode; }
		}

		public bool IsSoftwareRenderMode
		{
			get { return CurrentRenderMode == RenderMode.SoftwareOnly; }
		}

		public void SetSotwareRenderMode()
		{
			RenderOptions.ProcessRenderMode = RenderMode.SoftwareOnly;
		}
	}
}
