/*
 * An informational dialog with a button that closes it and a hyperlink that opens a web page
 * through the shell's default handler.
 */
using System;
using System.Diagnostics;
using System.Windows;
using SharedResources.Controls;

namespace Launcher.Views.Shell
{
    /// <summary>
    /// Interaction logic for WhatIsNewWindow.xaml
    /// </summary>
    public partial class WhatIsNewWindow : CompositeDialogWindow
    {
        public WhatIsNewWindow()
        {
            InitializeComponent();
        }

        private void ButtonBase_OnClick(object sender, RoutedEventArgs e)
        {
            Close();
        }

        /// <summary>
        /// Any exception from starting the process is caught and ignored, so the window stays open
        /// even if no handler opens the page.
        /// </summary>
        private void Hyperlink_OnClick(object sender, RoutedEventArgs e)
        {
            try
            {
                Process.Start("https://news.game.example/post/64-bit-executables");
            }
            catch (Exception)
            {
            }
        }
    }
}
