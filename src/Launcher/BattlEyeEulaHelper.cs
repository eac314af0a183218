using System.Windows;
using Launcher.Properties;
using SharedResources;

namespace Launcher
{
    /// <summary>
    /// Asks the player to accept BattlEye's EULA; an accepted EULA is remembered in the settings and not asked again.
    /// </summary>
    internal static class BattlEyeEulaHelper
    {
        /// <param name="owner">The window the dialog belongs to, or null.</param>
        /// <param name="showHint">Whether a decline tells the player where BattlEye can be enabled later.</param>
        /// <param name="noLauncher">Whether the game starts without the launcher's window (-noLauncher).</param>
        /// <returns>Whether the EULA is accepted.</returns>
        public static bool ShowBattlEyeEula(Window owner, bool showHint, bool noLauncher)
        {
            if (!Settings.Default.ShowBeEULA)
                return true;

            var window = new BattlEyeEULAWindow();
            if (owner != null)
                window.Owner = owner;

            if (window.ShowDialog() == true)
            {
                Settings.Default.ShowBeEULA = false;
                Settings.Default.Save();
                return true;
            }

            ModernMessageBox.Show(showHint
                ? (noLauncher ? MessageBoxTemplates.BattlEyeEULADeclinedNoLauch : MessageBoxTemplates.BattlEyeEULADeclined)
                : (noLauncher ? MessageBoxTemplates.BattlEyeEULADeclinedNoHintNoLauch : MessageBoxTemplates.BattlEyeEULADeclinedNoHint));
            return false;
        }
    }
}
