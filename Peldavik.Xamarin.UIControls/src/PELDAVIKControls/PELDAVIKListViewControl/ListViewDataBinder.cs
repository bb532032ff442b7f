using System;
using System.Windows.Input;

namespace Peldavik.Xamarin.UIControls.PELDAVIKControls.PELDAVIKListViewControl
{
    /// <summary>
    /// Joins a list to its data source and to the commands of its host.
    /// </summary>
    public interface IListViewDataBinder
    {
        void Bind(PeldavikListView listView, IListViewDataSource dataSource, ICommand itemTappedCommand,
            Action<string> propertyChangedCommand, ICommand optionSelectionCommand);
    }

    public class ListViewDataBinder : IListViewDataBinder
    {
        /// <summary>
        /// Shows the source's items; a tap runs itemTappedCommand with the item, a selection runs
        /// optionSelectionCommand with it, and each changed property of the list is named to
        /// propertyChangedCommand.
        /// </summary>
        public void Bind(PeldavikListView listView, IListViewDataSource dataSource, ICommand itemTappedCommand,
            Action<string> propertyChangedCommand, ICommand optionSelectionCommand)
        {
            listView.ItemsSource = dataSource.ItemList;
            listView.ItemTapped += (sender, e) => itemTappedCommand?.Execute(e.Item);
            listView.ItemSelected += (sender, e) => optionSelectionCommand?.Execute(e.SelectedItem);
            listView.PropertyChanged += (sender, e) => propertyChangedCommand?.Invoke(e.PropertyName);
        }
    }
}
