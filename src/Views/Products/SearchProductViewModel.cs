/*
 * Product search dialog. After all products load, any edit to PartNumber, SupplierName or
 * Description rebuilds ProductCollection from the products whose fields start with every non-empty
 * filter, ignoring spaces and case. Picking a result builds a two-line SelectedProduct text, and a
 * non-empty SelectedProduct marks the dialog dirty.
 */
using System.Collections.ObjectModel;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows;
using NNViewModel;

namespace NNInventoryManagement.Views.Products
{
	public class SearchProductViewModel : ElementViewModel
	{
		protected override async void Loaded(object sender, RoutedEventArgs e)
		{
			await ProductList.Instance.UpdateCollection();
			ProductCollection = new ObservableCollection<IProductItem>(ProductList.Instance.Items);
			// No row is selected until a filter is typed.
			ProductIndex      = -1;
		}

		protected override void OnIdle(object sender, System.EventArgs e)
		{
			base.OnIdle(sender, e);
			if (ProductCollection == null)
				return;

			// IsDirty reflects whether a product has been picked, not whether the filters were
			// edited.
			IsDirty = !string.IsNullOrEmpty(SelectedProduct);
		}

		protected override bool PropertyHasChanged([CallerMemberName] string propertyName = "")
		{
			if (!base.PropertyHasChanged(propertyName))
				return false;

			switch (propertyName)
			{
				case "PartNumber":
				case "SupplierName":
				case "Description":
					UpdateSearch();
					break;

				case "ProductItem":
					SelectedProduct = string.Empty;
					if (ProductItem != null)
						SelectedProduct = ProductItem.PartNumber + "\n "  + ProductItem.Description;

					break;
			}

			return true;
		}

		private void UpdateSearch()
		{
			ProductIndex      = -1;
			ProductCollection = new ObservableCollection<IProductItem>(ProductList.Instance.Items.Where(x =>
																											IsSame(string.IsNullOrEmpty(PartNumber),   x.PartNumber,   PartNumber)   &&
																											IsSame(string.IsNullOrEmpty(SupplierName), x.SupplierName, SupplierName) &&
																											IsSame(string.IsNullOrEmpty(Description),  x.Description,  Description)));

			// The first match is preselected. With no matches the index stays -1.
			if (ProductCollection.Count > 0)
				ProductIndex = 0;

			// Returns true for an empty filter. Otherwise it does a prefix match after removing
			// spaces and uppercasing: text 'AB 12-x' with filter 'ab1' compares 'AB12-X' to 'AB1'
			// and matches. Null text never matches a non-empty filter.
			bool IsSame(bool match, string text, string filter)
			{
				if (!match && text != null)
					match = text.Replace(" ", "").ToUpper().StartsWith(filter.Replace(" ", "").ToUpper());

				return match;
			}
		}

		#region Properties

		public ObservableCollection<IProductItem> ProductCollection
		{
			get => GetValue<ObservableCollection<IProductItem>>();
			set => SetValue(value);
		}

		public IProductItem ProductItem
		{
			get => GetValue<IProductItem>();
			set => SetValue(value);
		}

		public int ProductIndex
		{
			get => GetValue<int>();
			set => SetValue(value);
		}

		public string PartNumber
		{
			get => GetValue<string>();
			set => SetValue(value);
		}

		public string SupplierName
		{
			get => GetValue<string>();
			set => SetValue(value);
		}

		public string Description
		{
			get => GetValue<string>();
			set => SetValue(value);
		}

		public string SelectedProduct
		{
			get => GetValue<string>();
			set => SetValue(value);
		}

		#endregion
	}
}
