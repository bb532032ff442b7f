/*
 * Wraps a list control declared in its XAML, handing it an observable collection of ChildListItem
 * entries and relaying that control's item selection outward. Callers fill ItemSource after
 * construction. The inner control holds the same collection object, so adds and removes reach it
 * without reassignment. A selection first runs the bound command with its parameter, then raises
 * ItemSelected.
 */
using System;
using System.Collections.ObjectModel;
using System.Windows.Input;
using LorleVo.BaseControls;
using LorleVo.Enums;
using LorleVo.Theme;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace LorleVo.Components
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ChildGridLineListComponent : BaseView
    {
        public ICommand SelectionChangedCommand
        {
            get { return (ICommand)GetValue(SelectionChangedCommandProperty); }
            set { SetValue(SelectionChangedCommandProperty, value); }
        }

        public object SelectionChangedCommandParameter
        {
            get { return GetValue(SelectionChangedCommandParameterProperty); }
            set { SetValue(SelectionChangedCommandParameterProperty, value); }
        }

        #region "Binding Properties"
        public static readonly BindableProperty SelectionChangedCommandProperty =
            BindableProperty.Create(nameof(SelectionChangedCommand), typeof(ICommand), typeof(ChildGridLineListComponent), default(ICommand), BindingMode.TwoWay);

        public static readonly BindableProperty SelectionChangedCommandParameterProperty =
            BindableProperty.Create(nameof(SelectionChangedCommandParameter), typeof(object), typeof(TextFieldComponent), default(object), BindingMode.TwoWay);
        #endregion

        public event EventHandler<ItemSelectionEventArgs> ItemSelected;
        /// <summary>
        /// Replacing this property after construction does not reach listItemControl, which keeps
        /// the collection assigned in the constructor, so change the contents of the existing
        /// collection instead.
        /// </summary>
        public ObservableCollection<ChildListItem> ItemSource { get; set; } = new ObservableCollection<ChildListItem>();

        public ChildGridLineListComponent()
        {
            InitializeComponent();
            listItemControl.ItemSource = ItemSource;
        }

        /// <summary>
        /// The command runs before the event, so subscribers see any state the command changed.
        /// Each step is skipped when its target is null.
        /// </summary>
        public void ItemSelection(object sender, ItemSelectionEventArgs args)
        {
            SelectionChangedCommand?.Execute(SelectionChangedCommandParameter);
            ItemSelected?.Invoke(sender, args);
        }
    }
}
