/*
 * Tests the top navigation bar. Tapping the more icon adds a secondary options list to the page's
 * root grid, and a tap on that root hides it. Other tests cover which side the hamburger icon
 * shows on and when, and the commands run by taps on primary items, secondary rows, the hamburger
 * and the back button. BarOnPage places the bar one StackLayout below a root Grid that is a page's
 * content.
 */
using System.Collections.Generic;
using System.Linq;
using Peldavik.Xamarin.UIControls.Enums.HamburgerMenuControl;
using Peldavik.Xamarin.UIControls.Interfaces;
using Peldavik.Xamarin.UIControls.PELDAVIKControls;
using Xamarin.Forms;
using Xunit;
using static UIControls.Tests.Gestures;

namespace UIControls.Tests
{
    [Collection("Forms")]
    public class TopNavBarTests
    {
        class ToolItem : ITopToolBarItem
        {
            public string Name { get; set; }
            public string Icon { get; set; }
        }

        /// <summary>
        /// The bar is not a direct child of root, yet the options list still ends up on root.
        /// </summary>
        static (PeldavikTopNavBar bar, Grid root) BarOnPage()
        {
            var bar = new PeldavikTopNavBar
            {
                ControlPrimaryToolBarItemsSource = new[] { new ToolItem { Name = "Search", Icon = "search.svg" } },
                ControlSecondaryToolBarItemsSource = new[] { new ToolItem { Name = "Settings" }, new ToolItem { Name = "Help" } }
            };
            var root = new Grid();
            root.Children.Add(new StackLayout { Children = { bar } });
            // Assigning root to a page gives it a parent page; the page object itself is not kept.
            _ = new ContentPage { Content = root };
            return (bar, root);
        }

        [Fact]
        public void MoreIconOpensTheOptionsOnThePageRootAndATapOutsideClosesThem()
        {
            var (bar, root) = BarOnPage();
            Tap(bar.FindByName<View>("imgMoreIcon"));

            var options = root.Children.OfType<ListView>().Single();
            Assert.True(options.IsVisible);
            // The list holds the two secondary items, not the primary one.
            Assert.Equal(2, options.ItemsSource.Cast<object>().Count());

            Tap(root);
            Assert.False(options.IsVisible);
            Assert.False(bar.ControlIsSecondaryOptionsVisible);

            Tap(bar.FindByName<View>("imgMoreIcon"));
            Assert.True(options.IsVisible);
            // Reopening reuses the same list instead of adding another one to root.
            Assert.Single(root.Children.OfType<ListView>());
            Tap(root);
            Assert.False(options.IsVisible);
        }

        [Fact]
        public void HamburgerShowsOnTheChosenSideOnlyWithAnIcon()
        {
            var (bar, _) = BarOnPage();
            var left = bar.FindByName<View>("frameHamburger");
            var right = bar.FindByName<View>("frmRightHamburger");

            bar.ControlHamburgerMenuAlignment = HamburgerMenuAlignment.Right;
            // Without ControlHamburgerIconSource, neither hamburger frame shows on either side.
            Assert.False(left.IsVisible || right.IsVisible);

            bar.ControlHamburgerIconSource = "menu.svg";
            bar.ControlHamburgerMenuAlignment = HamburgerMenuAlignment.Left;
            Assert.True(left.IsVisible);
            Assert.False(right.IsVisible);

            bar.ControlHamburgerMenuAlignment = HamburgerMenuAlignment.Right;
            Assert.False(left.IsVisible);
            Assert.True(right.IsVisible);
            // With the hamburger on the right, the left control grid gets a 10-unit left margin
            // and the right grid none.
            Assert.Equal(new Thickness(10, 0, 0, 0), bar.FindByName<Grid>("LeftControlGrid").Margin);
            Assert.Equal(new Thickness(0), bar.FindByName<Grid>("RightControlGrid").Margin);
        }

        [Fact]
        public void PrimarySecondaryHamburgerAndBackTapsRunTheirCommands()
        {
            var (bar, root) = BarOnPage();
            var ran = new List<string>();
            bar.ControlPrimaryItemTappedCommand = new Command<ToolItem>(item => ran.Add("primary " + item.Name));
            bar.ControlSecondaryItemTappedCommand = new Command<ToolItem>(item => ran.Add("secondary " + item.Name));
            bar.ControlHamburgerIconTappedCommand = new Command(() => ran.Add("hamburger"));
            bar.ControlBackIconTappedCommand = new Command(() => ran.Add("back"));

            Tap((View)bar.FindByName<StackLayout>("PrimaryToolbarItems").Children.Single());
            Tap(bar.FindByName<View>("imgMoreIcon"));
            // Row 1 of the secondary list is Help, passed as the item to the secondary command.
            root.Children.OfType<ListView>().Single().NotifyRowTapped(1, null);
            Tap(bar.FindByName<View>("HamburgerIcon"));
            bar.FindByName<Button>("BackButtonIcon").SendClicked();

            // Commands run in tap order, and the primary and secondary commands each receive the
            // ToolItem itself.
            Assert.Equal(new[] { "primary Search", "secondary Help", "hamburger", "back" }, ran);
        }
    }
}
