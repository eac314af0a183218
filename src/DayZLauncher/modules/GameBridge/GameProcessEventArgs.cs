/*
 * Event data for a game process starting or exiting. The exit variant reads ExitCode from the
 * process in its constructor, so the process must already have exited by then. The start variant
 * only carries the file name and arguments.
 */
using System;
using System.Diagnostics;
using Utils;

namespace Launcher
{
    public class GameProcessExitEventArgs : EventArgs
    {
        public int ExitCode { get; private set; }
        public Process Process { get; private set; }

        public GameProcessExitEventArgs([NotNull] Process process)
        {
            if (process == null) 
                throw new ArgumentNullException("process");
            ExitCode = process.ExitCode;
            Process = process;
        }
    }

    public class GameProcessStartedEventArgs : EventArgs
    {
        public string FileName { get; set; }
        public string Arguments { get; set; }
    }
}
