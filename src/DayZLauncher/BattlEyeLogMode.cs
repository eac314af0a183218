/*
 * Selects how BattlEye output is shown: a console window, status reports, or no log.
 */
namespace Launcher
{
	public enum BattlEyeLogMode
	{
		DisplayConsoleWindow,
		ReportStatusToOutput,
		NoLog,
	}
}
