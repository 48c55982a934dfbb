/*
 * Code-behind for a WPF user control whose layout lives entirely in XAML.
 */
using System.Windows.Controls;

namespace NNInventoryManagement.Views.Controls
{
    /// <summary>
    /// Interaction logic for SearchSelectionCtrl.xaml
    /// </summary>
    public partial class SearchSelectionCtrl : UserControl
    {
        public SearchSelectionCtrl()
        {
            // Builds the XAML-declared elements; they don't exist before this call.
            InitializeComponent();
        }
    }
}
