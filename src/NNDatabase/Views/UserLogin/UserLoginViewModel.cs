/*
 * Drives the login panel. UpdateView loads the saved databases, and LoginCommand checks the name
 * and password against the selected database. A successful login saves that database as the
 * selected one and passes it to the callback. DatabaseCommand opens the list editor and reloads
 * the list afterwards.
 */
using System;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;
using NNViewModel;

namespace NNDatabase.Views.UserLogin
{
    /// <summary>
    /// The login panel: pick a saved database, give a user name and password, and log in.
    /// </summary>
    public class UserLoginViewModel : ViewModel
    {
        private readonly Action<DatabaseItem> _validLogin;
        private DatabaseSettings _settings;

        public UserLoginViewModel(Action<DatabaseItem> validLogin)
        {
            _validLogin = validLogin;
            // Login stays disabled until a database is picked and a user name is given.
            LoginCommand = new Command(LoginCommandExecute, parameter => SelectedDatabase != null && !string.IsNullOrEmpty(UserName));
            DatabaseCommand = new Command(DatabaseCommandExecute);
        }

        public void UpdateView()
        {
            _settings = DatabaseSettings.Load();
            Databases = new ObservableCollection<DatabaseItem>(_settings.Databases);
            // Null when the saved name matches no database.
            SelectedDatabase = _settings.Selected;
        }

        /// <summary>
        /// Only Login is re-queried here, since DatabaseCommand has no condition.
        /// </summary>
        protected override void OnIdle(object sender, EventArgs e) => LoginCommand.RaiseCanExecute();

        public Command LoginCommand { get; }

        /// <summary>
        /// The parameter is the view's PasswordBox. A successful login makes this database the
        /// selected one.
        /// </summary>
        private void LoginCommandExecute(object parameter)
        {
            // Starts as the credentials message and is cleared only when Login returns true; an
            // exception, such as a failed connection, replaces it with the exception's own
            // message.
            string error = "Wrong user name or password.";
            try
            {
                if (SelectedDatabase.Login(UserName, (parameter as PasswordBox)?.Password))
                    error = null;
            }
            catch (Exception e)
            {
                error = e.Message;
            }

            if (error != null)
            {
                MessageBox.Show(error, "Login", MessageBoxButton.OK, MessageBoxImage.Warning);
                return;
            }

            // Saved before the callback, so the next load preselects this database.
            _settings.SelectedName = SelectedDatabase.Name;
            _settings.Save();
            _validLogin(SelectedDatabase);
        }

        public Command DatabaseCommand { get; }

        private void DatabaseCommandExecute()
        {
            new DatabaseCollectionView { Owner = Application.Current.MainWindow }.ShowDialog();
            // Reloads because the dialog may have saved a changed list; the reload replaces the
            // old entries with new objects.
            UpdateView();
        }

        public ObservableCollection<DatabaseItem> Databases
        {
            get => GetValue<ObservableCollection<DatabaseItem>>();
            set => SetValue(value);
        }

        public DatabaseItem SelectedDatabase
        {
            get => GetValue<DatabaseItem>();
            set => SetValue(value);
        }

        public string UserName
        {
            get => GetValue<string>();
            set => SetValue(value);
        }

        public Visibility ShowUserLogin
        {
            get => GetValue<Visibility>();
            set => SetValue(value);
        }
    }
}
