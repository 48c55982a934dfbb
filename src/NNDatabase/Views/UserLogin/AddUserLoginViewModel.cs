/*
 * Manages the users of one database. UpdateView sets the table and loads its rows, and the add and
 * remove commands change the table and the observable list together. Both commands use the table
 * that UpdateView sets, so UpdateView has to run first.
 */
using System;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;
using NNViewModel;

namespace NNDatabase.Views.UserLogin
{
    /// <summary>
    /// The users of one database: add one with a name and password, or remove the selected one.
    /// </summary>
    public class AddUserLoginViewModel : ElementViewModel
    {
        private UserLoginTable _table;

        public AddUserLoginViewModel()
        {
            AddCommand = new Command(AddCommandExecute, parameter => !string.IsNullOrEmpty(UserName));
            RemoveCommand = new Command(RemoveCommandExecute, () => SelectedItem != null);
        }

        public void UpdateView(DatabaseItem database)
        {
            _table = new UserLoginTable { Database = database };
            Users = new ObservableCollection<UserLoginModel>(_table.GetItems());
        }

        /// <summary>
        /// Nothing loads when the window loads; UpdateView supplies the data.
        /// </summary>
        protected override void Loaded(object sender, RoutedEventArgs e) { }

        protected override void OnIdle(object sender, EventArgs e)
        {
            base.OnIdle(sender, e);
            // Re-queried on each idle so Add follows UserName and Remove follows SelectedItem.
            AddCommand.RaiseCanExecute();
            RemoveCommand.RaiseCanExecute();
        }

        public Command AddCommand { get; }

        /// <summary>
        /// The parameter is the view's PasswordBox.
        /// </summary>
        private void AddCommandExecute(object parameter)
        {
            // Any other parameter, or none, gives an empty password.
            var user = new UserLoginModel { UserName = UserName, Password = (parameter as PasswordBox)?.Password ?? string.Empty };
            // AddNew sets the new row's ID on user, so the user can be deleted later.
            _table.AddNew(user);
            Users.Add(user);
            // Clearing the name disables Add at the next idle.
            UserName = string.Empty;
        }

        public Command RemoveCommand { get; }

        private void RemoveCommandExecute()
        {
            // The row is deleted first, then the list entry.
            _table.DeleteItem(SelectedItem);
            Users.Remove(SelectedItem);
        }

        public ObservableCollection<UserLoginModel> Users
        {
            get => GetValue<ObservableCollection<UserLoginModel>>();
            set => SetValue(value);
        }

        public UserLoginModel SelectedItem
        {
            get => GetValue<UserLoginModel>();
            set => SetValue(value);
        }

        public string UserName
        {
            get => GetValue<string>();
            set => SetValue(value);
        }
    }
}
