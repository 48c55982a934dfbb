using System;
using System.Windows;
using NNDatabase.Views.UserLogin;

namespace NNDatabase.Views
{
    /// <summary>
    /// Interaction logic for SelectedDatabaseView.xaml: a login to the picked database hands it to
    /// validLogin and accepts the dialog, and that database is the selected one from then on.
    /// </summary>
    public partial class SelectedDatabaseView : Window
    {
        public SelectedDatabaseView(Action<DatabaseItem> validLogin)
        {
            InitializeComponent();
            var model = new UserLoginViewModel(database => { validLogin?.Invoke(database); this.DialogResult = true; });
            model.UpdateView();
            this.DataContext = model;
        }
    }
}
