/*
 * LINQ helpers that split an extension sequence by identifier type, Steam or local, and return the
 * extensions, their identifiers or the Steam published ids. All results are deferred, so the
 * source is enumerated only when a result is. Extensions with any other identifier type appear in
 * none of the outputs.
 */
using System.Collections.Generic;
using System.Linq;
using Launcher.Extensions.Models;

namespace Launcher.Extensions
{
	public static class ExtensionCollectionExtensions
	{
		public static IEnumerable<ExtensionInfo> FilterSteamExtensions(this IEnumerable<ExtensionInfo> collection)
		{
			return collection.Where(t => t.Identifier is SteamAddonIdentifier);
		}

		public static IEnumerable<ExtensionInfo> FilterLocalExtensions(this IEnumerable<ExtensionInfo> collection)
		{
			return collection.Where(t => t.Identifier is LocalAddonIdentifier);
		}

		public static IEnumerable<SteamAddonIdentifier> SteamIdentifiers(this IEnumerable<ExtensionInfo> collection)
		{
			return collection.Select(t => t.Identifier).OfType<SteamAddonIdentifier>();
		}

		public static IEnumerable<ulong> PublishIds(this IEnumerable<ExtensionInfo> collection)
		{
			return collection.Select(t => t.Identifier).OfType<SteamAddonIdentifier>().Select(t => t.PublishId);
		}

		public static IEnumerable<LocalAddonIdentifier> LocalIdentifiers(this IEnumerable<ExtensionInfo> collection)
		{
			return collection.Select(t => t.Identifier).OfType<LocalAddonIdentifier>();
		}
	}
}
