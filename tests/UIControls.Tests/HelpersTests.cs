/*
 * Checks the small helpers: two converters, colour-to-hex formatting, palette cycling, and screen
 * coordinates summed up a layout tree.
 */
using Peldavik.Xamarin.UIControls;
using Peldavik.Xamarin.UIControls.Converters;
using Peldavik.Xamarin.UIControls.Helpers;
using Xamarin.Forms;
using Xunit;

namespace UIControls.Tests
{
    [Collection("Forms")]
    public class HelpersTests
    {
        [Fact]
        public void ConvertersMapTextAndSelectionEvents()
        {
            var visibility = new TextToVisibilityConverter();
            // Whitespace-only text counts as empty, like null; only text with a visible character
            // gives true.
            Assert.False((bool)visibility.Convert(" ", typeof(bool), null, null));
            Assert.False((bool)visibility.Convert(null, typeof(bool), null, null));
            Assert.True((bool)visibility.Convert("a", typeof(bool), null, null));

            var item = new object();
            var selected = new SelectedItemEventArgsToSelectedItemConverter()
                .Convert(new SelectedItemChangedEventArgs(item, 0), typeof(object), null, null);
            Assert.Same(item, selected);
        }

        [Fact]
        public void ColorHelperGivesLowercaseRgbHex()
        {
            // Expected hex is lowercase with no '#': red 1 gives ff, green 0.5 gives 80 (127.5
            // rounded to 128), blue 0 gives 00.
            Assert.Equal("ff8000", new Color(1, 0.5, 0).GetHexString());
            Assert.Equal("000000", ColorHelper.GetHexString(Color.Black));
        }

        [Fact]
        public void PaletteCollectionCyclesItsColours()
        {
            var palette = new PaletteCollection { Color.Red, Color.Blue };
            // Indexes wrap around the palette: with two colours, index 2 lands on Red and index 3
            // on Blue; an empty palette yields default(Color).
            Assert.Equal(Color.Red, palette.GetColor(2, null));
            Assert.Equal(Color.Blue, palette.GetColor(3, null));
            Assert.Equal(default(Color), new PaletteCollection().GetColor(1, null));
        }

        [Fact]
        public void ScreenCoordinatesAddUpToTheContainer()
        {
            var view = new BoxView();
            var inner = new StackLayout { Children = { view } };
            var outer = new StackLayout { Children = { inner } };
            var page = new ContentPage { Content = outer };
            outer.Layout(new Rectangle(100, 100, 300, 300));
            inner.Layout(new Rectangle(20, 30, 200, 200));
            inner.TranslationX = 5;
            view.Layout(new Rectangle(10, 1, 50, 50));

            // Offsets are summed from the view up to and including the container: relative to
            // inner, x is 10 + 20 + 5 translation = 35 and y is 1 + 30 = 31; relative to outer,
            // its 100, 100 is added too.
            Assert.Equal((35d, 31d), new ScreenCoordinatesHelper().GetScreenCoordinates(view, inner));
            Assert.Equal((135d, 131d), new ScreenCoordinatesHelper().GetScreenCoordinates(view, outer));
        }
    }
}
