/*
 * Runs one supplier through the shared SupplierList from start to finish: it is added, edited and
 * saved, then deleted, with a reload after each step.
 */
using System.Linq;
using System.Threading.Tasks;
using NNInventoryManagement.DataModel;
using NNInventoryManagement.Views.Suppliers;
using Xunit;

namespace NNInventoryManagement.Tests
{
    public class SupplierTests
    {
        [Fact]
        public async Task SupplierIsAddedOnceEditedAndDeleted()
        {
            await TestDatabase.Start();
            var list = SupplierList.Instance;

            list.AddNew(new SupplierModel { SupplierName = "Tools" });
            await list.UpdateCollection();
            // Adding a second supplier with the same name still leaves a single item after the
            // reload.
            list.AddNew(new SupplierModel { SupplierName = "Tools" });
            await list.UpdateCollection();
            var item = Assert.Single(list.Items);

            item.Telephone = "0123";
            // Changing a property alone marks the list as changed, before Apply stores it.
            Assert.True(list.HasChanged);
            list.Apply();
            await list.UpdateCollection();
            Assert.Equal("0123", list.Items.Single().Telephone);

            // Deleting an item and reloading leaves the list empty.
            list.DeleteItem(list.Items.Single());
            await list.UpdateCollection();
            Assert.Empty(list.Items);
        }
    }
}
