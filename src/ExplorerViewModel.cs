/*
 * Drives the main window through a login-then-data flow. The constructor wires the login view
 * model to ValidLogin, and Loaded creates the ribbon and shows only the login panel. ValidLogin
 * stores the chosen database, hands it and the reload callbacks to the ribbon, swaps the visible
 * panels and starts UpdateView. UpdateView rebuilds every table list for the current database,
 * then refreshes the product and package lists and the search panel. ValidLogin needs Loaded to
 * have run first, because RibbonContext is only created there.
 */
using NNInventoryManagement.NNRibbon;
using NNInventoryManagement.Views;
using NNInventoryManagement.Views.Products;
using NNViewModel;
using System.Collections.ObjectModel;
using System.Windows;
using NNInventoryManagement.Views.Controls;
using NNDatabase;
using NNDatabase.Views.UserLogin;

namespace NNInventoryManagement
{
    public class ExplorerViewModel : ElementViewModel
    {

        public ExplorerViewModel()
        {

            // ValidLogin is passed as the callback that receives the logged-in DatabaseItem.
            this.UserLoginContext = new UserLoginViewModel(ValidLogin);
        }

        protected override void Loaded(object sender, RoutedEventArgs e)
        {
            this.UserLoginContext.UpdateView();
            this.RibbonContext = new RibbonCtrlViewModel();
            this.SearchContext = this;
            this.RibbonContext.ShowRibbonCtrl = Visibility.Collapsed;
            this.ShowDataPage = Visibility.Collapsed;
            this.UserLoginContext.ShowUserLogin = Visibility.Visible;
        }

        public void ValidLogin(NNDatabase.DatabaseItem databaseItem)
        {
            this._databaseItem = databaseItem;
            this.RibbonContext.UpdateView(databaseItem);
            // The ribbon invokes this after each of its dialogs closes, so every dialog ends with
            // a full reload of all lists.
            this.RibbonContext.UpdateMainView = UpdateView;
            // A login in the selected database dialog switches to that database before the dialog
            // closes, so the reload after it loads the new database.
            this.RibbonContext.SelectDatabase = database => { this._databaseItem = database; this.RibbonContext.UpdateView(database); };
            this.RibbonContext.ShowRibbonCtrl = Visibility.Visible;
            this.ShowDataPage = Visibility.Visible;
            this.UserLoginContext.ShowUserLogin = Visibility.Collapsed;
            UpdateView();

        }

        private async void UpdateView()
        {
            // This must finish first, because CreateAll replaces the static list instances that
            // the next lines read.
            await DatabaseList.CreateAll(this._databaseItem);
            await ProductList.Instance.UpdateCollection();
            // A new collection is built on each reload, holding a snapshot of the product items at
            // this point.
            this.ProductCollection = new ObservableCollection<IProductItem>(ProductList.Instance.Items);
            await NNInventoryManagement.Views.Package.PackageList.Instance.UpdateCollection();
            this.SearchContext = SearchSelectionCtrlModel.Create();
        }

        public  RibbonCtrlViewModel RibbonContext
        {
            get => GetValue<RibbonCtrlViewModel>();
            set => SetValue<RibbonCtrlViewModel>(value);
        }

        public  UserLoginViewModel UserLoginContext
        {
            get => GetValue<UserLoginViewModel>();
            set => SetValue<UserLoginViewModel>(value);
        }

        public  Visibility ShowDataPage
        {
            get => GetValue<Visibility>();
            set => SetValue<Visibility>(value);
        }

        public  ObservableCollection<IProductItem> ProductCollection
        {
            get => GetValue<ObservableCollection<IProductItem>>();
            set => SetValue<ObservableCollection<IProductItem>>(value);
        }

        public  IProductItem SelectedProduct
        {
            get => GetValue<IProductItem>();
            set => SetValue<IProductItem>(value);
        }

        public  object SearchContext
        {
            get => GetValue<object>();
            set => SetValue<object>(value);
        }

        private DatabaseItem _databaseItem { get; set; }


    }
}
