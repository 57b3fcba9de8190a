/*
 * Code-behind for the installer window: the view model passed in becomes the data context for its
 * bindings, and the install button forwards to it.
 */
using Ixdalin.Ace.Bootstrapper.Common.ViewModels;
using System.Windows;

namespace Ixdalin.Ace.Bootstrapper.Common
{
    public partial class InstallerShell : Window
    {
        public InstallerShell(InstallerViewModel viewModel)
        {
            InitializeComponent();
            DataContext = viewModel;
        }

        private void Install_Click(object sender, RoutedEventArgs e)
        {
            ((InstallerViewModel)DataContext).Install();
        }
    }
}
