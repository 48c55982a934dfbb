/*
 * Rebuilds the supplier, product, package and purchase order lists for one database on a worker
 * thread via Task.Factory.StartNew, and callers await the returned task before they read any
 * list's Instance.
 */
using System.Threading.Tasks;
using NNDatabase;
using NNInventoryManagement.Views.Package;
using NNInventoryManagement.Views.Products;
using NNInventoryManagement.Views.PurchaseOrder;
using NNInventoryManagement.Views.Suppliers;

namespace NNInventoryManagement
{
    public class DatabaseList
    {
        public static bool IsBusy { get; private set; }

        public static Task CreateAll(DatabaseItem databaseItem)
            => Task.Factory.StartNew(() =>
            {
                // IsBusy is true only while the four Create calls run, one after another in this
                // order.
                IsBusy = true;
                SupplierList.Create(databaseItem);
                ProductList.Create(databaseItem);
                PackageList.Create(databaseItem);
                PurchaseOrderList.Create(databaseItem);
                IsBusy = false;

            });
    }
}
