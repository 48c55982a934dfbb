/*
 * One purchase order line from a supplier, with pack and unit quantities and prices, kept by
 * PurchaseOrderTable in table "PurchaseOrder". OrderDate starts at today's date with no time part
 * and is stored in a TIMESTAMP column; the double properties go to DOUBLE PRECISION columns.
 */
using System;
using NNDatabase;

namespace NNInventoryManagement.DataModel
{
    public class PurchaseOrderModel : TableModel
    {
        public string PurchaseID { get; set; } = string.Empty;
        public string SupplierID { get; set; } = string.Empty;
        public string SupplierName { get; set; } = string.Empty;
        public string PartNumber { get; set; } = string.Empty;
        public DateTime OrderDate { get; set; } = DateTime.Today;
        public string OrderNumber { get; set; } = string.Empty;
        public double PurchasePackQty { get; set; }
        public double PurchasePackPrice { get; set; }
        public double UnitPurchaseQty { get; set; }
        public string PricePerUnit { get; set; } = string.Empty;
        public double TotalPurchaseQty { get; set; }
        public double TotalPurchasePrice { get; set; }
        public double PackOrdered { get; set; }
    }

    public class PurchaseOrderTable : Table<PurchaseOrderModel> { }
}
