/*
 * Calls the value converters, the image resource markup extension, the behaviour base class and
 * the plugin entry point directly, with null parameters and culture, and checks their outputs.
 * ThemeColorConverter is tested both ways, including unknown input. The HTML anchor converter is
 * tested for how it splits text into spans and what its link tap does.
 */
using System.Linq;
using LorleVo.Behavior;
using LorleVo.Converters;
using LorleVo.Enums;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xunit;
using static LorleVo.Tests.Ui;

namespace LorleVo.Tests
{
    [Collection("Forms")]
    public class ConverterTests
    {
        [Fact]
        public void ThemeColorConverterThemeKeysBothWays()
        {
            var converter = new ThemeColorConverter();
            // A known key converts to its theme colour, here PrimaryColor as #2196F3.
            Assert.Equal(Color.FromHex("#2196F3"), converter.Convert(ThemeColorName.PrimaryColor, typeof(Color), null, null));
            // An undefined enum value and a string holding a key's name both give Color.Default,
            // so only real ThemeColorName values are looked up.
            Assert.Equal(Color.Default, converter.Convert((ThemeColorName)999, typeof(Color), null, null));
            Assert.Equal(Color.Default, converter.Convert("PrimaryColor", typeof(Color), null, null));
            Assert.Equal(ThemeColorName.ErrorColor, converter.ConvertBack(Color.FromHex("#D32F2F"), typeof(ThemeColorName), null, null));
            // A colour matching no theme entry converts back to AccentColor, so ConvertBack yields
            // a key even for colours outside the theme.
            Assert.Equal(ThemeColorName.AccentColor, converter.ConvertBack(Color.FromRgb(1, 2, 3), typeof(ThemeColorName), null, null));
            // Every theme colour comes back to a key of the same colour.
            foreach (ThemeColorName key in System.Enum.GetValues(typeof(ThemeColorName)))
            {
                var color = (Color)converter.Convert(key, typeof(Color), null, null);
                Assert.Equal(color, converter.Convert(converter.ConvertBack(color, typeof(ThemeColorName), null, null), typeof(Color), null, null));
            }
        }

        [Fact]
        public void HtmlAnchorLabelSplitsTextAndLinksLinkTapOpensLauncher()
        {
            var text = (FormattedString)new HtmlAnchorLabelConverter().Convert("Read <a href='https://example.org/terms'>terms</a> now", typeof(FormattedString), null, null);
            // The text is cut around the anchor into three spans: the text before it, the link
            // text, and the text after it.
            Assert.Equal(new[] { "Read ", "terms", " now" }, text.Spans.Select(s => s.Text));
            // Only the link span gets a tap recognizer and an underline.
            Assert.Empty(text.Spans[0].GestureRecognizers);
            Assert.Equal(TextDecorations.Underline, text.Spans[1].TextDecorations);

            PhoneStandIn.Reset();
            var tap = (TapGestureRecognizer)text.Spans[1].GestureRecognizers.Single();
            // The command is executed with the recognizer's own parameter, as a tap would do. The
            // opened URI is then polled rather than checked at once.
            tap.Command.Execute(tap.CommandParameter);
            Assert.True(WaitFor(() => PhoneStandIn.LastOpenedUri == "https://example.org/terms"));
        }

        [Fact]
        public void SmallConvertersResourceExtensionBehaviorCrossLorleVo()
        {
            var keyboards = new CustomKeyboardTypeConverter();
            Assert.Same(Keyboard.Numeric, keyboards.Convert(KeyboardType.Number, null, null, null));
            // VisiblePassword, and input that is not a KeyboardType, both fall back to
            // Keyboard.Default. Same is used because Keyboard exposes shared static instances.
            Assert.Same(Keyboard.Default, keyboards.Convert(KeyboardType.VisiblePassword, null, null, null));
            Assert.Same(Keyboard.Default, keyboards.Convert("Email", null, null, null));

            var imageType = new ListItemImageTypeConverter();
            // The result is true only when the value's name matches the parameter string.
            Assert.Equal(true, imageType.Convert(ListItemImageType.SquareImage, null, "SquareImage", null));
            Assert.Equal(false, imageType.Convert(ListItemImageType.SquareImage, null, "AvatarImage", null));

            // With no Source set, the extension returns null and needs no service provider.
            Assert.Null(new ImageResourceExtension().ProvideValue(null));
            var source = (StreamImageSource)new ImageResourceExtension { Source = "LorleVo.Images.tick.svg" }.ProvideValue(null);
            // Stream(default) passes CancellationToken.None, and .Result blocks until the embedded
            // resource stream is open.
            using (var stream = source.Stream(default).Result)
                Assert.True(stream.Length > 0);

            var label = new Label { BindingContext = "first" };
            // The behaviour should take on its view's BindingContext when attached, follow later
            // changes, and drop AssociatedObject when removed.
            var behavior = new BehaviorBase<Label>();
            label.Behaviors.Add(behavior);
            Assert.Equal("first", behavior.BindingContext);
            label.BindingContext = "second";
            Assert.Equal("second", behavior.BindingContext);
            label.Behaviors.Remove(behavior);
            Assert.Null(behavior.AssociatedObject);

            Assert.True(LorleVo.CrossLorleVo.IsSupported);
            Assert.IsType<LorleVo.LorleVoImplementation>(LorleVo.CrossLorleVo.Current);
        }
    }
}
