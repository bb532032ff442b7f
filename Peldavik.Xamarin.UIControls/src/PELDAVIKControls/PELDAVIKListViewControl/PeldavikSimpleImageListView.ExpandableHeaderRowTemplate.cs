/*
 * Builds the row template for the list control: each row is a ViewCell whose outer vertical stack
 * holds an inner stack, which holds a styled frame whose horizontal row shows an SVG image, a
 * label and a second SVG image, both clipped to circles. Margin, padding, background colour, row
 * height and the tap command are bound to properties of the control itself, while the tap's
 * command parameter comes from the row's own item. Styles are fetched by key from the application
 * resources when each row is built.
 */
using Xamarin.Forms;

namespace Peldavik.Xamarin.UIControls.PELDAVIKControls.PELDAVIKListViewControl
{
    public partial class PeldavikSimpleImageListView : ContentViewBase.BaseControlContentView
    {
        /// <summary>
        /// Loads the control data template.
        /// </summary>
        /// <returns>The control data template.</returns>
        protected override DataTemplate LoadDataTemplate()
        {
            // The factory lambda runs for each cell the list creates, so every row gets its own
            // views, while bindings with source: this tie all rows to the same control instance.
            return new DataTemplate(() =>
            {
                #region "FieldDefinitions"

                var viewCell = new ViewCell();

                var parentStackLayout = new StackLayout()
                {
                    BackgroundColor = Color.White,
                    HorizontalOptions = LayoutOptions.FillAndExpand,
                    Orientation = StackOrientation.Vertical,
                    VerticalOptions = LayoutOptions.FillAndExpand
                };

                #region "expandable frame holder"

                // The key must exist in the application resources and hold a Style, since the cast
                // is applied whenever a row is inflated.
                var parentFrame = new Frame()
                {
                    Style = (Style) Application.Current.Resources["ExpandableFrameStyle"]
                };

                var flexiLayout2 = new StackLayout()
                {
                    Orientation = StackOrientation.Horizontal
                };

                // These values are read from the control rather than the item, so changing them
                // restyles every header row at once.
                flexiLayout2.SetBinding(View.MarginProperty, new Binding("ExpandableItemMargin", source: this));

                flexiLayout2.SetBinding(Layout.PaddingProperty, new Binding("ExpandableItemPadding", source: this));

                flexiLayout2.SetBinding(VisualElement.BackgroundColorProperty,
                    new Binding("ExpandableItemBackgroundColor", source: this));

                // create an tap gesture recognizer
                TapGestureRecognizer tapGesture = new TapGestureRecognizer();

                tapGesture.SetBinding(TapGestureRecognizer.CommandProperty, new Binding("ExpandableImageTappedCommand", source: this));

                // With no source given, "." resolves against the cell's binding context, so the
                // command receives the tapped row's list item.
                tapGesture.SetBinding(TapGestureRecognizer.CommandParameterProperty,
                    new Binding("."));

                // The recognizer sits on the whole horizontal row, so a tap on either image or the
                // label fires the same command.
                flexiLayout2.GestureRecognizers.Add(tapGesture);

                var cornerImage = new FFImageLoading.Svg.Forms.SvgCachedImage
                {
                    StyleId = "ExpandableHeaderCornerImage",
                    Style = (Style) Application.Current.Resources["ExpandableListCornerImageStyle"],
                    Transformations = {new FFImageLoading.Transformations.CircleTransformation() }                
                };

                // Add the image to the StackLayout
                flexiLayout2.Children.Add(cornerImage);

                var label = new Label()
                {
                    StyleId = "ExpandableHeaderLabel",
                    Style = (Style) Application.Current.Resources["ExpandableHeaderLabelStyle"]
                };

                // Add the label to the StackLayout
                flexiLayout2.Children.Add(label);

                var endCornerImage = new FFImageLoading.Svg.Forms.SvgCachedImage
                {
                    StyleId = "ExpandableHeaderEndCornerImage",
                    Style = (Style) Application.Current.Resources["ExpandableListEndCornerImageStyle"],
                    Transformations = {new FFImageLoading.Transformations.CircleTransformation() }
                };

                // Add the image to the StackLayout
                flexiLayout2.Children.Add(endCornerImage);

                //add the flex layout object to the frame object
                parentFrame.Content = flexiLayout2;

                #endregion

                var childStackLayout = new StackLayout();
                childStackLayout.VerticalOptions = LayoutOptions.FillAndExpand;

                #endregion
                
                #region "InstanceVariableSetup"

                // The outer stack and the frame both bind HeightRequest to ControlRowHeight, so
                // the frame's requested height matches the row's.
                parentStackLayout.SetBinding(View.HeightRequestProperty, new Binding("ControlRowHeight", source: this));

                // The row width follows simpleListView's Width, so each row is sized to the list.
                parentStackLayout.SetBinding(View.WidthRequestProperty, new Binding("Width", source: simpleListView));

                parentStackLayout.VerticalOptions = LayoutOptions.FillAndExpand;

                parentFrame.SetBinding(View.HeightRequestProperty, new Binding("ControlRowHeight", source: this));

                #endregion
                
                #region "MainLayoutCreation"

                // Nesting order is frame inside the inner stack inside the outer stack, which
                // becomes the cell's View.
                childStackLayout.Children.Add(parentFrame);

                parentStackLayout.Children.Add(childStackLayout);

                viewCell.View = parentStackLayout;

                #endregion

                return viewCell;
            });
        }
    }
}
