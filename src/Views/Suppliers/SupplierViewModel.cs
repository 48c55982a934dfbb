/*
 * Backs the supplier management dialog. Loaded fills ListItems from SupplierList.Instance and
 * selects the first entry. Add opens AddSupplierView, stores a model carrying only the typed name,
 * reloads and selects that name. Remove asks for confirmation, deletes, reloads and keeps the
 * selection near the same position. Apply saves through the list and reloads at the same index.
 * OnIdle takes IsDirty from the list and re-evaluates whether Remove is enabled.
 */
using NNDatabase;
using NNInventoryManagement.DataModel;
using NNViewModel;
using System;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Runtime.CompilerServices;
using System.Collections.ObjectModel;

namespace NNInventoryManagement.Views.Suppliers
{
    public class SupplierViewModel : ElementViewModel
    {
        /// <summary>
        /// The public constructor chains here, so both commands exist for any instance.
        /// </summary>
        private SupplierViewModel()
        {
            AddCommand = new Command(AddCommandExecute);
            RemoveCommand = new Command(RemoveCommandExecute,RemoveCommandCanExecute);
        }

        public SupplierViewModel(DatabaseItem databaseItem) : this()
        {

        }

        protected override void ApplyExecute(object parameter)
        {
            // The index is captured before saving because the reload replaces ListItems and the
            // selection.
            var index = SelectedIndex;
            SupplierList.Instance.Apply();

            UpdateView(index);
            base.ApplyExecute(parameter);
        }

        /// <summary>
        /// Command used to Add supplier names
        /// </summary>
        public Command AddCommand { get; set; }

        private void AddCommandExecute(object parameter)
        {
            var model = new AddSupplierViewModel();
            var window = new AddSupplierView();

            window.Owner = Win;
            window.DataContext = model;
            model.Add<AddSupplierView>(window);

            if (window.ShowDialog() == true)
            {
                // Only SupplierName is set on the new model. If the name already exists, AddNew
                // skips it and the reload still selects the existing entry.
                SupplierList.Instance.AddNew(new SupplierModel() { SupplierName = model.SupplierName });
                UpdateView(model.SupplierName);
            }
        }

        public Command RemoveCommand { get; set; }

        public bool RemoveCommandCanExecute(object parameter)
        {
            // Remove is disabled when nothing is selected or the selected name is empty.
            return !String.IsNullOrEmpty(SelectedItem?.SupplierName);
        }

        private void RemoveCommandExecute(object parameter)
        {
           if (MessageBox.Show( Win, "Do you want to remove \r\n'" + SelectedItem.SupplierName + "'",
                    "Remove Supplier", MessageBoxButton.YesNo, MessageBoxImage.Question) == MessageBoxResult.Yes)
            {
                // Keeping the index lets the next row take the deleted one's place after the
                // reload.
                var index = SelectedIndex;
                SupplierList.Instance.DeleteItem(SelectedItem);
                UpdateView(index);
            }
        }

        protected override void OnIdle(object sender, EventArgs e)
        {
            base.OnIdle(sender, e);
            // Instance is null until DatabaseList.CreateAll has created the list.
            if (SupplierList.Instance == null)
                return;
            IsDirty = SupplierList.Instance.HasChanged;
            // Re-evaluated on every idle tick so that Remove follows the current selection.
            RemoveCommand.RaiseCanExecute();
        }

        protected override void Loaded(object sender, RoutedEventArgs e)
            => UpdateView(0);

        protected override bool PropertyHasChanged([CallerMemberName] string propertyName = "")
        {
            if (!base.PropertyHasChanged(propertyName)) return false;

            switch (propertyName)
            {
                // SupplierName mirrors the selected item's name and becomes null when the
                // selection is cleared.
                case "SelectedItem": SupplierName = SelectedItem?.SupplierName; break;
            }

            return true;
        }

        private async Task UpdateView()
        {
            await   SupplierList.Instance.UpdateCollection();
            // When the list has no items loaded, ListItems keeps its previous collection.
            if (SupplierList.Instance.Items == null) return;
            ListItems = new ObservableCollection<SupplierItem>(SupplierList.Instance.Items);
        }

        private async void UpdateView(int index)
        {
            await UpdateView();
            // The index is clamped to the last row: deleting index 4 of 5 leaves 4 rows and
            // selects index 3, and an empty list gives -1.
            if (index >= ListItems.Count)
                index = ListItems.Count -1;
            SelectedIndex = index;
        }

        private async void UpdateView(String selectedName)
        {
            await UpdateView();
            // Exact name match, giving null when no supplier has that name.
            SelectedItem = ListItems.FirstOrDefault(x => x.SupplierName.Equals(selectedName));
        }


        public ObservableCollection<SupplierItem> ListItems { get => GetValue<ObservableCollection<SupplierItem>>(); set => SetValue<ObservableCollection<SupplierItem>>(value); }
        public SupplierItem SelectedItem { get => GetValue<SupplierItem>(); set => SetValue<SupplierItem>(value); }
        public int SelectedIndex { get => GetValue<int>(); set => SetValue<int>(value); }


        public String SupplierName { get => GetValue<String>(); set => SetValue<String>(value); }
    }
}
