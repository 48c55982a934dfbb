using System.Windows;

namespace NNInventoryManagement.Views.Package
{
    /// <summary>
    /// Interaction logic for AddPackageView.xaml
    /// </summary>
    public partial class AddPackageView : Window
    {
        public AddPackageView()
        {
            InitializeComponent();
        }
    }
}
