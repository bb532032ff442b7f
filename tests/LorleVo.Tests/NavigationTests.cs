/*
 * Covers the bottom navigation bar, the breadcrumb and the segmented control. Each test gives the
 * control items, a command and an event handler, taps an inner view, and then checks that the
 * selection, the colours, the command parameter and the event arguments agree. The bottom bar is
 * passed to Render before its cells are read. The breadcrumb and segmented control are read right
 * after their items are set.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using LorleVo.BaseControls;
using LorleVo.Enums;
using LorleVo.Models;
using LorleVo.Components;
using LorleVo.Components.BreadcrumbControl;
using LorleVo.Theme;
using Xamarin.Forms;
using Xunit;
using static LorleVo.Tests.Ui;

namespace LorleVo.Tests
{
    [Collection("Forms")]
    public class NavigationTests
    {
        /// <summary>
        /// Converts a theme entry into a Color so the expected text and icon colours follow the
        /// shared theme.
        /// </summary>
        static Color Theme(ThemeColorName key) => Color.FromHex(BaseControl.BaseTheme[key]);

        /// <summary>
        /// Builds count entries whose titles are long enough to be cut, such as "Destination
        /// number0", each with its own icon name.
        /// </summary>
        static List<BottomBarMenuModel> Menu(int count) =>
            Enumerable.Range(0, count).Select(i => new BottomBarMenuModel { Title = "Destination number" + i, Icon = "icon" + i + ".svg" }).ToList();

        [Fact]
        public void BottomNavigationBarDrawsItemsTapSelectsAndNotifies()
        {
            var items = Menu(5);
            items[1].Badge = "3";
            object commanded = null;
            CustomBottomMenuEventArgs clicked = null;
            // The same tap should reach both the command parameter and the NavigationItemClicked
            // event.
            var bar = new BottomNavigationBarComponent { Items = items, NavigationItemClickedCommand = new Command(p => commanded = p) };
            bar.NavigationItemClicked += (s, e) => clicked = e;
            Render(bar);

            // Each child of RootLayout is the grid of one cell.
            var cells = Part<Grid>(bar, "RootLayout").Children.Cast<Grid>().ToList();
            Assert.Equal(5, cells.Count);
            Assert.Equal(0, bar.SelectedIndex);
            Assert.Same(items[0], bar.SelectedItem);
            // Title reads the LabelComponent inside the StackLayout that is the first child of
            // cell i.
            LabelComponent Title(int i) => ((StackLayout)cells[i].Children[0]).Children.OfType<LabelComponent>().Single();
            Assert.Equal("Destination num", Title(0).Text); // five entries allow 15 characters
            // The badge sits next to the StackLayout in cell 1, so cell 0, which has no badge,
            // holds only the StackLayout.
            Assert.Equal(2, cells[1].Children.Count); // the badge
            Assert.Single(cells[0].Children);

            // The tap goes to the cell's StackLayout, not to the cell grid.
            Tap((StackLayout)cells[2].Children[0]);
            Assert.Equal(2, bar.SelectedIndex);
            Assert.Same(items[2], commanded);
            Assert.Same(items[2], clicked.Value);
            // The selected title takes the primary colour, while the others, icons included, fall
            // back to the hint colour.
            Assert.Equal(Theme(ThemeColorName.PrimaryColor), Title(2).TextColor);
            Assert.Equal(Theme(ThemeColorName.HintColor), Title(0).TextColor);
            Assert.Equal(Theme(ThemeColorName.HintColor), ((StackLayout)cells[0].Children[0]).Children.OfType<ColoredSvgCachedImage>().Single().ImageColor);

            // Six items still give only five cells. The titles are then kept whole and use
            // ellipsis overflow, instead of being cut to a fixed length.
            var crowded = new BottomNavigationBarComponent { Items = Menu(6) };
            Render(crowded);
            Assert.Equal(5, Part<Grid>(crowded, "RootLayout").Children.Count);
            var first = ((StackLayout)((Grid)Part<Grid>(crowded, "RootLayout").Children[0]).Children[0]).Children.OfType<LabelComponent>().Single();
            Assert.Equal("Destination number0", first.Text);
            Assert.Equal(TextOverflow.Ellipse, first.OverflowOptions);
        }

        [Fact]
        public void BreadcrumbStepsClampedIndexTicksAndTap()
        {
            object commanded = null;
            BreadcrumbEventArgs clicked = null;
            // SelectedIndex 9 is set before any items exist. Once three items arrive it is clamped
            // to the last index, 2.
            var crumbs = new BreadcrumbComponent { SelectedIndex = 9, TappedCommand = new Command(p => commanded = p) };
            crumbs.Clicked += (s, e) => clicked = (BreadcrumbEventArgs)e;
            crumbs.ItemsSource = new[] { "Cart", "Address", "Payment" }.Select(t => new BreadcrumbModel { Title = t }).ToList();

            var steps = Part<StackLayout>(crumbs, "BreadCrumbContainer").Children.Cast<StackLayout>().ToList();
            Assert.Equal(3, steps.Count);
            Assert.Equal(2, crumbs.SelectedIndex);
            // The two steps before the selected one each carry a tick image inside their grid.
            var ticks = steps.Take(2).Select(s => s.Children.OfType<Grid>().Single().Children.OfType<ColoredSvgCachedImage>().Single()).ToList();
            Assert.All(ticks, t => Assert.True(t.IsVisible));
            // Moving back to step 1 hides its own tick and keeps the tick on step 0.
            crumbs.SelectedIndex = 1;
            Assert.True(ticks[0].IsVisible);
            Assert.False(ticks[1].IsVisible);
            // The frame of the selected step takes the control's Color.
            Assert.Equal(crumbs.Color, steps[1].Children.OfType<Frame>().Single().BackgroundColor);

            // Tapping step 0 passes the index 0 both to TappedCommand and as
            // BreadcrumbEventArgs.Index.
            Tap(steps[0]);
            Assert.Equal(0, commanded);
            Assert.Equal(0, clicked.Index);
            // A negative index is clamped up to 0.
            crumbs.SelectedIndex = -3;
            Assert.Equal(0, crumbs.SelectedIndex);
        }

        [Fact]
        public void SegmentedControlDropsEmptySelectsFirstTapSelectsAndNotifies()
        {
            // The middle item has no text and no image. The control removes it from this same
            // collection, so items.Count drops to 2.
            var items = new ObservableCollection<SegmentItem> { new SegmentItem { Text = "Day" }, new SegmentItem(), new SegmentItem { Text = "Week" } };
            SegementedControlEventArgs clicked = null;
            object commanded = null;
            var canRun = true;
            // canExecute reads canRun, which lets the test block the command later.
            var control = new SegmentedControlComponent { ItemClickedCommand = new Command(p => commanded = p, p => canRun), ItemSource = items };
            control.ItemClicked += (s, e) => clicked = e;

            Assert.Equal(2, items.Count);
            Assert.Same(items[0], control.SelectedItem);
            // In the default mode each segment is a Label in parentGrid, and its background shows
            // whether it is selected.
            var labels = Part<Grid>(control, "parentGrid").Children.Cast<Label>().ToList();
            Assert.Equal(control.ActiveColor, labels[0].BackgroundColor);
            Assert.Equal(control.InactiveColor, labels[1].BackgroundColor);

            Tap(labels[1]);
            Assert.Same(items[1], control.SelectedItem);
            Assert.Equal(control.ActiveColor, labels[1].BackgroundColor);
            Assert.Same(items[1], commanded);
            Assert.Same(items[1], clicked.SegmentItem);

            commanded = null;
            // With CanExecute false the command is skipped, but ItemClicked still fires with the
            // tapped item.
            canRun = false;
            Tap(labels[0]);
            Assert.Null(commanded);
            Assert.Same(items[0], clicked.SegmentItem);

            // An item added later is drawn and can be selected.
            items.Add(new SegmentItem { Text = "Month" });
            // Selecting the new item redraws the grid with three labels. The empty item added next
            // is dropped, so the count stays 3.
            control.SelectedItem = items[2];
            labels = Part<Grid>(control, "parentGrid").Children.Cast<Label>().ToList();
            Assert.Equal(3, labels.Count);
            Assert.Equal(control.ActiveColor, labels[2].BackgroundColor);
            items.Add(new SegmentItem());
            Assert.Equal(3, Part<Grid>(control, "parentGrid").Children.Count);

            // In slider mode the selected segment's text takes InactiveColor and the others take
            // ActiveColor. With the first item selected, cells[0] is Inactive and cells[1] is
            // Active.
            var slider = new SegmentedControlComponent { DisplayMode = SegmentedControlDiplayMode.Slider, ItemSource = new ObservableCollection<SegmentItem> { new SegmentItem { Text = "A" }, new SegmentItem { Text = "B" } } };
            var cells = Part<Grid>(slider, "parentGrid").Children.Cast<AbsoluteLayout>().ToList();
            Assert.Equal(slider.InactiveColor, ((Label)cells[0].Children[1]).TextColor);
            Assert.Equal(slider.ActiveColor, ((Label)cells[1].Children[1]).TextColor);

            // A slider mixing a text and an image segment: either one can be picked.
            var mixed = new SegmentedControlComponent { DisplayMode = SegmentedControlDiplayMode.Slider, ItemSource = new ObservableCollection<SegmentItem> { new SegmentItem { Text = "A" }, new SegmentItem { ImageSource = "grid.svg" } } };
            // Each slider cell is an AbsoluteLayout whose second child is the segment's label or
            // image.
            var parts = Part<Grid>(mixed, "parentGrid").Children.Cast<AbsoluteLayout>().Select(c => c.Children[1]).ToList();
            Tap(parts[1]);
            // After the image segment is tapped, it shows the selected colouring and the text
            // segment is unselected; tapping the text turns this around.
            Assert.Equal(mixed.InactiveColor, ((ColoredSvgCachedImage)parts[1]).ImageColor);
            Assert.Equal(mixed.ActiveColor, ((Label)parts[0]).TextColor);
            Tap(parts[0]);
            Assert.Equal(mixed.ActiveColor, ((ColoredSvgCachedImage)parts[1]).ImageColor);

            // An empty source hides the control, and adding an item to that collection shows it
            // again.
            var empty = new SegmentedControlComponent { ItemSource = new ObservableCollection<SegmentItem>() };
            Assert.False(empty.IsVisible);
            empty.ItemSource.Add(new SegmentItem { Text = "A" });
            Assert.True(empty.IsVisible);
        }
    }
}
