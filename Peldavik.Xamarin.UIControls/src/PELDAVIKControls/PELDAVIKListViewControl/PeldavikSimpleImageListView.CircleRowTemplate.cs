/*
 * Builds the rows of a list control that shows a circular image beside a header and a description.
 * The constructor does two things to the inner ListView. It watches for a new empty-state layout
 * and binds that layout's background. It also installs a factory that the list calls to create
 * each row cell. Each cell is a Frame holding a two-by-two Grid. The row height, margin, padding
 * and background come from bindings to this control's own properties, so every row follows them.
 */
using Peldavik.Xamarin.UIControls.PELDAVIKControls.PELDAVIKListViewControl.SwipeFeature;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Internals;
using Xamarin.Forms.Xaml;

namespace Peldavik.Xamarin.UIControls.PELDAVIKControls.PELDAVIKListViewControl
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class PeldavikSimpleImageListView : ContentViewBase.BaseControlContentView
    {
        public PeldavikSimpleImageListView()
        {
            InitializeComponent();

            // Only a replaced EmptyLayout is handled, and only when it is a Layout<View>; any
            // other view is left unbound. The binding has no Source, so the path resolves against
            // the layout's binding context.
            ListView.PropertyChanged += (sender, e) =>
            {
                if (e.PropertyName == PeldavikListView.EmptyLayoutProperty.PropertyName)
                {
                    if (ListView.EmptyLayout is Layout<View>)
                    {
                        ListView.EmptyLayout.SetBinding(BackgroundColorProperty, nameof(BackgroundColor));
                    }
                }
            };

            // A new cell and view tree is built on each call, so rows share nothing except their
            // bindings to this control.
            ListView.LoadDataTemplate = () =>
            {
                ViewCell item = new ViewCell();
                // Each cell gets its own NameScope so the same three names can be registered in
                // every row without clashing.
                NameScope nameScope = new NameScope();
                NameScope.SetNameScope(item, nameScope);
                StackLayout rootStack = new StackLayout();
                Frame mainFrame = new Frame
                {
                    Style = (Style)Resources["FrameStyle"]
                };
                // Source = this ties the height to this control rather than to the row's item, so
                // changing ControlRowHeight resizes every row.
                mainFrame.SetBinding(HeightRequestProperty, new Binding
                {
                    Source = this,
                    Path = "ControlRowHeight"
                });
                Grid grid = new Grid { ColumnSpacing = 5 };
                grid.SetBinding(Grid.MarginProperty, new Binding
                {
                    Source = this,
                    Path = "ControlItemMargin"
                });
                grid.SetBinding(Grid.PaddingProperty, new Binding
                {
                    Source = this,
                    Path = "ControlItemPadding"
                });
                grid.SetBinding(Grid.BackgroundColorProperty, new Binding
                {
                    Source = this,
                    Path = "ControlItemBackgroundColor"
                });
                // Column 0 is sized to the image and column 1 takes the remaining width. Row 0
                // fits the header and row 1 takes the rest for the description.
                grid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
                grid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(1, GridUnitType.Star) });
                grid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
                grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) });
                var imageCorner = new FFImageLoading.Svg.Forms.SvgCachedImage
                {
                    StyleId = "imageCorner",
                    Style = (Style)Resources["CornerImageStyle"]
                };
                ((INameScope)nameScope).RegisterName("imageCorner", imageCorner);
                imageCorner.Transformations.Add(new FFImageLoading.Transformations.CircleTransformation());
                // The image spans both rows and stays in the default column 0, so it sits beside
                // both labels.
                imageCorner.SetValue(Grid.RowSpanProperty, 2);
                Label textLabel = new Label
                {
                    StyleId = "HeaderLabel",
                    Style = (Style)Resources["HeaderLabelStyle"]
                };
                ((INameScope)nameScope).RegisterName("HeaderLabel", textLabel);
                // The header keeps the default row 0 and moves to column 1, directly above the
                // description.
                textLabel.SetValue(Grid.ColumnProperty, 1);
                Label subTextLabel = new Label
                {
                    StyleId = "DescriptionLabel",
                    Style = (Style)Resources["DescriptionLabelStyle"]
                };
                ((INameScope)nameScope).RegisterName("DescriptionLabel", subTextLabel);
                subTextLabel.SetValue(Grid.RowProperty, 1);
                subTextLabel.SetValue(Grid.ColumnProperty, 1);

                grid.Children.Add(imageCorner);
                grid.Children.Add(textLabel);
                grid.Children.Add(subTextLabel);

                mainFrame.Content = grid;

                rootStack.Children.Add(mainFrame);
                item.View = rootStack;
                return item;
            };
        }

        /// <summary>
        /// Gives a row item's shape: a header text, a description text and an image URL.
        /// </summary>
        public interface IImageTextItem
        {
            string Header { get; set; }
            string Description { get; set; }
            string ImageUrl { get; set; }
        }
    }
}
