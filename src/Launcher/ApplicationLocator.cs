/*
 * Exposes the running WPF Application as IApp; null when it isn't one.
 */
using System.Windows;

namespace Launcher
{
	internal class ApplicationLocator : IApplicationLocator
	{
		public IApp Current
		{
			get { return Application.Current as IApp; }
		}
	}
}
