/*
 * Wraps the purchase order table as a list whose latest instance is published through the static
 * Instance. New orders are added only when no listed item has the same order and part number.
 * Deletion removes the row an item was built from.
 */
using NNDatabase;
using System;
using System.Linq;
using System.Windows;
using ProductModel = NNInventoryManagement.DataModel.ProductModel;
using PurchaseOrderModel = NNInventoryManagement.DataModel.PurchaseOrderModel;
using PurchaseOrderTable = NNInventoryManagement.DataModel.PurchaseOrderTable;

namespace NNInventoryManagement.Views.PurchaseOrder
{
    public class PurchaseOrderList : TableList<PurchaseOrderTable, PurchaseOrderModel, PurchaseOrderItem>
    {
        /// <summary>
        /// The constructor is private, so Create is the only way in, and each call replaces
        /// Instance.
        /// </summary>
        private PurchaseOrderList(DatabaseItem databaseItem) : base(databaseItem)
        {
            Instance = this;
        }

        public static PurchaseOrderList Create(DatabaseItem databaseItem)
            => new PurchaseOrderList(databaseItem);

        public static PurchaseOrderList Instance { get; private set; }

        public override void Apply()
        {
            // Apply does nothing until Items has been loaded.
            if (Items != null)
            {
                base.Apply();
            }
        }
       
        public override void AddNew(PurchaseOrderModel model)
        {
            if (!Exists(model))
            {
                Table.AddNew(model);
            }
        }

        public override void DeleteItem(PurchaseOrderItem value)
        {
            Table.DeleteItem(value.SelectedRow);
        }
        
        /// <summary>
        /// The key is order number plus part number: an existing "A1"/"P2" matches only a model
        /// with both "A1" and "P2". This requires Items to be loaded.
        /// </summary>
        public override bool Exists(PurchaseOrderModel value)
        => this.Items.Any( x => x.OrderNumber.Equals(value.OrderNumber) &&
                                  x.PartNumber.Equals(value.PartNumber));
    }
}
