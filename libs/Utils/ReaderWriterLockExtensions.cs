/*
 * Runs a callback while holding a ReaderWriterLockSlim in read, upgradeable-read or write mode;
 * finally releases the lock even if the callback throws.
 */
using System;
using System.Threading;

namespace Utils
{
    public static class ReaderWriterLockExtensions
    {
        public static T Read<T>(this ReaderWriterLockSlim rwLock, Func<T> func)
        {
            rwLock.EnterReadLock();
            try { return func(); }
            finally { rwLock.ExitReadLock(); }
        }

        public static void ReadUpgradable(this ReaderWriterLockSlim rwLock, Action action)
        {
            rwLock.EnterUpgradeableReadLock();
            // Inside the action the caller may take the write lock; only one thread at a time
            // holds upgradeable mode.
            try { action(); }
            finally { rwLock.ExitUpgradeableReadLock(); }
        }

        public static void Write(this ReaderWriterLockSlim rwLock, Action action)
        {
            rwLock.EnterWriteLock();
            try { action(); }
            finally { rwLock.ExitWriteLock(); }
        }
    }
}
