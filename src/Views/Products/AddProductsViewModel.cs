/*
 * Drives a form for adding one product. On load it fetches suppliers and then products into
 * bindable lists. The idle handler marks the form dirty once a supplier, ID, part number and group
 * are filled in. Apply adds the product through the shared ProductList, storing a supplier chosen
 * without an ID through SupplierList first. The product takes that supplier's ID and name.
 */
using NNDatabase;
using NNInventoryManagement.Views.Suppliers;
using NNViewModel;
using System.Collections.ObjectModel;
using System.Threading.Tasks;
using System.Windows;

namespace NNInventoryManagement.Views.Products
{
    public class AddProductsViewModel : ElementViewModel
    {
        private AddProductsViewModel() { }

        /// <summary>
        /// The databaseItem argument is not used here. The new ProductID comes from
        /// ProductList.Instance, so that list must exist before this form is built.
        /// </summary>
        public AddProductsViewModel(DatabaseItem databaseItem) : this()
        {
            ProductID = ProductList.Instance.CreateNewRef("OTT");
        }

        protected override void ApplyExecute(object parameter)
        {
            base.ApplyExecute(parameter);

            // A supplier with an empty ID has not been stored yet, so it is written first. The
            // cast assumes the selection is a SupplierItem.
            if (string.IsNullOrEmpty(SelectedSupplier.SupplierID))
            {
                SupplierList.Instance.SetItem((SelectedSupplier as SupplierItem).GetItem());
            }

            ProductList.Instance.AddNew(new DataModel.ProductModel
            {
                ProductID = ProductID,
                PartNumber = PartNumber,
                GroupName = GroupName,
                SupplierID = SelectedSupplier.SupplierID,
                SupplierName = SelectedSupplier.SupplierName,
            });
        }

        protected override void OnIdle(object sender, System.EventArgs e)
        {
            base.OnIdle(sender, e);

            // All four values must be present, and an empty string counts the same as null.
            IsDirty = SelectedSupplier != null && !string.IsNullOrEmpty(ProductID) &&
                                                  !string.IsNullOrEmpty(PartNumber) &&
                                                  !string.IsNullOrEmpty(GroupName);
        }

        protected override async void Loaded(object sender, RoutedEventArgs e)
        {
            await UpdateView();
        }

        /// <summary>
        /// Suppliers load before products. Each shared list is copied into a new collection, so
        /// later changes to those lists show only after another load.
        /// </summary>
        private async Task UpdateView()
        {
            await SupplierList.Instance.UpdateCollection();

            SupplierCollection = new ObservableCollection<ISupplierItem>(SupplierList.Instance.Items);

            await ProductList.Instance.UpdateCollection();

            ProductCollection = new ObservableCollection<IProductItem>(ProductList.Instance.Items);
        }

        public ObservableCollection<ISupplierItem> SupplierCollection
        {
            get { return GetValue<ObservableCollection<ISupplierItem>>(); }
            set { SetValue(value); }
        }

        public ISupplierItem SelectedSupplier
        {
            get { return GetValue<ISupplierItem>(); }
            set { SetValue(value); }
        }

        public ObservableCollection<IProductItem> ProductCollection
        {
            get { return GetValue<ObservableCollection<IProductItem>>(); }
            set { SetValue(value); }
        }

        public IProductItem SelectedProduct
        {
            get { return GetValue<IProductItem>(); }
            set { SetValue(value); }
        }

        public string GroupName
        {
            get { return GetValue<string>(); }
            set { SetValue(value); }
        }

        public string ProductID
        {
            get { return GetValue<string>(); }
            set { SetValue(value); }
        }

        public string PartNumber
        {
            get { return GetValue<string>(); }
            set { SetValue(value); }
        }
    }
}
