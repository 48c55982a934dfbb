/*
 * Dialog that builds and registers its own CalculatorViewModel in SetModel, so it can be shown
 * with no model passed in.
 */
using System.Windows;

namespace NNInventoryManagement.Views
{
    /// <summary>
    /// Interaction logic for CalculatorView.xaml
    /// </summary>
    public partial class CalculatorView : Window
    {
        public CalculatorView()
        {
            InitializeComponent();
            this.SetModel();
        }

        public void SetModel()
        {
       
            this.DataContext = new CalculatorViewModel();
            this.DataModel.Add<CalculatorView>(this);
        }

        /// <summary>
        /// Yields null if DataContext holds anything other than a CalculatorViewModel.
        /// </summary>
        public CalculatorViewModel DataModel => DataContext as CalculatorViewModel;

    }
}
