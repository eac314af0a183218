/*
 * Backs a dialog shown after the game process exits. The constructor only wires up commands;
 * Prepare must then be awaited. It runs DayZLogGatherer on a worker thread to produce the log
 * package file that SaveReportCommand copies, then builds a text summary from the newest .rpt log
 * in the local DayZ folder plus the exit data. The visibility flags move from the progress bar to
 * either the error panel, if gathering fails, or the exit panel. TryAgainCommand reruns Prepare
 * from the start. The clipboard command prefers the built summary.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using Launcher.Configuration;
using Launcher.Reporting;
using Microsoft.Win32;
using SharedResources;
using SharedResources.Mvvm;
using Utils;

namespace Launcher.ViewModels
{
    public class GameErrorReportViewModel : ViewModel, IRequestCloseViewModel
    {
        readonly string _dayzDirectoryPath;
        readonly ProcessExitData _processExitData;
        /// <summary>
        /// This field is readonly and never reassigned, so it stays empty; it is the clipboard
        /// fallback while SystemInformation is still null.
        /// </summary>
        readonly string _report = "";

        public event EventHandler RequestClose;

        readonly NotifyingProperty<bool> IsErrorVisibleProperty = N.Create("IsErrorVisible", false);

        public GameErrorReportViewModel(string dayzDirectoryPath, ProcessExitData processExitData)
        {
            _dayzDirectoryPath = dayzDirectoryPath;
            _processExitData = processExitData;

            MoreInformationCommand = new RelayCommand(() =>
            {
                BrowserUtils.TryOpenUrl(Config.UnusualProcessExitWebpage);
            });

            CloseCommand = new RelayCommand(() =>
            {
                RequestClose.Raise(this, EventArgs.Empty);
            });

            // Saving is enabled only while TempReportCreated is true. The dialog suggests the
            // package's own file name. On confirm, the package is copied over any existing file at
            // the chosen path, a confirmation message is shown, and the folder is opened in
            // Explorer.
            var saveReportCommand = new RelayCommand(() =>
            {
                var saveDialog = new SaveFileDialog
                {
                    Title = Strings.CrashReport_SaveReportDialog_Title,
                    Filter = Strings.CrashReport_SaveReportDialog_Filter,
                    FileName = Path.GetFileName(LogPackageFile)
                };

                if (saveDialog.ShowDialog() == true)
                {
                    File.Copy(LogPackageFile, saveDialog.FileName, true);
                    System.Windows.MessageBox.Show(string.Format(Strings.CrashReport_SaveReportDialog_SavedMessage, saveDialog.FileName),
                                                   "DayZ");
                    if (File.Exists(saveDialog.FileName))
                    {
                        WindowsExplorerHelper.OpenFolder(saveDialog.FileName);
                    }
                }
            }, () => TempReportCreated);

            // WPF raises RequerySuggested after input and after InvalidateRequerySuggested. The
            // handler calls Update on the save command so its enabled state follows
            // TempReportCreated.
            CommandManager.RequerySuggested += (sender, args) =>
            {
                saveReportCommand.Update();
            };

            SaveReportCommand = saveReportCommand;

            CopyToClipboardCommand = new RelayCommand(() =>
            {
                ClipboardUtils.SetTextToClipboardSafe(SystemInformation ?? _report);
            });

            OpenWebPageCommand = new RelayCommand<string>(p =>
            {
                BrowserUtils.TryOpenUrl(Config.GetValue(p));
            });

            // Reruns the whole preparation, which first resets the panels to the progress state.
            TryAgainCommand = new RelayCommand(async () =>
            {
                await Prepare();
            });
        }

        public async Task Prepare()
        {
            // Hides both result panels and shows the progress bar before the slow work starts,
            // which matters when TryAgain reruns this after a failure.
            IsExitPanelVisible = false;
            IsErrorVisible = false;
            IsProgressBarVisible = true;

            try
            {
                // Gathering runs through Task.Run so the UI thread stays responsive. The await
                // resumes on the captured context, so the setters that follow run where they were
                // called.
                LogPackageFile = await Task.Run(() =>
                {
                    var dayZLogGatherer = new DayZLogGatherer(_dayzDirectoryPath, _processExitData);
                    return dayZLogGatherer.PrepareLogPackage();
                });
                TempReportCreated = true;
            }
            catch (Exception)
            {
                // Any gathering failure ends the method here. The error panel is shown,
                // TempReportCreated keeps its previous value, and no summary is built.
                IsProgressBarVisible = false;
                IsErrorVisible = true;

                CommandManager.InvalidateRequerySuggested();
                ((RelayCommand) SaveReportCommand).Update();
                return;
            }
            

            // Exceptions in this second stage are swallowed so the exit panel still appears.
            // SystemInformation may then be null, or may keep the value from an earlier run.
            try
            {
                // This resolves to the per-user Local AppData folder with "DayZ" appended.
                var localLow = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "DayZ");
                FileInfo fileInfo = null;
                if (Directory.Exists(localLow))
                {
                    var directoryInfo = new DirectoryInfo(localLow);

                    // Picks the newest .rpt file in the top folder by creation time and skips any
                    // stamped in the future. For example, files created at 10:00 and 11:00 UTC
                    // yield the 11:00 one.
                    fileInfo =
                        directoryInfo.EnumerateFiles("*.rpt", SearchOption.TopDirectoryOnly)
                            .Where(t => t.CreationTimeUtc < DateTime.UtcNow)
                            .OrderByDescending(t => t.CreationTimeUtc)
                            .FirstOrDefault();
                }

                // If the folder or the file is missing, the report is built from an empty log.
                var dayzRptLog = "";
                if (fileInfo != null && fileInfo.Exists)
                {
                    dayzRptLog = File.ReadAllText(fileInfo.FullName);
                }

                var report = new BasicSystemInformationReport(dayzRptLog, _processExitData);
                // LastReport keeps the raw log text, while SystemInformation receives the
                // formatted report once Fill has run.
                LastReport = dayzRptLog;
                report.Fill();
                SystemInformation = report.ToString();
            }
            catch (Exception)
            {
            }

            IsExitPanelVisible = true;
            IsProgressBarVisible = false;
            // Prompts WPF to re-query every command's state; the explicit Update refreshes the
            // save command directly.
            CommandManager.InvalidateRequerySuggested();
            ((RelayCommand) SaveReportCommand).Update();
        }

        public bool IncludedExtendedInfo
        {
            get { return _includedExtendedInfo; }
            set { this.SetValue(ref _includedExtendedInfo, value); }
        }

        /// <summary>
        /// Extended information starts out included.
        /// </summary>
        bool _includedExtendedInfo = true;
        bool _isExitPanelVisible;
        public bool IsExitPanelVisible
        {
            get { return _isExitPanelVisible; }
            private set { this.SetValue(ref _isExitPanelVisible, value); }
        }
        /// <summary>
        /// The progress bar is visible from construction, before Prepare has been called.
        /// </summary>
        bool _isProgressBarVisible = true;
        public bool IsProgressBarVisible
        {
            get { return _isProgressBarVisible; }
            private set { this.SetValue(ref _isProgressBarVisible, value); }
        }

        int _exitCode;
        public int ExitCode
        {
            get { return _exitCode; }
            private set { this.SetValue(ref _exitCode, value); }
        }

        TimeSpan _runTime;
        public TimeSpan RunTime
        {
            get { return _runTime; }
            private set { this.SetValue(ref _runTime, value); }
        }

        string _exitCodeConstName;
        public string ExitCodeConstName
        {
            get { return _exitCodeConstName; }
            private set { this.SetValue(ref _exitCodeConstName, value); }
        }

        string _systemInformation;
        public string SystemInformation
        {
            get { return _systemInformation; }
            private set { this.SetValue(ref _systemInformation, value); }
        }

        string _lastReport;
        public string LastReport
        {
            get { return _lastReport; }
            private set { this.SetValue(ref _lastReport, value); }
        }

        string _logPackageFile;

        public string LogPackageFile
        {
            get { return _logPackageFile; }
            private set { this.SetValue(ref _logPackageFile, value); }
        }

        public ICollectionView SystemInformation2View { get; private set; }


        public ICommand MoreInformationCommand
        {
            get;
            set;
        }
        public ICommand CloseCommand
        {
            get;
            set;
        }
        public ICommand SaveReportCommand
        {
            get;
            set;
        }
        public ICommand CopyToClipboardCommand
        {
            get;
            set;
        }
        public ICommand OpenWebPageCommand
        {
            get;
            set;
        }
        public ICommand TryAgainCommand
        {
            get;
            set;
        }

        bool _tempReportCreated;

        public bool TempReportCreated
        {
            get { return _tempReportCreated; }
            private set { this.SetValue(ref _tempReportCreated, value); }
        }

        bool _isErrorVisible;

        public bool IsErrorVisible
        {
            get { return _isErrorVisible; }
            private set { this.SetValue(ref _isErrorVisible, value); }
        }
    }
}
