/*
 * Main window code-behind: once InitializeComponent has built the XAML, the window registers
 * itself with the ExplorerViewModel in its DataContext.
 */
using System.Windows;

namespace NNInventoryManagement
{
    /// <summary>
    /// Interaction logic for ExplorerView.xaml
    /// </summary>
    public partial class ExplorerView : Window
    {

        public ExplorerView()
        {
            InitializeComponent();
            (this.DataContext as ExplorerViewModel).Add<ExplorerView>(this);
        }

    }
}
