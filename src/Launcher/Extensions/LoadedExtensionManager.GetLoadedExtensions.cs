using System.Collections.Generic;
using System.Linq;
using Launcher.Extensions.Models;

namespace Launcher.Extensions
{
	internal partial class LoadedExtensionManager
	{
		/// <summary>
		/// Snapshot of the load order; cached (with the index of each identifier) until the list changes.
		/// </summary>
		public IReadOnlyList<IAddonIdentifier> GetLoadedExtensions()
		{
			_cacheSynchronizationLock.EnterUpgradeableReadLock();
			try
			{
				if (_cachedLoadedList != null)
					return _cachedLoadedList;

				_cacheSynchronizationLock.EnterWriteLock();
				try
				{
					var list = _loadedExtensions.ToList();
					_cacheLoadedListIndexes.Clear();
					for (int i = 0; i < list.Count; i++)
						_cacheLoadedListIndexes[list[i]] = i;
					_cachedLoadedList = list.AsReadOnly();
					return _cachedLoadedList;
				}
				finally
				{
					_cacheSynchronizationLock.ExitWriteLock();
				}
			}
			finally
			{
				_cacheSynchronizationLock.ExitUpgradeableReadLock();
			}
		}
	}
}
