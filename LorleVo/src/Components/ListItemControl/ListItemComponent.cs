/*
 * Lays out one row in code as a three-column Grid. Each child is bound to this view's own
 * properties, so later changes flow through the bindings without OnPropertyChanged, and an icon
 * with no source is hidden. Taps are caught on the grid, so the padding counts as part of the row.
 */
using System;
using LorleVo.BaseControls;
using Xamarin.Forms;

namespace LorleVo.Components.ListItemControl
{
    /// <summary>
    /// One row: leading icon, text, trailing icon. A tap raises ItemClicked with this row.
    /// </summary>
    public class ListItemComponent : BaseView
    {
        public static readonly BindableProperty PrimaryTextProperty = BindableProperty.Create(nameof(PrimaryText), typeof(string), typeof(ListItemComponent), string.Empty);
        public static readonly BindableProperty LeadingIconSourceProperty = BindableProperty.Create(nameof(LeadingIconSource), typeof(string), typeof(ListItemComponent), null);
        public static readonly BindableProperty TrailingIconSourceProperty = BindableProperty.Create(nameof(TrailingIconSource), typeof(string), typeof(ListItemComponent), null);
        public static readonly BindableProperty TextColorProperty = BindableProperty.Create(nameof(TextColor), typeof(Color), typeof(ListItemComponent), Color.Default);

        public string PrimaryText { get => (string)GetValue(PrimaryTextProperty); set => SetValue(PrimaryTextProperty, value); }
        public string LeadingIconSource { get => (string)GetValue(LeadingIconSourceProperty); set => SetValue(LeadingIconSourceProperty, value); }
        public string TrailingIconSource { get => (string)GetValue(TrailingIconSourceProperty); set => SetValue(TrailingIconSourceProperty, value); }
        public Color TextColor { get => (Color)GetValue(TextColorProperty); set => SetValue(TextColorProperty, value); }

        public event EventHandler<ItemSelectionEventArgs> ItemClicked;

        public ListItemComponent()
        {
            // Icons are fixed at 24 by 24; the 16-unit right margin separates the leading icon
            // from the text.
            var leading = new ColoredSvgCachedImage { WidthRequest = 24, HeightRequest = 24, Margin = new Thickness(0, 0, 16, 0) };
            var label = new Label { VerticalTextAlignment = TextAlignment.Center, FontSize = 16 };
            var trailing = new ColoredSvgCachedImage { WidthRequest = 24, HeightRequest = 24 };
            leading.SetBinding(Image.SourceProperty, new Binding(nameof(LeadingIconSource), source: this));
            // HasText turns a null or empty source into IsVisible false, which hides the icon
            // together with its margin.
            leading.SetBinding(IsVisibleProperty, new Binding(nameof(LeadingIconSource), source: this, converter: HasText));
            label.SetBinding(Label.TextProperty, new Binding(nameof(PrimaryText), source: this));
            label.SetBinding(Label.TextColorProperty, new Binding(nameof(TextColor), source: this));
            trailing.SetBinding(Image.SourceProperty, new Binding(nameof(TrailingIconSource), source: this));
            trailing.SetBinding(IsVisibleProperty, new Binding(nameof(TrailingIconSource), source: this, converter: HasText));

            // The columns are Auto, star and Auto, so the text takes whatever width the icons
            // leave. Padding (16, 12) means 16 left and right and 12 top and bottom.
            var grid = new Grid { Padding = new Thickness(16, 12), ColumnDefinitions = { new ColumnDefinition { Width = GridLength.Auto }, new ColumnDefinition(), new ColumnDefinition { Width = GridLength.Auto } } };
            grid.Children.Add(leading, 0, 0);
            grid.Children.Add(label, 1, 0);
            grid.Children.Add(trailing, 2, 0);
            var tap = new TapGestureRecognizer();
            // The args are built at tap time, so SelectedItemText is the current PrimaryText.
            // ExpandableListItemComponent re-raises them unchanged.
            tap.Tapped += (sender, e) => ItemClicked?.Invoke(this, new ItemSelectionEventArgs { SelectedItemText = PrimaryText, SelectedItem = this });
            grid.GestureRecognizers.Add(tap);
            Content = grid;
        }

        /// <summary>
        /// One stateless converter is shared by every row and by both icon bindings.
        /// </summary>
        static readonly IValueConverter HasText = new FuncValueConverter(value => !string.IsNullOrEmpty(value as string));

        class FuncValueConverter : IValueConverter
        {
            readonly Func<object, object> convert;

            public FuncValueConverter(Func<object, object> convert) => this.convert = convert;

            /// <summary>
            /// Ignores targetType, parameter and culture and returns the wrapped function's result.
            /// </summary>
            public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture) => convert(value);

            /// <summary>
            /// These bindings run one way, from this view to its children, so ConvertBack is never
            /// reached.
            /// </summary>
            public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture) => throw new NotSupportedException();
        }
    }
}
