/*
 * Builds the visual template for each hamburger menu entry: every item becomes a ViewCell wrapping
 * a one-row, three-column grid holding an icon, a text label and a collapse indicator. Per-item
 * values bind to the cell's BindingContext, while font and text colour settings bind to the
 * control itself, so changing those control properties restyles every rendered entry. The collapse
 * image is registered under a name in a per-cell name scope so it can be found by that name later.
 */
using FFImageLoading.Forms;
using FFImageLoading.Svg.Forms;
using Xamarin.Forms;
using Xamarin.Forms.Internals;
using Xamarin.Forms.Xaml;

namespace Peldavik.Xamarin.UIControls.PELDAVIKControls.HamburgerMenuControl
{
    public partial class PeldavikHamburgerMenuControlView : ContentViewBase.BaseControlContentView
    {
        private DataTemplate CreateMenuItemTemplate()
        {
            // The factory lambda runs for each cell created, so each entry gets its own grid,
            // views and name scope instead of sharing instances.
            return new DataTemplate(() =>
            {
                var grid = new Grid
                {
                    Margin = new Thickness(0),
                    HorizontalOptions = LayoutOptions.Fill,
                    RowSpacing = 0,
                    VerticalOptions = LayoutOptions.Fill
                };
                grid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(1, GridUnitType.Star) });
                grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) });
                // Star widths of 1:3:1 split the row into fifths; on a 300-unit row the icon and
                // collapse columns get 60 each and the label gets 180.
                grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(3, GridUnitType.Star) });
                grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) });

                var menuImage = new SvgCachedImage
                {
                    Margin = new Thickness(10, 0, 0, 0),
                    Aspect = Aspect.AspectFit,
                    HorizontalOptions = LayoutOptions.Fill,
                    VerticalOptions = LayoutOptions.Fill
                };
                Grid.SetRow(menuImage, 0);
                Grid.SetColumn(menuImage, 0);
                // Bindings without a source resolve against the cell's BindingContext, so it needs
                // ImageSource, MenuItem, IsCollapseRequired and CollapseImageSource properties.
                menuImage.SetBinding(CachedImage.SourceProperty, new Binding("ImageSource"));
                grid.Children.Add(menuImage);

                var menuLabel = new Label
                {
                    Margin = new Thickness(10, 0, 0, 0),
                    VerticalOptions = LayoutOptions.Center
                };
                Grid.SetRow(menuLabel, 0);
                Grid.SetColumn(menuLabel, 1);
                // Using source: this reads these values from the control rather than from the menu
                // item.
                menuLabel.SetBinding(Label.FontAttributesProperty, new Binding("ControlMenuItemFontAttribute", source: this));
                menuLabel.SetBinding(Label.FontFamilyProperty, new Binding("ControlMenuItemFontFamily", source: this));
                menuLabel.SetBinding(Label.FontSizeProperty, new Binding("ControlMenuItemFontSize", source: this));
                menuLabel.SetBinding(Label.TextProperty, new Binding("MenuItem"));
                menuLabel.SetBinding(Label.TextColorProperty, new Binding("ControlMenuItemTextColor", source: this));
                grid.Children.Add(menuLabel);

                var collapseImage = new SvgCachedImage
                {
                    StyleId = "collapseImgSource",
                    Margin = new Thickness(10, 0, 10, 0),
                    Aspect = Aspect.AspectFit,
                    HorizontalOptions = LayoutOptions.Fill,
                    VerticalOptions = LayoutOptions.Fill
                };
                Grid.SetRow(collapseImage, 0);
                Grid.SetColumn(collapseImage, 2);
                collapseImage.SetBinding(VisualElement.IsVisibleProperty, new Binding("IsCollapseRequired"));
                collapseImage.SetBinding(CachedImage.SourceProperty, new Binding("CollapseImageSource"));
                grid.Children.Add(collapseImage);

                var cell = new ViewCell { View = grid };
                // A fresh scope per cell keeps the name unique within that cell, since every cell
                // registers the same name.
                var nameScope = new NameScope();
                NameScope.SetNameScope(cell, nameScope);
                ((INameScope)nameScope).RegisterName("collapseImgSource", collapseImage);
                return cell;
            });
        }
    }
}
