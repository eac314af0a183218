/*
 * Variant of LoadFromLibraryAction with the same Extension-based equality and hash. It differs
 * only in how Bitness is labelled.
 */
using System;
using Launcher.Extensions.Models;
using Utils;

namespace Launcher.ViewModels.Servers.Actions
{
    public class LoadFromLibrarySignatureMismatchAction : ServerModAction, IEquatable<LoadFromLibrarySignatureMismatchAction>, ILoadModAction
    {
        public ExtensionInfo Extension { get; private set; }
        
        public string Bitness { get; set; }

        /// <summary>
        /// NotNull is only an annotation. A null extension fails with NullReferenceException at the
        /// ContainsExtensions32 read below.
        /// </summary>
        public LoadFromLibrarySignatureMismatchAction([NotNull] ExtensionInfo extension)
        {
            Extension = extension;
            // Unlike LoadFromLibraryAction, the label is a fixed, unlocalized "32-bit" whenever
            // 32-bit extensions exist, even if 64-bit ones do too. Otherwise it is an empty
            // string, never null.
            Bitness = extension.ContainsExtensions32 ? "32-bit" : "";
        }
        public bool Equals(LoadFromLibrarySignatureMismatchAction other)
        {
            if (other == null)
            {
                return false;
            }
            if (object.ReferenceEquals(this, other))
            {
                return true;
            }
            return object.Equals(this.Extension, other.Extension);
        }

        public override bool Equals(object obj)
        {
            if (obj == null)
            {
                return false;
            }
            if (object.ReferenceEquals(this, obj))
            {
                return true;
            }
            if (obj.GetType() != GetType())
            {
                return false;
            }
            return Equals((LoadFromLibrarySignatureMismatchAction)obj);
        }

        public override int GetHashCode()
        {
            if (Extension == null)
            {
                return 0;
            }
            return Extension.GetHashCode();
        }
    }
}
