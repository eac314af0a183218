/*
 * Represents one vertex of the dependency graph. A node is either built from an installed
 * extension, copying its display data, or built from a Steam published id alone as an unknown
 * node. Equality and hashing use only Identifier, so nodes created separately for the same addon
 * act as the same dictionary key and match in Contains.
 */
using System;
using System.ComponentModel;

using Launcher.Extensions.Models;

namespace Launcher.Extensions
{
	public class DependencyNode : IEquatable<DependencyNode>
	{
		public IAddonIdentifier Identifier { get; set; }

		public ExtensionInfo Extension { get; set; }

		public String DisplayName { get; set; }

		public String Author { get; set; }

		public ulong SizeInBytes { get; set; }

		/// <summary>
		/// True for nodes made by the From factories, whose display fields also stay unset.
		/// </summary>
		public bool IsUnknown
		{
			get
			{
				return Extension == null;
			}
		}

		private DependencyNode(IAddonIdentifier identifier)
		{
			Identifier = identifier;
		}

		public static DependencyNode FromExtension(ExtensionInfo extension)
		{
			return new DependencyNode(extension.Identifier)
			{
				Extension = extension,
				DisplayName = extension.DisplayName,
				Author = extension.Author,
				SizeInBytes = extension.FileSystemSpaceRequired
			};
		}

		public static DependencyNode From(SteamDependencyInfo sdi)
		{
			return new DependencyNode(new SteamAddonIdentifier(sdi.ItemPublishedId));
		}

		public static DependencyNode From(SteamAddonIdentifier id)
		{
			return new DependencyNode(id);
		}

		/// <summary>
		/// Ignores Extension and every display field, so a known node and an unknown node with the
		/// same identifier are equal.
		/// </summary>
		public bool Equals(DependencyNode other)
		{
			return Equals(Identifier, other.Identifier);
		}

		public override bool Equals(object obj)
		{
			if (obj == null) return false;
			if (ReferenceEquals(this, obj)) return true;
			// Requires the exact runtime type, so an instance of a subclass never equals a base
			// instance.
			if (obj.GetType() != GetType()) return false;
			return Equals((DependencyNode)obj);
		}

		public override int GetHashCode()
		{
			return Identifier == null ? 0 : Identifier.GetHashCode();
		}
	}
}
