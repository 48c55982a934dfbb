/*
 * Dialog model for adding a package. On load it fills PackageID with a new reference built from
 * the prefix "PAK", and closing is allowed only when both the ID and the name are non-empty.
 */
using System.Windows;
using NNViewModel;

namespace NNInventoryManagement.Views.Package
{
	internal class AddPackageViewModel : ElementViewModel
	{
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

		public AddPackageViewModel() { }

		protected override bool CloseCanExecute(object parameter) => !string.IsNullOrEmpty(PackageName) && !string.IsNullOrEmpty(PackageID);

		public override void CloseExecute(object parameter)
		{
			base.CloseExecute(parameter);
		}

		protected override void Loaded(object sender, RoutedEventArgs e)
		{
			PackageID = PackageList.Instance.CreateNewRef("PAK");
		}
	}
}
