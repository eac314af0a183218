/*
 * Holds one preset: its name, the time it was last saved, and the addon identifiers it contains.
 * Every constructor gives Addons a fresh list, so the list is never null after construction and
 * callers change it in place. The setter is private, so the list itself can't be replaced from
 * outside.
 */
using System.Collections.Generic;
using System.Linq;
using Launcher.Extensions.Models;

namespace Launcher.Presets
{
    public class PresetInfo
    {
        public string PresetName { get; set; }

        public System.DateTime LastUpdate { get; set; }

        public IList<IAddonIdentifier> Addons { get; private set; }

        public PresetInfo()
        {
            Addons = new List<IAddonIdentifier>();
        }

        public PresetInfo(string presetName)
        {
            PresetName = presetName;
            Addons = new List<IAddonIdentifier>();
        }

        public PresetInfo(string presetName, IEnumerable<IAddonIdentifier> publishedIds)
        {
            PresetName = presetName;
            // Copies the given sequence. A null publishedIds throws here, whereas the overload
            // below treats null as empty.
            Addons = new List<IAddonIdentifier>(publishedIds);
        }

        public PresetInfo(IEnumerable<IAddonIdentifier> publishedIds)
        {
            Addons = (publishedIds ?? Enumerable.Empty<IAddonIdentifier>()).ToList();
        }
    }
}
