/*
 * Holds one mod's name, optional Steam id and hash as plain auto-properties, so changes to them
 * raise no notification.
 */
using System.Windows.Controls;
using Utils;
using SharedResources;
using SharedResources.Mvvm;

namespace Launcher.ViewModels.Servers
{
	public class ServerModViewModel : ViewModel
	{
		public string ModName { get; set; }

		public ulong? SteamId { get; set; }

		public string Hash { get; set; }
	}
}
