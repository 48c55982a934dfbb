using System.Windows.Controls;

namespace NNInventoryManagement.Views.Package.Controls
{
    /// <summary>
    /// Interaction logic for PackageCtrl.xaml
    /// </summary>
    public partial class PackageCtrl : UserControl
    {
        public PackageCtrl()
        {
            InitializeComponent();
        }
    }
}
