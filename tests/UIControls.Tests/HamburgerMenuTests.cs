/*
 * Tests the hamburger menu control through its public properties and named template parts. One
 * test builds it from XAML with every listed property bound to a dictionary, then checks the
 * values, a templated row, the header colour and a row tap. Another opens and closes it by
 * presenting it and by gestures on either side. A third toggles collapse on a bound data model.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Peldavik.Xamarin.UIControls.ContentViewBase.DataModels;
using Peldavik.Xamarin.UIControls.Enums.HamburgerMenuControl;
using Peldavik.Xamarin.UIControls.Interfaces.HamburgerMenuControl;
using Peldavik.Xamarin.UIControls.PELDAVIKControls.HamburgerMenuControl;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Xunit;
using static UIControls.Tests.Gestures;

namespace UIControls.Tests
{
    /// <summary>
    /// Every test class here is in the "Forms" collection, so xUnit runs them one after another
    /// rather than in parallel; some checked values, such as SelectedItemIndexValue and the slider
    /// positions, are static on the control types.
    /// </summary>
    [Collection("Forms")]
    public class HamburgerMenuTests
    {
        /// <summary>
        /// Minimal IHamburgerMenuItem used as row data; the tests set only MenuItem.
        /// </summary>
        class Row : IHamburgerMenuItem
        {
            public string ImageSource { get; set; }
            public string MenuItem { get; set; }
            public bool IsCollapseRequired { get; set; }
            public string CollapseImageSource { get; set; }
        }

        /// <summary>
        /// Shared by reference: the binding test asserts the ListView receives this exact array
        /// instance.
        /// </summary>
        static readonly Row[] Items = { new Row { MenuItem = "Home" }, new Row { MenuItem = "Profile" } };

        [Fact]
        public void MenuBoundInXamlListsItsItemsInItsLookAndAnItemTapRunsItemTappedCommand()
        {
            var tapped = new List<object>();
            // Each key must be the exact name of a public property on the control, because both
            // the XAML attributes and the reflection check are built from these keys. Numbers
            // carry the d suffix so the boxed values equal what the properties return; an int 18
            // would not equal a double 18.
            var model = new Dictionary<string, object>
            {
                ["ControlMenuItemsSource"] = Items,
                ["ItemTappedCommand"] = new Command<ItemTappedEventArgs>(e => tapped.Add(e.Item)),
                ["ControlIsPresented"] = true,
                ["ControlHeaderBackgroundColor"] = Color.Navy,
                ["ControlMenuBackgroundColor"] = Color.Beige,
                ["ControlMenuItemTextColor"] = Color.Teal,
                ["ControlHeaderTextColor"] = Color.Gold,
                ["ControlPanelAlignment"] = HamburgerMenuAlignment.Left,
                ["ControlMenuItemFontSize"] = 18d,
                ["ControlHeaderImageHeight"] = 80d,
                ["ControlHeaderImageWidth"] = 70d,
                ["ControlHeaderImageCornerRadius"] = 35d,
                ["ControlHeaderFontSize"] = 22d,
                ["ControlHeaderIcon"] = "me.svg",
                ["ControlHeaderImageBorderColor"] = Color.Black,
                ["ControlMenuItemHeight"] = 48d,
                ["ControlWidth"] = 250d,
                ["ControlHeaderHeight"] = 150d,
                ["ControlHeaderFontAttribute"] = FontAttributes.Italic,
                ["ControlMenuItemFontAttribute"] = FontAttributes.None,
                ["ControlHeaderFontFamily"] = "Serif",
                ["ControlMenuItemFontFamily"] = "Mono"
            };
            // Generates one attribute per key, bound through the dictionary indexer; for example
            // ControlWidth becomes ControlWidth="{Binding [ControlWidth]}", which resolves to 250
            // from the page's BindingContext.
            var page = new ContentPage { BindingContext = model }.LoadFromXaml(
                "<ContentPage xmlns=\"http://xamarin.com/schemas/2014/forms\" xmlns:menu=\"clr-namespace:Peldavik.Xamarin.UIControls.PELDAVIKControls.HamburgerMenuControl;assembly=Peldavik.Xamarin.UIControls\">" +
                "<menu:PeldavikHamburgerMenuControlView " + string.Join(" ", model.Keys.Select(name => $"{name}=\"{{Binding [{name}]}}\"")) + " /></ContentPage>");
            var menu = (PeldavikHamburgerMenuControlView)page.Content;
            var list = menu.FindByName<ListView>("leftMenuList");
            // Builds one row by hand from the list's template and binds it to the second item, so
            // its single Label should show "Profile" with the bound colour, size and font family.
            var row = (ViewCell)list.ItemTemplate.CreateContent();
            row.BindingContext = Items[1];
            var caption = ((Grid)row.View).Children.OfType<Label>().Single();

            // A key with no matching property makes GetProperty return null, and the GetValue call
            // then throws.
            foreach (var setting in model)
                Assert.Equal(setting.Value, typeof(PeldavikHamburgerMenuControlView).GetProperty(setting.Key).GetValue(menu));
            Assert.Same(Items, list.ItemsSource);
            Assert.Equal(("Profile", Color.Teal, 18d, "Mono"), (caption.Text, caption.TextColor, caption.FontSize, caption.FontFamily));
            Assert.Equal(Color.Navy, menu.FindByName<Grid>("leftHeaderGrid").BackgroundColor);
            // Tapping row 1 hands ItemTappedEventArgs to the bound command, which records e.Item,
            // and leaves the static selected index at 1.
            list.NotifyRowTapped(1, null);
            Assert.Equal(new object[] { Items[1] }, tapped);
            Assert.Equal(1, PeldavikHamburgerMenuControlView.SelectedItemIndexValue);
        }

        [Fact]
        public void OverlayTapOrSwipeClosesTheMenuOnEitherSide()
        {
            var menu = new PeldavikHamburgerMenuControlView();
            Assert.False(menu.IsVisible);

            // With the default alignment, presenting shows the menu and keeps the right-side grid
            // hidden.
            menu.ControlIsPresented = true;
            Assert.True(menu.IsVisible);
            Assert.False(menu.FindByName<View>("rightHamburgerGrid").IsVisible);
            // The tapped overlay is the second child of the left grid; on the right side the swipe
            // targets the first child, so child order differs per alignment.
            Tap((View)menu.FindByName<Grid>("leftHamburgerGrid").Children[1]);
            Assert.False(menu.ControlIsPresented);
            Assert.False(menu.IsVisible);

            menu.ControlPanelAlignment = HamburgerMenuAlignment.Right;
            menu.ControlIsPresented = true;
            Assert.False(menu.FindByName<View>("leftHamburgerGrid").IsVisible);
            Swipe((View)menu.FindByName<Grid>("rightHamburgerGrid").Children[0], SwipeDirection.Right);
            Assert.False(menu.IsVisible);
        }

        [Fact]
        public void CollapseRequestFlipsIsCollapseRequired()
        {
            var model = new PeldavikHamburgerMenuDataModel();
            var menu = new PeldavikHamburgerMenuControlView { BindingContext = model };
            // Each request inverts IsCollapseRequired on the control's BindingContext, starting
            // from false on a fresh data model.
            menu.InvokeOnItemCollapseRequest(menu, EventArgs.Empty);
            Assert.True(model.IsCollapseRequired);
            menu.InvokeOnItemCollapseRequest(menu, EventArgs.Empty);
            Assert.False(model.IsCollapseRequired);
        }
    }
}
