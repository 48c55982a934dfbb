/*
 * Product screen filtered by supplier. Loaded fills the supplier list and selects the first
 * supplier, and every supplier change reloads ProductList and shows only that supplier's products.
 * Selecting a product sets ProductName to 'supplier - part number', or to '??' when nothing is
 * selected. Add opens a modal dialog, switches to the new product's supplier and selects the
 * product by part number. Remove and Apply reload and restore the index.
 */
using System.Collections.ObjectModel;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using System.Windows;
using NNDatabase;
using NNInventoryManagement.Views.Suppliers;
using NNViewModel;

namespace NNInventoryManagement.Views.Products
{
	public class ProductsViewModel : ElementViewModel
	{
		/// <summary>
		/// Passed to the add-product dialog.
		/// </summary>
		private DatabaseItem _databaseItem;

		private ProductsViewModel()
		{
			AddCommand        = new Command(AddCommandExecute);
			RemoveCommand = new Command(RemoveCommandExecute, RemoveCommandCanExecute);
		}

		public ProductsViewModel(DatabaseItem databaseItem) : this()
		{
			_databaseItem = databaseItem;
		}

		protected override void ApplyExecute(object parameter)
		{
			var index = SelectedIndex;
			ProductList.Instance.Apply();
			UpdateView(index);
			base.ApplyExecute(parameter);
		}

		#region AddCommand

		public Command AddCommand { get; set; }

		private void AddCommandExecute(object parameter)
		{
			var model = new AddProductsViewModel(_databaseItem);
			var view  = new AddProductsView {Owner = Win, DataContext = model};
			model.Add(view);

			if (view.ShowDialog() == true)
			{
				// Switching supplier makes the reloaded list contain the new product. The
				// assignment itself also starts a reload with index 0 through PropertyHasChanged.
				SelectedSupplier = SupplierCollection.FirstOrDefault(x => x.SupplierID.Equals(model.SelectedSupplier.SupplierID));
				UpdateView(model.PartNumber);
			}
		}

		#endregion

		#region RemoveCommand

		public Command RemoveCommand { get; set; }

		public bool RemoveCommandCanExecute(object parameter) => !string.IsNullOrEmpty(SelectedItem?.PartNumber);

		private void RemoveCommandExecute(object parameter)
		{
			// The prompt uses the 'supplier - part number' text built when the item was selected.
			if (MessageBox.Show(Win, $"Do you want to remove \r\n'{ProductName}'", "Remove Product",
								MessageBoxButton.YesNo, MessageBoxImage.Question) == MessageBoxResult.Yes)
			{
				var index = SelectedIndex;
				ProductList.Instance.DeleteItem(SelectedItem);
				UpdateView(index);
			}
		}

		#endregion

		protected override void OnIdle(object sender, System.EventArgs e)
		{
			base.OnIdle(sender, e);
			// There is no null check here, so ProductList.Create must have run before the first
			// idle tick.
			IsDirty = ProductList.Instance.HasChanged;
			RemoveCommand.RaiseCanExecute();
		}

		protected override async void Loaded(object sender, RoutedEventArgs e)
		{
			await SupplierList.Instance.UpdateCollection();

			SupplierCollection = new ObservableCollection<ISupplierItem>(SupplierList.Instance.Items);
			SelectedSupplier   = SupplierCollection.FirstOrDefault();
		}

		protected override bool PropertyHasChanged([CallerMemberName] string propertyName = "")
		{
			if (!base.PropertyHasChanged(propertyName))
				return false;

			switch (propertyName)
			{
				case "SelectedItem":
					if (SelectedItem == null)
					{
						ProductName = "??";
						break;
					}

					ProductName = $"{SelectedItem.SupplierName} - {SelectedItem.PartNumber}";
					break;

				case "SelectedSupplier":
					// Any supplier change, including the first one in Loaded, reloads the products
					// and selects the first row.
					UpdateView(0);
					break;
			}

			return true;
		}

		private async Task UpdateView()
		{
			await ProductList.Instance.UpdateCollection();
			if (ProductList.Instance.Items == null)
				return;

			// Keeps only the products whose SupplierID exactly matches the selected supplier, as a
			// new collection on each reload.
			ListItems = new ObservableCollection<ProductItem>(ProductList.Instance.Items.Where(x => x.SupplierID.Equals(SelectedSupplier.SupplierID)));
		}

		private async void UpdateView(int index)
		{
			await UpdateView();
			// Clamps the index to the last row after a delete. With an empty list it becomes -1,
			// which clears the selection.
			if (index >= ListItems.Count)
				index = ListItems.Count - 1;

			SelectedIndex = index;
		}
		
		private async void UpdateView(string partNumber)
		{
			await UpdateView();
			SelectedItem = ListItems.FirstOrDefault(x => x.PartNumber.Equals(partNumber));
		}

		#region Properties

		public ObservableCollection<ISupplierItem> SupplierCollection
		{
			get => GetValue<ObservableCollection<ISupplierItem>>();
			set => SetValue(value);
		}

		public ISupplierItem SelectedSupplier
		{
			get => GetValue<ISupplierItem>();
			set => SetValue(value);
		}

		public ObservableCollection<ProductItem> ListItems
		{
			get => GetValue<ObservableCollection<ProductItem>>();
			set => SetValue(value);
		}

		public ProductItem SelectedItem
		{
			get => GetValue<ProductItem>();
			set => SetValue(value);
		}

		public int SelectedIndex
		{
			get => GetValue<int>();
			set => SetValue(value);
		}

		public string ProductName
		{
			get => GetValue<string>();
			set => SetValue(value);
		}

		#endregion
	}
}
