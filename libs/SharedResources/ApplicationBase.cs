using System;
using System.Reflection;
using System.Threading;
using System.Windows;
using log4net;

namespace SharedResources
{
    /// <summary>
    /// Base of the launcher's WPF application: keeps a single instance per user session through a named mutex
    /// and logs basic information about the process when it starts.
    /// </summary>
    public class ApplicationBase : Application
    {
        private static readonly ILog Logger = LogManager.GetLogger(typeof(ApplicationBase));

        private readonly string _applicationName;
        private readonly string _instanceName;
        private Mutex _instanceMutex;

        public ApplicationBase(string applicationName, string instanceName)
        {
            _applicationName = applicationName;
            _instanceName = instanceName;
            Activated += (sender, args) => IsActive = true;
            Deactivated += (sender, args) => IsActive = false;
        }

        /// <summary>Raised in a second instance when the first one already runs; the second instance then exits.</summary>
        public event EventHandler<InstanceAlreadyRunningEventArgs> AnotherInstanceAlreadyRunning;

        /// <summary>True while one of the application's windows is the active window.</summary>
        public bool IsActive { get; private set; }

        /// <summary>Takes the instance mutex; when another instance holds it, tells the handlers and exits this process.</summary>
        public void EnsureOneInstance()
        {
            if (_instanceMutex != null)
                return;

            bool createdNew;
            var mutex = new Mutex(true, _instanceName, out createdNew);
            if (createdNew)
            {
                _instanceMutex = mutex;
                return;
            }

            mutex.Dispose();
            Logger.InfoFormat("Another instance of {0} is already running.", _applicationName);
            var handler = AnotherInstanceAlreadyRunning;
            if (handler != null)
                handler(this, new InstanceAlreadyRunningEventArgs());
            Environment.Exit(0);
        }

        /// <summary>Gives up the instance mutex so that a new instance (e.g. a restart) may start.</summary>
        public void DisableSingleInstance()
        {
            var mutex = _instanceMutex;
            if (mutex == null)
                return;
            _instanceMutex = null;
            try
            {
                mutex.ReleaseMutex();
            }
            catch (ApplicationException)
            {
                // released from another thread than the owner: closing the handle below frees it as well
            }
            mutex.Dispose();
        }

        protected override void OnStartup(StartupEventArgs e)
        {
            Logger.InfoFormat("Starting {0}...", _applicationName);
            try
            {
                LogAdditionalStartupInfo(Logger);
            }
            catch (Exception ex)
            {
                Logger.Warn("Unable to log startup information.", ex);
            }
            base.OnStartup(e);
        }

        protected virtual void LogAdditionalStartupInfo(ILog logger)
        {
            var entryAssembly = Assembly.GetEntryAssembly();
            logger.InfoFormat("Executable: {0}", entryAssembly != null ? entryAssembly.Location : "-");
            logger.InfoFormat("Command line: {0}", Environment.CommandLine);
            logger.InfoFormat("Current directory: {0}", Environment.CurrentDirectory);
            logger.InfoFormat("OS: {0}, 64-bit OS: {1}, 64-bit process: {2}", Environment.OSVersion, Environment.Is64BitOperatingSystem, Environment.Is64BitProcess);
            logger.InfoFormat("CLR: {0}", Environment.Version);
        }
    }
}
