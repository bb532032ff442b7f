/*
 * Tests the simple image list through the PeldavikListView it wraps. It covers which cell type
 * each ControlType yields, what a bound row shows, and how row taps, swipe actions, group header
 * taps and pull-to-refresh reach the supplied commands. Row builds a cell the way the list would,
 * resolving template selectors per item. Views flattens a cell's logical tree so tests can find
 * labels and images without knowing the layout. The grouped test sets everything from XAML bound
 * to a plain view model.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;
using FFImageLoading.Forms;
using FFImageLoading.Transformations;
using Peldavik.Xamarin.UIControls.Interfaces;
using Peldavik.Xamarin.UIControls.Interfaces.ListViewControl;
using Peldavik.Xamarin.UIControls.Models;
using Peldavik.Xamarin.UIControls.PELDAVIKControls.PELDAVIKListViewControl;
using Peldavik.Xamarin.UIControls.PELDAVIKControls.PELDAVIKListViewControl.SwipeFeature;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Xunit;
using static UIControls.Tests.Gestures;

namespace UIControls.Tests
{
    [Collection("Forms")]
    public class SimpleImageListTests
    {
        /// <summary>
        /// Row data for every cell style; both options default to visible, and the swipe test taps
        /// two option buttons.
        /// </summary>
        class Item : ISwipePeldavikListView
        {
            public string ImageUrl { get; set; } = "a.svg";
            public string Title { get; set; }
            public string ShortName { get; set; }
            public string Description { get; set; }
            public bool Option1Visible { get; set; } = true;
            public bool Option2Visible { get; set; } = true;
        }

        static readonly Item[] Items = { new Item { Title = "Anna", Description = "first" }, new Item { Title = "Ben", Description = "second" } };

        /// <summary>
        /// Templates are read at call time, so a cell built after ControlType changes uses the new
        /// type; a DataTemplateSelector is asked for this item's template, and header picks the
        /// group header template instead.
        /// </summary>
        static Cell Row(PeldavikListView list, object item, bool header = false)
        {
            var template = header ? list.GroupHeaderTemplate : list.ItemTemplate;
            if (template is DataTemplateSelector selector)
                template = selector.SelectTemplate(item, list);
            var cell = (Cell)template.CreateContent();
            cell.BindingContext = item;
            return cell;
        }

        /// <summary>
        /// Depth-first list of every View below root, each parent before its own descendants,
        /// walked through logical children.
        /// </summary>
        static List<View> Views(Element root) =>
            ((IElementController)root).LogicalChildren.OfType<View>().SelectMany(v => new[] { v }.Concat(Views(v))).ToList();

        [Fact]
        public void RowsComeFromTheItemsSourceInTheChosenCellTypeAndATapRunsTheCommand()
        {
            var tapped = new List<object>();
            // No ControlType is set, so the first row shows the default circle style with a
            // CircleTransformation on its image.
            var control = new PeldavikSimpleImageListView { ControlItemSource = Items, ControlItemTappedCommand = new Command(tapped.Add) };
            var list = control.FindByName<PeldavikListView>("simpleListView");
            Assert.Same(Items, list.ItemsSource);

            var circle = Views(((ViewCell)Row(list, Items[0])).View);
            Assert.Equal(new[] { "Anna", "first" }, circle.OfType<Label>().Select(l => l.Text));
            Assert.IsType<CircleTransformation>(circle.OfType<CachedImage>().Single().Transformations.Single());

            control.ControlType = PeldavikListViewTypeEnum.SquareImageCell;
            var corner = Views(((ViewCell)Row(list, Items[1])).View);
            Assert.Equal("Ben", corner.OfType<Label>().First().Text);
            Assert.Empty(corner.OfType<CachedImage>().Single().Transformations);

            // Row index 1 passes Items[1] itself to ControlItemTappedCommand.
            list.NotifyRowTapped(1, null);
            Assert.Equal(new object[] { Items[1] }, tapped);
        }

        [Fact]
        public void SwipeRowOpensItsOptionsAndTheyRunTheirCommandsWithTheItem()
        {
            var ran = new List<string>();
            var control = new PeldavikSimpleImageListView
            {
                ControlItemSource = Items,
                ControlType = PeldavikListViewTypeEnum.SwipeCircleImageCell,
                SwipePrimaryButtonClickedCommand = new Command<Item>(i => ran.Add("primary " + i.Title)),
                SwipeSecondaryButtonClickedCommand = new Command<Item>(i => ran.Add("secondary " + i.Title))
            };
            var cell = (SideActionBarCell)Row(control.FindByName<PeldavikListView>("simpleListView"), Items[0]);

            // A 200-unit pan to the left opens the row; the same distance to the right closes it
            // again.
            Pan(cell.Content, -200, 0);
            Assert.Equal(ScrollState.Opened, cell.State);
            // The option buttons sit in a StackLayout that is the first child of the cell's grid,
            // primary first, and each runs its command with the row's bound item.
            var options = (StackLayout)((Grid)cell.View).Children[0];
            Tap(options.Children[0]);
            Tap(options.Children[1]);
            Pan(cell.Content, 200, 0);

            Assert.Equal(ScrollState.Closed, cell.State);
            Assert.Equal(new[] { "primary Anna", "secondary Anna" }, ran);
        }

        /// <summary>
        /// Plain view model for the XAML bindings; it raises no change notifications, so each value
        /// is read when bound.
        /// </summary>
        class ViewModel
        {
            public object[] Groups { get; set; }
            public ICommand Expand { get; set; }
            public ICommand Refresh { get; set; }
            public bool CanRefresh { get; set; } = true;
            public bool ShowArrow { get; set; }
            public Color ImageBackground { get; set; } = Color.Pink;
        }

        [Fact]
        public void GroupedListOfAChosenTypeOpensFromXamlAndItsHeaderTapAndRefreshRunTheViewModelsCommands()
        {
            // One group whose header item is Items[0] and whose children are both items.
            var group = new HierarchicalData(Items[0], Items.Cast<IPeldavikListView>(), arrowImageUrl: "arrow.svg");
            object expanded = null;
            var refreshed = false;
            var model = new ViewModel { Groups = new[] { group }, Expand = new Command(p => expanded = p), Refresh = new Command(() => refreshed = true) };
            var page = new ContentPage { BindingContext = model }.LoadFromXaml(@"
<ContentPage xmlns=""http://xamarin.com/schemas/2014/forms""
             xmlns:list=""clr-namespace:Peldavik.Xamarin.UIControls.PELDAVIKControls.PELDAVIKListViewControl;assembly=Peldavik.Xamarin.UIControls"">
    <list:PeldavikSimpleImageListView ControlType=""SquareImageCell"" ControlIsGroupingEnabled=""True""
        ControlItemSource=""{Binding Groups}"" ExpandableImageTappedCommand=""{Binding Expand}""
        ControlRefreshCommand=""{Binding Refresh}"" ControlIsPullToRefreshEnabled=""{Binding CanRefresh}""
        ExpandableIsEndCornerImageVisible=""{Binding ShowArrow}"" ControlItemCornerImageBackgroundColor=""{Binding ImageBackground}"" />
</ContentPage>");
            var control = (PeldavikSimpleImageListView)page.Content;
            var list = control.FindByName<PeldavikListView>("simpleListView");
            var header = Views(((ViewCell)Row(list, group, header: true)).View);

            Assert.Equal("Anna", header.OfType<Label>().Single().Text);
            // ShowArrow is false, so the end corner arrow image is hidden even though the group
            // has an arrow URL.
            Assert.False(header.OfType<CachedImage>().Single(i => i.StyleId == "ExpandableHeaderEndCornerImage").IsVisible);
            // The header's single StackLayout takes the tap, and the expand command receives the
            // whole group as its parameter.
            Tap(header.OfType<StackLayout>().Single());
            Assert.Same(group, expanded);
            var squareImage = Views(((ViewCell)Row(list, Items[1])).View).OfType<CachedImage>().Single();
            // Square cells use no image transformation and take their background from
            // ControlItemCornerImageBackgroundColor, Pink here.
            Assert.Equal((0, Color.Pink), (squareImage.Transformations.Count, squareImage.BackgroundColor));

            control.ControlType = PeldavikListViewTypeEnum.SwipeCircleImageCell;
            Assert.IsType<SideActionBarCell>(Row(list, Items[1]));

            Assert.True(list.IsPullToRefreshEnabled);
            // BeginRefresh runs the bound refresh command and leaves ControlIsRefreshing true;
            // nothing in this test ends the refresh.
            list.BeginRefresh();
            Assert.True(refreshed);
            Assert.True(control.ControlIsRefreshing);
        }
    }
}
