/*
 * Backs a dialog about a process exit: it exposes the exit code, its symbolic name and a system
 * report, plus commands to open web pages, copy the report, close, or switch to the full error
 * report. The constructor sets the visible values, builds the commands, then reads the newest .rpt
 * log from the DayZ folder under local application data and feeds it with the exit data into
 * BasicSystemInformationReport. The report text is kept both in SystemInformation for display and
 * in _report for the clipboard command.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Windows;
using Launcher.Configuration;
using Launcher.Reporting;
using Launcher.Views;
using SharedResources;
using SharedResources.Mvvm;
using Utils;

namespace Launcher.ViewModels
{
    public class UnusualProcessExitViewModel : ViewModel, IRequestCloseViewModel
    {
        /// <summary>
        /// One grouped name and value row of system information.
        /// </summary>
        public class SystemInfoItem
        {
            public string Group { get; set; }
            public string Name { get; set; }
            public string Value { get; set; }

            public SystemInfoItem(string group, string name, string value)
            {
                Group = group;
                Name = name;
                Value = value;
            }
        }

        private readonly ProcessExitData _processExitData;
        /// <summary>
        /// Starts empty and is replaced only if the report is built without an exception, so
        /// copying may put an empty string on the clipboard.
        /// </summary>
        private readonly string _report = "";

        private int _exitCode;
        private string _exitCodeConstName;
        private bool _isExitPanelVisible;
        private bool _isProgressBarVisible;
        private string _lastReport;
        private string _logPackageFile;
        private TimeSpan _runTime;
        private string _systemInformation;

        public event EventHandler RequestClose;
        
        public bool IsExitPanelVisible
        {
            get { return _isExitPanelVisible; }
            private set { SetValue(ref _isExitPanelVisible, value); }
        }

        public bool IsProgressBarVisible
        {
            get { return _isProgressBarVisible; }
            private set { SetValue(ref _isProgressBarVisible, value); }
        }

        public int ExitCode
        {
            get { return _exitCode; }
            private set { SetValue(ref _exitCode, value); }
        }

        public TimeSpan RunTime
        {
            get { return _runTime; }
            private set { SetValue(ref _runTime, value); }
        }

        public string ExitCodeConstName
        {
            get { return _exitCodeConstName; }
            private set { SetValue(ref _exitCodeConstName, value); }
        }

        public string SystemInformation
        {
            get { return _systemInformation; }
            private set { SetValue(ref _systemInformation, value); }
        }

        public string LastReport
        {
            get { return _lastReport; }
            private set { SetValue(ref _lastReport, value); }
        }

        public string LogPackageFile
        {
            get { return _logPackageFile; }
            private set { SetValue(ref _logPackageFile, value); }
        }

        public ObservableCollection<SystemInfoItem> SystemInformation2 { get; private set; }

        public ICollectionView SystemInformation2View { get; private set; }

        public System.Windows.Input.ICommand MoreInformationCommand { get; set; }

        public System.Windows.Input.ICommand CloseCommand { get; set; }

        public System.Windows.Input.ICommand GenerateReportCommand { get; set; }

        public System.Windows.Input.ICommand CopyToClipboardCommand { get; set; }

        public System.Windows.Input.ICommand OpenWebPageCommand { get; set; }

        public UnusualProcessExitViewModel(string dayzDirectoryPath, ProcessExitData processExitData)
        {
            _processExitData = processExitData;

            IsExitPanelVisible = true;
            IsProgressBarVisible = false;

            ExitCode = processExitData.ExitCode;


            // The signed exit code is reinterpreted as unsigned for the name lookup, e.g. -1
            // becomes 4294967295.
            ExitCodeConstName = SpecificExceptionCodes.GetErrorCodeName((uint)processExitData.ExitCode);

            MoreInformationCommand = new RelayCommand(() => BrowserUtils.TryOpenUrl(Config.UnusualProcessExitWebpage));
            CloseCommand = new RelayCommand(() => RequestClose.Raise(this, EventArgs.Empty));
            // The command parameter is a configuration key, not a URL; the value configured under
            // it is opened.
            OpenWebPageCommand = new RelayCommand<string>(p => BrowserUtils.TryOpenUrl(Config.GetValue(p)));

            GenerateReportCommand = new RelayCommand(() =>
            {
                // This window is asked to close first, then the report window is built with the
                // same directory and exit data and shown modally, blocking until it closes.
                RequestClose.Raise(this, EventArgs.Empty); //close current window
                var window = new DayZErrorReport(new GameErrorReportViewModel(dayzDirectoryPath, processExitData));
                try
                {
                    // Any failure assigning the main window as owner is ignored, and the report
                    // window is then shown without an owner.
                    window.Owner = Application.Current.MainWindow;
                }
                catch (Exception)
                {
                }
                window.ShowDialog();
            });
            // The lambda reads _report when run, so it copies the text set later in this
            // constructor.
            CopyToClipboardCommand = new RelayCommand(() => ClipboardUtils.SetTextToClipboardSafe(_report));

            // Any exception in this block, such as a read failure, is swallowed, leaving
            // SystemInformation, LastReport and _report at their earlier values.
            try
            {
                var dayzPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData),
                    "DayZ");
                FileInfo file = null;
                if (Directory.Exists(dayzPath))
                {
                    var dayzDir = new DirectoryInfo(dayzPath);
                    // Picks the most recently created .rpt file in the top folder, skipping any
                    // whose creation time is not before the current UTC time.
                    file =
                        dayzDir.EnumerateFiles("*.rpt", SearchOption.TopDirectoryOnly)
                            .Where(t => t.CreationTimeUtc < DateTime.UtcNow)
                            .OrderByDescending(t => t.CreationTimeUtc)
                            .FirstOrDefault();
                }

                var lastReport = "";

                // With no DayZ folder or no matching file, the report is built from an empty log
                // text.
                if (file != null && file.Exists)
                {
                    using (var reader = file.OpenText())
                    {
                        lastReport = reader.ReadToEnd();
                    }
                }

                var report = new BasicSystemInformationReport(lastReport, _processExitData);
                report.Fill();

                SystemInformation = report.ToString();
                _report = report.ToString();

                LastReport = lastReport;
            }
            catch (Exception)
            {
            }
        }
    }
}
