/*
 * Edits product bundles stored as rows in PackageList: a header row with an empty ProductID, plus
 * one row per product with its quantity. PackageCtrlModel caches a PackageProducts per package ID
 * and shows the selected one as PackageProductItem lines with a total price. Lines are added
 * through a product search dialog or deleted after confirmation. Edits stay in memory until Apply
 * writes renamed or changed rows back. Each line keeps the stored row it came from, and comparing
 * the two tells whether it needs saving.
 */
using NNInventoryManagement.DataModel;
using NNInventoryManagement.Views.Products;
using NNViewModel;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;

namespace NNInventoryManagement.Views.Package.Controls
{
    public class PackageCtrlModel : ViewModel
    {
        private PackageProducts _selected;
        /// <summary>
        /// Bundles opened so far, keyed by package ID, so unsaved edits survive switching between
        /// packages and are all written by Apply.
        /// </summary>
        private Dictionary<string, PackageProducts> _packageDic;

        public PackageCtrlModel() : base()
        {
            AddToCommand = new Command(AddToCommandExecute, AddToCommandCanExecute);
            DeleteRow = new Command(DeleteRowExecute, DeleteRowCanExecute);

            _packageDic = new Dictionary<string, PackageProducts>();

        }

        public Command AddToCommand { get; set; }
        private bool AddToCommandCanExecute()
        {
            return _selected != null;
        }
        private void AddToCommandExecute()
        {
            var model = new Products.SearchProductViewModel();
            var dlg = new Products.SearchProductView { Owner = App.Current.MainWindow, DataContext = model };
            model.Add(dlg);
            if(dlg.ShowDialog() == true)
            {
                var pack = new PackageModel();
                // When the header row holds no product, the first chosen product goes into the
                // header row itself; otherwise the line gets a new PackageModel.
                if(string.IsNullOrEmpty(_selected.Package.ProductID))
                {
                    pack = (_selected.Package as PackageItem).SelectedRow;
                    _selected.Package.ProductID = model.ProductItem.ProductID;
                }
                // A product already in the bundle is not added again; the view is only refreshed.
                var item = _selected.PackageCollection.FirstOrDefault(x => x.ProductID.Equals(model.ProductItem.ProductID));
                if(item == null)
                {
                    item = new PackageProductItem(UpdateView, pack, model.ProductItem);
                    _selected.PackageCollection.Add(item);
                }
                UpdateView();
            }
        }
        public Command DeleteRow { get; set; }
        private bool DeleteRowCanExecute()
        {
            return PackageItem != null;
        }
        private void DeleteRowExecute()
        {
            if (MessageBox.Show(App.Current.MainWindow, "Do you want to Delete Part Number \r\n'" + PackageItem.PartNumber + "'", "Delete Row", MessageBoxButton.YesNo, MessageBoxImage.Question) == MessageBoxResult.Yes)
            {
                // The position is kept for UpdateView to clamp, e.g. deleting the last of three
                // lines at index 2 leaves two and selects index 1.
                var index = PackageIndex;
                _selected.DeleteItem(this.PackageItem);
                UpdateView(index);
            }
        }
        protected override void OnIdle(object sender, EventArgs e)
        {
            // Command availability is re-evaluated whenever the application is idle, since nothing
            // else here raises it.
            this.AddToCommand.RaiseCanExecute();
            this.DeleteRow.RaiseCanExecute();
        }
        

