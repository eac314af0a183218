/*
 * Event arguments listing extensions; ToList copies the sequence, so later changes to the source
 * are not seen.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Launcher.Extensions.Models;

namespace Launcher.Extensions
{
    public class SteamFailedUpgradeEventArgs : EventArgs
    {
        public IList<ExtensionInfo> Extensions { get; private set; }

        public SteamFailedUpgradeEventArgs(IEnumerable<ExtensionInfo> extensions)
        {
            Extensions = extensions.ToList();
        }
    }
}
