/*
 * Keeps one value behind a private monitor lock: Do runs the caller's code on the value while
 * holding it, DoWithoutLock runs it with no lock, and SyncRoot lets callers hold the same lock
 * across several calls.
 */
using System;

namespace Utils
{
    /// <summary>Holds an object and gives access to it under a lock.</summary>
    public class LockedWrapper<T>
    {
        private readonly object _lock = new object();
        private readonly T _value;

        public LockedWrapper(T value)
        {
            _value = value;
        }

        /// <summary>The lock that <see cref="Do(Action{T})"/> takes.</summary>
        public object SyncRoot
        {
            get { return _lock; }
        }

        public void Do(Action<T> action)
        {
            // Monitor locks are reentrant, so a nested Do on the same thread does not block.
            lock (_lock)
            {
                action(_value);
            }
        }

        public TResult Do<TResult>(Func<T, TResult> func)
        {
            lock (_lock)
            {
                return func(_value);
            }
        }

        public void DoWithoutLock(Action<T> action)
        {
            action(_value);
        }

        public TResult DoWithoutLock<TResult>(Func<T, TResult> func)
        {
            return func(_value);
        }
    }
}
