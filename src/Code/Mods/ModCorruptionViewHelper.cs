/*
 * Maps a mod corruption result to a pair of localized texts from the shared string resources:
 * Item1 is the short heading and Item2 the longer explanation. Each handled corruption reason has
 * its own pair of resource strings. Callers get both texts together and can place them directly
 * into a corruption view model.
 */
using System;
using SharedResources;
using Utils.GameData;

namespace Launcher.Extensions.ViewModels
{
    internal static class ModCorruptionViewHelper
    {
        public static Tuple<string, string> ConvertModCorruptionToDisplayString(ModCorruptedResult mcr)
        {
            string displayText;
            string displaySubText;
            // Only the five listed reasons are handled; any other value throws
            // ArgumentOutOfRangeException, so a new reason also needs a case and its two resource
            // strings here.
            switch (mcr.Reason)
            {
                case ModCorruptionReason.FileSystemObjectNotSet:
                    displayText = Strings.ModCorruptionReason_UnknownPath;
                    displaySubText = Strings.ModCorruptionReason_UnknownPath_Sub;
                    break;

                case ModCorruptionReason.FileSystemObjectNotExists:
                    displayText = Strings.ModCorruptionReason_NoModFolder;
                    displaySubText = Strings.ModCorruptionReason_NoModFolder_Sub;
                    break;

                case ModCorruptionReason.AddonFolderNotFound:
                    displayText = Strings.ModCorruptionReason_NoAddonFolder;
                    displaySubText = Strings.ModCorruptionReason_NoAddonFolder_Sub;
                    break;

                // One case covers an addons folder that has neither PBO nor EBO files.
                case ModCorruptionReason.NoPboOrEboFoundInAddonsFolder:
                    displayText = Strings.ModCorruptionReason_NoPboInAddonFolder;
                    displaySubText = Strings.ModCorruptionReason_NoPboInAddonFolder_Sub;
                    break;
                    
                case ModCorruptionReason.ExceptionOnCheck:
                    displayText = Strings.ModCorruptionReason_ExceptionOnCheck;
                    displaySubText = Strings.ModCorruptionReason_ExceptionOnCheck_Sub;
                    break;

                default:
                    throw new ArgumentOutOfRangeException();
            }

            // Both variables are set on every path that reaches here, because the default case
            // throws instead.
            return Tuple.Create(displayText, displaySubText);
        }
    }
}
