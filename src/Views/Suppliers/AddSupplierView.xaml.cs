using System.Windows;

namespace NNInventoryManagement.Views.Suppliers
{
    /// <summary>
    /// Interaction logic for AddSupplierView.xaml
    /// </summary>
    public partial class AddSupplierView : Window
    {
        public AddSupplierView()
        {
            InitializeComponent();
        }
    }
}
