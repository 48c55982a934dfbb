/*
 * Checks two behaviours of the shared ProductList against an emptied test database: how new
 * product references are numbered for a prefix, and how the retail price is worked out from trade
 * price and mark-up and then kept through a save and reload.
 */
using System.Linq;
using System.Threading.Tasks;
using NNInventoryManagement.DataModel;
using NNInventoryManagement.Views.Products;
using Xunit;

namespace NNInventoryManagement.Tests
{
    public class ProductTests
    {
        [Fact]
        public async Task NewReferencesCountOnFromTheLargest()
        {
            // ProductList.Instance is a singleton shared by every test, so the database is emptied
            // and the lists reloaded first.
            await TestDatabase.Start();
            var list = ProductList.Instance;

            // With no products stored, the first reference for the prefix ends in 0001.
            Assert.Equal("OTT0001", list.CreateNewRef("OTT"));
            list.AddNew(new ProductModel { ProductID = list.CreateNewRef("OTT") });
            // Once OTT0001 exists, the next reference moves on to 0002.
            Assert.Equal("OTT0002", list.CreateNewRef("OTT"));
        }

        [Fact]
        public async Task RetailPriceFollowsTradePriceAndMarkUpAndIsSaved()
        {
            await TestDatabase.Start();
            var list = ProductList.Instance;
            list.AddNew(new ProductModel { ProductID = "OTT0001", PartNumber = "AB12" });
            await list.UpdateCollection();

            var item = list.Items.Single();
            item.UnitTradePrice = 8.00;
            item.MarkUp = 25;
            // A trade price of 8.00 with a mark-up of 25 gives 8.00 × 1.25 = 10.00.
            Assert.Equal(10.00, item.UnitRetailPrice);

            // Apply stores the pending edit, and the reload below shows the price came back from
            // the database.
            list.Apply();
            await list.UpdateCollection();
            Assert.Equal(10.00, list.Items.Single().UnitRetailPrice);
        }
    }
}
