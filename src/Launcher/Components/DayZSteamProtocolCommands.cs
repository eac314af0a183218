/*
 * Wraps the shared Steam protocol commands with this game's fixed app id, 221100. Callers can open
 * its workshop, filter the workshop by the Mod tag, validate game files, or list a given user's
 * items.
 */
using Utils.Steam;

namespace Launcher.Components
{
	public static class DayZSteamProtocolCommands
	{
		private const int DayZAppId = 221100;
		private const string ModTag = "Mod";

		public static void OpenGameworkshop()
		{
			ProtocolCommands.OpenGameworkshop(DayZAppId);			
		}

		public static void OpenWorkshopWithModTag()
		{
			string[] requiredTags = { ModTag };
			ProtocolCommands.OpenGameworkshopWithRequiredTags(DayZAppId, requiredTags);
		}

		public static void ValidateDayZ()
		{
			ProtocolCommands.ValidateGame(DayZAppId);
		}

		/// <summary>
		/// steamId chooses whose workshop items are opened, limited to this app.
		/// </summary>
		public static void OpenUsersWorkshopItems(ulong steamId)
		{
			ProtocolCommands.OpenUsersWorkshopItems(steamId, DayZAppId);
		}
	}
}
