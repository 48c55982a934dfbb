/*
 * Holds one purchase-order line for editing, mirroring a PurchaseOrderModel row along with its
 * supplier and product choices. UpdateView(model) copies a row in, loading the shared supplier
 * list if needed, and GetItem writes the edits back into that same row. PropertyHasChanged reacts
 * to edits. Price and quantity fields recompute the totals, picking a supplier refilters the
 * products, and picking a product sets the part number. Entering a known order number copies the
 * last order with that number into this line.
 */
using NNDatabase;
using NNInventoryManagement.DataModel;
using NNInventoryManagement.Views.Products;
using NNInventoryManagement.Views.Suppliers;
using NNViewModel;
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;

namespace NNInventoryManagement.Views.PurchaseOrder
{
    public class PurchaseOrderItem : ViewModel, IPurchaseOrderItem, ITableItem<PurchaseOrderModel>
    {

        #region Methods

        public PurchaseOrderItem(PurchaseOrderModel selectedRow)
        {
            UpdateView(selectedRow);
        }

        /// <summary>
        /// Builds a fresh item over a blank model on every access, so nothing is shared between
        /// calls.
        /// </summary>
        public static PurchaseOrderItem Empty
        {
            get
            {
                return new PurchaseOrderItem(new PurchaseOrderModel());
            }
        }

        protected override void OnIdle(object sender, EventArgs e) { }

        private bool _isBusy = false;

        /// <summary>
        /// Dispatches follow-up work for the changed property. While _isBusy is set, notices raised
        /// by the follow-up's own assignments return false and trigger nothing further, so the
        /// calculations below do not recurse.
        /// </summary>
        protected override bool PropertyHasChanged([CallerMemberName] string propertyName = "")
        {
            if (!base.PropertyHasChanged(propertyName))
                return false;

            if (_isBusy)
                return false;

            _isBusy = true;

            switch (propertyName)
            {
                case "OrderNumber":
                    UpdateOrderNumber(OrderNumber);
                    break;
                case "PackOrdered":
                case "PurchasePackQty":
                case "PurchasePackPrice":
                case "UnitPurchaseQty":
                case "TotalPurchaseQty":
                case "TotalPurchasePrice":
                    CalculateTotalPrice();
                    break;
                case "SelectedItem":
                    // No selection clears the part number to an empty string rather than null.
                    PartNumber = SelectedItem?.PartNumber ?? string.Empty;
                    break;
                case "SelectedSupplier":
                    SupplierID = SelectedSupplier?.SupplierID ?? string.Empty;
                    SupplierName = SelectedSupplier?.SupplierName ?? string.Empty;
                    // Refilters the product list to the new supplier and asks for its first entry.
                    UpdateView(0);
                    PartNumber = SelectedItem?.PartNumber ?? string.Empty;
                    break;
            }

            _isBusy = false;

            return true;
        }

        /// <summary>
        /// Recomputes the totals from the pack fields. For example, 3 packs of 12 at a pack price
        /// of 24 give a TotalPurchaseQty of 36, a unit value of 24 / 12 = 2 in UnitPurchaseQty, and
        /// a TotalPurchasePrice of 36 * 2 = 72. With no packs ordered, the entered TotalPurchaseQty
        /// is kept. The total price stays 0 unless both the unit value and the quantity are
        /// positive.
        /// </summary>
        private void CalculateTotalPrice()
        {
            TotalPurchasePrice = 0.0;

            if (PackOrdered > 0)
                TotalPurchaseQty = PackOrdered * PurchasePackQty;

            if (CalculateUnitPrice() > 0 && TotalPurchaseQty > 0)
                TotalPurchasePrice = TotalPurchaseQty * UnitPurchaseQty;
        }

        /// <summary>
        /// Stores and returns the pack price divided by the pack quantity, or 0 when either is not
        /// positive, which also avoids dividing by zero.
        /// </summary>
        private double CalculateUnitPrice()
        {
            UnitPurchaseQty = 0.0;

            if (PurchasePackPrice > 0 && PurchasePackQty > 0)
                UnitPurchaseQty = PurchasePackPrice / PurchasePackQty;

            return UnitPurchaseQty;
        }

        #endregion Methods

        #region Properties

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

