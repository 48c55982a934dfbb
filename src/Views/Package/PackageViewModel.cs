/*
 * Main package screen. It loads every package row and groups the rows by PackageName, so the list
 * shows one entry per name, then hands the rows of the selected name to a PackageCtrlModel for
 * editing. Add opens a modal dialog, then reloads and selects the new ID. Remove and Apply reload
 * and restore the previous index. OnIdle polls the control model to set IsDirty and the Remove
 * button state.
 */
using NNDatabase;
using NNViewModel;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using System.Windows;
using NNInventoryManagement.Views.Package.Controls;

namespace NNInventoryManagement.Views.Package
{
	public class PackageViewModel : ElementViewModel
	{
		/// <summary>
		/// Maps each package name to all rows with that name. UpdateView() rebuilds it on every
		/// reload.
		/// </summary>
		private Dictionary<string, List<IPackageItem>> _listDic;

		#region AddCommand

		public Command AddCommand { get; set; }

		private void AddCommandExecute(object parameter)
		{
			var model = new AddPackageViewModel();
			var view  = new AddPackageView() {Owner = Win, DataContext = model};
			model.Add(view);

			if (view.ShowDialog() == true)
			{
				// Only the ID and name are set here, and AddNew ignores a pair of name and ID that
				// already exists.
				PackageList.Instance.AddNew(new NNInventoryManagement.DataModel.PackageModel() { PackageID = model.PackageID, PackageName = model.PackageName });
				UpdateView(model.PackageID);
			}
		}

		#endregion

		#region RemoveCommand

		public Command RemoveCommand { get; set; }

		public bool RemoveCommandCanExecute(object parameter) => !string.IsNullOrEmpty(SelectedItem?.PackageName);

		private void RemoveCommandExecute(object parameter)
		{
			if (MessageBox.Show(Win, $"Do you want to remove \r\n'{SelectedItem}'", "Remove Package",
								MessageBoxButton.YesNo, MessageBoxImage.Question) == MessageBoxResult.Yes)
			{
				// The index is captured before the delete, so the reload can select the same slot,
				// clamped to the shorter list.
				var index = SelectedIndex;
				PackageContext.DeleteItem(SelectedItem as PackageItem);
				UpdateView(index);
			}
		}

		#endregion

		public PackageViewModel(DatabaseItem databaseItem) : this()
		{
		}

		private PackageViewModel()
		{
			AddCommand    = new Command(AddCommandExecute);
			RemoveCommand = new Command(RemoveCommandExecute, RemoveCommandCanExecute);
		}

		protected override void ApplyExecute(object parameter)
		{
			var index = SelectedIndex;
			PackageContext.Apply();
			UpdateView(index);
			base.ApplyExecute(parameter);
		}

		protected override void OnIdle(object sender, EventArgs e)
		{
			base.OnIdle(sender, e);
			// Skips polling until the PackageList singleton exists.
			if (PackageList.Instance == null)
				return;

			IsDirty = PackageContext.HasChanged;
			RemoveCommand.RaiseCanExecute();
		}

		protected override void Loaded(object sender, RoutedEventArgs e)
		{
			PackageContext = new PackageCtrlModel();
			UpdateView(0);
		}

		protected override bool PropertyHasChanged([CallerMemberName] string propertyName = "")
		{
			if (!base.PropertyHasChanged(propertyName))
				return false;

			switch (propertyName)
			{
				case "SelectedItem":
					// Looks up every row that shares the selected entry's name. For example, three
					// rows named 'Box' give a three-item array.
					if (_listDic.Count > 0 && SelectedItem != null)
						PackageContext.UpdateView(_listDic[SelectedItem.PackageName].ToArray());
					break;
			}

			return true;
		}

		private async Task UpdateView()
		{
			// The dictionary is replaced before the await, so a selection change during the reload
			// finds it empty and is skipped by the Count check.
			_listDic = new Dictionary<string, List<IPackageItem>>();
			await PackageList.Instance.UpdateCollection();

			if (PackageList.Instance.Items == null)
				return;

			ListItems = new ObservableCollection<IPackageItem>();
			foreach (var item in PackageList.Instance.Items)
			{
				// The first row for each name becomes the visible list entry. Later rows with the
				// same name only join that name's group.
				if (!_listDic.TryGetValue(item.PackageName, out var list))
				{
					ListItems.Add(item);
					_listDic.Add(item.PackageName, list = new List<IPackageItem>());
				}

				list.Add(item);
			}
		}

		private async void UpdateView(int index)
		{
			// The selection is cleared before the reload. Afterwards the index is clamped to the
			// last item: index 4 with 3 items becomes 2, and an empty list gives -1.
			SelectedIndex = -1;
			await UpdateView();
			if (index >= ListItems.Count)
				index = ListItems.Count - 1;

			SelectedIndex = index;
		}

		private async void UpdateView(string packageID)
		{
			await UpdateView();
			SelectedItem = ListItems.FirstOrDefault(x => x.PackageID.Equals(packageID));
		}

		#region Properties

		public ObservableCollection<IPackageItem> ListItems
		{
			get => GetValue<ObservableCollection<IPackageItem>>();
			set => SetValue(value);
		}

		public IPackageItem SelectedItem
		{
			get => GetValue<IPackageItem>();
			set => SetValue(value);
		}

		public int SelectedIndex
		{
			get => GetValue<int>();
			set => SetValue(value);
		}

		public PackageCtrlModel PackageContext
		{
			get => GetValue<PackageCtrlModel>();
			set => SetValue(value);
		}

		public string DisplayName => "PackageName";

		#endregion
	}
}
