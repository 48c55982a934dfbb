/*
 * Backs the add-supplier dialog by holding the typed name, which SupplierViewModel reads after the
 * dialog returns true.
 */
using NNViewModel;
using System;
using System.Runtime.CompilerServices;
using System.Windows;

namespace NNInventoryManagement.Views.Suppliers
{
    public class AddSupplierViewModel : ElementViewModel
    {
        public AddSupplierViewModel()
        {
            
        }

        protected override bool CloseCanExecute(object parameter)
        {
            // Both null and empty text keep the dialog from closing, while whitespace-only text
            // still allows it.
            return !String.IsNullOrEmpty(SupplierName);
        }

        public override void CloseExecute(object parameter)
        {
            base.CloseExecute(parameter);
        }

        protected override void Loaded(object sender, RoutedEventArgs e)
        {

        }

        public String SupplierName
        {
            get => GetValue<String>();
            set => SetValue<String>(value);
        }
    }
}
