using System.Windows;

namespace NNInventoryManagement.Views.Suppliers
{
    /// <summary>
    /// Interaction logic for SupplierView.xaml
    /// </summary>
    public partial class SupplierView : Window
    {
        public SupplierView()
        {
            InitializeComponent();
        }
    }
}
