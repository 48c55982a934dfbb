/*
 * Exercises package saving against the test database. Products are seeded, package rows are
 * written through PackageList and edited through PackageCtrlModel or PackageProducts, and the rows
 * read back are compared. Rows come back ordered by ID, so the expected lists follow insertion
 * order.
 */
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using NNInventoryManagement.DataModel;
using NNInventoryManagement.Views.Package;
using NNInventoryManagement.Views.Package.Controls;
using NNInventoryManagement.Views.Products;
using Xunit;

namespace NNInventoryManagement.Tests
{
    public class PackageTests
    {
        /// <summary>
        /// Seeds two products and reloads ProductList so its Items hold them; the package list
        /// returned is the shared instance.
        /// </summary>
        private static async Task<PackageList> StartWithProducts()
        {
            await TestDatabase.Start();
            ProductList.Instance.AddNew(new ProductModel { ProductID = "OTT0001", PartNumber = "AB12" });
            ProductList.Instance.AddNew(new ProductModel { ProductID = "OTT0002", PartNumber = "CD34" });
            await ProductList.Instance.UpdateCollection();
            return PackageList.Instance;
        }

        /// <summary>
        /// Views the loaded rows through IPackageItem, the form that UpdateView and PackageProducts
        /// take.
        /// </summary>
        private static IPackageItem[] Rows(PackageList packages) => packages.Items.ToArray<IPackageItem>();

        private static async Task<(PackageList, PackageProducts)> SavedKitOfTwoLines()
        {
            var packages = await StartWithProducts();
            // Two rows with the same PackageID and name make one package of two lines.
            packages.SetItem(new PackageModel { PackageID = "PAK0001", PackageName = "Kit", ProductID = "OTT0001", ProductQty = 1 });
            packages.SetItem(new PackageModel { PackageID = "PAK0001", PackageName = "Kit", ProductID = "OTT0002", ProductQty = 2 });
            await packages.UpdateCollection();
            // The bundle gets a no-op callback and every row of the list.
            return (packages, new PackageProducts(() => { }, Rows(packages)));
        }

        [Fact]
        public async Task PackageLinesAreSavedRenamedAndDeleted()
        {
            var packages = await StartWithProducts();
            // As AddPackageView's confirm does.
            packages.AddNew(new PackageModel { PackageID = packages.CreateNewRef("PAK"), PackageName = "Kit" });
            await packages.UpdateCollection();

            var ctrl = new PackageCtrlModel();
            ctrl.UpdateView(Rows(packages));
            // Reads the private _selected field, because the bundle built by UpdateView is not
            // otherwise reachable here.
            var bundle = (PackageProducts)typeof(PackageCtrlModel).GetField("_selected", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(ctrl);
            // As AddToCommand does: the header takes the first product, the second gets a new row.
            var products = ProductList.Instance.Items;
            bundle.Package.ProductID = products[0].ProductID;
            bundle.PackageCollection.Add(new PackageProductItem(() => { }, ((PackageItem)bundle.Package).SelectedRow, products[0]) { ProductQty = 2 });
            // The second line wraps a fresh PackageModel; the expected rows below show it saved
            // with the package's ID and name.
            bundle.PackageCollection.Add(new PackageProductItem(() => { }, new PackageModel(), products[1]) { ProductQty = 3 });
            Assert.True(ctrl.HasChanged);
            ctrl.Apply();
            await packages.UpdateCollection();
            Assert.Equal(new[] { "PAK0001 Kit OTT0001 2", "PAK0001 Kit OTT0002 3" },
                         packages.Items.Select(x => $"{x.PackageID} {x.PackageName} {x.ProductID} {x.ProductQty}"));

            ctrl = new PackageCtrlModel();
            ctrl.UpdateView(Rows(packages));
            // Renaming through the control and applying is expected to rename every row of the
            // package.
            ctrl.PackageName = "Tools";
            ctrl.Apply();
            await packages.UpdateCollection();
            Assert.All(packages.Items, x => Assert.Equal("Tools", x.PackageName));

            // Deleting through the first row is expected to remove both rows.
            ctrl.DeleteItem(packages.Items[0]);
            await packages.UpdateCollection();
            Assert.Empty(packages.Items);
        }

        [Fact]
        public async Task RenameAlsoSavesTheEditedLinesOfAnotherPackage()
        {
            var (packages, _) = await SavedKitOfTwoLines();
            packages.SetItem(new PackageModel { PackageID = "PAK0002", PackageName = "Box", ProductID = "OTT0001", ProductQty = 1 });
            await packages.UpdateCollection();

            var ctrl = new PackageCtrlModel();
            // Edits the second Kit line while Kit is shown, then switches to PAK0002 and renames
            // it; one Apply is expected to save both changes.
            ctrl.UpdateView(Rows(packages).Take(2).ToArray());
            ctrl.PackageCollection[1].ProductQty = 5;
            ctrl.UpdateView(Rows(packages).Skip(2).ToArray());
            ctrl.PackageName = "Crate";
            ctrl.Apply();

            await packages.UpdateCollection();
            Assert.Equal(new[] { "Kit OTT0001 1", "Kit OTT0002 5", "Crate OTT0001 1" },
                         packages.Items.Select(x => $"{x.PackageName} {x.ProductID} {x.ProductQty}"));
        }

        [Fact]
        public async Task PackageWhoseLinesWereDeletedOneByOneLeavesNoRow()
        {
            var (packages, bundle) = await SavedKitOfTwoLines();
            // Iterates over a copy of the lines while deleting each one.
            foreach (var line in bundle.PackageCollection.ToList())
                bundle.DeleteItem(line);

            await packages.UpdateCollection();
            var header = Assert.Single(packages.Items);
            // After the last line is deleted, one row remains as the package header, with no
            // product and a quantity of 1.
            Assert.Equal(("", 1.0), (header.ProductID, header.ProductQty));

            // Without an argument, DeleteItem removes the package itself.
            bundle.DeleteItem();
            await packages.UpdateCollection();
            Assert.Empty(packages.Items);
        }

        [Fact]
        public async Task PackageWhoseFirstLineWasDeletedIsRemovedWithItsHeader()
        {
            var (packages, bundle) = await SavedKitOfTwoLines();
            // Removing the first line and then the package is expected to leave no row at all.
            bundle.DeleteItem(bundle.PackageCollection[0]);
            bundle.DeleteItem();

            await packages.UpdateCollection();
            Assert.Empty(packages.Items);
        }
    }
}
