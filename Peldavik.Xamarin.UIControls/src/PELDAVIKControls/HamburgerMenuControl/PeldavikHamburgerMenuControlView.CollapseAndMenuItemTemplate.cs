/*
 * Supports the hamburger menu view by toggling a collapse flag on its bound data model and by
 * building the template for each menu row. Row content (icon, caption, collapse icon and its
 * visibility) binds to each row's own item, while fonts, text color and separator styling bind to
 * properties of this view. Changing those view properties restyles every row at once. The toggle
 * method's signature matches a standard event handler, so it can be attached to an event directly.
 */
using System;
using Peldavik.Xamarin.UIControls.Behavior;
using Xamarin.Forms;
using Peldavik.Xamarin.UIControls.BaseControls;
using Peldavik.Xamarin.UIControls.ContentViewBase;
using Peldavik.Xamarin.UIControls.ContentViewBase.DataModels;
using FFImageLoading.Forms;
using FFImageLoading.Svg.Forms;

namespace Peldavik.Xamarin.UIControls.PELDAVIKControls.HamburgerMenuControl
{
    /// <summary>
    /// <see cref="PeldavikHamburgerMenuControlView"/> class is for the HamburgerMenuControl 
    /// view UI Design - provides a container-based design and view implementation for a hamburger menu.
    /// </summary>
    public partial class PeldavikHamburgerMenuControlView : BaseControlContentView
    {
        #region Public Methods

        #region InvokeOnItemCollapseRequest(object sender, EventArgs e)
        /// <summary>
        /// Invokes the on item collapse request.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
        public void InvokeOnItemCollapseRequest(object sender, EventArgs e)
        {

            // With no binding context the call does nothing, so nothing is toggled and no
            // exception is raised.
            if (BindingContext != null)
            {
                // The cast assumes the BindingContext is a PeldavikHamburgerMenuDataModel; any
                // other non-null context throws InvalidCastException here.
                var dataProvider = (Peldavik.Xamarin.UIControls.ContentViewBase.DataModels.PeldavikHamburgerMenuDataModel)BindingContext;
                // Each call inverts the flag, so two calls in a row restore the original value.
                dataProvider.IsCollapseRequired = !dataProvider.IsCollapseRequired;
            }
        }

        #endregion
        #endregion

        #region Private Methods

        #region CreateMenuItemTemplate()
        /// <summary>
        /// Creates the template of a menu row: icon, caption, collapse icon and separator line.
        /// </summary>
        /// <returns>The data template producing a <see cref="ViewCell"/> per menu item.</returns>
        private DataTemplate CreateMenuItemTemplate()
        {
            // The factory lambda runs each time a row is created, so every row gets its own grid
            // and controls. It captures this view, so the style bindings below all point at the
            // same control instance.
            return new DataTemplate(() =>
            {
                var itemGrid = new Grid
                {
                    HorizontalOptions = LayoutOptions.Fill,
                    VerticalOptions = LayoutOptions.Fill
                };
                // One star row fills the cell height. The three star columns split the width
                // 1:3:1, so a 250-unit-wide row gives 50 units to the icon, 150 to the caption and
                // 50 to the collapse icon.
                itemGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(1, GridUnitType.Star) });
                itemGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) });
                itemGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(3, GridUnitType.Star) });
                itemGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) });

                var imgSource = new SvgCachedImage
                {
                    StyleId = "imgSource",
                    Margin = new Thickness(10, 0, 0, 0),
                    Aspect = Aspect.AspectFit,
                    HorizontalOptions = LayoutOptions.Fill,
                    VerticalOptions = LayoutOptions.Fill
                };
                Grid.SetRow(imgSource, 0);
                Grid.SetColumn(imgSource, 0);
                // Bindings given only a path resolve against the row's binding context, which is
                // the menu item, so each row shows its own image.
                imgSource.SetBinding(CachedImage.SourceProperty, "ImageSource");
                itemGrid.Children.Add(imgSource);

                var menuItemLabel = new Label
                {
                    Margin = new Thickness(10, 0, 0, 0),
                    VerticalOptions = LayoutOptions.Center
                };
                Grid.SetRow(menuItemLabel, 0);
                Grid.SetColumn(menuItemLabel, 1);
                // These bindings use this view as their source rather than the item. The caption's
                // font, size and color therefore come from the control, while only the text comes
                // from the item.
                menuItemLabel.SetBinding(Label.FontAttributesProperty, new Binding("ControlMenuItemFontAttribute", source: this));
                menuItemLabel.SetBinding(Label.FontFamilyProperty, new Binding("ControlMenuItemFontFamily", source: this));
                menuItemLabel.SetBinding(Label.FontSizeProperty, new Binding("ControlMenuItemFontSize", source: this));
                menuItemLabel.SetBinding(Label.TextProperty, "MenuItem");
                menuItemLabel.SetBinding(Label.TextColorProperty, new Binding("ControlMenuItemTextColor", source: this));
                itemGrid.Children.Add(menuItemLabel);

                var collapseImgSource = new SvgCachedImage
                {
                    StyleId = "collapseImgSource",
                    Margin = new Thickness(10, 0, 10, 0),
                    Aspect = Aspect.AspectFit,
                    HorizontalOptions = LayoutOptions.Fill,
                    VerticalOptions = LayoutOptions.Fill
                };
                Grid.SetRow(collapseImgSource, 0);
                Grid.SetColumn(collapseImgSource, 2);
                // Visibility follows each item's own IsCollapseRequired value, so the collapse
                // icon can appear on some rows and be hidden on others.
                collapseImgSource.SetBinding(VisualElement.IsVisibleProperty, "IsCollapseRequired");
                collapseImgSource.SetBinding(CachedImage.SourceProperty, "CollapseImageSource");
                itemGrid.Children.Add(collapseImgSource);

                // End alignment keeps the line at the bottom of the row, with its height taken
                // from ControlSeparatorHeight.
                var separator = new PELDAVIKBoxView
                {
                    HorizontalOptions = LayoutOptions.FillAndExpand,
                    VerticalOptions = LayoutOptions.End
                };
                Grid.SetRow(separator, 0);
                Grid.SetColumn(separator, 0);
                // Spanning all three columns makes the line run the full row width instead of only
                // under the icon column.
                Grid.SetColumnSpan(separator, 3);
                separator.SetBinding(VisualElement.HeightRequestProperty, new Binding("ControlSeparatorHeight", source: this));
                separator.SetBinding(VisualElement.BackgroundColorProperty, new Binding("ControlSeparatorColor", source: this));
                itemGrid.Children.Add(separator);

                // The grid is wrapped in a ViewCell because the template must produce a cell for
                // each list item.
                return new ViewCell { View = itemGrid };
            });
        }

        #endregion
        #endregion
    }
}
