/*
 * Binds the supplier table to editable view items. SupplierList is created per database through
 * Create, which publishes it as Instance. Its AddNew skips a name that is already listed, and its
 * DeleteItem removes the row an item came from. SupplierItem copies a SupplierModel's fields into
 * bindable properties in UpdateView. It compares them against that same model in HasChanged and
 * writes them back into it in GetItem.
 */
using NNDatabase;
using NNInventoryManagement.DataModel;
using NNViewModel;
using System;
using System.Linq;
using System.Windows;

namespace NNInventoryManagement.Views.Suppliers
{
    /// <summary>
    /// TableList referes to a database table
    /// </summary>
    public class SupplierList : TableList<SupplierTable, SupplierModel, SupplierItem>
    {
        
        /// <summary>
        /// Each Create call, as made by DatabaseList.CreateAll on every reload, replaces Instance
        /// with the new list.
        /// </summary>
        private SupplierList(DatabaseItem databaseItem) : base(databaseItem)
        {
            Instance = this;
        }

        public static SupplierList Create(DatabaseItem databaseItem)
            => new SupplierList(databaseItem);

        /// <summary>
        /// This is an exact, case-sensitive name match, so "Acme" and "acme" count as different
        /// suppliers. It requires Items to be loaded.
        /// </summary>
        public override bool Exists(SupplierModel model) 
            => this.Items.Any(x => x.SupplierName.Equals(model.SupplierName));

        public static SupplierList Instance { get; private set; }

        public override void AddNew(SupplierModel model)
        {
            // A duplicate name is ignored without any error.
            if (!Exists(model))
            {
                Table.AddNew(model);
            }
        }

        public override void DeleteItem(SupplierItem value)
        {
            // The row to remove is the model the item was built from, not a copy of its edited
            // fields.
            Table.DeleteItem(value.SelectedRow);
        }
    }

    /// <summary>
    /// A bindable mirror of one SupplierModel row that keeps a reference to the row for comparison
    /// and write-back.
    /// </summary>
    public class SupplierItem : ViewModel, ISupplierItem, ITableItem<SupplierModel> 
    {
        public SupplierItem(SupplierModel item)
        {
            UpdateView(item);
        }

        /// <summary>
        /// The override has an empty body and does not call the base OnIdle.
        /// </summary>
        protected override void OnIdle(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// This is false while SelectedRow is null. Otherwise any differing field makes it true, so
        /// editing Fax from "1" to "2" reports a change until GetItem or UpdateView syncs the two.
        /// </summary>
        public bool HasChanged()  
            => (SelectedRow != null) 
                &&
                 (!this.SupplierID.Equals(SelectedRow.SupplierID) ||
                  !this.SupplierName.Equals(SelectedRow.SupplierName) ||
                  !this.AccountNumber.Equals(SelectedRow.AccountNumber) ||
                  !this.ContactName1.Equals(SelectedRow.ContactName1) ||
                  !this.ContactName2.Equals(SelectedRow.ContactName2) ||
                  !this.Address.Equals(SelectedRow.Address) ||
                  !this.PostCode.Equals(SelectedRow.PostCode) ||
                  !this.Telephone.Equals(SelectedRow.Telephone) ||
                  !this.Fax.Equals(SelectedRow.Fax) ||
                  !this.WorkPhone.Equals(SelectedRow.WorkPhone) ||
                  !this.Mobile.Equals(SelectedRow.Mobile) ||
                  !this.E_Mail.Equals(SelectedRow.E_Mail));

        public void UpdateView(SupplierModel item)
        {

            // SelectedRow is cleared first so HasChanged reports false while the fields are copied
            // one by one and briefly disagree with the row.
            SelectedRow = null;
            this.SupplierID = item.SupplierID;
            this.SupplierName = item.SupplierName;
            this.AccountNumber = item.AccountNumber;
            this.ContactName1 = item.ContactName1;
            this.ContactName2 = item.ContactName2;
            this.Address = item.Address;
            this.PostCode = item.PostCode;
            this.Telephone = item.Telephone;
            this.Fax = item.Fax;
            this.WorkPhone = item.WorkPhone;
            this.Mobile = item.Mobile;
            this.E_Mail = item.E_Mail;

            // Restoring the reference last makes every field equal to the row, so HasChanged
            // starts out false.
            SelectedRow = item;

        }

        /// <summary>
        /// GetItem writes the edited values into the same model object it returns, after which
        /// HasChanged is false.
        /// </summary>
        public SupplierModel GetItem()
        {
            this.SelectedRow.SupplierID = SupplierID;
            this.SelectedRow.SupplierName = SupplierName;
            this.SelectedRow.AccountNumber = AccountNumber;
            this.SelectedRow.ContactName1 = ContactName1;
            this.SelectedRow.ContactName2 = ContactName2;
            this.SelectedRow.Address = Address;
            this.SelectedRow.PostCode = PostCode;
            this.SelectedRow.Telephone = Telephone;
            this.SelectedRow.Fax = Fax;
            this.SelectedRow.WorkPhone = WorkPhone;
            this.SelectedRow.Mobile = Mobile;
            this.SelectedRow.E_Mail = E_Mail;

            return SelectedRow;
        }


        /// <summary>
        /// The item shows as its supplier name wherever it is turned into text.
        /// </summary>
        public override string ToString()
        {
            return SupplierName;
        }
        



        public String SupplierID { get => GetValue<String>(); set => SetValue<String>(value); }
        public String SupplierName { get => GetValue<String>(); set => SetValue<String>(value); }
        public String AccountNumber { get => GetValue<String>(); set => SetValue<String>(value); }
        public String ContactName1 { get => GetValue<String>(); set => SetValue<String>(value); }
        public String ContactName2 { get => GetValue<String>(); set => SetValue<String>(value); }
        public String PostCode { get => GetValue<String>(); set => SetValue<String>(value); }
        public String Address { get => GetValue<String>(); set => SetValue<String>(value); }
        public String Telephone { get => GetValue<String>(); set => SetValue<String>(value); }
        public String Fax { get => GetValue<String>(); set => SetValue<String>(value); }
        public String WorkPhone { get => GetValue<String>(); set => SetValue<String>(value); }
        public String Mobile { get => GetValue<String>(); set => SetValue<String>(value); }
        public String E_Mail { get => GetValue<String>(); set => SetValue<String>(value); }

        /// <summary>
        /// This is the row this item mirrors, and only UpdateView reassigns it.
        /// </summary>
        public SupplierModel SelectedRow { get; private set; }

    }
}
