/*
 * Confirmation dialog for removing a local addon. It shows the Extension it is given, and
 * ShowModal returns Cancel, Remove or RemoveAndDeleteFile depending on how the dialog ended. The
 * window is its own DataContext, so its XAML binds directly to the Extension property.
 */
using System.Diagnostics.CodeAnalysis;
using System.Windows;
using Launcher.Extensions.ViewModels;

namespace Launcher.Views
{
    [SuppressMessage("Microsoft.StyleCop.CSharp.OrderingRules", "SA1201:ElementsMustAppearInTheCorrectOrder", Justification = "Reviewed. Suppression is OK here.")]
    [SuppressMessage("Microsoft.StyleCop.CSharp.OrderingRules", "SA1204:StaticElementsMustAppearBeforeInstanceElements", Justification = "Reviewed. Suppression is OK here.")]
    [SuppressMessage("Microsoft.StyleCop.CSharp.DocumentationRules", "SA1650:ElementDocumentationMustBeSpelledCorrectly", Justification = "Reviewed. Suppression is OK here.")]
    [SuppressMessage("Microsoft.StyleCop.CSharp.MaintainabilityRules", "SA1402:FileMayOnlyContainASingleClass", Justification = "Reviewed. Suppression is OK here.")]
    internal partial class DeleteLocalAddonMessageBox : Window
    {
        public static readonly DependencyProperty ExtensionProperty = DependencyProperty.Register(
            "ExtensionProperty", typeof(ExtensionViewModel), typeof(DeleteLocalAddonMessageBox), new PropertyMetadata(null));

        public DeleteLocalAddonMessageBox()
        {
            InitializeComponent();
            DataContext = this;
        }

        public DeleteLocalAddonResult Result { get; private set; }

        public ExtensionViewModel Extension
        {
            get { return (ExtensionViewModel) GetValue(ExtensionProperty); }
            set { SetValue(ExtensionProperty, value); }
        }

        /// <summary>
        /// ShowDialog blocks until the window closes. Only the two button handlers set DialogResult
        /// to true; any other way of closing gives false or null, which GetValueOrDefault turns
        /// into false, so the result is Cancel.
        /// </summary>
        public DeleteLocalAddonResult ShowModal()
        {
            bool? dialogResult = ShowDialog();
            if (!dialogResult.GetValueOrDefault())
            {
                return DeleteLocalAddonResult.Cancel;
            }

            return Result;
        }

        /// <summary>
        /// Setting DialogResult on a window opened with ShowDialog ends the dialog. Result is set
        /// within the same handler, so ShowModal reads the chosen value once ShowDialog returns.
        /// </summary>
        private void RemoveOnlyButtonClick(object sender, RoutedEventArgs e)
        {
            DialogResult = true;
            Result = DeleteLocalAddonResult.Remove;
            Close();
        }

        private void DeleteFileButtonClick(object sender, RoutedEventArgs e)
        {
            DialogResult = true;
            Result = DeleteLocalAddonResult.RemoveAndDeleteFile;
            Close();
        }
    }
}
