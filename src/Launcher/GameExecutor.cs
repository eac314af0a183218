/*
 * Starts the game, either directly or through the BattlEye executable, and tracks the resulting
 * processes so listeners learn when the game starts, exits or changes state. RunGame resolves
 * paths through the locator and starts the process. It then hands the process to
 * MonitorGameProcess, which watches for exit, or to MonitorBattlEyeProcess, which reads status
 * bytes from the process output and later finds the real game process by polling. Watched game
 * processes live in _gameProcesses. IsGameRunning is set true on start and flipped false through
 * FireGameNotRunningEvent, either when the last watched process exits or when the 5-second monitor
 * loop finds neither game nor BattlEye processes. Init starts that loop and is meant to be called
 * once, since a Task can be started only once.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Management;
using System.Text;
using System.Threading.Tasks;
using log4net;
using Utils;

namespace Launcher
{
	public class GameExecutor : IGameExecutor
	{
		/// <summary>
		/// Grace period, in milliseconds, that CloseGameInstancies waits after asking a window to
		/// close before it kills the process.
		/// </summary>
		private const int WaitForGameExitTimeoutMs = 5000;

		private static readonly ILog Logger = LoggerUtils.CreateForCurrentClass();

		private readonly IGameLocator _locator;

		/// <summary>
		/// Game processes currently watched for exit: added by MonitorGameProcess, removed in the
		/// exit handler, and consulted by GrabGameProcessAsync to spot a newly started process.
		/// </summary>
		private readonly LockedWrapper<List<Process>> _gameProcesses = new LockedWrapper<List<Process>>(
			new List<Process>());

		/// <summary>
		/// Created cold in the constructor and started by Init; it runs GameProcessMonitoring.
		/// </summary>
		private readonly Task _gameMonitorTask;

		/// <summary>
		/// Serialises the running-to-stopped transition between the monitor loop and the exit
		/// handler.
		/// </summary>
		private readonly object _gameMonitorLock = new object();

		public GameExecutor([NotNull] IGameLocator locator)
		{
		    if (locator == null)
		        throw new ArgumentNullException("locator");

            _locator = locator;
			// Because the delegate is async void, the loop keeps running on continuations after
			// its first await, independent of this Task object.
			_gameMonitorTask = new Task(GameProcessMonitoring, TaskCreationOptions.LongRunning);
		}

		public bool IsGameRunning { get; private set; }

		public string LastParameters { get; private set; }

		public Process BattlEyeProcess { get; private set; }

		public event EventHandler<GameStateChangedArgs> IsGameRunningChanged;

		public event EventHandler<GameProcessExitEventArgs> GameProcessExited;

		public event EventHandler<BattlEyeEventArgs> BattlEyeStatusChanged;

		public event EventHandler<GameProcessStartedEventArgs> GameProcessStarted;

		public event EventHandler BattlEyeProcessChanged;

		/// <summary>
		/// Polls every 5 seconds but only ever reports the game as stopped, never as started. Any
		/// exception is logged and the loop goes on.
		/// </summary>
		private async void GameProcessMonitoring()
		{
			while (true)
				try
				{
					Process[] gameProcesses = FindGameProcesses();
				    // BattlEye processes count as running game, so the state stays true while only
				    // the wrapper is alive.
				    Process[] battlEyeProcesses = Process.GetProcessesByName(Path.GetFileNameWithoutExtension(_locator.Settings.BattlEyeExecutableName));
					FireGameNotRunningEvent(gameProcesses.Concat(battlEyeProcesses));
				    await Task.Delay(TimeSpan.FromSeconds(5));
				}
				catch (Exception ex)
				{
					// Ignore all exeption there
					Logger.Warn(ex);
				}
		}

		private void FireGameNotRunningEvent(IEnumerable<Process> gameProcesses)
		{
			lock (_gameMonitorLock)
			{
				// Only a true-to-false change raises IsGameRunningChanged; an empty or null
				// sequence while already stopped does nothing.
				if ((gameProcesses == null || !gameProcesses.Any()))
				{
					if (IsGameRunning)
					{
						IsGameRunning = false;
						IsGameRunningChanged.Raise(this, new GameStateChangedArgs(false));
					}
				}
			}
		}

		public void Init()
		{
			// Starting the task a second time throws, so Init is meant for a single call.
			_gameMonitorTask.Start();
			Process[] foundProcesses = FindGameProcesses();

			if (foundProcesses.Length == 0)
				return;

			// Set without raising IsGameRunningChanged, so listeners don't learn of this change
			// through the event.
			IsGameRunning = true;
			foreach (Process gameProcess in foundProcesses)
			{
				try
				{
					MonitorGameProcess(gameProcess);
				}
				catch (Exception ex)
				{
					Logger.Warn(ex);
				}
			}
		}

		/// <summary>
		/// True when any game process that survives FindGameProcesses's filtering shares this
		/// launcher's Windows session.
		/// </summary>
		public bool GetRunningGameInstanciesInCurrentSession()
		{
			return FindGameProcesses().Any(process => process.SessionId == Process.GetCurrentProcess().SessionId);
		}

		/// <summary>
		/// Closes only same-session game processes: each gets CloseMainWindow, then up to
		/// WaitForGameExitTimeoutMs to exit. The first one that has no window to close, or that
		/// doesn't exit in time, is killed, and the method returns false without visiting the rest.
		/// True means none were running or all exited; any exception yields false.
		/// </summary>
		public bool CloseGameInstancies()
		{
			try
			{
				var instancesInSameSessionId = FindGameProcesses().Where(process => process.SessionId == Process.GetCurrentProcess().SessionId).ToList();
                if (!instancesInSameSessionId.Any())
                    return true;

                foreach (var gameProcess in instancesInSameSessionId)
                {
                    var closed = gameProcess.CloseMainWindow();
                    if (!closed)
                    {
                        gameProcess.Kill();
                        return false;
                    }
                    else if (!gameProcess.WaitForExit(WaitForGameExitTimeoutMs))
                    {
                        gameProcess.Kill();
                        return false;
                    }
                }

                return true;
			}
			catch (Exception ex)
			{
				Logger.Error("Unable to kill the game process:", ex);
			}
			
			return false;
		}

		/// <summary>
		/// Matches processes by the 64-bit executable name without extension; an empty or
		/// whitespace name yields none. Processes in other sessions are only logged, not removed. A
		/// WMI query then drops any process whose command line contains -buldozer or -server,
		/// ignoring case. If WMI fails, the unfiltered list is returned.
		/// </summary>
		private Process[] FindGameProcesses()
		{
			var processes = (!string.IsNullOrWhiteSpace(_locator.Settings.GameExecutableName64)
								? Process.GetProcessesByName(Path.
										GetFileNameWithoutExtension(_locator.Settings.GameExecutableName64))
							: Enumerable.Empty<Process>()).ToList();

			try
			{
				var currentSessionProcessId = Process.GetCurrentProcess().SessionId;
				foreach (var otherSessionProcess in processes.Where(p => p.SessionId != currentSessionProcessId).ToList())
				{
					Logger.InfoFormat("Game 3 process id = {0} is running in a different session {1}", otherSessionProcess.Id,
						otherSessionProcess.SessionId);
				}
			}
			catch (Exception ex)
			{
				Logger.Warn(ex);
			}

			// Dirty hack to filter out instances almost ignored by the game engine
			try
			{
				// Backslashes and single quotes are escaped for the WQL string literal, and a null
				// name becomes an empty one.
				var searcher =
							new ManagementObjectSearcher(
								String.Format("select ProcessId,CommandLine from Win32_Process where Name='{0}'",
												(_locator.Settings.GameExecutableName64 ?? "").Replace("\\", "\\\\").Replace("'", "\\'")));
				var results = searcher.Get();

				// WMI's ProcessId is read as uint, hence the (uint) cast on Process.Id when
				// matching below.
				ISet<uint> idsOfProcessesWithIgnoredParam =
					results
						.Cast<ManagementObject>()
						.Select(retObject => new {retObject, pid = (uint) retObject["ProcessId"]})
						.Select(a => new {a.retObject, a.pid, commandLine = (string) a.retObject["CommandLine"]})
						.Where(
							a =>
								a.commandLine != null &&
								(a.commandLine.IndexOf("-buldozer", StringComparison.InvariantCultureIgnoreCase) > -1 ||
									a.commandLine.IndexOf("-server", StringComparison.InvariantCultureIgnoreCase) > -1))
						.Select(a => a.pid)
						.ToHashSet();

				processes.RemoveAll(p => idsOfProcessesWithIgnoredParam.Contains((uint) p.Id));
			}
			catch (Exception ex)
			{
				Logger.Warn(ex);
			}

			return processes.ToArray();
		}

		/// <summary>
		/// Reuses whatever RunGame last stored, with BattlEye off, so the log mode is unused.
		/// </summary>
		public RunError ReRunGameWithLastParametersWithoutBattlEye()
		{
			return RunGame(LastParameters, false, BattlEyeLogMode.DisplayConsoleWindow);
		}

		/// <summary>
		/// Returns Ok, or OkElevated when the shell-execute fallback was needed. It returns
		/// Cancelled when the elevation prompt was refused (1223), Failed on other start errors, or
		/// a path error before anything is started. LastParameters is recorded before any check, so
		/// even a failed call changes what the rerun method uses.
		/// </summary>
		public RunError RunGame(string parameters, bool useBattlEye, BattlEyeLogMode battlEyeLogMode)
		{
			// NoLog maps to 0 and every other mode to 1; the value fills the third slot of the
			// prefix built below.
			string logMode = battlEyeLogMode == BattlEyeLogMode.NoLog ? "0" : "1";
			string plainParameters = parameters;
			LastParameters = parameters;
			bool isElevated = false;
			if (useBattlEye)
			{
				bool containsServParamOrNotHosting = CmdLineParametersHelper.ParametersContainsServerParameter(parameters);
				// BattlEye is dropped whenever the helper reports a server parameter in the
				// command line.
				useBattlEye = useBattlEye && !containsServParamOrNotHosting;
			}

			var gameLocatorResult = _locator.GetGameExecutablePath();
		    if (gameLocatorResult.RunError != RunError.Ok)
				return gameLocatorResult.RunError;
			
			string gameExecutablePath = gameLocatorResult.GameExecutablePath64;
			if (!File.Exists(gameExecutablePath))
				return RunError.GameExecutableNotFound;

			if (useBattlEye && !File.Exists(gameLocatorResult.BattlEyeExecutablePath))
				return RunError.BEExeNotFound;

            // With BattlEye the game name and a prefix go in front of the caller's parameters. For
            // example, GameExecutableName64 game.exe, logging on and parameters -mod=x give "0 1 1
            // -exe game.exe -mod=x".
            string exePath = useBattlEye ? gameLocatorResult.BattlEyeExecutablePath : gameExecutablePath;

			// Adding Battleye params, otherwise the game crashes if we start it outside battleye path :S
			if (useBattlEye)
				parameters = string.Format(@"{0} 1 {1} -exe {2} ", "0", logMode, _locator.Settings.GameExecutableName64) +
					parameters;

			try
			{
				var gameProcessInfo = new ProcessStartInfo(exePath, parameters);
				if (useBattlEye)
				{
					// Output is redirected only on the BattlEye path, because
					// MonitorBattlEyeProcess reads status bytes from it; redirection requires
					// UseShellExecute to be off.
					gameProcessInfo.WorkingDirectory = Path.GetDirectoryName(exePath) ?? "";
					gameProcessInfo.UseShellExecute = false;
					gameProcessInfo.RedirectStandardOutput = true;
				}

				Logger.Info("");
				Logger.Info("");
				Logger.InfoFormat("Starting the game, process path: {0}", exePath);
				Logger.InfoFormat("                   parameters:   {0}", parameters);
				Logger.Info("");

				Process gameProcess = null;
                try
                {
                    gameProcess = StartProcess(gameProcessInfo);
                }
                catch (Win32Exception ex)
                {
                    // Fallback to shellexecute when fail because of admin rights
                    if (ex.NativeErrorCode == 740) // ERROR_ELEVATION_REQUIRED Win32 error code
                    {
						Logger.Info("Elevation is required to run the game, falling back to shell execute. Communication with BattlEye or Game process will not be possible.");
						// Arguments are rebuilt from the caller's unprefixed parameters with log
						// mode 0. Redirection is switched off because shell execute cannot
						// redirect output.
						gameProcessInfo.Arguments =
							string.Format(@"{0} 1 0 -exe {1} ", "0", _locator.Settings.GameExecutableName64) +
								plainParameters;
						Logger.Info("                   parameters:   " + gameProcessInfo.Arguments);
						gameProcessInfo.UseShellExecute = true;
				        gameProcessInfo.RedirectStandardOutput = false;
                        gameProcess = StartProcess(gameProcessInfo);
						isElevated = true;
                    }
                    else
                    {
                        throw;
                    }
                }

                // Process.Start can return null under shell execute; then nothing is monitored,
                // but the game is still reported as running.
                if (gameProcess != null)
                {
                    try
                    {
                        if (useBattlEye)
                            MonitorBattlEyeProcess(gameProcess);
                        else
                            MonitorGameProcess(gameProcess);
                    }
                    catch (Exception ex)
                    {
                        Logger.Warn(ex);
                    }

                }

			    // Raised only on a false-to-true change, after monitoring is set up.
			    if (!IsGameRunning)
			    {
			        IsGameRunning = true;
			        IsGameRunningChanged.Raise(this, new GameStateChangedArgs(IsGameRunning));
			    }
			}
			catch (Exception ex)
			{
				Logger.Error(ex);
				if (ex is Win32Exception && (ex as Win32Exception).NativeErrorCode == 1223) // user might not have confirmed elevation
				{
					return RunError.Cancelled;
				}
				else
				{
					return RunError.Failed;
				}
			}

			return !isElevated ? RunError.Ok : RunError.OkElevated;
		}

		/// <summary>
		/// GameProcessStarted is raised synchronously right after Process.Start returns, even if
		/// Start returned null.
		/// </summary>
		private Process StartProcess(ProcessStartInfo gameProcessInfo)
		{
		    var procStarted = Process.Start(gameProcessInfo);

            // Raise the start process event. Sync

            GameProcessStarted.Raise(this, new GameProcessStartedEventArgs {FileName = gameProcessInfo.FileName});
		    return procStarted;
        }

		/// <summary>
		/// Exited is subscribed and the process listed before EnableRaisingEvents. That call throws
		/// Win32Exception code 5 when the process cannot be opened; such failures are only logged.
		/// </summary>
		private void MonitorGameProcess(Process process)
		{
			try
			{
				process.Exited += GmaeProcessExitedHandler;
				_gameProcesses.Do(list => list.Add(process));
				process.EnableRaisingEvents = true;
			}
			catch (Win32Exception ex)
			{
				if (ex.NativeErrorCode == 5)
				{
					Logger.Info("Launcher is unable to monitor a game process because it can't access it. The game process is probably elevated. (ACCESS_DENIED 0x80004005)");
				}
				else
				{
					Logger.Warn(ex);
				}
			}
			catch (Exception ex)
			{
				Logger.Warn(ex);
			}
		}

		/// <summary>
		/// Ignores null and the process already held (same Id). Otherwise it publishes the new
		/// BattlEyeProcess and starts a background reader: each stdout byte is a
		/// BattlEyeStatusCode, optionally followed by one length-prefixed message, and each is
		/// raised as BattlEyeStatusChanged. At end of stream the property is cleared and
		/// BattlEyeProcessChanged is raised again. Without redirected output, as in the elevated
		/// fallback, reading throws and the reader only logs the error.
		/// </summary>
		private void MonitorBattlEyeProcess(Process battlEyeProcess)
		{
            if (battlEyeProcess == null)
                return;

            if (BattlEyeProcess != null && battlEyeProcess.Id == BattlEyeProcess.Id)
                return;

            BattlEyeProcess = battlEyeProcess;

            battlEyeProcess.EnableRaisingEvents = true;
            this.BattlEyeProcessChanged.Raise(this, EventArgs.Empty);

			Task.Run(
				async () =>
				{
					try
					{
						int output = battlEyeProcess.StandardOutput.BaseStream.ReadByte();
						Logger.DebugFormat("BattlEye output code read: 0x{0:X}", output);
						while (output > -1)
						{
							BattlEyeStatusCode status = (BattlEyeStatusCode) output;

							Logger.DebugFormat("BattlEye return a new status (code: 0x{0:X}, status: {0})", status);
							var messages = new List<string>();
							string message;
							// At most one message is read per status, whatever positive count
							// NumberOfMessages returns.
							if (status.NumberOfMessages() > 0 && ReadMessageFromBattlEyeStatus(battlEyeProcess, out message))
							{
								Logger.Debug(message);
								messages.Add(message);
							}

							BattlEyeStatusChanged.Raise(this, new BattlEyeEventArgs(status, messages));

                            // Launching the game spawns a separate process; it is found by polling
                            // and then watched for exit like a directly started one.
                            if (status == BattlEyeStatusCode.LaunchingGame)
                            {
								var gameProcess = await GrabGameProcessAsync().ConfigureAwait(false);
                                if (gameProcess == null)
                                {
                                    Logger.Error("Unable to grab the game process started using BattlEye launcher process. Mod management might be still accessible.");
                                }
                                else
                                {
                                    try
                                    {
                                        MonitorGameProcess(gameProcess);
                                    }
                                    catch (Exception ex)
                                    {
                                        Logger.Warn(ex);
                                    }
                                }
                            }
							output = battlEyeProcess.StandardOutput.BaseStream.ReadByte();
							Logger.DebugFormat("BattlEye output code read: 0x{0:X}", output);
						}

                        this.BattlEyeProcess = null;
                        this.BattlEyeProcessChanged.Raise(this, EventArgs.Empty);
					}
					catch (Exception ex)
					{
						Logger.Error(ex);
					}
				});
		}

		/// <summary>
		/// Reads one length byte (0 to 255), then that many UTF-8 bytes; for example, 03 61 62 63
		/// gives "abc", and a zero length gives an empty message and true. It returns false with
		/// null at end of stream, before or during the body, and false with an empty string if
		/// reading throws.
		/// </summary>
		private static bool ReadMessageFromBattlEyeStatus(Process battlEyeProcess, out string message)
		{
			Stream output = battlEyeProcess.StandardOutput.BaseStream;
			int length;

			try
			{
				length = output.ReadByte();
				if (length == -1)
				{
					message = null;
					return false;
				}
			}
			catch (Exception)
			{
				message = null;
				return false;
			}

			try
			{
				int remainingLength = length;
				int totalRead = 0;
				byte[] buf = new byte[length];
				int read = output.Read(buf, 0, remainingLength);
				totalRead += read;
				while (totalRead < length)
				{
					read = output.Read(buf, totalRead, remainingLength - totalRead);
					if (read <= 0)
					{
						message = null;
						return false;
					}
					totalRead += read;
				}
				message = Encoding.UTF8.GetString(buf);
				return true;
			}
			catch(Exception)
			{
				message = "";
				return false;
			}
		}

	    /// <summary>
	    /// Polls up to 50 times, 500 ms apart (about 25 s), for a process with the game's name
	    /// whose Id isn't already watched, and returns null if none appears. Unlike
	    /// FindGameProcesses, it applies no session or command-line filtering.
	    /// </summary>
	    private async Task<Process> GrabGameProcessAsync()
	    {
            for (int i = 0; i < 50; i++)
            {
                await Task.Delay(500);
                Process newProc = null;

                _gameProcesses.Do(list =>
                {
                    var procs = Process.GetProcessesByName(Path.GetFileNameWithoutExtension(_locator.Settings.GameExecutableName64));
                    newProc = procs.FirstOrDefault(p => list.All(ap => ap.Id != p.Id));
                });

                if (newProc != null)
                    return newProc;
            }

            return null;
        }

		/// <summary>
		/// Runs on the thread that raises Exited; with debug logging on, runs shorter than 10 s are
		/// flagged. Removing the last watched process reports the game as stopped even if a
		/// BattlEye process is still alive, and the monitor loop never sets it back to true.
		/// </summary>
		private void GmaeProcessExitedHandler(object sender, EventArgs e)
		{
			var proc = (Process) sender;
			Logger.InfoFormat("Game exited (with exit code: {0})", proc.ExitCode);
			if (Logger.IsDebugEnabled && proc.ExitTime - proc.StartTime < TimeSpan.FromSeconds(10))
			{
				Logger.WarnFormat("The game was running for less then 10 sec. crash? [exitcode]={0}", proc.ExitCode);
			}

			GameProcessExited.Raise(this, new GameProcessExitEventArgs(proc));

			_gameProcesses.Do(list =>
			{
				list.Remove(proc);
				if (list.Count == 0)
				{
					FireGameNotRunningEvent(list);
				}
			});
		}
	}
}
