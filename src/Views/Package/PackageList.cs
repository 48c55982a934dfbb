/*
 * Single shared list of package rows over the package table. The constructor stores itself in
 * Instance, so the most recent Create call replaces it. AddNew skips a model whose name and ID
 * both match an existing item, and a delete removes the row's underlying model from the table.
 */
using System.Linq;
using NNDatabase;
using NNInventoryManagement.DataModel;

namespace NNInventoryManagement.Views.Package
{
	public class PackageList : TableList<PackageTable, PackageModel, PackageItem>
	{
		private PackageList(DatabaseItem databaseItem) : base(databaseItem)
		{
			Instance = this;
		}

		public static PackageList Instance { get; private set; }

		public static PackageList Create(DatabaseItem databaseItem) => new PackageList(databaseItem);

		public string CreateNewRef(string prefix) => Table.CreateNewRef(prefix, "PackageID");

		public override void AddNew(PackageModel model)
		{
			if (!Exists(model))
				Table.AddNew(model);
		}

		public override void DeleteItem(PackageItem value)
		{
			Table.DeleteItem(value.SelectedRow);
		}

		public override bool Exists(PackageModel model) => Items.Any(x => x.PackageName.Equals(model.PackageName) && x.PackageID.Equals(model.PackageID));
	}
}
