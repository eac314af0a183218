/*
 * A dialog that lists, for each loaded mod, the extension libraries whose files are all not
 * 64-bit. It records which of its two buttons the user pressed. Each button sets Resolution before
 * setting DialogResult to true, which closes the modal window, so the caller reads Resolution once
 * ShowDialog returns true.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using Launcher.Extensions;
using Launcher.Extensions.ViewModels;

namespace Launcher.Views.MessageBoxes
{
    /// <summary>
    /// Tells which loaded mods ship native libraries that do not fit the 64-bit game, and asks how to go on.
    /// </summary>
    public partial class BitnessMismatchMessageBox : Window
    {
        public BitnessMismatchMessageBox(IDictionary<LoadedModItem, ExtensionLibrariesCheckResult> checkResults)
        {
            InitializeComponent();
            InstructionText.Text = Strings.BitnessMismatch_Instruction_ModsExclusivelyNotCompatible;
            // A library is listed only when every one of its files is correct and not X64, so one
            // X64 or incorrect file leaves it out. A library with no files is listed, since All is
            // true on an empty list. Mods with nothing left get no line; the others give lines
            // such as "ModA: libX, libY".
            MismatchList.ItemsSource = checkResults
                .Select(t => new
                {
                    Mod = t.Key.DisplayName,
                    Libraries = t.Value.ExtensionLibraries
                        .Where(l => l.Files.All(f => f.Bitness != Bitness.X64 && f.IsCorrect))
                        .Select(l => l.InvariantName)
                        .ToList()
                })
                .Where(t => t.Libraries.Any())
                .Select(t => t.Mod + ": " + string.Join(", ", t.Libraries))
                .ToList();
        }

        public BitnessResolution Resolution { get; private set; }

        private void PlayAnyway_Click(object sender, RoutedEventArgs e)
        {
            Resolution = BitnessResolution.PlayAnyway;
            DialogResult = true;
        }

        private void CheckMods_Click(object sender, RoutedEventArgs e)
        {
            Resolution = BitnessResolution.CheckMods;
            DialogResult = true;
        }
    }
}
