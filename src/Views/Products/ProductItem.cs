/*
 * Wraps one ProductModel row for editing: UpdateView copies the row into bindable properties, and
 * GetItem writes the edits back into that same row. HasChanged compares the properties with the
 * row. A change to the trade price, markup or retail price recomputes the retail price. A
 * calculator dialog can fill in the trade price and price unit and add purchased stock.
 */
using NNDatabase;
using NNInventoryManagement.DataModel;
using NNViewModel;
using System;
using System.Runtime.CompilerServices;
using System.Windows;

namespace NNInventoryManagement.Views.Products
{
    public class ProductItem : ViewModel, IProductItem, ITableItem<ProductModel>
    {
        #region Methods

        public ProductItem(ProductModel selectedRow)
        {
            UpdateView(selectedRow);

            CalculateCommand = new Command(CalculateCommandExecute);
        }

        /// <summary>
        /// Writes every property back into the row passed to UpdateView and returns that same
        /// instance, so from then on the row itself holds the edits.
        /// </summary>
        public ProductModel GetItem()
        {
            SelectedRow.ProductID = ProductID;
            SelectedRow.GroupName = GroupName;
            SelectedRow.Location = Location;
            SelectedRow.SupplierID = SupplierID;
            SelectedRow.SupplierName = SupplierName;
            SelectedRow.PartNumber = PartNumber;
            SelectedRow.Description = Description;
            SelectedRow.MinimumStock = MinimumStock;
            SelectedRow.MaximumStock = MaximumStock;
            SelectedRow.ReorderStock = ReorderStock;
            SelectedRow.QTYinStock = QTYinStock;
            SelectedRow.QTYDemand = QTYDemand;
            SelectedRow.UnitTradePrice = UnitTradePrice;
            SelectedRow.MarkUp = MarkUp;
            SelectedRow.UnitRetailPrice = UnitRetailPrice;
            SelectedRow.PricePerUnit = PricePerUnit;

            return SelectedRow;
        }

        public Command CalculateCommand { get; set; }

        /// <summary>
        /// Opens the calculator as a modal dialog over the main window, seeded with this item's
        /// price unit. Values are copied back only when the dialog returns true.
        /// </summary>
        private void CalculateCommandExecute()
        {
            var view = new CalculatorView
            {
                Owner = Application.Current.MainWindow
            };

            view.DataModel.PricePerUnit = PricePerUnit;

            if (view.ShowDialog() == true)
            {
                // Setting the trade price here also recomputes UnitRetailPrice through
                // PropertyHasChanged.
                UnitTradePrice = view.DataModel.PurchaseItem.UnitPurchaseQty;
                // The purchased quantity is cut toward zero to an int and added to stock, so 12.7
                // adds 12.
                QTYinStock += (int)view.DataModel.PurchaseItem.TotalPurchaseQty;

                PricePerUnit = view.DataModel.PurchaseItem.PricePerUnit;
            }
        }

        /// <summary>
        /// Returns false while no row is set, which covers the time UpdateView is filling the
        /// properties. Otherwise any field that differs from the stored row counts as a change.
        /// </summary>
        public virtual bool HasChanged()
        {
            if (SelectedRow == null)
                return false;

            return !ProductID.Equals(SelectedRow.ProductID) ||
                   !GroupName.Equals(SelectedRow.GroupName) ||
                   !Location.Equals(SelectedRow.Location) ||
                   !SupplierID.Equals(SelectedRow.SupplierID) ||
                   !SupplierName.Equals(SelectedRow.SupplierName) ||
                   !PartNumber.Equals(SelectedRow.PartNumber) ||
                   !Description.Equals(SelectedRow.Description) ||
                   MinimumStock != SelectedRow.MinimumStock ||
                   MaximumStock != SelectedRow.MaximumStock ||
                   ReorderStock != SelectedRow.ReorderStock ||
                   QTYinStock != SelectedRow.QTYinStock ||
                   QTYDemand != SelectedRow.QTYDemand ||
                   UnitTradePrice != SelectedRow.UnitTradePrice ||
                   MarkUp != SelectedRow.MarkUp ||
                   UnitRetailPrice != SelectedRow.UnitRetailPrice ||
                   PricePerUnit != SelectedRow.PricePerUnit;
        }

