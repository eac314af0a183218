/*
 * Holds the outcome of one finished process run: id, exit code, start and end times, path and
 * arguments, set by the constructor and still writable.
 */
using System;

namespace Launcher.Reporting {
    public class ProcessExitData {
        public int ExitCode { get; set; }

        public DateTime ProcessStartDate { get; set; }

        public DateTime ProcessEndDate { get; set; }

        public int ProcessId { get; set; }

        public string ExePath { get; set; }

        public string Arguments { get; set; }

        public ProcessExitData(int processId, int exitCode, DateTime processStartDate, DateTime processEndDate, string exePath, string arguments) {
            ExitCode = exitCode;
            ProcessStartDate = processStartDate;
            ProcessEndDate = processEndDate;
            ProcessId = processId;
            ExePath = exePath;
            Arguments = arguments;
        }

        /// <summary>
        /// Recomputed on each read, so it tracks later date edits; negative if the end precedes the
        /// start.
        /// </summary>
        public TimeSpan RunningTime {
            get { return ProcessEndDate - ProcessStartDate; }
        }
    }
}
