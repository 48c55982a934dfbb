/*
 * One package line: package ID and name, one product ID and its quantity. PackageTable keeps these
 * rows in table "Package".
 */
using NNDatabase;

namespace NNInventoryManagement.DataModel
{
    public class PackageModel : TableModel
    {
        public string PackageID { get; set; } = string.Empty;
        public string PackageName { get; set; } = string.Empty;
        public string ProductID { get; set; } = string.Empty;
        public double ProductQty { get; set; }
    }

    public class PackageTable : Table<PackageModel> { }
}
