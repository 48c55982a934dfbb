/*
 * Window listing a database's login users. Its view model is built here and given the window; the
 * users are loaded only by DataModel.UpdateView.
 */
using System.Windows;

namespace NNDatabase.Views.UserLogin
{
    /// <summary>
    /// Interaction logic for AddUserLoginView.xaml
    /// </summary>
    public partial class AddUserLoginView : Window
    {
        public AddUserLoginView()
        {
            InitializeComponent();
            this.DataContext = new AddUserLoginViewModel();
            this.DataModel.Add(this);
        }

        public AddUserLoginViewModel DataModel => DataContext as AddUserLoginViewModel;
    }
}
