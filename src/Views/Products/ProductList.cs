/*
 * A table list for products, exposed as one shared instance: Create builds it and the constructor
 * stores it in Instance, so the last one created wins. AddNew skips a model whose ProductID
 * already appears among the loaded items. Deletion removes the item's underlying row.
 */
using NNDatabase;
using NNInventoryManagement.DataModel;
using System.Linq;

namespace NNInventoryManagement.Views.Products
{
    public class ProductList : TableList<ProductTable, ProductModel, ProductItem>
    {
        public static ProductList Instance { get; private set; }

        private ProductList(DatabaseItem databaseItem) : base(databaseItem)
        {
            Instance = this;
        }

        public static ProductList Create(DatabaseItem databaseItem)
        {
            return new ProductList(databaseItem);
        }

        public override bool Exists(ProductModel value)
        {
            return Items.Any(x => x.ProductID.Equals(value.ProductID));
        }

        /// <summary>
        /// The table makes new references from the prefix and the ProductID column.
        /// </summary>
        public string CreateNewRef(string prefix)
        {
            return Table.CreateNewRef(prefix, "ProductID");
        }

        public override void AddNew(ProductModel model)
        {
            if (!Exists(model))
                Table.AddNew(model);
        }

        public override void DeleteItem(ProductItem value)
        {
            Table.DeleteItem(value.SelectedRow);
        }
    }
}
