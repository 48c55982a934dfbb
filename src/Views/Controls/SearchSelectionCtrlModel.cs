/*
 * Provides one shared view model for a search-and-select control, exposing the items of
 * ProductList and PackageList as grouped collection views. Editing any of the three product
 * filters rebuilds the product view, and picking a product fills a two-line summary text. Create
 * returns the same instance on every call but refreshes both views each time, so callers see the
 * current lists.
 */
using NNInventoryManagement.Views.Package;
using NNInventoryManagement.Views.Products;
using NNViewModel;
using System;
using System.Linq;
using System.Windows.Data;

namespace NNInventoryManagement.Views.Controls
{
    class SearchSelectionCtrlModel : ViewModel
    {
        #region Singleton
        /// <summary>
        /// Set once by Create and then reused for every later call.
        /// </summary>
        static SearchSelectionCtrlModel _model;
        public static SearchSelectionCtrlModel Create()
        {
            if (_model == null)
            {
                _model = new SearchSelectionCtrlModel();
            }
            _model.UpdateProductSearch();
            _model.UpdatePackageSearch();
            return _model;
        }
        #endregion
        protected override void OnIdle(object sender, EventArgs e)
        {
        }
        /// <summary>
        /// Runs only for properties the base class reports as changed; filter edits rebuild the
        /// product view, and a new product selection rewrites SelectedProduct, which becomes empty
        /// when the selection is cleared.
        /// </summary>
        protected override bool PropertyHasChanged([System.Runtime.CompilerServices.CallerMemberName] string propertyName = "")
        {
            if (!base.PropertyHasChanged(propertyName))
                return false;
            switch (propertyName)
            {
                case nameof(this.PartNumber):
                case nameof(this.SupplierName):
                case nameof(this.Description):
                    UpdateProductSearch();
                    break;
                case nameof(this.ProductItem):
                    SelectedProduct = string.Empty;
                    if (ProductItem != null)
                    {
                        SelectedProduct = ProductItem.PartNumber + "\n " + ProductItem.Description;
                    }
                    break;
            }

            return true;
        }
        public void UpdateProductSearch()
        {
            // The index is reset before the view is replaced so it never points into the old view;
            // it becomes 0 only when the filtered list has at least one product, and stays -1 on
            // no matches.
            ProductIndex = -1;
            // The three filters combine with AND over a snapshot of the items, so later changes to
            // the product list appear only after the next rebuild.
            ProductCollection = new ListCollectionView(ProductList.Instance.Items.Where(x =>
                                                            CompareProduct(string.IsNullOrEmpty(PartNumber), x.PartNumber, PartNumber)
                                                        && CompareProduct(string.IsNullOrEmpty(SupplierName), x.SupplierName, SupplierName)
                                                        && CompareProduct(string.IsNullOrEmpty(Description), x.Description, Description)).ToList());
            if(ProductCollection.Count > 0)
            {
                ProductIndex = 0;
            }
            ProductCollection.GroupDescriptions.Add(new PropertyGroupDescription("SupplierName"));
        }
        internal static bool CompareProduct(bool match, string text, string filter)
        {
            // An empty filter matches every product. Otherwise the field must start with the
            // filter, ignoring case and the spaces of both, so "AB 12" matches the filter "ab1".
            if(!match && text != null)
            {
                return text.Replace(" ", "").ToUpper().StartsWith(filter.Replace(" ", "").ToUpper());
            }
            // Reached with match true for an empty filter, or with match false when the field is
            // null, so a product with no value in a filtered field is excluded.
            return match;
        }
        public void UpdatePackageSearch()
        {
            // Packages are listed unfiltered, and the view is grouped before it is assigned, so
            // the property never holds an ungrouped view.
            var collection = new ListCollectionView(PackageList.Instance.Items.ToList());
            collection.GroupDescriptions.Add(new PropertyGroupDescription("PackageName"));
            PackageCollection = collection;
        }

        public ListCollectionView PackageCollection { get => GetValue<ListCollectionView>(); set => SetValue(value); }

        public IPackageItem PackageItem { get => GetValue<IPackageItem>(); set => SetValue(value); }
        public int PackageIndex { get => GetValue<int>(); set => SetValue(value); }

        public ListCollectionView ProductCollection { get => GetValue<ListCollectionView>(); set => SetValue(value); }

        public IProductItem ProductItem { get => GetValue<IProductItem>(); set => SetValue(value); }
        public int ProductIndex { get => GetValue<int>(); set => SetValue(value); }

        public string PartNumber { get => GetValue<string>(); set => SetValue(value); }
        public string SupplierName { get => GetValue<string>(); set => SetValue(value); }
        public string Description { get => GetValue<string>(); set => SetValue(value); }

        public string SelectedProduct { get => GetValue<string>(); set => SetValue(value); }
    }
}
