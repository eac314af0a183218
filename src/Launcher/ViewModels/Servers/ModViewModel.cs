/*
 * Describes one mod that a server lists: its name, hash, Steam id and whether it is optional or
 * required. It also holds the result of matching it with the local mods, which is the match type,
 * the matched extension and whether the signature check passed. Only these three match results
 * raise change notifications.
 */
using Launcher.Extensions.Models;
using SharedResources.Mvvm;

namespace Launcher.ViewModels.Servers
{
    /// <summary>
    /// A mod that a server runs, and the local mod it was matched with.
    /// </summary>
    public class ModViewModel : ViewModel
    {
        private ExtensionMatchType _matchType;
        private ExtensionInfo _matchedExtension;
        private bool _passedSignatureCheck;

        public string ModName { get; set; }

        public uint Hash { get; set; }

        public ulong SteamId { get; set; }

        public bool IsOptional { get; set; }

        public bool IsRequired { get; set; }

        public ExtensionMatchType MatchType
        {
            get { return _matchType; }
            set { SetValue(ref _matchType, value); }
        }

        public ExtensionInfo MatchedExtension
        {
            get { return _matchedExtension; }
            set { SetValue(ref _matchedExtension, value); }
        }

        public bool PassedSignatureCheck
        {
            get { return _passedSignatureCheck; }
            set { SetValue(ref _passedSignatureCheck, value); }
        }
    }
}
