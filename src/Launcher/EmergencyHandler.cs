using System;
using System.Configuration;
using System.Diagnostics;
using System.IO;

namespace Launcher
{
	/// <summary>
	/// Runs before the GUI: a user.config that cannot be read would stop the launcher at every start, so it is deleted.
	/// </summary>
	internal static class EmergencyHandler
	{
		public static void CheckAppConfig()
		{
			try
			{
				ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.PerUserRoamingAndLocal);
			}
			catch (ConfigurationErrorsException ex)
			{
				var inner = ex.InnerException as ConfigurationErrorsException;
				var path = ex.Filename ?? (inner != null ? inner.Filename : null);
				Trace.WriteLine(ex);
				try
				{
					if (path != null && path.EndsWith("user.config", StringComparison.OrdinalIgnoreCase) && File.Exists(path))
						File.Delete(path);
				}
				catch (Exception deleteException)
				{
					Trace.WriteLine(deleteException);
				}
			}
		}
	}
}