        public void Apply()
        {
            // A rename rewrites the header row and every product row of the selected bundle.
            if(!_selected.Package.PackageName.Equals(PackageName))
            {
                // A rename writes every line into its stored row, so those lines no longer count
                // as changed and the loop below skips them.
                _selected.Apply(PackageName);
            }
            // Then the cached bundles whose product rows differ from their stored rows are written.
            foreach (var item in _packageDic.Values.Where(x => x.HasChanged))
            {
                item.Apply();
            }
        }
        /// <summary>
        /// Stored rows are removed only for a bundle opened in this control; the selection is
        /// cleared either way and the view falls back to its empty state.
        /// </summary>
        public void DeleteItem(PackageItem item)
        {
            if (_packageDic.TryGetValue(item.PackageID, out PackageProducts products))
            {
                products.DeleteItem();
                _packageDic.Remove(item.PackageID);
            }
            _selected = null;
            UpdateView();
        }
        public bool HasChanged
        {
            get
            {
                if (_selected == null)
                    return false;
                // Read as (name equal or null) ? any cached bundle changed : true, so a rename
                // alone counts, e.g. header 'Kit A' with PackageName 'Kit B' gives true without
                // looking at the lines.
                return PackageName?.Equals(_selected.Package.PackageName) ?? true ? _packageDic?.Values?.Any(x => x.HasChanged) == true : true;
            }
        }
        private void UpdateView() => UpdateView(0);
        private void UpdateView(int index)
        {
            PackageCollection = new ObservableCollection<PackageProductItem>();
            PackageName = "Empty";
            TotalPrice = string.Empty;
            if (_selected == null)
                return;

            PackageName = _selected.Package.PackageName;
            // The lines are copied into a new collection, so changes to the bundle's list reach
            // the view only on the next UpdateView.
            PackageCollection = new ObservableCollection<PackageProductItem>(_selected.PackageCollection);
            double totalPrice = 0;
            foreach (var item in PackageCollection)
            {
                totalPrice += item.Price;
            }
            // Prices are summed, then shown with two decimals, e.g. 2.5 and 1.25 give "3.75".
            TotalPrice = string.Format("{0:0.00}", totalPrice);


            // An out-of-range index moves to the last line, or to -1 when the bundle has no lines.
            if (index >= PackageCollection.Count)
                index = PackageCollection.Count - 1;
            PackageIndex = index;
        }
        public void UpdateView(IPackageItem[] packages)
        {
            // The bundle is keyed by the first row's package ID, so the array needs at least one
            // row; a cached bundle is reused with its unsaved edits rather than rebuilt.
            if (!_packageDic.TryGetValue(packages[0].PackageID, out _selected))
            {
                _packageDic[packages[0].PackageID] = _selected = new PackageProducts(UpdateView, packages);
            }
            UpdateView();
        }
        public ObservableCollection<PackageProductItem> PackageCollection { get => GetValue<ObservableCollection<PackageProductItem>>(); set => SetValue(value); }

        public PackageProductItem PackageItem { get => GetValue<PackageProductItem>(); set => SetValue(value); }
        public int PackageIndex { get => GetValue<int>(); set => SetValue(value); }

        public string PackageName { get => GetValue<string>(); set => SetValue(value); }

        public string TotalPrice { get => GetValue<string>(); set => SetValue(value); }
    }

    class PackageProducts
    {
        public PackageProducts(Action updateCtrl, IPackageItem[] packages)
        {
            // The header is the row with no product; when none exists the first row stands in, and
            // that row is then also one of the product lines.
            Package = packages.FirstOrDefault(x => string.IsNullOrEmpty(x.ProductID)) ?? packages[0];
            PackageCollection = new List<PackageProductItem>();
            foreach (PackageItem pack in packages)
            {
                if (!string.IsNullOrEmpty(pack.ProductID))
                {
                    PackageCollection.Add(new PackageProductItem(updateCtrl, pack, Products.ProductList.Instance.Items.FirstOrDefault(x => x.ProductID.Equals(pack.ProductID))));
                }
            }
        }

