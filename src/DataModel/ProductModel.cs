/*
 * A stock product with its supplier, stock levels and prices, kept by ProductTable in a table
 * named "Product" whose columns follow these properties. String properties start empty, matching
 * their NOT NULL text columns; int properties map to INTEGER columns and double ones to DOUBLE
 * PRECISION.
 */
using NNDatabase;

namespace NNInventoryManagement.DataModel
{
    public class ProductModel : TableModel
    {
        public string ProductID { get; set; } = string.Empty;
        public string GroupName { get; set; } = string.Empty;
        public string Location { get; set; } = string.Empty;
        public string SupplierID { get; set; } = string.Empty;
        public string SupplierName { get; set; } = string.Empty;
        public string PartNumber { get; set; } = string.Empty;
        public string Description { get; set; } = string.Empty;
        public int MinimumStock { get; set; }
        public int MaximumStock { get; set; }
        public int ReorderStock { get; set; }
        public int QTYinStock { get; set; }
        public int QTYDemand { get; set; }
        public double UnitTradePrice { get; set; }
        public double MarkUp { get; set; }
        public double UnitRetailPrice { get; set; }
        public string PricePerUnit { get; set; } = string.Empty;
    }

    public class ProductTable : Table<ProductModel> { }
}
