/*
 * Editable row over one PackageModel. UpdateView copies the model's fields into observable
 * properties, and HasChanged compares those properties with the stored model. GetItem writes the
 * edits back into that same model instance and returns it.
 */
using NNDatabase;
using NNInventoryManagement.DataModel;
using NNViewModel;
using System;

namespace NNInventoryManagement.Views.Package
{
	public class PackageItem : ViewModel, IPackageItem, ITableItem<PackageModel>
	{
		public PackageModel SelectedRow { get; private set; }

		public PackageItem(PackageModel model)
		{
			UpdateView(model);
		}

		protected override void OnIdle(object sender, EventArgs e)
		{
			
		}

		public bool HasChanged()
		{
			// While UpdateView is copying fields, SelectedRow is null, so any check made during
			// that copy reports no change.
			if (SelectedRow == null)
				return false;

			// Strings are compared with ordinal equality and the quantity with exact double
			// equality, so any differing field counts as a change.
			return !PackageID.Equals(SelectedRow.PackageID)     ||
					!PackageName.Equals(SelectedRow.PackageName) ||
					!ProductID.Equals(SelectedRow.ProductID)     ||
					SelectedRow.ProductQty != ProductQty;
		}

		public PackageModel GetItem()
		{
			SelectedRow.PackageID   = PackageID;
			SelectedRow.PackageName = PackageName;
			SelectedRow.ProductID   = ProductID;
			SelectedRow.ProductQty  = ProductQty;

			return SelectedRow;
		}

		public void UpdateView(PackageModel model)
		{
			// Cleared first so that setters fired by the copy below see no row. The new model is
			// attached only after every field matches it.
			SelectedRow = null;
			PackageID = model.PackageID;
			PackageName = model.PackageName;
			ProductID = model.ProductID;
			ProductQty = model.ProductQty;

			SelectedRow = model;
		}

		#region Properties

		public string PackageID
		{
			get => GetValue<string>();
			set => SetValue(value);
		}

		public string PackageName
		{
			get => GetValue<string>();
			set => SetValue(value);
		}

		public string ProductID
		{
			get => GetValue<string>();
			set => SetValue(value);
		}

		public double ProductQty
		{
			get => GetValue<double>();
			set => SetValue(value);
		}

		#endregion

		public override string ToString() => PackageName;
	}
}
