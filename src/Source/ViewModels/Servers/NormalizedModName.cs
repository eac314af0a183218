/*
 * Holds a mod name at three normalization levels; two names match when any one level is equal
 * under an invariant, case-insensitive comparison, even if the other levels differ.
 */
using System;

namespace Launcher.ViewModels.Servers {
    public struct NormalizedModName {
        public string OriginalModName { get; set; }
        public string NormalizedNameLevel1 { get; set; }
        public string NormalizedNameLevel2 { get; set; }

        public bool Matches(NormalizedModName otherName) {
            const StringComparison comparison = StringComparison.InvariantCultureIgnoreCase;
            return OriginalModName.Equals(otherName.OriginalModName, comparison)
                || NormalizedNameLevel1.Equals(otherName.NormalizedNameLevel1, comparison)
                || NormalizedNameLevel2.Equals(otherName.NormalizedNameLevel2, comparison);
        }
    }
}
