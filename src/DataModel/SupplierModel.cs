/*
 * A supplier's account, contacts, address and phone numbers, kept by SupplierTable in table
 * "Supplier" with one text column per property. Every property is a string that starts empty, so a
 * field left untouched saves as empty text.
 */
using NNDatabase;

namespace NNInventoryManagement.DataModel
{
    public class SupplierModel : TableModel
    {
        public string SupplierID { get; set; } = string.Empty;
        public string SupplierName { get; set; } = string.Empty;
        public string AccountNumber { get; set; } = string.Empty;
        public string ContactName1 { get; set; } = string.Empty;
        public string ContactName2 { get; set; } = string.Empty;
        public string Address { get; set; } = string.Empty;
        public string PostCode { get; set; } = string.Empty;
        public string Telephone { get; set; } = string.Empty;
        public string Fax { get; set; } = string.Empty;
        public string WorkPhone { get; set; } = string.Empty;
        public string Mobile { get; set; } = string.Empty;
        public string E_Mail { get; set; } = string.Empty;
    }

    public class SupplierTable : Table<SupplierModel> { }
}
