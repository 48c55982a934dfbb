using System.Windows;

namespace NNInventoryManagement.Views.Products
{
    /// <summary>
    /// Interaction logic for AddProductsView.xaml
    /// </summary>
    public partial class AddProductsView : Window
    {
        public AddProductsView()
        {
            InitializeComponent();
        }
    }
}
