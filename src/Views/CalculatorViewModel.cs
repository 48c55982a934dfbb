/*
 * Backs the calculator dialog that creates one purchase order entry. Loaded starts from
 * PurchaseOrderItem.Empty and copies in PricePerUnit if a caller set it beforehand. OnIdle keeps
 * IsDirty in step with the item's changes, and Apply stores the item only when it has an order
 * number.
 */
using NNInventoryManagement.Views.PurchaseOrder;
using NNViewModel;
using System;
using System.Runtime.CompilerServices;
using System.Windows;

namespace NNInventoryManagement.Views
{
    public class CalculatorViewModel : ElementViewModel
    {

        public CalculatorViewModel()
        {
            
        }

        protected override void ApplyExecute(object parameter)
        {
            // An item with a null or empty OrderNumber is not stored, but Apply still goes on to
            // the base handling.
            if (!string.IsNullOrEmpty(PurchaseItem.OrderNumber))
            {
                // This writes straight to the table's AddNew, so PurchaseOrderList.Exists is not
                // consulted here.
                PurchaseOrderList.Instance.Table.AddNew(PurchaseItem.GetItem());
            }
            base.ApplyExecute(parameter);
        }

        protected override void OnIdle(object sender, EventArgs e)
        {
            base.OnIdle(sender, e);
            // PurchaseItem stays null until Loaded has run.
            if (PurchaseItem == null) return;

            this.IsDirty = PurchaseItem.HasChanged();
        }

        protected override void Loaded(object sender, RoutedEventArgs e)
        {
            PurchaseItem = PurchaseOrderItem.Empty;

            // PricePerUnit must be set before the window loads to take effect.
            if (!string.IsNullOrEmpty(PricePerUnit))
            {
                PurchaseItem.PricePerUnit = PricePerUnit;
            }

        }

        protected override bool PropertyHasChanged([CallerMemberName] string propertyName = "")
        {
            if (!base.PropertyHasChanged(propertyName)) return false;


            return true;
        }

        public PurchaseOrderItem PurchaseItem
        {
            get => GetValue<PurchaseOrderItem>();
            set => SetValue<PurchaseOrderItem>(value);
        }

        public string PricePerUnit { get; set; }
    }
}
