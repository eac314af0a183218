/*
 * Orders ExtensionViewModel items for a non-generic sort: loaded extensions always come before
 * unloaded ones, loaded ones follow their position from LoadedExtensionsIndexOf, and unloaded ones
 * sort by DisplayName ignoring case. Reversed negates only the result within a group.
 */
#region

using System;
using System.Collections;
using System.Collections.Generic;
using Launcher.Extensions.ViewModels;
using Utils;

// ReSharper disable ArrangeThisQualifier

#endregion

namespace Launcher.ViewModels {
    internal class ExtensionViewModelComparer : IComparer {
        private readonly ExtensionManagementViewModel _emViewModel;
        public bool Reversed { get; set; }

        public ExtensionViewModelComparer([NotNull] ExtensionManagementViewModel emViewModel)
        {
            _emViewModel = emViewModel;
        }

        public int Compare(object x, object y)
        {
            var a = (ExtensionViewModel)x;
            var b = (ExtensionViewModel)y;

            if (a.IsLoaded && !b.IsLoaded) {
                return -1;
            }
            if (!a.IsLoaded && b.IsLoaded) {
                return 1;
            }

            // Two loaded items never compare as equal, since equal indexes give -1.
            var c = a.IsLoaded && b.IsLoaded ? _emViewModel.LoadedExtensionsIndexOf(a) > _emViewModel.LoadedExtensionsIndexOf(b) ? 1 : -1 : String.Compare(a.DisplayName, b.DisplayName, StringComparison.CurrentCultureIgnoreCase);
            return Reversed ? -c : c;
        }
    }
}
