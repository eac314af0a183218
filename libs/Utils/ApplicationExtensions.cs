using System;
using System.Diagnostics;
using System.Linq;
using System.Reflection;
using System.Windows;

namespace Utils
{
    /// <summary>Version and restart helpers of the running WPF application.</summary>
    public static class ApplicationExtensions
    {
        /// <summary>File version of the application's executable.</summary>
        public static string GetVersion(this Application application)
        {
            try
            {
                var assembly = Assembly.GetEntryAssembly() ?? application.GetType().Assembly;
                return FileVersionInfo.GetVersionInfo(assembly.Location).FileVersion;
            }
            catch (Exception e)
            {
                return "Unable to get version: " + e.Message;
            }
        }

        /// <summary>Starts the executable again with the command line this process got, then shuts this one down.</summary>
        public static void RestartWithOriginalCommandLine(this Application application)
        {
            var args = Environment.GetCommandLineArgs().Skip(1).Select(Quote);
            StartNewInstance(string.Join(" ", args));
            application.Shutdown();
        }

        /// <summary>Starts the executable again with the restart command, then shuts this one down.</summary>
        public static void Restart(this Application application)
        {
            StartNewInstance("restart");
            application.Shutdown();
        }

        /// <summary>Starts the executable again with <paramref name="arguments"/> and ends this process with <paramref name="exitCode"/>.</summary>
        public static void RestartAndExit(this Application application, string arguments, int exitCode)
        {
            StartNewInstance(arguments);
            Environment.Exit(exitCode);
        }

        private static void StartNewInstance(string arguments)
        {
            var executable = Process.GetCurrentProcess().MainModule.FileName;
            Process.Start(new ProcessStartInfo(executable, arguments ?? "")
            {
                UseShellExecute = false,
                WorkingDirectory = Environment.CurrentDirectory
            });
        }

        private static string Quote(string argument)
        {
            if (argument.Length > 0 && argument.IndexOfAny(new[] { ' ', '\t', '"' }) < 0)
                return argument;
            return "\"" + argument.Replace("\"", "\\\"") + "\"";
        }
    }
}
