/*
 * Tests the navigation drawer, the plain and grid-line list components, and the templated list
 * view. Components are built in code, inner parts are found by x:Name, and a row tap fires the tap
 * recognizers on the row's Content. The drawer test follows how menu items become rows and how
 * selection moves from a row to a sub-row. The list tests check that ItemSelected is raised and
 * the command runs. The list view test switches TemplateType and builds one cell for a Row to
 * check its bindings.
 */
using System.Collections.ObjectModel;
using System.Linq;
using LorleVo.Enums;
using LorleVo.Components;
using LorleVo.Components.DividerControl;
using LorleVo.Components.ListItemControl;
using LorleVo.Components.ListViewControl;
using LorleVo.Components.NavigationDrawerControl;
using LorleVo.Theme;
using Xamarin.Forms;
using Xunit;
using static LorleVo.Tests.Ui;

namespace LorleVo.Tests
{
    [Collection("Forms")]
    public class ListTests
    {
        /// <summary>
        /// A plain model whose property names the templates bind to. It raises no change
        /// notifications, so values must be set before a cell's BindingContext is assigned.
        /// </summary>
        public class Row
        {
            public string Title { get; set; }
            public string SubTitle { get; set; }
            public ListItemImageType IconType { get; set; }
            public string LeadingIconSource { get; set; }
            public string AvatarText { get; set; }
            public string TrailingText { get; set; }
            public string TrailingIconSource { get; set; }
        }

        /// <summary>
        /// The tap recognizer is on the row's Content view, not on the row itself.
        /// </summary>
        static void TapRow(ListItemComponent row) => Tap((View)row.Content);

        /// <summary>
        /// An expandable row is a ContentView holding a StackLayout. Its header row is at index 0,
        /// and the sub-row stack is at index 1, as read later in the test.
        /// </summary>
        static ListItemComponent Header(View expandable) => (ListItemComponent)((StackLayout)((ContentView)expandable).Content).Children[0];

        [Fact]
        public void NavigationDrawerHeaderRowsClickSelectsAndNotifies()
        {
            object commanded = null;
            ItemSelectionEventArgs selected = null;
            // The command receives the tapped item's text as its parameter.
            var drawer = new NavigationDrawerComponent { ItemSelectedCommand = new Command(p => commanded = p) };
            drawer.ItemSelected += (s, e) => selected = e;
            // The header section stays hidden until HeaderTitle is set.
            Assert.False(Part<StackLayout>(drawer, "slHeader").IsVisible);
            drawer.HeaderTitle = "Ann";
            Assert.True(Part<StackLayout>(drawer, "slHeader").IsVisible);

            var settings = new ListItem { Text = "Settings", SubMenuItems = new[] { new ListItem { Text = "Privacy" } } };
            // ListItem data become expandable rows, while the divider and label views are inserted
            // as they are, keeping their order.
            drawer.MenuItems = new ObservableCollection<object> { new ListItem { Text = "Home" }, new DividerComponent(), new LabelComponent { Text = "More" }, settings };
            var rows = Part<StackLayout>(drawer, "MenuList").Children;
            Assert.Equal(new[] { typeof(ExpandableListItemComponent), typeof(DividerComponent), typeof(LabelComponent), typeof(ExpandableListItemComponent) }, rows.Select(r => r.GetType()));

            TapRow(Header(rows[0]));
            Assert.Equal("Home", commanded);
            Assert.Equal("Home", selected.SelectedItem.PrimaryText);
            var home = (ExpandableListItemComponent)Part<StackLayout>(drawer, "MenuList").Children[0];
            Assert.True(home.IsSelected);
            // The selected header takes the theme colour named by ActiveItemBackgroundColor,
            // converted from its hex string.
            Assert.Equal(Color.FromHex(BaseControl.BaseTheme[drawer.ActiveItemBackgroundColor]), Header(home).BackgroundColor);

            // A group opens on tap; its sub-row is what gets selected.
            var group = (ExpandableListItemComponent)Part<StackLayout>(drawer, "MenuList").Children[3];
            // Tapping a group that has sub-items expands it without selecting it, so the command
            // still holds "Home".
            TapRow(Header(group));
            Assert.Equal("Home", commanded);
            var subRows = (StackLayout)((StackLayout)group.Content).Children[1];
            Assert.True(subRows.IsVisible);
            // Selecting the sub-row marks its ListItem selected and clears Home, so only one row
            // in the whole drawer is selected.
            TapRow((ListItemComponent)subRows.Children[0]);
            Assert.Equal("Privacy", commanded);
            Assert.True(settings.SubMenuItems.Single().IsSelected);
            Assert.False(((ExpandableListItemComponent)Part<StackLayout>(drawer, "MenuList").Children[0]).IsSelected);
        }

