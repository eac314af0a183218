/*
 * Action that loads an extension from the library, carries a bitness label for display, and
 * compares equal by Extension instead of by ServerModInfo. Its Equals(object) override replaces
 * the base one, so two instances with the same Extension but different ServerModInfo are equal.
 */
using System;
using Launcher.Extensions.Models;

namespace Launcher.ViewModels.Servers.Actions
{
    public class LoadFromLibraryAction : ServerModAction, IEquatable<LoadFromLibraryAction>, ILoadModAction
    {
        public string Bitness { get; set; }

        public ExtensionInfo Extension { get; private set; }

        public LoadFromLibraryAction(ExtensionInfo extension)
        {
            Extension = extension;
            // Bitness is set only when exactly one flag is true. With 32 true and 64 false it
            // becomes "(" + the localized 32-bit-only text + ")". When both or neither are true,
            // it stays null.
            if (extension.ContainsExtensions32 != extension.ContainsExtensions64)
            {
                if (extension.ContainsExtensions32)
                {
                    Bitness = $"({Strings.ExtensionInfo_Flag32bitOnly})";
                }
                else if (extension.ContainsExtensions64)
                {
                    Bitness = $"({Strings.ExtensionInfo_Flag64bitOnly})";
                }
            }
        }
        public bool Equals(LoadFromLibraryAction other)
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
            // The exact runtime type is required, so a subclass instance never equals an instance
            // of this class through this path.
            if (obj.GetType() != GetType())
            {
                return false;
            }
            return Equals((LoadFromLibraryAction)obj);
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
