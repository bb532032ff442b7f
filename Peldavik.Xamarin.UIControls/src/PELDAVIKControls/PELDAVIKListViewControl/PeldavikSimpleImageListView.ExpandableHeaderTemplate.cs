/*
 * Builds the row template for expandable list headers, where each row is a ViewCell wrapping a
 * styled Frame around a horizontal strip of a leading SVG image, a label and a trailing SVG image.
 * Height, margin, padding, background and the tap command are bound to this control's own
 * properties, while the tap parameter is the row's own item. Styles come from FindStyle, which
 * looks in the control's resources before the application's.
 */
using FFImageLoading.Svg.Forms;
using Peldavik.Xamarin.UIControls.PELDAVIKControls.PELDAVIKListViewControl.SwipeFeature;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Peldavik.Xamarin.UIControls.PELDAVIKControls.PELDAVIKListViewControl
{
    public partial class PeldavikSimpleImageListView : ContentViewBase.BaseControlContentView
    {
        private DataTemplate CreateExpandableHeaderTemplate()
        {
            // The factory runs once for each created cell, so every row gets its own views; each
            // source: this binding points the row at this control, not at the row's item.
            return new DataTemplate(() =>
            {
                var headerFrame = new Frame
                {
                    Style = FindStyle("ExpandableFrameStyle")
                };
                headerFrame.SetBinding(VisualElement.HeightRequestProperty, new Binding("ControlRowHeight", source: this));

                var headerLayout = new StackLayout
                {
                    Orientation = StackOrientation.Horizontal,
                    HorizontalOptions = LayoutOptions.FillAndExpand,
                    VerticalOptions = LayoutOptions.CenterAndExpand
                };
                // The inner layout repeats the frame's ControlRowHeight binding, so both follow
                // any change to that property.
                headerLayout.SetBinding(VisualElement.HeightRequestProperty, new Binding("ControlRowHeight", source: this));
                headerLayout.SetBinding(View.MarginProperty, new Binding("ExpandableItemMargin", source: this));
                headerLayout.SetBinding(global::Xamarin.Forms.Layout.PaddingProperty, new Binding("ExpandableItemPadding", source: this));
                headerLayout.SetBinding(VisualElement.BackgroundColorProperty, new Binding("ExpandableItemBackgroundColor", source: this));

                var headerTap = new TapGestureRecognizer();
                headerTap.SetBinding(TapGestureRecognizer.CommandProperty, new Binding("ExpandableImageTappedCommand", source: this));
                // With no source, "." binds to the cell's binding context, so the command receives
                // the row's item itself.
                headerTap.SetBinding(TapGestureRecognizer.CommandParameterProperty, new Binding("."));
                headerLayout.GestureRecognizers.Add(headerTap);

                // No bindings are set on the images or the label here; each gets only a StyleId
                // and a looked-up style.
                var cornerImage = new SvgCachedImage
                {
                    StyleId = "ExpandableHeaderCornerImage",
                    Style = FindStyle("ExpandableListCornerImageStyle")
                };
                headerLayout.Children.Add(cornerImage);

                var headerLabel = new Label
                {
                    StyleId = "ExpandableHeaderLabel",
                    Style = FindStyle("ExpandableHeaderLabelStyle")
                };
                headerLayout.Children.Add(headerLabel);

                var endCornerImage = new SvgCachedImage
                {
                    StyleId = "ExpandableHeaderEndCornerImage",
                    Style = FindStyle("ExpandableListEndCornerImageStyle")
                };
                headerLayout.Children.Add(endCornerImage);

                headerFrame.Content = headerLayout;

                return new ViewCell { View = headerFrame };
            });
        }

        private Style FindStyle(string key)
        {
            // If the control's resources hold the key but the value isn't a Style, "as" yields
            // null and the application resources are not checked.
            if (Resources != null && Resources.TryGetValue(key, out var value))
                return value as Style;
            if (Application.Current != null && Application.Current.Resources.TryGetValue(key, out value))
                return value as Style;
            // Returns null when neither dictionary has the key, which leaves the view with no
            // style.
            return null;
        }
    }
}
