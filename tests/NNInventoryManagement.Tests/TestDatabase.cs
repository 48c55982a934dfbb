using System.Threading.Tasks;
using NNDatabase;
using NNInventoryManagement.Views.Package;
using NNInventoryManagement.Views.Products;
using NNInventoryManagement.Views.PurchaseOrder;
using NNInventoryManagement.Views.Suppliers;
using Npgsql;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace NNInventoryManagement.Tests
{
    /// <summary>
    /// The test database on the local PostgreSQL server, emptied before each test uses it.
    /// </summary>
    static class TestDatabase
    {
        public static DatabaseItem Item => new DatabaseItem { Name = "test", Database = "nninventory_test", UserID = "nntest", Password = "nntest" };

        /// <summary>
        /// Drops every table, then builds the lists as the program does after a login and loads
        /// them in the order the screens do.
        /// </summary>
        public static async Task Start()
        {
            using (var connection = new NpgsqlConnection(Item.ConnectionString))
            {
                connection.Open();
                new NpgsqlCommand("DROP TABLE IF EXISTS \"Supplier\", \"Product\", \"Package\", \"PurchaseOrder\", \"UserLogin\"", connection).ExecuteNonQuery();
            }

            await DatabaseList.CreateAll(Item);
            await SupplierList.Instance.UpdateCollection();
            await ProductList.Instance.UpdateCollection();
            await PackageList.Instance.UpdateCollection();
            await PurchaseOrderList.Instance.UpdateCollection();
        }
    }
}
