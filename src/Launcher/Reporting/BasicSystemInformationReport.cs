/*
 * Builds a text report after the base content, in three sections. They are the game process's exit
 * data, details of the machine and runtime, and the last lines of the game's report log. A missing
 * exit record is reported as a single line instead of failing.
 */
using System;
using System.Globalization;
using System.Linq;

namespace Launcher.Reporting
{
    /// <summary>
    /// Text report of an unusual game exit: the game process, the system, and the end of the game's last report (.rpt).
    /// </summary>
    public class BasicSystemInformationReport : TextReportBase
    {
        private const int RptTailLines = 20;

        private readonly string _rptLog;
        private readonly ProcessExitData _processExitData;

        public BasicSystemInformationReport(string rptLog, ProcessExitData processExitData)
        {
            // Null log text becomes empty, and the tail section then prints one empty line.
            _rptLog = rptLog ?? "";
            _processExitData = processExitData;
        }

        public override void Fill()
        {
            base.Fill();

            AppendH2("Game process");
            if (_processExitData != null)
            {
                // Reinterpreting the signed exit code bit for bit lets negative values print as
                // hex; for example, -1 shows as 0xFFFFFFFF.
                uint exitCode = unchecked((uint)_processExitData.ExitCode);
                AppendLine("Exit code:    {0} (0x{1:X8}) {2}", _processExitData.ExitCode, exitCode, SpecificExceptionCodes.GetErrorCodeName(exitCode));
                AppendLine("Started:      {0}", _processExitData.ProcessStartDate.ToString(CultureInfo.InvariantCulture));
                AppendLine("Ended:        {0}", _processExitData.ProcessEndDate.ToString(CultureInfo.InvariantCulture));
                AppendLine("Running time: {0}", _processExitData.RunningTime);
                AppendLine("Executable:   {0}", _processExitData.ExePath);
                AppendLine("Arguments:    {0}", _processExitData.Arguments);
            }
            else
            {
                AppendLine("No game process exit recorded.");
            }

            AppendH2("System");
            AppendLine("OS version:       {0}", Environment.OSVersion);
            AppendLine("64-bit OS:        {0}", Environment.Is64BitOperatingSystem);
            AppendLine("64-bit process:   {0}", Environment.Is64BitProcess);
            AppendLine("Processor count:  {0}", Environment.ProcessorCount);
            AppendLine("CLR version:      {0}", Environment.Version);
            AppendLine("Culture:          {0}", CultureInfo.CurrentCulture.Name);

            AppendH2("Game report (last lines)");
            var lines = _rptLog.Split(new[] { "\r\n", "\n" }, StringSplitOptions.None);
            foreach (var line in lines.Skip(Math.Max(0, lines.Length - RptTailLines)))
                AppendLine(line);
        }
    }
}
