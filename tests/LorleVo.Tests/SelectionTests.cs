/*
 * Tests the radio, radio group and checkbox components: checked state, icon and tint changes,
 * AutomationIds derived from the outer id, and read-only state set directly or through a XAML
 * binding. Expected colours are read from BaseControl.BaseTheme through Theme, so the tests follow
 * the theme table. The radio test also checks that replacing a group's Items detaches the old
 * options from it.
 */
using System.Collections.ObjectModel;
using System.Linq;
using LorleVo.BaseControls;
using LorleVo.Enums;
using LorleVo.Components;
using LorleVo.Theme;
using Xamarin.Forms;
using Xunit;
using static LorleVo.Tests.Ui;

namespace LorleVo.Tests
{
    [Collection("Forms")]
    public class SelectionTests
    {
        /// <summary>
        /// BaseTheme maps a key to a hex string, and this turns it into a Color to compare with
        /// view colours.
        /// </summary>
        static Color Theme(ThemeColorName key) => Color.FromHex(BaseControl.BaseTheme[key]);

        [Fact]
        public void RadioGroupOneCheckedPerGroupIconsSwapNotifies()
        {
            var commands = 0;
            string selected = null;
            // Only this radio has a command, so the count tracks male's checks alone.
            var male = new RadioComponent { Text = "Male", GroupName = "g", CheckedChangedCommand = new Command(() => commands++) };
            var female = new RadioComponent { Text = "Female", GroupName = "g" };
            var group = new RadioGroupComponent { AutomationId = "gender", Items = new ObservableCollection<RadioComponent> { male, female } };
            group.ElementSelected += (s, e) => selected = e.SelectedItem;

            // Tapping the icon checks the radio: the image file name switches to the checked icon
            // and the tint becomes the radio's Color.
            Tap(Part<ColoredSvgCachedImage>(male, "RadioImage"));
            Assert.True(male.IsChecked);
            Assert.Contains("radio_button_checked", male.ImageSource);
            Assert.Equal(male.Color, Part<ColoredSvgCachedImage>(male, "RadioImage").ImageColor);
            Assert.Equal(1, commands);
            Assert.Equal("Male", selected);

            // Checking female unchecks male in the same group, and male's tint returns to
            // HintColor.
            Tap(Part<ColoredSvgCachedImage>(female, "RadioImage"));
            Assert.True(female.IsChecked);
            Assert.False(male.IsChecked);
            Assert.Contains("radio_button_unchecked", male.ImageSource);
            Assert.Equal(Theme(ThemeColorName.HintColor), Part<ColoredSvgCachedImage>(male, "RadioImage").ImageColor);
            Assert.Equal("Female", selected);
            // An option's id is "rbg_", then the group id, then "_", then the option text.
            Assert.Equal("rbg_gender_Male", male.AutomationId);

            group.Inline = true;
            Assert.Equal(StackOrientation.Horizontal, Part<StackLayout>(group, "radioGroupLayout").Orientation);
            // A validation error shows the error label in ErrorColor and hides the hint.
            group.ValidationError = true;
            Assert.True(Part<Label>(group, "ErrorLabel").IsVisible);
            Assert.False(Part<Label>(group, "HintLabel").IsVisible);
            Assert.Equal(Theme(ThemeColorName.ErrorColor), Part<Label>(group, "ErrorLabel").TextColor);
            group.IsReadOnly = true;
            Assert.False(Part<StackLayout>(group, "RadioGroupStack").IsEnabled);
            female.IsReadOnly = true;
            // A read-only radio is tinted DisabledColor.
            Assert.Equal(Theme(ThemeColorName.DisabledColor), Part<ColoredSvgCachedImage>(female, "RadioImage").ImageColor);

            // New options replace the old ones, and only they report to the group.
            var other = new RadioComponent { Text = "Other", GroupName = "g" };
            group.Items = new ObservableCollection<RadioComponent> { other };
            Assert.Equal(new View[] { other }, Part<StackLayout>(group, "radioGroupLayout").Children);
            selected = null;
            // Male no longer belongs to the group, so tapping it raises no ElementSelected.
            Tap(Part<ColoredSvgCachedImage>(male, "RadioImage"));
            Assert.Null(selected);
        }

        [Fact]
        public void CheckboxCheckedReadOnlyColoursMandatoryStarAutomationIds()
        {
            var box = new CheckboxComponent { Text = "Accept", AutomationId = "terms" };
            var check = Part<CheckBox>(box, "checkbox");
            var star = Part<Label>(box, "MandatoryLabel");
            Assert.Equal(Theme(ThemeColorName.HintColor), check.Color);

            check.IsChecked = true; // the user ticks it
            // The component's IsChecked follows the inner CheckBox, and the tint turns from
            // HintColor to AccentColor.
            Assert.True(box.IsChecked);
            Assert.Equal(Theme(ThemeColorName.AccentColor), check.Color);
            box.IsReadOnly = true;
            Assert.False(check.IsEnabled);
            // Read-only disables the inner box, and DisabledColor replaces the accent tint even
            // while checked.
            Assert.Equal(Theme(ThemeColorName.DisabledColor), check.Color);

            Assert.False(star.IsVisible);
            box.IsMandatory = true;
            Assert.True(star.IsVisible);
            Assert.Equal(Theme(ThemeColorName.ErrorColor), star.TextColor);

            // Ids are "terms", then "_cb_", then a suffix. The text id is set on CentralLabel
            // inside the nested LabelComponent.
            Assert.Equal("terms_cb_checkbox", check.AutomationId);
            Assert.Equal("terms_cb_mandatory_asterisk_text", star.AutomationId);
            Assert.Equal("terms_cb_text", Part<Label>(Part<LabelComponent>(box, "labelComponent"), "CentralLabel").AutomationId);

            // A page binds read-only to its view model.
            var page = Show(@"<StackLayout><lv:CheckboxComponent x:Name=""bound"" IsReadOnly=""{Binding Locked}"" /><lv:RadioComponent x:Name=""radio"" IsReadOnly=""{Binding Locked}"" /></StackLayout>", new { Locked = true });
            Assert.False(Part<CheckBox>(page.FindByName<CheckboxComponent>("bound"), "checkbox").IsEnabled);
            Assert.True(page.FindByName<RadioComponent>("radio").IsReadOnly);

            box.Text = new string('x', 80); // longer than a portrait phone line
            // Long text that wraps moves the box to the top instead of centring it against several
            // lines.
            Assert.Equal(LayoutOptions.Start, check.VerticalOptions);
        }
    }
}
