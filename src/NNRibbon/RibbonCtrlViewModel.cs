using NNDatabase;
using NNDatabase.Views;
using NNDatabase.Views.UserLogin;
using NNInventoryManagement.Views;
using NNInventoryManagement.Views.Package;
using NNInventoryManagement.Views.Products;
using NNInventoryManagement.Views.PurchaseOrder;
using NNInventoryManagement.Views.Suppliers;
using NNViewModel;
using System;
using System.Windows;

namespace NNInventoryManagement.NNRibbon
{
    /// <summary>
    /// A viewmodel container for all the main functionallity of the ribbon control
    /// </summary>
    public class RibbonCtrlViewModel : ElementViewModel
    {
        /// <summary>
        /// Action to update view 
        /// </summary>
        public Action UpdateMainView;

        /// <summary>
        /// Action to make the program work on the database logged in to in the selected database dialog
        /// </summary>
        public Action<DatabaseItem> SelectDatabase;

        /// <summary>
        /// Instantiate all functional commands for the control
        /// </summary>
        public RibbonCtrlViewModel()
        {
            DatabaseCommand = new Command(DatabaseCommandExecute);
            ExitCommand = new Command(ExitCommandExecute);
            SupplierCommand = new Command(SupplierCommandExecute);
            UserListCommand = new Command(UserListCommandExecute);
            ProductListCommand = new Command(ProductListCommandExecute);
            SelectedDatabaseCommand = new Command(SelectedDatabaseCommandExecute);
            PackageCommand = new Command(PackageCommandExecute);
            PurchaseOrderCommand = new Command(PurchaseOrderCommandExecute);
        }

        protected override void Loaded(object sender, RoutedEventArgs e)
        {
        }
        

        /// <summary>
        /// Command used to launch the database collection view
        /// </summary>
        public Command DatabaseCommand { get; set; }

        private void DatabaseCommandExecute()
        {
            var dlg = new DatabaseCollectionView();
            
            ShowDialog(dlg, null);
        }


        /// <summary>
        /// Exits execute command
        /// </summary>
        public Command ExitCommand { get; set; }

        private void ExitCommandExecute()
        {
            Application.Current.Shutdown();
        }

        /// <summary>
        /// Command used to launch the ProductsView dialoge.
        /// </summary>
        public Command ProductListCommand { get; set; }

        private void ProductListCommandExecute()
        {
            var dataModel = new ProductsViewModel(this.Database);
            var dlgWin = new ProductsView();
            ShowDialog(dlgWin, dataModel);
        }

        /// <summary>
        /// Selected database command is used to select the database and login to the database.
        /// </summary>
        public Command SelectedDatabaseCommand { get; set; }

        private void SelectedDatabaseCommandExecute()
        {
            var dlg = new SelectedDatabaseView(SelectDatabase);

            ShowDialog(dlg, null);
        }

        public Command SupplierCommand { get; set; }

        private void SupplierCommandExecute()
        {
            var dialogModel = new SupplierViewModel(this.Database);
            var dialog = new SupplierView();

            ShowDialog(dialog, dialogModel);
        }

        public Command UserListCommand { get; set; }

        private void UserListCommandExecute()
        {
            // The user dialog gets the database through its own model rather than through
            // ShowDialog.
            var dlg = new AddUserLoginView();
            dlg.DataModel.UpdateView(Database);
            ShowDialog(dlg, null);
        }

        public Command PackageCommand { get; set; }

        private void PackageCommandExecute()
        {
            var dataModel = new PackageViewModel(Database);
            var dialog = new PackageView();
            ShowDialog(dialog, dataModel);
        }
        
        /// <summary>
        /// Must be called before any dialog command. The product, supplier, user and package
        /// dialogs are all given this database.
        /// </summary>
        public void UpdateView(DatabaseItem database)
        {
            this.Database = database;
        }

        /// <summary>
        /// Shared dialog runner. It sets the main window as owner, binds an optional model and
        /// blocks until the dialog closes. It then refreshes the main view whatever the result.
        /// </summary>
        private bool ShowDialog(Window dlg, ElementViewModel model)
        {
            dlg.Owner = Application.Current.MainWindow;
            // Dialogs that set up their own DataContext pass null, so it is not overwritten.
            if (model != null)
            {
                dlg.DataContext = model;
                model.Add(dlg);
            }

            // Only an explicit true DialogResult counts as accepted. False and null both mean not
            // accepted.
            bool ok = dlg.ShowDialog() == true;

            // The refresh runs even after a cancel, because a dialog can apply changes before it
            // closes.
            UpdateMainView?.Invoke();

            return ok;
        }
        
        public Visibility ShowRibbonCtrl
        {
            get => GetValue<Visibility>();
            set => SetValue<Visibility>(value);
        }
        
        /// <summary>
        /// Null until UpdateView is called after login.
        /// </summary>
        private DatabaseItem Database { get; set; }

        public Command PurchaseOrderCommand { get; set; }

        /// <summary>
        /// Purchase-order entry opens the calculator view, which creates its own model.
        /// </summary>
        private void PurchaseOrderCommandExecute()
        {
            var dlg = new CalculatorView();
            
            ShowDialog(dlg, null);
        }

      

 
    }
}
