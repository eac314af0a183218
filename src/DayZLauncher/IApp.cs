/*
 * Wraps the WPF application object behind an interface: windows, shutdown with an optional exit
 * code, resource lookup, version, restart and single-instance control.
 */
using System.Windows;

namespace Launcher
{
    public interface IApp
    {
        WindowCollection Windows { get; }

        Window MainWindow { get; }

        void Shutdown();

        void Shutdown(int exitCode);

        object TryFindResource(object resourceKey);

        string GetVersion();

        void Restart();

        void DisableSingleInstance();
    }
}