        public void UpdateView(ProductModel item)
        {
            // SelectedRow is cleared first and set last, so HasChanged reports no change for the
            // assignments made while loading.
            SelectedRow = null;

            ProductID = item.ProductID;
            GroupName = item.GroupName;
            Location = item.Location;
            SupplierID = item.SupplierID;
            SupplierName = item.SupplierName;
            PartNumber = item.PartNumber;
            Description = item.Description;
            MinimumStock = item.MinimumStock;
            MaximumStock = item.MaximumStock;
            ReorderStock = item.ReorderStock;
            QTYinStock = item.QTYinStock;
            QTYDemand = item.QTYDemand;
            UnitTradePrice = item.UnitTradePrice;
            MarkUp = item.MarkUp;
            UnitRetailPrice = item.UnitRetailPrice;
            PricePerUnit = item.PricePerUnit;

            // An empty or null price unit falls back to "Unit" on the item. The row keeps whatever
            // it held.
            if (string.IsNullOrEmpty(PricePerUnit))
                PricePerUnit = "Unit";

            SelectedRow = item;
        }

        protected override void OnIdle(object sender, EventArgs e) { }

        private bool _isBusy = false;

        /// <summary>
        /// A change to either price input, or to the retail price itself, resets the retail price
        /// to the computed value, so a typed retail price is replaced. _isBusy is set around the
        /// recalculation, so any notice raised by assigning UnitRetailPrice returns true at once
        /// instead of recursing.
        /// </summary>
        protected override bool PropertyHasChanged([CallerMemberName] string propertyName = "")
        {
            if (!base.PropertyHasChanged(propertyName))
                return false;

            if (_isBusy)
                return true;

            _isBusy = true;

            switch (propertyName)
            {
                case "UnitTradePrice":
                case "MarkUp":
                case "UnitRetailPrice":
                    UnitRetailPrice = CalculateRetailPrice();
                    break;
            }

            _isBusy = false;

            return true;
        }

        /// <summary>
        /// Adds MarkUp percent of the trade price and rounds to two places. For example, a trade
        /// price of 8.00 with a markup of 25 gives 0.25 * 8.00 + 8.00 = 10.00. A zero or negative
        /// markup leaves the trade price unchanged.
        /// </summary>
        private double CalculateRetailPrice()
        {
            return Math.Round(((MarkUp > 0 ? MarkUp / 100 : 0) * UnitTradePrice) + UnitTradePrice, 2);
        }
        #endregion Methods

        /// <summary>
        /// The row last loaded by UpdateView, which GetItem writes into. It is null only while
        /// UpdateView is running.
        /// </summary>
        public ProductModel SelectedRow { get; private set; }

        public string ProductID       { get { return GetValue<string>(); }  set { SetValue(value); } }
        public string GroupName       { get { return GetValue<string>(); }  set { SetValue(value); } }
        public string Location        { get { return GetValue<string>(); }  set { SetValue(value); } }
        public string SupplierID      { get { return GetValue<string>(); }  set { SetValue(value); } }
        public string SupplierName    { get { return GetValue<string>(); }  set { SetValue(value); } }
        public string PartNumber      { get { return GetValue<string>(); }  set { SetValue(value); } }
        public string Description     { get { return GetValue<string>(); }  set { SetValue(value); } }
        public int MinimumStock       { get { return GetValue<int>(); }     set { SetValue(value); } }
        public int MaximumStock       { get { return GetValue<int>(); }     set { SetValue(value); } }
        public int ReorderStock       { get { return GetValue<int>(); }     set { SetValue(value); } }
        public int QTYinStock         { get { return GetValue<int>(); }     set { SetValue(value); } }
        public int QTYDemand          { get { return GetValue<int>(); }     set { SetValue(value); } }
        public double UnitTradePrice  { get { return GetValue<double>(); }  set { SetValue(value); } }
        public double MarkUp          { get { return GetValue<double>(); }  set { SetValue(value); } }
        public double UnitRetailPrice { get { return GetValue<double>(); }  set { SetValue(value); } }
        public string PricePerUnit    { get { return GetValue<string>(); }  set { SetValue(value); } }

        /// <summary>
        /// The part number is the string form of the item.
        /// </summary>
        public override string ToString()
        {
            return PartNumber;
        }
    }
}
