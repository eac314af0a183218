using System;
using System.CodeDom;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using log4net;
using SharedResources;
using Utils;

namespace Launcher.Extensions.Models
{
	/// <summary>
	/// This base class keeps reference equality. LocalDependecyInfo and SteamDependencyInfo define
	/// value equality, which decides duplicates in a DependencySet.
	/// </summary>
	public class DependecyInfo : ObservableObject
	{
		/// <summary>
		/// Given dependency is not satisfied when there is no extension that defines the dependency.
		/// This property contains definition of the dependency or null when given dependency is not satisfied.
		/// </summary>
		private ExtensionInfo _extensionInfo;

		private bool _isSatisfied;

		private DependencySource _source;

		public DependencySource Source
		{
			get { return _source; }
			set { SetValue(ref _source, value); }
		}

		public bool IsSatisfied
		{
			get { return _isSatisfied; }
			private set { SetValue(ref _isSatisfied, value); }
		}

		/// <summary>
		/// Given dependency is not satisfied when there is no extension that defines the dependency.
		/// This property contains definition of the dependency or null when given dependency is not satisfied.
		/// </summary>
		public ExtensionInfo ExtensionInfo
		{
			get { return _extensionInfo; }
			// IsSatisfied is recomputed on every assignment, so it always mirrors whether
			// ExtensionInfo is non-null.
			set { SetValue(ref _extensionInfo, value); IsSatisfied = _extensionInfo != null; }
		}
	}

	public class DependencySet
	{
		private readonly ExtensionInfo _extension;

		public event EventHandler DependencyChanged;
	    private readonly ISet<DependecyInfo> _dependencies = new HashSet<DependecyInfo>();

		public DependencySet(ExtensionInfo extension)
		{
			_extension = extension;
		}

		public void AddDependency([NotNull] DependecyInfo dependecy)
		{
			if (dependecy == null)
			{
				throw new ArgumentNullException("dependecy");
			}

			// DependencyChanged is raised even when an equal dependency was already present and
			// nothing was added.
			_dependencies.Add(dependecy);
			OnDependencyChanged();
		}

		public void RemoveDependency([NotNull] DependecyInfo dependecy)
		{
			if (dependecy == null)
			{
				throw new ArgumentNullException("dependecy");
			}

			// DependencyChanged is raised even when no equal dependency was present to remove.
			_dependencies.Remove(dependecy);
			OnDependencyChanged();
		}

		protected virtual void OnDependencyChanged()
		{
			EventHandler handler = DependencyChanged;
			if (handler != null)
			{
				handler(this, EventArgs.Empty);
			}
		}

		
	}

	/// <summary>
	/// Carries no data, so sources are told apart only by their runtime type.
	/// </summary>
	public class DependencySource
	{
		public DependencySource()
		{
		}
	}

	public class LocalDependecyInfo : DependecyInfo
	{
		/// <summary>
		/// A name of local folder that can or can't contain the extension.
		/// </summary>
		public string ModFolderName { get; set; }


		protected bool Equals(LocalDependecyInfo other)
		{
			return string.Equals(ModFolderName, other.ModFolderName, StringComparison.InvariantCultureIgnoreCase);
		}

		public override bool Equals(object obj)
		{
			if (ReferenceEquals(null, obj)) return false;
			if (ReferenceEquals(this, obj)) return true;
			// Requires the exact type, so a subclass instance never equals a LocalDependecyInfo.
			if (obj.GetType() != GetType()) return false;
			return Equals((LocalDependecyInfo)obj);
		}

		public override int GetHashCode()
		{
			// Upper-cased invariantly to agree with the case-insensitive Equals, so "Mods" and
			// "MODS" get the same hash.
			return ModFolderName == null ? 0 : ModFolderName.ToUpperInvariant().GetHashCode();
		}
	}


	public class MetadataDependencySource : DependencySource
	{
		public MetadataDependencySource()
		{
		}
	}

	public class SteamDependencyInfo : DependecyInfo
	{
		public ulong ItemPublishedId { get; private set; }


		public SteamDependencyInfo(ulong itemPublishedId)
		{
			ItemPublishedId = itemPublishedId;
		}

		protected bool Equals(SteamDependencyInfo other)
		{
			return ItemPublishedId == other.ItemPublishedId;
		}

		public override bool Equals(object obj)
		{
			if (ReferenceEquals(null, obj)) return false;
			if (ReferenceEquals(this, obj)) return true;
			if (obj.GetType() != GetType()) return false;
			return Equals((SteamDependencyInfo)obj);
		}

		public override int GetHashCode()
		{
			// The cast keeps the low 32 bits, so 4294967297 hashes to 1, the same as 1.
			return (int) ItemPublishedId;
		}
	}

	public class WorkshopDependencySource : DependencySource
	{
		public WorkshopDependencySource()
		{
		}
	}
}