        public ObservableCollection<ProductItem> ListItems
        {
            get { return GetValue<ObservableCollection<ProductItem>>(); }
            set { SetValue(value); }
        }

        public ProductItem SelectedItem
        {
            get { return GetValue<ProductItem>(); }
            set { SetValue(value); }
        }

        public int SelectedIndex
        {
            get { return GetValue<int>(); }
            set { SetValue(value); }
        }

        /// <summary>
        /// The row loaded by UpdateView(model). It is null while that method is filling the
        /// properties.
        /// </summary>
        public PurchaseOrderModel SelectedRow { get; private set; }

        public string PurchaseID
        {
            get { return GetValue<string>(); }
            set { SetValue(value); }
        }

        public string SupplierID
        {
            get { return GetValue<string>(); }
            set { SetValue(value); }
        }

        public string SupplierName
        {
            get { return GetValue<string>(); }
            set { SetValue(value); }
        }

        public string PartNumber
        {
            get { return GetValue<string>(); }
            set { SetValue(value); }
        }

        public DateTime OrderDate
        {
            get { return GetValue<DateTime>(); }
            set { SetValue(value); }
        }

        public string OrderNumber
        {
            get { return GetValue<string>(); }
            set { SetValue(value); }
        }

        public double PurchasePackQty
        {
            get { return GetValue<double>(); }
            set { SetValue(value); }
        }

        public double PurchasePackPrice
        {
            get { return GetValue<double>(); }
            set { SetValue(value); }
        }

        public double UnitPurchaseQty
        {
            get { return GetValue<double>(); }
            set { SetValue(value); }
        }

        public string PricePerUnit
        {
            get { return GetValue<string>(); }
            set { SetValue(value); }
        }

        public double TotalPurchaseQty
        {
            get { return GetValue<double>(); }
            set { SetValue(value); }
        }

        public double TotalPurchasePrice
        {
            get { return GetValue<double>(); }
            set { SetValue(value); }
        }

        public double PackOrdered
        {
            get { return GetValue<double>(); }
            set { SetValue(value); }
        }

        /// <summary>
        /// Copies all fields from the view into the row. An existing row whose order date was
        /// edited is turned into a new record: ID -1 and an empty PurchaseID mark it as unsaved.
        /// </summary>
        public PurchaseOrderModel GetItem()
        {
            if (SelectedRow.ID > 0)
            {
                if (SelectedRow.OrderDate.CompareTo(OrderDate) != 0)
                {
                    SelectedRow.ID = -1;

                    PurchaseID = string.Empty;
                }
            }

            // The fields go into the same row instance that UpdateView stored, so anyone holding
            // that row sees the edits.
            SelectedRow.PurchaseID = PurchaseID;
            SelectedRow.SupplierID = SupplierID;
            SelectedRow.SupplierName = SupplierName;
            SelectedRow.PartNumber = PartNumber;
            SelectedRow.OrderDate = OrderDate;
            SelectedRow.OrderNumber = OrderNumber;
            SelectedRow.PurchasePackQty = PurchasePackQty;
            SelectedRow.PurchasePackPrice = PurchasePackPrice;
            SelectedRow.UnitPurchaseQty = UnitPurchaseQty;
            SelectedRow.PricePerUnit = PricePerUnit;
            SelectedRow.TotalPurchaseQty = TotalPurchaseQty;
            SelectedRow.TotalPurchasePrice = TotalPurchasePrice;
            SelectedRow.PackOrdered = PackOrdered;

            return SelectedRow;
        }

        #endregion Properties

        /// <summary>
        /// Reports no change while no row is loaded, or while the line has no positive total price,
        /// so an incomplete line never counts as edited. The comparisons use string and value
        /// equality, so null strings compare without error.
        /// </summary>
        public bool HasChanged()
        {
            if (SelectedRow == null)
                return false;

            if (TotalPurchasePrice <= 0)
                return false;

            return PurchaseID != SelectedRow.PurchaseID ||
                   SupplierID != SelectedRow.SupplierID ||
                   SupplierName != SelectedRow.SupplierName ||
                   PartNumber != SelectedRow.PartNumber ||
                   OrderDate != SelectedRow.OrderDate ||
                   OrderNumber != SelectedRow.OrderNumber ||
                   PurchasePackQty != SelectedRow.PurchasePackQty ||
                   PurchasePackPrice != SelectedRow.PurchasePackPrice ||
                   UnitPurchaseQty != SelectedRow.UnitPurchaseQty ||
                   PricePerUnit != SelectedRow.PricePerUnit ||
                   TotalPurchaseQty != SelectedRow.TotalPurchaseQty ||
                   TotalPurchasePrice != SelectedRow.TotalPurchasePrice ||
                   PackOrdered != SelectedRow.PackOrdered;
        }

