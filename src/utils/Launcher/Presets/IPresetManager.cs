/*
 * Loads, saves and removes presets by PresetInfo or by name, and keeps a default preset that is
 * saved and loaded separately.
 */
using System.Collections.Generic;

namespace Launcher.Presets
{
    public interface IPresetManager
    {
        IEnumerable<PresetInfo> LoadPresets();
        PresetInfo LoadPreset(string presetName);
        void SavePreset(PresetInfo dto);
        void RemovePreset(PresetInfo dto);

        void SaveDefaultPreset(PresetInfo dto);
        PresetInfo LoadDefaultPreset();
    }
}
