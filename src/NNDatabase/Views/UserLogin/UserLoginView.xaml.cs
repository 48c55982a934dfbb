using System.Windows.Controls;

namespace NNDatabase.Views.UserLogin
{
    /// <summary>
    /// Interaction logic for UserLoginView.xaml
    /// </summary>
    public partial class UserLoginView : UserControl
    {
        public UserLoginView()
        {
            InitializeComponent();
        }
    }
}
