using System.Windows;

namespace NNInventoryManagement.Views.Package
{
    /// <summary>
    /// Interaction logic for PackageView.xaml
    /// </summary>
    public partial class PackageView : Window
    {
        public PackageView()
        {
            InitializeComponent();
        }
    }
}
