/*
 * Window for editing the saved databases. Add hands the window to its view model, whose Loaded
 * handler reads the settings once the window loads.
 */
using System.Windows;

namespace NNDatabase.Views
{
    /// <summary>
    /// Interaction logic for DatabaseCollectionView.xaml
    /// </summary>
    public partial class DatabaseCollectionView : Window
    {
        public DatabaseCollectionView()
        {
            InitializeComponent();
            var model = new DatabaseCollectionViewModel();
            this.DataContext = model;
            model.Add(this);
        }
    }
}
