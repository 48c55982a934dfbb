/*
 * Read-only product fields: ID, part number and description.
 */
namespace NNInventoryManagement.Views.Products
{
    public interface IProductItem
    {
        string ProductID { get; }
        string PartNumber { get; }
        string Description { get; }
    }
}
