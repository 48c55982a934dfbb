/*
 * Edits a copy of the saved database list. Loaded reads the settings, the commands change the
 * observable collection, and CloseExecute writes the collection back before accepting the dialog.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using NNViewModel;

namespace NNDatabase.Views
{
    /// <summary>
    /// The saved databases: add, remove and edit them; the confirm button saves the list.
    /// </summary>
    public class DatabaseCollectionViewModel : ElementViewModel
    {
        /// <summary>
        /// Set in Loaded; CloseExecute writes the edited list into it and saves it.
        /// </summary>
        private DatabaseSettings _settings;

        public DatabaseCollectionViewModel()
        {
            AddCommand = new Command(AddCommandExecute);
            RemoveCommand = new Command(RemoveCommandExecute, () => SelectedItem != null);
        }

        protected override void Loaded(object sender, RoutedEventArgs e)
        {
            _settings = DatabaseSettings.Load();
            Databases = new ObservableCollection<DatabaseItem>(_settings.Databases);
            // Falls back to the first entry when no saved name matches, or to null for an empty
            // list.
            SelectedItem = _settings.Selected ?? Databases.FirstOrDefault();
        }

        protected override void OnIdle(object sender, EventArgs e)
        {
            base.OnIdle(sender, e);
            // Re-queries Remove on every idle so the button follows SelectedItem.
            RemoveCommand.RaiseCanExecute();
        }

        public override void CloseExecute(object parameter)
        {
            // SelectedName is left as it was loaded.
            _settings.Databases = Databases.ToList();
            _settings.Save();
            base.CloseExecute(parameter);
        }

        public Command AddCommand { get; }

        private void AddCommandExecute()
        {
            // Only the name is set; server and port keep their defaults, localhost and 5432.
            var item = new DatabaseItem { Name = "New database" };
            Databases.Add(item);
            SelectedItem = item;
        }

        public Command RemoveCommand { get; }

        private void RemoveCommandExecute()
        {
            Databases.Remove(SelectedItem);
            // Moves the selection to the first remaining entry, or to null.
            SelectedItem = Databases.FirstOrDefault();
        }

        public ObservableCollection<DatabaseItem> Databases
        {
            get => GetValue<ObservableCollection<DatabaseItem>>();
            set => SetValue(value);
        }

        public DatabaseItem SelectedItem
        {
            get => GetValue<DatabaseItem>();
            set => SetValue(value);
        }
    }
}
