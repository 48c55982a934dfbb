/*
 * Tests PurchaseOrderItem, the order being edited, and the shared PurchaseOrderList against an
 * emptied database. NewOrder fills in the pack figures that the calculator needs. Each saved row
 * is added through the list's Table, as the calculator's Apply does, and then read back through
 * Reload. The tests cover the price arithmetic, copying an existing order when its number is
 * typed, and filling the product list after a supplier is chosen. They also show when a saved
 * order keeps its row and when editing it adds a new one.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using NNInventoryManagement.DataModel;
using NNInventoryManagement.Views.Products;
using NNInventoryManagement.Views.PurchaseOrder;
using NNInventoryManagement.Views.Suppliers;
using Xunit;

namespace NNInventoryManagement.Tests
{
    public class PurchaseOrderTests
    {
        /// <summary>
        /// Three packs of ten units at 25.00 a pack; the tests below rely on these figures.
        /// </summary>
        private static PurchaseOrderItem NewOrder(string orderNumber)
        {
            var item = PurchaseOrderItem.Empty;
            item.OrderNumber = orderNumber;
            item.PackOrdered = 3;
            item.PurchasePackQty = 10;
            item.PurchasePackPrice = 25.00;
            return item;
        }

        /// <summary>
        /// UpdateCollection reloads the singleton from the database, so the rows read afterwards
        /// are the stored ones.
        /// </summary>
        private static async Task<PurchaseOrderList> Reload()
        {
            await PurchaseOrderList.Instance.UpdateCollection();
            return PurchaseOrderList.Instance;
        }

        [Fact]
        public async Task CalculatorWorksOutUnitPriceQuantityAndTotal()
        {
            await TestDatabase.Start();

            var item = NewOrder("PO1");

            // Unit price is 25.00 / 10 = 2.50, quantity is 3 × 10 = 30, and the total is 3 × 25.00
            // = 75.00.
            Assert.Equal((2.50, 30.0, 75.00), (item.UnitPurchaseQty, item.TotalPurchaseQty, item.TotalPurchasePrice));
        }

        [Fact]
        public async Task NewOrderIsSavedWithWhatWasTyped()
        {
            await TestDatabase.Start();

            // As CalculatorViewModel's Apply does.
            PurchaseOrderList.Instance.Table.AddNew(NewOrder("PO1").GetItem());

            var saved = (await Reload()).Items.Single();
            Assert.Equal(("PO1", 30.0, 75.00), (saved.OrderNumber, saved.TotalPurchaseQty, saved.TotalPurchasePrice));
        }

        [Fact]
        public async Task TypingAnExistingOrderNumberCopiesThatOrder()
        {
            await TestDatabase.Start();
            SupplierList.Instance.AddNew(new SupplierModel { SupplierID = "S1", SupplierName = "Tools" });
            ProductList.Instance.AddNew(new ProductModel { ProductID = "OTT0001", SupplierID = "S1", PartNumber = "AB12" });
            PurchaseOrderList.Instance.AddNew(new PurchaseOrderModel { OrderNumber = "PO1", PurchaseID = "P1", SupplierID = "S1", SupplierName = "Tools", PartNumber = "AB12", PackOrdered = 4, PricePerUnit = "Box" });
            await SupplierList.Instance.UpdateCollection();
            await ProductList.Instance.UpdateCollection();
            await Reload();

            var item = PurchaseOrderItem.Empty;
            // The spaces around the number are there to show it still matches the saved PO1.
            item.OrderNumber = " PO1 ";

            // Supplier name, pack count and price unit are copied over from the stored PO1.
            Assert.Equal(("Tools", 4.0, "Box"), (item.SupplierName, item.PackOrdered, item.PricePerUnit));
            Assert.Equal("S1", item.SelectedSupplier.SupplierID);
            Assert.Equal("AB12", item.SelectedItem.PartNumber);

            // As CalculatorViewModel's Apply does: the copy becomes an order of its own.
            PurchaseOrderList.Instance.Table.AddNew(item.GetItem());
            // The original keeps PurchaseID P1 and ID 1; the copy is saved as its own row with an
            // empty PurchaseID and ID 2.
            Assert.Equal(new[] { ("P1", 1), ("", 2) }, (await Reload()).Items.Select(x => (x.SelectedRow.PurchaseID, x.SelectedRow.ID)));
        }

        [Fact]
        public async Task SupplierChosenBeforeTheProductsAreLoadedListsItsProducts()
        {
            await TestDatabase.Start();
            SupplierList.Instance.AddNew(new SupplierModel { SupplierID = "S1", SupplierName = "Tools" });
            ProductList.Instance.AddNew(new ProductModel { ProductID = "OTT0001", SupplierID = "S1", PartNumber = "AB12" });
            // As the main window's reload after each dialog does: new lists, the products not loaded yet.
            await DatabaseList.CreateAll(TestDatabase.Item);
            // Only suppliers are reloaded here, so the new product list has not loaded any
            // products yet.
            await SupplierList.Instance.UpdateCollection();

            var item = PurchaseOrderItem.Empty;
            item.SelectedSupplier = item.SupplierCollection.Single();

            // The product list fills in after the supplier is chosen, so this polls up to 100
            // times at 50 ms, about five seconds, before asserting.
            for (var i = 0; i < 100 && item.ListItems == null; i++)
                await Task.Delay(50);
            Assert.Equal("AB12", Assert.Single(item.ListItems).PartNumber);
        }

        [Fact]
        public async Task SavedOrderKeepsItsRowUnlessItsDateChanges()
        {
            await TestDatabase.Start();
            PurchaseOrderList.Instance.AddNew(new PurchaseOrderModel { OrderNumber = "PO1", PurchaseID = "P1", PurchasePackQty = 10, PurchasePackPrice = 25 });
            var list = await Reload();

            list.Items.Single().PackOrdered = 2;
            list.Apply();
            list = await Reload();
            // Changing to 2 packs at 25.00 updates the same row, giving a total of 50.00.
            Assert.Equal((2.0, 50.00), (list.Items.Single().PackOrdered, list.Items.Single().TotalPurchasePrice));

            var item = list.Items.Single();
            item.OrderDate = DateTime.Today.AddDays(1);
            var row = item.GetItem();
            // After the date changes, GetItem returns a row with ID -1 and an empty PurchaseID, so
            // SetItem saves it as a second order.
            Assert.Equal((-1, ""), (row.ID, row.PurchaseID));
            list.SetItem(row);
            Assert.Equal(2, (await Reload()).Items.Count);
        }
    }
}