        /// <summary>
        /// This method is async void, so when the supplier list must load first, the caller may
        /// continue before the fields are copied. SelectedRow stays null until the end, so
        /// HasChanged reports nothing while the fields are assigned.
        /// </summary>
        public async void UpdateView(PurchaseOrderModel item)
        {
            SelectedRow = null;

            if (SupplierCollection == null)
            {
                if (SupplierList.Instance.Items == null)
                    await SupplierList.Instance.UpdateCollection();

                SupplierCollection = new ObservableCollection<ISupplierItem> (SupplierList.Instance.Items);

                // A freshly built supplier list starts with no supplier chosen.
                SelectedSupplier = null;
            }

            PurchaseID = item.PurchaseID;
            SupplierID = item.SupplierID;
            SupplierName = item.SupplierName;
            PartNumber = item.PartNumber;
            OrderDate = item.OrderDate;
            OrderNumber = item.OrderNumber;
            PurchasePackQty = item.PurchasePackQty;
            PurchasePackPrice = item.PurchasePackPrice;
            UnitPurchaseQty = item.UnitPurchaseQty;

            // A price unit already on the item is kept, and the row's value is taken only when the
            // item has none.
            if (string.IsNullOrEmpty(PricePerUnit))
                PricePerUnit = item.PricePerUnit;

            TotalPurchaseQty = item.TotalPurchaseQty;
            TotalPurchasePrice = item.TotalPurchasePrice;
            PackOrdered = item.PackOrdered;

            SelectedRow = item;
        }

        private async Task UpdateView()
        {
            if (ProductList.Instance.Items == null)
                await ProductList.Instance.UpdateCollection();

            // Keeps the products whose trimmed supplier ID equals the selected supplier's. With no
            // supplier selected, the comparison is against null and the list comes out empty.
            ListItems = new ObservableCollection<ProductItem>(ProductList.Instance.Items.Where(x => x.SupplierID.Trim().Equals(SelectedSupplier?.SupplierID.Trim())));
        }

        private async void UpdateView(int index)
        {
            await UpdateView();

            // Clamps the requested index to the last product, and an empty list gives -1.
            if (index >= ListItems.Count)
                index = ListItems.Count - 1;

            SelectedIndex = index;
        }

        private async void UpdateOrderNumber(string orderNumber)
        {
            if (PurchaseOrderList.Instance.Items == null)
                await PurchaseOrderList.Instance.UpdateCollection();

            // The last order in list order whose trimmed number matches is used. No match leaves
            // the line untouched.
            var purchase = PurchaseOrderList.Instance.Items.LastOrDefault(x => x.OrderNumber.Trim().Equals(orderNumber.Trim()));

            if (purchase == null)
                return;

            // Copied first because UpdateView(model) fills the price unit only when it is empty.
            PricePerUnit = purchase.PricePerUnit;

            // The line keeps its own row and purchase ID, so saving it adds an order and leaves
            // the one it was copied from as it was.
            var row = SelectedRow;
            var purchaseID = PurchaseID;
            UpdateView(purchase.GetItem());
            SelectedRow = row;
            PurchaseID = purchaseID;

            // Restores the supplier and product choices from the copied order. The supplier is
            // matched on trimmed ID, the product list is reloaded for it, and the product is
            // matched on trimmed part number.
            SelectedSupplier = SupplierCollection.FirstOrDefault(x => x.SupplierID.Trim().Equals(SupplierID.Trim()));

            await UpdateView();

            SelectedItem = ListItems.FirstOrDefault(x => x.PartNumber.Trim().Equals(purchase.PartNumber.Trim()));
        }
    }
}
