/*
 * Produces display metadata for an addon identifier and builds a new item on each call without
 * storing it. If the identifier matches an extension the extension manager already holds, that
 * extension's name, size and author are used, with no description. Otherwise a Steam identifier is
 * looked up through a UGC detail request for that one published id. Any other identifier, or a
 * Steam id the request does not return, yields an UnknownExtensionMetadataCacheItem.
 */
using System.Linq;
using System.Threading.Tasks;

using Launcher.Extensions.Models;
using Launcher.Steam;

namespace Launcher.Extensions
{
	public class ExtensionMetadataCache
	{
		private readonly IExtensionManager _extensionManager;
		private readonly ILauncherSteamFacade _launcherSteamFacade;

		public ExtensionMetadataCache(IExtensionManager extensionManager, ILauncherSteamFacade launcherSteamFacade)
		{
			_extensionManager = extensionManager;
			_launcherSteamFacade = launcherSteamFacade;
		}

		public async Task<ExtensionMetadataCacheItem> GetMetaInfoAsync(IAddonIdentifier id)
		{
			var ext = _extensionManager.ObservableExtensions.FirstOrDefault(t => Equals(t.Identifier, id));
			if (ext == null)
			{
				if (!(id is SteamAddonIdentifier))
				{
					return new UnknownExtensionMetadataCacheItem(id);
				}

				var metadata = (await _launcherSteamFacade.RequestUgcDetailAsync(new[] { ((SteamAddonIdentifier)id).PublishId }, UgcDetailRequestFlags.All)).List;
				var data = metadata.FirstOrDefault(t => t.PublishedId == ((SteamAddonIdentifier)id).PublishId);

				if (data == null)
				{
					return new UnknownExtensionMetadataCacheItem(id);
				}

				return new ExtensionMetadataCacheItem(
					id,
					displayName: data.Title,
					sizeInByte: data.FileSize,
					author: data.Author,
					description: data.Description);
			}

			return new ExtensionMetadataCacheItem(
				id,
				displayName: ext.DisplayName,
				sizeInByte: ext.FileSystemSpaceRequired,
				author: ext.Author);
		}
	}
}