        public void Apply()
        {
            foreach (var item in PackageCollection.Where(x => x.HasChanged()))
            {
                PackageList.Instance.SetItem(item.GetPackageModel(Package));
            }
        }
        public void Apply(string packageName)
        {
            Package.PackageName = packageName;
            // The header is written first, then every line, changed or not, so all rows carry the
            // new name.
            PackageList.Instance.SetItem((Package as PackageItem).GetItem());
            foreach (var item in PackageCollection)
            {
                PackageList.Instance.SetItem(item.GetPackageModel(Package));
            }
        }
        public void DeleteItem()
        {
            // Every stored row of the bundle is removed: the rows of its product lines, and the
            // header row too when it is not one of those lines.
            foreach (var item in PackageCollection.Where(x => x.PackageItemRow != null))
            {
                PackageList.Instance.DeleteItem(item.PackageItemRow);
            }
            if (!PackageCollection.Any(x => x.PackageItemRow == Package))
                PackageList.Instance.DeleteItem(Package as PackageItem);
        }
        public void DeleteItem(PackageItem item)
        {
            // A product row is deleted, but the header, the last remaining row, is cleared to an
            // empty header with quantity 1. This keeps the bundle itself in the list; a bundle
            // with no product lines loses its header too.
            if(PackageCollection.Count == 0 || (item != null && item != Package))
            {
                PackageList.Instance.DeleteItem(item);
                return;
            }
            if(item != null)
            {
                item.ProductID = string.Empty;
                item.ProductQty = 1;
                PackageList.Instance.SetItem(item.GetItem());
            }
        }
        public void DeleteItem(PackageProductItem item)
        {
            // The stored row is handled while the line is still counted, so a line whose row is
            // the header is cleared rather than deleted; a line added from the search dialog has
            // no stored row and is only removed from the list.
            DeleteItem(item.PackageItemRow);
            PackageCollection.Remove(item);
        }
        public bool HasChanged
        {
            get
            {
                return PackageCollection?.Any(x => x.HasChanged()) == true;
            }
        }

        public List<PackageProductItem> PackageCollection { get; }

        public IPackageItem Package { get; }
    }
    public class PackageProductItem : Products.ProductItem
    {
        public PackageProductItem(Action updateCtrl, PackageModel package, IProductItem product) : base((product as ProductItem).SelectedRow)
        {
            UpdateCtrl = updateCtrl;
            UpdateView(package);
        }
        public PackageProductItem(Action updateCtrl, PackageItem package, IProductItem product)
            : this(updateCtrl, package.SelectedRow, product)
        {
            // Deletion needs this list item; lines built from a bare PackageModel leave it null.
            PackageItemRow = package;
        }

        protected override bool PropertyHasChanged([System.Runtime.CompilerServices.CallerMemberName] string propertyName = "")
        {
            if (!base.PropertyHasChanged(propertyName))
                return false;
            // Changing the quantity keeps Price in step, e.g. unit price 1.25 and quantity 3 give
            // 3.75.
            if (propertyName == nameof(this.ProductQty))
                CalculatePrice();

            return true;
        }
        private Action UpdateCtrl { get; set; }

        /// <summary>
        /// Copies this line's product and quantity, plus the bundle's ID and name, into its own
        /// stored row and returns that same object, so HasChanged is then false until the line is
        /// edited again.
        /// </summary>
        public PackageModel GetPackageModel(IPackageItem package)
        {
            PackageRow.PackageID = package.PackageID;
            PackageRow.PackageName = package.PackageName;
            PackageRow.ProductID = this.ProductID;
            PackageRow.ProductQty = this.ProductQty;
            return PackageRow;
        }

        public override bool HasChanged()
        {
            // A line with no stored row never counts as changed; otherwise a different product or
            // quantity does, e.g. quantity 2 against a stored 1.
            if(PackageRow == null)
                return false;
            if (!this.ProductID.Equals(PackageRow.ProductID) || this.ProductQty != PackageRow.ProductQty)
                return true;
            return false;
        }
        private void CalculatePrice()
        {
            Price = Math.Round(this.UnitRetailPrice * this.ProductQty, 2);
        }
        private void UpdateView(PackageModel package)
        {
            // The stored row is detached while the quantity loads so HasChanged stays false during
            // setup; Price is then computed explicitly in case the setter reports no change and
            // skips the recalculation.
            PackageRow = null;

            ProductQty = package.ProductQty;

            CalculatePrice();

            PackageRow = package;
        }
        public double ProductQty { get => GetValue<double>(); set => SetValue(value); }
        public double Price { get => GetValue<double>(); set => SetValue(value); }
        public PackageModel PackageRow { get; private set; }
        public PackageItem PackageItemRow { get; }
    }
}
