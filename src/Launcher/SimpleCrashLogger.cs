/*
 * Writes a crash text file to the desktop and returns its path. The file holds the title, time,
 * OS, runtime, command line, exception text and extra info. Any failure while building or writing
 * is traced and turned into a null result instead of an exception.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Text;

namespace Launcher
{
	/// <summary>
	/// Writes a crash report into a text file on the user's desktop; works without log4net and WPF.
	/// </summary>
	internal static class SimpleCrashLogger
	{
		public static string SaveCrashReport(string title, object exception, string additionalInfo)
		{
			try
			{
				var report = new StringBuilder();
				report.AppendLine(title);
				report.AppendFormat("Time: {0:yyyy-MM-dd HH:mm:ss}", DateTime.Now).AppendLine();
				report.AppendFormat("OS: {0}, 64-bit: {1}", Environment.OSVersion, Environment.Is64BitOperatingSystem).AppendLine();
				report.AppendFormat("CLR: {0}", Environment.Version).AppendLine();
				report.AppendFormat("Command line: {0}", Environment.CommandLine).AppendLine();
				report.AppendLine();
				report.AppendLine(Convert.ToString(exception));
				report.AppendLine();
				report.AppendLine(additionalInfo);

				// The name carries the time to the second, so two crashes in the same second write
				// to the same file.
				var fileName = string.Format("DayZ Launcher crash {0:yyyy-MM-dd_HH-mm-ss}.txt", DateTime.Now);
				var path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.DesktopDirectory), fileName);
				File.WriteAllText(path, report.ToString());
				return path;
			}
			catch (Exception ex)
			{
				Trace.WriteLine(ex);
				return null;
			}
		}
	}
}
