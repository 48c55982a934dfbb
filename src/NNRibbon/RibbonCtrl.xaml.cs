using System.Windows.Controls;

namespace NNInventoryManagement.NNRibbon
{
    /// <summary>
    /// Interaction logic for RibbonCtrl.xaml
    /// </summary>
    public partial class RibbonCtrl : UserControl
    {
        public RibbonCtrl()
        {
            InitializeComponent();
        }
    }
}
