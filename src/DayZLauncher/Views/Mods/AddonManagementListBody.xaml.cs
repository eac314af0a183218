/*
 * Hosts the addon list boxes and re-raises reorder requests from LoadedListBox as its own
 * ReorderRequested event, passing the original sender and arguments through unchanged.
 */
using System;
using System.Windows.Controls;
using Utils;
using Utils.Presentation;

namespace Launcher.Controls
{
    public partial class AddonManagementListBody
    {
        public event EventHandler<ReorderEventArgs> ReorderRequested;

        public AddonManagementListBody()
        {
            InitializeComponent();            
            LoadedListBox.ReorderRequested += ReorderListBoxOnReorderRequested;
        }

        private void ReorderListBoxOnReorderRequested(object sender, ReorderEventArgs e)
        {
            ReorderRequested.Raise(sender, e);
        }
    }
}
