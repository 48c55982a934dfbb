using System.Windows;
using NNDatabase.Views.UserLogin;

namespace NNDatabase.Views
{
    /// <summary>
    /// Interaction logic for SelectedDatabaseView.xaml: a login to the picked database accepts
    /// the dialog, and that database is the selected one from then on.
    /// </summary>
    public partial class SelectedDatabaseView : Window
    {
        public SelectedDatabaseView()
        {
            InitializeComponent();
            var model = new UserLoginViewModel(database => this.DialogResult = true);
            model.UpdateView();
            this.DataContext = model;
        }
    }
}
