/*
 * Tests the multi-item checkbox control. Each CheckBoxItem becomes a view in checkBoxList, and
 * tapping a view's mainContainer flips its item. An optional header sums up the items as true,
 * false or null (mixed), and a tap on it sets every item to one value. In single-selection mode,
 * checking one item clears the rest and the header is turned off.
 */
using System.Collections.ObjectModel;
using System.Linq;
using Peldavik.Xamarin.UIControls.Models;
using Peldavik.Xamarin.UIControls.PELDAVIKCheckBoxControl;
using Xamarin.Forms;
using Xunit;
using static UIControls.Tests.Gestures;

namespace UIControls.Tests
{
    [Collection("Forms")]
    public class CheckBoxTests
    {
        /// <summary>
        /// Each call makes three new unchecked items, so tests share no state.
        /// </summary>
        static ObservableCollection<CheckBoxItem> Items() => new ObservableCollection<CheckBoxItem>(
            new[] { "One", "Two", "Three" }.Select(t => new CheckBoxItem { Text = t, IsChecked = false }));

        static PELDAVIKCheckBoxPartialView[] Views(PeldavikCheckBox box) =>
            box.FindByName<StackLayout>("checkBoxList").Children.Cast<PELDAVIKCheckBoxPartialView>().ToArray();

        static void TapItem(PELDAVIKCheckBoxPartialView view) => Tap(view.FindByName<StackLayout>("mainContainer"));

        [Fact]
        public void ItemTapFlipsItAndTheHeaderShowsSomeAllNone()
        {
            var box = new PeldavikCheckBox { ControlHeaderEnabled = true, ControlHeaderText = "All", ControlItemsSource = Items() };
            var views = Views(box);
            bool? reported = null;
            // StateChanged reports the item's new state as a bool?.
            views[0].StateChanged += (s, e) => reported = e;

            TapItem(views[0]);
            Assert.True(box.ControlItemsSource[0].IsChecked);
            Assert.True(reported);
            // One of three items checked makes the header null, shown by its null-state frame.
            Assert.Null(box.ControlHeaderItemIsChecked);
            Assert.True(box.FindByName<Frame>("nullImageFrame").IsVisible);

            // A tap on the partly checked header clears every item, the next one checks them all.
            var header = box.FindByName<StackLayout>("mainContainer");
            Tap(header);
            Assert.False(box.ControlHeaderItemIsChecked);
            Assert.All(box.ControlItemsSource, i => Assert.False(i.IsChecked));
            Assert.All(views, v => Assert.True(v.FindByName<Frame>("uncheckedFrame").IsVisible));
            Tap(header);
            Assert.True(box.ControlHeaderItemIsChecked);
            Assert.All(views, v => Assert.True(v.IsChecked));

            TapItem(views[1]);
            Assert.False(views[1].IsChecked);
            // Unchecking one of three checked items makes the header mixed again.
            Assert.Null(box.ControlHeaderItemIsChecked);
        }

        [Fact]
        public void SingleSelectionClearsTheOthers()
        {
            var box = new PeldavikCheckBox { ControlSingleSelectionEnabled = true, ControlItemsSource = Items() };
            var views = Views(box);
            TapItem(views[0]);
            TapItem(views[2]);
            // Checking item 2 after item 0 leaves only item 2 checked.
            Assert.Equal(new bool?[] { false, false, true }, box.ControlItemsSource.Select(i => i.IsChecked));
            // Single selection turns the header off.
            Assert.False(box.ControlHeaderEnabled);
        }
    }
}
