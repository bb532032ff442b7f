/*
 * Tests the plain entry, the password, auto-complete and search controls, the numeric stepper, and
 * the wrapper that picks one of them by ControlType. Text typed into an inner entry is expected to
 * reach the control's bindable text and its command, and setting the control's text is expected to
 * reach the entry. The auto-complete and search controls put their suggestion list into the
 * AbsoluteLayout that holds them. Those tests therefore place the control in such a layout first
 * and look the list up there with Shown. PlatformStub.Attach is called where a check depends on
 * the view being attached.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Peldavik.Xamarin.UIControls.BaseControls;
using Peldavik.Xamarin.UIControls.EntryControls;
using Peldavik.Xamarin.UIControls.Enums;
using Peldavik.Xamarin.UIControls.Enums.NumericStepper;
using Peldavik.Xamarin.UIControls.Interfaces.EntryControl;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Stub;
using Xamarin.Forms.Xaml;
using Xunit;
using static UIControls.Tests.Gestures;

namespace UIControls.Tests
{
    [Collection("Forms")]
    public class EntryControlsTests
    {
        /// <summary>
        /// Implements ISuggestionsView: rows show Description, while some picks write Id into the
        /// entry.
        /// </summary>
        class Suggestion : ISuggestionsView
        {
            public string Id { get; set; }
            public string Description { get; set; }
        }

        /// <summary>
        /// Filtering ignores case: "BAN" and "ban" both match Banana and Bandana, while "ban9"
        /// matches Bandana only through its Id.
        /// </summary>
        static readonly List<ISuggestionsView> Fruits = new List<ISuggestionsView>
        {
            new Suggestion { Id = "F1", Description = "Apple" },
            new Suggestion { Id = "F2", Description = "Banana" },
            new Suggestion { Id = "BAN9", Description = "Bandana" },
        };

        /// <summary>
        /// Binding source for the XAML test: Fruits feeds the suggestions, and Fruit receives the
        /// entry text through the binding.
        /// </summary>
        class Order
        {
            public IEnumerable<ISuggestionsView> Fruits => EntryControlsTests.Fruits;
            public string Fruit { get; set; }
        }

        // What a renderer does when the native view takes focus.
        static void Focus(VisualElement view) =>
            ((IVisualElementController)view).SetValueFromRenderer(VisualElement.IsFocusedPropertyKey, true);

        /// <summary>
        /// Returns the address of an image loaded from a UriImageSource, so the tests can check
        /// which icon is shown.
        /// </summary>
        static string Icon(Image image) => ((UriImageSource)image.Source).Uri.OriginalString;

        // The page's AbsoluteLayout that the suggestion list floats in.
        static AbsoluteLayout OnPage(View control)
        {
            // The ContentPage is built only so that it becomes the layout's parent; the page
            // itself is not kept.
            var layout = new AbsoluteLayout { Children = { control } };
            new ContentPage { Content = layout };
            return layout;
        }

        /// <summary>
        /// SingleOrDefault gives null while no suggestion list is showing, which is how the tests
        /// check that the list closed.
        /// </summary>
        static PELDAVIKListView Shown(AbsoluteLayout layout) => layout.Children.OfType<PELDAVIKListView>().SingleOrDefault();

        /// <summary>
        /// Lists the descriptions of the rows in the order the list holds them.
        /// </summary>
        static IEnumerable<string> Rows(ListView list) => list.ItemsSource.Cast<ISuggestionsView>().Select(s => s.Description);

        [Fact]
        public void DefaultEntryTextTwoWayLabelsImageTapCommand()
        {
            object changed = null;
            var tapped = 0;
            // Header, footer and error text, plus one command for text changes and one for the
            // image tap.
            var control = new DefaultEntryControl
            {
                ControlHeaderText = "Name", ControlFooterText = "Your full name", ControlErrorText = "Required",
                ControlEntryTextChangedCommand = new Command(e => changed = e),
                DefaultEntryImageTappedCommand = new Command(() => tapped++),
            };
            var entry = Part<PELDAVIKEntry>(control, "BaseEntry");

            // Setting the inner entry's text updates ControlEntryText and runs the text-changed
            // command with the TextChangedEventArgs.
            entry.Text = "Ann";
            Assert.Equal("Ann", control.ControlEntryText);
            Assert.IsType<TextChangedEventArgs>(changed);
            control.ControlEntryText = "Bob";
            Assert.Equal("Bob", entry.Text);

            Assert.Equal("Name", Part<Label>(control, "HeaderLabel").Text);
            Assert.Equal("Your full name", Part<Label>(control, "FooterLabel").Text);
            var error = Part<Label>(control, "ErrorLabel");
            Assert.Equal("Required", error.Text);
            // The error label holds its text from the start but is shown only while
            // DefaultEntryIsError is true.
            Assert.False(error.IsVisible);
            control.DefaultEntryIsError = true;
            Assert.True(error.IsVisible);

            // ShowPasswordImage is the tappable image of the plain entry too, and tapping it runs
            // DefaultEntryImageTappedCommand.
            Tap(Part<View>(control, "ShowPasswordImage"));
            Assert.Equal(1, tapped);

            // End moves the description image to grid column 3.
            control.ControlImagePosition = ElementPositionEnum.End;
            Assert.Equal(3, Grid.GetColumn(Part<View>(control, "ControlDescriptionImage")));
        }

        [Fact]
        public void PrefilledEntriesKeepTheirHeaderAndAPositiveFontSizeWhenAttached()
        {
            // A prefilled control, once attached, should keep its header visible and its entry
            // font size above zero.
            var plain = new DefaultEntryControl { ControlHeaderText = "Name", ControlEntryText = "Ann" };
            PlatformStub.Attach(plain);
            Assert.True(Part<Label>(plain, "HeaderLabel").IsVisible);
            Assert.True(Part<PELDAVIKEntry>(plain, "BaseEntry").FontSize > 0);
            plain.ControlErrorText = "Required";
            plain.DefaultEntryIsError = true;
            Assert.True(Part<Label>(plain, "ErrorLabel").IsVisible);

            var password = new PELDAVIKPasswordControl { ControlHeaderText = "Password", ControlEntryText = "secret" };
            var header = Part<Label>(password, "HeaderLabel");
            // The password entry is focused before it is attached, which is a different order from
            // the plain entry above.
            Focus(Part<PELDAVIKEntry>(password, "BaseEntry"));
            PlatformStub.Attach(password);
            Assert.True(header.IsVisible);
            Assert.True(Part<PELDAVIKEntry>(password, "BaseEntry").FontSize > 0);
            password.ControlErrorText = "Too short";
            password.PasswordIsError = true;
            Assert.True(Part<Label>(password, "ErrorLabel").IsVisible);
        }

        [Fact]
        public async Task PasswordEyeTogglesMaskAndIconFocusFloatsHeader()
        {
            var control = new PELDAVIKPasswordControl { ControlHeaderText = "Password", ControlPlaceholder = "Password" };
            var entry = Part<PELDAVIKEntry>(control, "BaseEntry");
            var eye = Part<Image>(control, "ShowPasswordImage");
            // The field starts masked with the show icon. Each tap on the eye flips IsPassword and
            // swaps the icon to the other image.
            Assert.True(entry.IsPassword);
            Assert.Contains("Images.ShowPass.svg?", Icon(eye));

            Tap(eye);
            Assert.False(entry.IsPassword);
            Assert.Contains("Images.HidePass.svg?", Icon(eye));
            Tap(eye);
            Assert.True(entry.IsPassword);
            Assert.Contains("Images.ShowPass.svg?", Icon(eye));

            control.ControlImagePosition = ElementPositionEnum.End;
            Assert.Equal(3, Grid.GetColumn(Part<View>(control, "ControlDescriptionImage")));

            var header = Part<Label>(control, "HeaderLabel");
            // The header stays hidden while the field is unfocused and empty, and focus shows it.
            // The placeholder is cleared only later, so the test awaits it with Until.
            Assert.False(header.IsVisible);
            Focus(entry);
            Assert.True(header.IsVisible);
            await Until(() => entry.Placeholder == null);
        }

        [Fact]
        public void AutoCompleteFiltersFromMinimumLengthTapFillsClearEmpties()
        {
            var order = new Order();
            // Loads from XAML so that both bindings run, which the direct construction in the
            // other tests does not exercise.
            var page = new ContentPage { BindingContext = order }.LoadFromXaml(
                "<ContentPage xmlns='http://xamarin.com/schemas/2014/forms' xmlns:entry='clr-namespace:Peldavik.Xamarin.UIControls.EntryControls;assembly=Peldavik.Xamarin.UIControls'>" +
                "<AbsoluteLayout><entry:PELDAVIKAutoCompleteControl AutoCompleteSuggestionsSource='{Binding Fruits}' ControlEntryText='{Binding Fruit}' /></AbsoluteLayout></ContentPage>");
            PlatformStub.Attach(page);
            var layout = (AbsoluteLayout)page.Content;
            var control = (PELDAVIKAutoCompleteControl)layout.Children[0];
            var entry = Part<PELDAVIKEntry>(control, "AutoCompleteEntry");

            // Two characters open no list yet, though the text already reaches order.Fruit through
            // the binding; three characters do open it.
            entry.Text = "ba";
            Assert.Null(Shown(layout));
            Assert.Equal("ba", order.Fruit);
            entry.Text = "BAN";
            Assert.Equal(new[] { "Banana", "Bandana" }, Rows(Shown(layout)));

            // NotifyRowTapped(0) acts like tapping the first row: the entry takes the pick, the
            // binding updates Fruit, and the list closes.
            Shown(layout).NotifyRowTapped(0);
            Assert.Equal("Banana", entry.Text);
            Assert.Equal("Banana", order.Fruit);
            Assert.Null(Shown(layout));

            // When the match is on the Id, the pick writes "BAN9" into the entry rather than the
            // description.
            entry.Text = "ban9";
            Shown(layout).NotifyRowTapped(0);
            Assert.Equal("BAN9", entry.Text);

            // ClearDataImage empties the entry to an empty string.
            Tap(Part<View>(control, "ClearDataImage"));
            Assert.Equal("", entry.Text);
        }

        [Fact]
        public void AutoCompleteMultipleModeAppendsEachPick()
        {
            var control = new PELDAVIKAutoCompleteControl { AutoCompleteSuggestionsSource = Fruits, AutoCompleteSuggestionMode = SuggestionMode.Multiple };
            var layout = OnPage(control);
            var entry = Part<PELDAVIKEntry>(control, "AutoCompleteEntry");

            entry.Text = "app";
            Shown(layout).NotifyRowTapped(0);
            // A pick in multiple mode is followed by "; " so the next search can start after it.
            Assert.Equal("Apple; ", entry.Text);

            // The search uses the part after the separator, "ban"; the whole string would match no
            // fruit.
            entry.Text = "Apple; ban";
            Assert.Equal(new[] { "Banana", "Bandana" }, Rows(Shown(layout)));
            Shown(layout).NotifyRowTapped(1);
            // Picking row 1, Bandana, is expected to give "Apple;BAN9; ".
            Assert.Equal("Apple;BAN9; ", entry.Text);
        }

        [Fact]
        public void SearchFiltersSelectedItemCommandRecentOnEmpty()
        {
            object selected = null;
            var recent = new List<ISuggestionsView> { Fruits[0] };
            // OnTextChanged searches on every edit, and "ppl" matches Apple inside the word.
            var control = new PELDAVIKSearchControl { SearchSuggestionsSource = Fruits, SearchRecentSuggestionsSource = recent, SearchType = SearchType.OnTextChanged };
            control.SearchSelectedItemCommand = new Command(e => selected = ((ItemTappedEventArgs)e).Item);
            var layout = OnPage(control);
            var entry = Part<PELDAVIKEntry>(control, "SearchEntry");
            // The control is hidden and shown again before any typing, and the search is expected
            // to work after that.
            control.IsVisible = false;
            control.IsVisible = true;

            entry.Text = "ppl";
            Assert.Equal(new[] { "Apple" }, Rows(Shown(layout)));
            Shown(layout).NotifyRowTapped(0);
            Assert.Equal("Apple", entry.Text);
            // The command receives ItemTappedEventArgs, and its Item is the same Fruits entry the
            // row showed.
            Assert.Same(Fruits[0], selected);
            Assert.Null(Shown(layout));

            // Clearing the text shows the recent list, which is the very instance passed in.
            entry.Text = "";
            Assert.Same(recent, Shown(layout).ItemsSource);
        }

        [Fact]
        public void SearchOnSearchClickedSearchesOnlyOnIconTap()
        {
            var control = new PELDAVIKSearchControl { SearchSuggestionsSource = Fruits, SearchType = SearchType.OnSearchClicked };
            var layout = OnPage(control);
            var entry = Part<PELDAVIKEntry>(control, "SearchEntry");

            // With OnSearchClicked, typing alone shows nothing, even for a full match. Tapping
            // SearchDataImage then searches the current text, "ba".
            entry.Text = "banana";
            Assert.Null(Shown(layout));
            entry.Text = "ba";
            Tap(Part<View>(control, "SearchDataImage"));
            Assert.Equal(new[] { "Banana", "Bandana" }, Rows(Shown(layout)));
        }

        [Fact]
        public void NumericStepperStepsWithinBoundsWrapsDimsRunsCommand()
        {
            var seen = new List<object>();
            // The range is 0 to 2, starting at 1, with the default step of 1 as the traces below
            // show.
            var stepper = new PeldavikNumericStepper { MinimumValue = 0, MaximumValue = 2, ControlEntryText = "1" };
            stepper.ControlEntryTextChangedCommand = new Command(v => seen.Add(v));
            var plus = Part<View>(stepper, "incrementSpin2");
            var minus = Part<View>(stepper, "decrementSpin1");

            // 1 + 1 = 2 reaches the maximum, so plus dims to 0.4 and a second tap leaves 2.
            Tap(plus);
            Assert.Equal("2", stepper.ControlEntryText);
            Assert.Equal(0.4, plus.Opacity);
            Tap(plus);
            Assert.Equal("2", stepper.ControlEntryText);
            // 2 - 1 - 1 = 0 reaches the minimum, so minus dims and plus is back at full opacity.
            Tap(minus);
            Tap(minus);
            Assert.Equal("0", stepper.ControlEntryText);
            Assert.Equal(0.4, minus.Opacity);
            Assert.Equal(1.0, plus.Opacity);
            // The command sees each new text once, and the blocked tap at the maximum adds
            // nothing.
            Assert.Equal(new object[] { "2", "1", "0" }, seen);

            // AutoReverse wraps past a bound: minus at 0 goes to 2, and plus at 2 goes to 0.
            stepper.AutoReverse = true;
            Tap(minus);
            Assert.Equal("2", stepper.ControlEntryText);
            Tap(plus);
            Assert.Equal("0", stepper.ControlEntryText);

            var entry = Part<PELDAVIKEntry>(stepper, "stepperEntry");
            // With step 2 and maximum 5, 4 + 2 = 6 is past 5 and wraps to 0, and 1 - 2 = -1 is
            // below 0 and wraps to 5.
            stepper.MaximumValue = 5;
            stepper.StepValue = 2;
            entry.Text = "4";
            Tap(plus);
            Assert.Equal("0", stepper.ControlEntryText);
            entry.Text = "1";
            Tap(minus);
            Assert.Equal("5", stepper.ControlEntryText);

            // A partial number such as "-." dims both buttons.
            entry.Text = "-.";
            Assert.Equal(0.4, minus.Opacity);
            Assert.Equal(0.4, plus.Opacity);

            // With rounding on, the partial inputs "." and "-." are kept as typed, while 1.256
            // becomes 1.26, which is two decimals.
            stepper.RoundToMaximumDecimals = true;
            entry.Text = ".";
            Assert.Equal(".", stepper.ControlEntryText);
            entry.Text = "-.";
            Assert.Equal("-.", stepper.ControlEntryText);
            entry.Text = "1.256";
            Assert.Equal("1.26", stepper.ControlEntryText);
        }

        [Fact]
        public void NumericStepperButtonsAlignmentRelaysButtons()
        {
            var stepper = new PeldavikNumericStepper();
            // Visible lists which of the four button views are shown, in a fixed order.
            string Visible() => string.Join(",", new[] { "decrementSpin1", "incrementSpin1", "decrementSpin2", "incrementSpin2" }.Where(n => Part<View>(stepper, n).IsVisible));

            // By default minus is on the left and plus on the right; Left and Right put both
            // buttons on one side.
            Assert.Equal("decrementSpin1,incrementSpin2", Visible());
            stepper.ButtonsAlignment = StepButtonsAlignment.Left;
            Assert.Equal("decrementSpin1,incrementSpin1", Visible());
            stepper.ButtonsAlignment = StepButtonsAlignment.Right;
            Assert.Equal("decrementSpin2,incrementSpin2", Visible());
        }

        [Fact]
        public void EntryControlControlTypePicksVariantAndPassesProperties()
        {
            // The wrapper holds the properties and hands them to whichever variant ControlType
            // selects.
            var control = new PELDAVIKEntryControl { ControlHeaderText = "Code", ControlEntryText = "7", StepperMaximumValue = 9 };

            // After attaching, the default variant is shown and carries the header text given to
            // the wrapper.
            PlatformStub.Attach(control);
            var plain = Assert.IsType<DefaultEntryControl>(control.Content);
            Assert.Equal("Code", Part<Label>(plain, "HeaderLabel").Text);

            control.ControlType = EntryControlTypeEnum.Password;
            var password = Assert.IsType<PELDAVIKPasswordControl>(control.Content);
            // Typing into the password variant's entry flows back to the wrapper's
            // ControlEntryText.
            Part<PELDAVIKEntry>(password, "BaseEntry").Text = "5";
            Assert.Equal("5", control.ControlEntryText);

            control.ControlType = EntryControlTypeEnum.AutoComplete;
            control.AutoCompleteSuggestionsSource = Fruits;
            // A property set after the switch still reaches the current variant.
            Assert.Same(Fruits, Assert.IsType<PELDAVIKAutoCompleteControl>(control.Content).AutoCompleteSuggestionsSource);

            control.ControlType = EntryControlTypeEnum.Search;
            // The search variant starts with SearchType.Both.
            Assert.Equal(SearchType.Both, Assert.IsType<PELDAVIKSearchControl>(control.Content).SearchType);

            control.ControlType = EntryControlTypeEnum.QuantityStepper;
            var stepper = Assert.IsType<PeldavikNumericStepper>(control.Content);
            Assert.Equal(9, stepper.MaximumValue);
            // The stepper gets StepperMaximumValue as its MaximumValue and the text "5" typed
            // earlier, so the text carries across variants.
            Assert.Equal("5", stepper.ControlEntryText);

            // Each type shown again brings back the variant built for it.
            control.ControlType = EntryControlTypeEnum.Default;
            // Default, Password and QuantityStepper return the very instances built before; Search
            // and AutoComplete are checked only by type.
            Assert.Same(plain, control.Content);
            control.ControlType = EntryControlTypeEnum.Password;
            Assert.Same(password, control.Content);
            control.ControlType = EntryControlTypeEnum.Search;
            Assert.IsType<PELDAVIKSearchControl>(control.Content);
            control.ControlType = EntryControlTypeEnum.AutoComplete;
            Assert.IsType<PELDAVIKAutoCompleteControl>(control.Content);
            control.ControlType = EntryControlTypeEnum.QuantityStepper;
            Assert.Same(stepper, control.Content);
        }
    }
}
