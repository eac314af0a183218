/*
 * Holds the BattlEye messages for binding; ObservableCollection notifies views whenever items are
 * added or removed.
 */
using System.Collections.ObjectModel;

namespace Launcher.ViewModels
{
    class BattlEyeViewModel
    {
        public ObservableCollection<BattlEyeMessageViewModel> Messages { get; private set; } 

        public BattlEyeViewModel()
        {
            Messages = new ObservableCollection<BattlEyeMessageViewModel>();
        }
    }
}