        [Fact]
        public void ListsSelectionRunsCommandAndRaisesItemSelected()
        {
            var commands = 0;
            ItemSelectionEventArgs selected = null;
            var list = new ListComponent { SelectionChangedCommand = new Command(() => commands++) };
            list.ItemSelected += (s, e) => selected = e;
            list.ItemSource.Add(new ListItem { Text = "Apples" });
            list.ItemSource.Add(new ListItem { Text = "Pears" });
            // The items are rendered as ListItemComponents inside the ListItemsView's StackLayout,
            // one for each item.
            var rows = ((StackLayout)Part<ListItemsView>(list, "listItemControl").Content).Children.Cast<ListItemComponent>().ToList();
            TapRow(rows[1]);
            // Exactly one command run per tap.
            Assert.Equal(1, commands);
            Assert.Equal("Pears", selected.SelectedItemText);

            var grid = new ChildGridLineListComponent();
            grid.ItemSelected += (s, e) => selected = e;
            grid.ItemSource.Add(new ChildListItem { Text = "One" });
            grid.ItemSource.Add(new ChildListItem { Text = "Two" });
            var children = ((StackLayout)Part<ListItemsView>(grid, "listItemControl").Content).Children;
            // The grid-line variant puts a divider between items, so "One" is at index 0, the
            // divider at 1 and "Two" at 2.
            Assert.IsType<DividerComponent>(children[1]);
            TapRow((ListItemComponent)children[2]);
            Assert.Equal("Two", selected.SelectedItemText);
        }

        [Fact]
        public void ListViewTemplateTypePicksRowTemplateRowsBindFields()
        {
            var row = new Row { Title = "Ann Lee", SubTitle = "Engineer", AvatarText = "AL", TrailingText = "now", IconType = ListItemImageType.SquareImage };
            var list = new ListViewComponent { ItemsSource = new[] { row } };
            // Sets TemplateType, asks the selector for row's template, creates the cell and binds
            // it by hand, since no list renderer does this here.
            View Cell(ListTemplateType type)
            {
                list.TemplateType = type;
                var cell = (ViewCell)((DataTemplateSelector)list.ItemTemplate).SelectTemplate(row, list).CreateContent();
                cell.BindingContext = row;
                return cell.View;
            }

            var material = Cell(ListTemplateType.Material);
            Assert.IsType<MaterialViewCell>(material);
            var content = (MaterialCellContentView)((ContentView)material).Content;
            Assert.Equal("Ann Lee", content.HeaderText);
            Assert.Equal("Engineer", Part<Label>(content, "DescriptionLabel").Text);
            // SquareImage shows the square leading image and hides the avatar, and material rows
            // show their divider.
            Assert.True(Part<View>(content, "LeadingSquareImage").IsVisible);
            Assert.False(Part<View>(content, "LeadingAvatar").IsVisible);
            Assert.True(Part<BoxView>(content, "Divider").IsVisible);

            // The card template wraps the same content view in a regular CardComponent and hides
            // its divider.
            var card = (CardComponent)((ContentView)Cell(ListTemplateType.Card)).Content;
            Assert.Equal(CardType.Regular, card.Type);
            Assert.Equal("now", Part<Label>(card.Content, "TrailingLabel").Text);
            Assert.False(((MaterialCellContentView)card.Content).IsDividerVisible);

            var business = (BusinessCardView)Cell(ListTemplateType.BusinessCard);
            var texts = ((StackLayout)((CardComponent)business.Content).Content).Children.OfType<Label>().Select(l => l.Text);
            // The business card's labels come out in order: title, subtitle, trailing text.
            Assert.Equal(new[] { "Ann Lee", "Engineer", "now" }, texts);
        }
    }
}
