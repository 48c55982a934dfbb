/*
 * After the tables are dropped and the lists rebuilt by TestDatabase.Start, the supplier, product,
 * package and purchase order lists each load from the database with no items.
 */
using System.Threading.Tasks;
using NNInventoryManagement.Views.Package;
using NNInventoryManagement.Views.Products;
using NNInventoryManagement.Views.PurchaseOrder;
using NNInventoryManagement.Views.Suppliers;
using Xunit;

namespace NNInventoryManagement.Tests
{
    public class StartTests
    {
        [Fact]
        public async Task FourListsLoadFromAFreshDatabase()
        {
            await TestDatabase.Start();

            Assert.Empty(SupplierList.Instance.Items);
            Assert.Empty(ProductList.Instance.Items);
            Assert.Empty(PackageList.Instance.Items);
            Assert.Empty(PurchaseOrderList.Instance.Items);
        }
    }
}
