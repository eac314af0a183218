/*
 * Links each mod listed in a server's view model to a local extension found by Steam id, grades
 * that link as a MatchType, and checks signatures against the server's accepted set.
 * UpdateModMatch sets MatchedExtension, MatchType and PassedSignatureCheck on every mod, then
 * calls RefreshStatus once at the end so the status reflects the whole list. SignatureMatch reads
 * MatchedExtension, so it runs only after that field is set for the mod.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Launcher.Extensions.Models;
using Utils;
using Utils.GameData;

namespace Launcher.ViewModels.Servers
{
    class ModMatchHelper
    {
        private static readonly log4net.ILog Logger = LoggerUtils.CreateForCurrentClass();

        public static void UpdateModMatch(Version gameVersion, ServerRegistrationInfo serverRegistrationInfo, Dictionary<IAddonIdentifier, ExtensionInfo> extensions)
        {
                foreach (var modVM in serverRegistrationInfo.ViewModel.ModList)
                {
                    // The lookup relies on SteamAddonIdentifier equality and hashing matching the
                    // dictionary's IAddonIdentifier keys.
                    var id = new SteamAddonIdentifier(modVM.SteamId);

                    if (extensions.ContainsKey(id))
                    {
                        modVM.MatchedExtension = extensions[id];
                        // An extension without a Hash gets MatchType None, even though it was
                        // found by id.
                        if (extensions[id].Hash != null)
                        {
                            // If the mod's Hash equals the extension's ShortHash, the result is
                            // Name. Any other value gives PartialHash.
                            modVM.MatchType = (modVM.MatchedExtension.Hash != null && modVM.Hash == modVM.MatchedExtension.ShortHash)
                                ? ExtensionMatchType.Name
                                : ExtensionMatchType.PartialHash;
                        }
                        else
                        {
                            modVM.MatchType = ExtensionMatchType.None;
                        }
                    }
                    else
                    {
                        // Clearing MatchedExtension also makes SignatureMatch below return false
                        // for this mod.
                        modVM.MatchedExtension = null;
                        modVM.MatchType = ExtensionMatchType.NotFound;
                    }

                    modVM.PassedSignatureCheck = SignatureMatch(modVM, serverRegistrationInfo.ViewModel.Signatures);
                }

                serverRegistrationInfo.ViewModel.RefreshStatus();
        }

        private static bool SignatureMatch(ModViewModel modViewModel, ISet<string> acceptedSignatures)
        {
            try
            {
                // Returns true only if every file of the matched extension has at least one key
                // name in the accepted set. For example, accepted {a} with files keyed {a,b} and
                // {c} fails at the second file. No accepted signatures, no match, no files or any
                // exception all give false.
                if (acceptedSignatures.Count == 0 || modViewModel.MatchedExtension == null ||
                    modViewModel.MatchedExtension.Files.Count == 0)
                {
                    return false;
                }

                foreach (var f in modViewModel.MatchedExtension.Files)
                {
                    if (!f.MatchingKeys.Select(t => t.KeyName).Intersect(acceptedSignatures).ToArray().Any())
                    {
                        return false;
                    }
                }

                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }
    }
}
