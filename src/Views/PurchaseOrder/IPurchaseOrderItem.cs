/*
 * Marker interface for purchase order items; it declares no members.
 */
namespace NNInventoryManagement.Views.PurchaseOrder
{
    public interface IPurchaseOrderItem
    {
    }
}
