using System;
using System.Collections.Generic;
using log4net;

namespace Launcher
{
	/// <summary>
	/// Steam starts the launcher with "+connect address [+password secret]" when the player accepts an invite.
	/// A second start hands such an invite to the running launcher.
	/// </summary>
	internal static class SteamInviteHandler
	{
		private static readonly ILog Logger = LogManager.GetLogger(typeof(SteamInviteHandler));

		public static void CheckAndHandle()
		{
			string password;
			var address = FindInvite(Environment.GetCommandLineArgs(), out password);
			if (address == null)
				return;

			Logger.InfoFormat("Handing Steam invite to {0} to the running launcher.", address);
			using (var client = new LauncherComClient())
			{
				client.Connect(".");
				client.SendInvite(address, password);
			}
		}

		/// <returns>the address of "+connect", or null when there is no invite</returns>
		public static string FindInvite(IList<string> args, out string password)
		{
			string address = null;
			password = null;
			for (int i = 0; i + 1 < args.Count; i++)
			{
				if (string.Equals(args[i], "+connect", StringComparison.InvariantCultureIgnoreCase))
					address = args[i + 1];
				else if (string.Equals(args[i], "+password", StringComparison.InvariantCultureIgnoreCase))
					password = args[i + 1];
			}
			return address;
		}
	}
}
