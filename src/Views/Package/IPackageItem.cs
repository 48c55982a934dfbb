/*
 * Package row fields shown by the package views; PackageID is read-only.
 */
namespace NNInventoryManagement.Views.Package
{
    public interface IPackageItem
    {
        string PackageID { get; }
        string PackageName { get; set; }
        string ProductID { get; set; }
    }
}
