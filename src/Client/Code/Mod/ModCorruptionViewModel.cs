/*
 * Holds a mod's corruption status together with the heading and description text shown for it.
 */
namespace Launcher.Extensions.ViewModels
{
    public class ModCorruptionViewModel
    {
        public ModCorruptionViewModelStatus Status { get; set; }
        public string DisplayString { get; set; }
        public string DisplayDescription { get; set; }

        public ModCorruptionViewModel(ModCorruptionViewModelStatus status, string displayString, string displayDescription)
        {
            Status = status;
            DisplayString = displayString;
            DisplayDescription = displayDescription;
        }

        /// <summary>
        /// Factory for the OK status, with both texts empty.
        /// </summary>
        public static ModCorruptionViewModel Ok()
        {
            return new ModCorruptionViewModel(ModCorruptionViewModelStatus.OK, "", "");
        }

        /// <summary>
        /// Factory for the Unknown status, with both texts empty.
        /// </summary>
        public static ModCorruptionViewModel Unknown()
        {
            return new ModCorruptionViewModel(ModCorruptionViewModelStatus.Unknown, "", "");
        }
    }
}
