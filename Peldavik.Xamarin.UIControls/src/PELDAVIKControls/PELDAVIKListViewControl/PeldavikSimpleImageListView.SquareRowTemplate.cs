/*
 * Builds, in code, the cell used for each row of the list: a frame holding a two-row, two-column
 * grid with a corner image on the left and header and description labels stacked on the right. Row
 * height, margin, padding and background come from bindings to this control. Each part's style is
 * looked up by key through FindResourceStyle, which searches this control and its ancestors before
 * the application resources.
 */
using FFImageLoading.Svg.Forms;
using FFImageLoading.Transformations;
using Peldavik.UI.Utilities;
using Peldavik.Xamarin.UIControls.ContentViewBase;
using Peldavik.Xamarin.UIControls.PELDAVIKControls.PELDAVIKListViewControl.SwipeFeature;
using Xamarin.Forms;
using Xamarin.Forms.Internals;
using Xamarin.Forms.PlatformConfiguration;
using Xamarin.Forms.Xaml;
using Peldavik.Xamarin.UIControls.Helpers;

namespace Peldavik.Xamarin.UIControls.PELDAVIKControls.PELDAVIKListViewControl
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class PeldavikSimpleImageListView : BaseControlContentView
    {
        /// <summary>
        /// Each cell gets its own NameScope, so the three names are registered once per row and can
        /// be looked up by name inside that row.
        /// </summary>
        private object LoadDataTemplate()
        {
            var cell = new ViewCell();
            var scope = new NameScope();
            NameScope.SetNameScope(cell, scope);

            var frame = new Frame
            {
                Style = FindResourceStyle("FrameStyle")
            };
            // The binding source is this control, not the row's item, so every row follows the
            // control's ControlRowHeight rather than the item data.
            frame.SetBinding(VisualElement.HeightRequestProperty, new Binding("ControlRowHeight", source: this));

            var grid = new Grid
            {
                ColumnSpacing = 5d
            };
            grid.SetBinding(View.MarginProperty, new Binding("ControlItemMargin", source: this));
            grid.SetBinding(Layout.PaddingProperty, new Binding("ControlItemPadding", source: this));
            grid.SetBinding(VisualElement.BackgroundColorProperty, new Binding("ControlItemBackgroundColor", source: this));
            // Row 0 sizes to the header and row 1 takes the remaining height; column 0 sizes to
            // the image and column 1 takes the remaining width.
            grid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            grid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Star });
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });

            var imageCorner = new SvgCachedImage
            {
                StyleId = "imageCorner",
                Style = FindResourceStyle("CornerImageStyle")
            };
            scope.RegisterName("imageCorner", imageCorner);
            // Spanning both rows keeps the image beside the header and the description at once.
            Grid.SetRowSpan(imageCorner, 2);
            grid.Children.Add(imageCorner);

            var headerLabel = new Label
            {
                StyleId = "HeaderLabel",
                Style = FindResourceStyle("HeaderLabelStyle")
            };
            scope.RegisterName("HeaderLabel", headerLabel);
            Grid.SetColumn(headerLabel, 1);
            grid.Children.Add(headerLabel);

            var descriptionLabel = new Label
            {
                StyleId = "DescriptionLabel",
                Style = FindResourceStyle("DescriptionLabelStyle")
            };
            scope.RegisterName("DescriptionLabel", descriptionLabel);
            Grid.SetRow(descriptionLabel, 1);
            Grid.SetColumn(descriptionLabel, 1);
            grid.Children.Add(descriptionLabel);

            frame.Content = grid;
            cell.View = frame;
            return cell;
        }

        private Style FindResourceStyle(string key)
        {
            Element element = this;
            // Walks up from this control through its parents; the nearest element that defines the
            // key wins, so a page-level entry overrides an application-level one.
            while (element != null)
            {
                if (element is VisualElement visual && visual.Resources != null && visual.Resources.TryGetValue(key, out var value))
                {
                    // If the entry under the key is not a Style, the search stops here and returns
                    // null instead of continuing upward.
                    return value as Style;
                }
                element = element.Parent;
            }

            if (Application.Current != null && Application.Current.Resources != null && Application.Current.Resources.TryGetValue(key, out var appValue))
            {
                return appValue as Style;
            }

            // Reached when no level defines the key, leaving the view without an explicit style.
            return null;
        }
    }
}
