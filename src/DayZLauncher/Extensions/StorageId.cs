/*
 * Wraps a non-blank string key as an identity that converts implicitly to and from string and
 * compares case-insensitively. Equals, the == and != operators and GetHashCode line up by hashing
 * the upper-invariant key. Keys that differ only in letter case, such as "Abc" and "ABC",
 * therefore compare equal and hash alike, and they act as one key in dictionaries and sets.
 */
using System;
using Utils;

namespace Launcher.Extensions
{
    public class StorageId : IEquatable<StorageId>
    {
        public string Key { get; private set; }

        public StorageId([NotNull] string key)
        {
            Guard.Argument.StringIsNotNullOrWhitespace(key, "key");
            Key = key;
        }

        public static implicit operator string(StorageId storageId)
        {
            return storageId.Key;
        }

        /// <summary>
        /// Conversion goes through the constructor, so a null or blank string runs into the Guard
        /// check instead of producing an instance.
        /// </summary>
        public static implicit operator StorageId(string s)
        {
            return new StorageId(s);
        }

        public bool Equals(StorageId other)
        {
            return string.Equals(Key, other.Key, StringComparison.InvariantCultureIgnoreCase);
        }

        public override bool Equals(object obj)
        {
            if (ReferenceEquals(null, obj)) return false;
            if (ReferenceEquals(this, obj)) return true;
            // Requires the exact same runtime type, so a subclass instance never equals a base
            // instance with the same key.
            if (obj.GetType() != GetType()) return false;
            return Equals((StorageId) obj);
        }

        public override int GetHashCode()
        {
            return Key == null ? 0 : Key.ToUpperInvariant().GetHashCode();
        }

        /// <summary>
        /// object.Equals returns true for two nulls and false for one null before it calls the
        /// virtual Equals.
        /// </summary>
        public static bool operator ==(StorageId left, StorageId right)
        {
            return object.Equals(left, right);
        }

        public static bool operator !=(StorageId left, StorageId right)
        {
            return !object.Equals(left, right);
        }

        public override string ToString()
        {
            return Key ?? "";
        }
    }
}
