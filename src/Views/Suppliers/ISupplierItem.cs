/*
 * Read-only supplier ID and name, with no other members.
 */
namespace NNInventoryManagement.Views.Suppliers
{
    public interface ISupplierItem
    {
        string SupplierID { get; }
        string SupplierName { get; }
    }
}
