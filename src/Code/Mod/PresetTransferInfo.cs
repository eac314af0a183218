/*
 * Carries a preset name together with its mod descriptors, local or Steam, set once in the
 * constructor; the list is kept by reference, not copied.
 */
using System.Collections.Generic;

namespace Launcher.Extensions.ViewModels
{
    internal class PresetTransferInfo
    {
        public string PresetName { get; private set; }

        public IList<IModDescriptor> ModDescriptors { get; private set; }

        public PresetTransferInfo(string presetName, IList<IModDescriptor> modDescriptors)
        {
            PresetName = presetName;
            ModDescriptors = modDescriptors;
        }
    }
}
