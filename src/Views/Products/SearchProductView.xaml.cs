using System.Windows;

namespace NNInventoryManagement.Views.Products
{
    /// <summary>
    /// Interaction logic for SearchProductView.xaml
    /// </summary>
    public partial class SearchProductView : Window
    {
        public SearchProductView()
        {
            InitializeComponent();
        }
    }
}
