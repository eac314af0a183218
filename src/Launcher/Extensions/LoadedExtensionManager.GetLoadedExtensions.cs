/*
 * Returns a read-only copy of _loadedExtensions, built once and reused for as long as
 * _cachedLoadedList is not null.
 */
using System.Collections.Generic;
using System.Linq;
using Launcher.Extensions.Models;

namespace Launcher.Extensions
{
	internal partial class LoadedExtensionManager
	{
		/// <summary>
		/// Snapshot of the load order; cached until the list changes.
		/// </summary>
		public IReadOnlyList<IAddonIdentifier> GetLoadedExtensions()
		{
			// Only one thread can hold the upgradeable lock at a time, so the list is built by at
			// most one caller.
			_cacheSynchronizationLock.EnterUpgradeableReadLock();
			try
			{
				if (_cachedLoadedList != null)
					return _cachedLoadedList;

				_cacheSynchronizationLock.EnterWriteLock();
				try
				{
					_cachedLoadedList = _loadedExtensions.ToList().AsReadOnly();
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
