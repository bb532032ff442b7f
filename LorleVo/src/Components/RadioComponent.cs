/*
 * Draws a single radio option as a tinted SVG image plus a label, and keeps the checked state of
 * options in the same group consistent when one is tapped. State lives in bindable properties.
 * Changes to IsChecked, IsReadOnly or Color are caught in OnPropertyChanged, which swaps the
 * checked or unchecked image and recolors it through UpdateRadioColors. A tap walks up from the
 * image to a surrounding container, collects every RadioComponent under it and updates the checked
 * flags of those sharing the GroupName, then runs CheckedChangedCommand and raises
 * ElementSelected. Automation ids for the image and label are derived from this view's
 * AutomationId and the abbrevation prefix.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using System.Windows.Input;
using LorleVo.BaseControls;
using LorleVo.Enums;
using LorleVo.Theme;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using LorleVo.Utils;
using TextType = LorleVo.Enums.TextType;

namespace LorleVo.Components
{
    public partial class RadioComponent : BaseView
    {
        #region Properties
        public string Text
        {
            get { return (string)GetValue(TextProperty); }
            set { SetValue(TextProperty, value); }
        }
        public bool IsChecked
        {
            get { return (bool)GetValue(IsCheckedProperty); }
            set { SetValue(IsCheckedProperty, value); }
        }
        public Color TextColor
        {
            get { return (Color)GetValue(TextColorProperty); }
            set { SetValue(TextColorProperty, value); }
        }
        public double FontSize
        {
            get { return (double)GetValue(FontSizeProperty); }
            set { SetValue(FontSizeProperty, value); }
        }
        public Color Color
        {
            get { return (Color)GetValue(ColorProperty); }
            set { SetValue(ColorProperty, value); }
        }

        public ICommand CheckedChangedCommand
        {
            get { return (ICommand)GetValue(CheckedChangedCommandProperty); }
            set { SetValue(CheckedChangedCommandProperty, value); }
        }

        public object CheckedChangedCommandParameter
        {
            get { return GetValue(CheckedChangedCommandParameterProperty); }
            set { SetValue(CheckedChangedCommandParameterProperty, value); }
        }

        public string ImageSource
        {
            get { return (string)GetValue(ImageSourceProperty); }
            set { SetValue(ImageSourceProperty, value); }
        }

        public string GroupName
        {
            get { return (string)GetValue(GroupNameProperty); }
            set { SetValue(GroupNameProperty, value); }
        }

        public bool IsReadOnly
        {
            get { return (bool)GetValue(IsReadOnlyProperty); }
            set { SetValue(IsReadOnlyProperty, value); }
        }
        public Action ValidateForm { get; set; }

        public TextType TextType
        {
            get { return (TextType)GetValue(TextTypeProperty); }
            set { SetValue(TextTypeProperty, value); }
        }

        #endregion

        #region Binding Properties
        public static readonly BindableProperty TextProperty =
        BindableProperty.Create(nameof(Text), typeof(string), typeof(RadioComponent), String.Empty, BindingMode.OneWay);

        public static readonly BindableProperty IsCheckedProperty =
            BindableProperty.Create(nameof(IsChecked), typeof(bool), typeof(RadioComponent), false, BindingMode.OneWay);

        /// <summary>
        /// The default color is read from the theme table once, when this static property is
        /// created, so it does not follow later changes to that table.
        /// </summary>
        public static readonly BindableProperty TextColorProperty =
            BindableProperty.Create(nameof(TextColor), typeof(Color), typeof(RadioComponent), Color.FromHex(Theme.BaseControl.BaseTheme[ThemeColorName.BackgroundColorBrightness]), BindingMode.OneWay);

        public static readonly BindableProperty FontSizeProperty =
            BindableProperty.Create(nameof(FontSize), typeof(double), typeof(RadioComponent), 16d, BindingMode.OneWay);

        public static readonly BindableProperty ColorProperty =
            BindableProperty.Create(nameof(Color), typeof(Color), typeof(RadioComponent), Color.FromHex(Theme.BaseControl.BaseTheme[ThemeColorName.AccentColor]), BindingMode.OneWay);
        public static readonly BindableProperty CheckedChangedCommandProperty =
        BindableProperty.Create(nameof(CheckedChangedCommand), typeof(ICommand), typeof(RadioComponent), default(ICommand), BindingMode.OneWay);

        public static readonly BindableProperty CheckedChangedCommandParameterProperty =
            BindableProperty.Create(nameof(CheckedChangedCommandParameter), typeof(object), typeof(RadioComponent), default(object), BindingMode.OneWay);

        public static readonly BindableProperty ImageSourceProperty =
            BindableProperty.Create(nameof(ImageSource), typeof(string), typeof(RadioComponent), default(string), BindingMode.OneWay);

        /// <summary>
        /// Defaults to an empty string, so options that never set GroupName all fall into one
        /// shared group within the same container.
        /// </summary>
        public static readonly BindableProperty GroupNameProperty =
            BindableProperty.Create(nameof(GroupName), typeof(string), typeof(RadioComponent), String.Empty, BindingMode.OneWay);

        public static readonly BindableProperty IsReadOnlyProperty =
          BindableProperty.Create(nameof(IsReadOnly), typeof(bool), typeof(RadioComponent), false, BindingMode.OneWay);
        public static readonly BindableProperty TextTypeProperty =
        BindableProperty.Create(nameof(TextType), typeof(TextType), typeof(RadioComponent), TextType.Text, BindingMode.OneWay);

        #endregion

        #region Private Variables

        /// <summary>
        /// Built once per type. The assembly query parameter is the URI-escaped full name of the
        /// assembly that holds TextFieldComponent.
        /// </summary>
        private static string _radioCheckedImage = $"resource://LorleVo.Images.radio_button_checked.svg?assembly={Uri.EscapeUriString(typeof(TextFieldComponent).Assembly.FullName)}";
        private static string _radioUncheckedImage = $"resource://LorleVo.Images.radio_button_unchecked.svg?assembly={Uri.EscapeUriString(typeof(TextFieldComponent).Assembly.FullName)}";

        #endregion


        public event EventHandler<RadioItemSelectedEventArgs> ElementSelected;
        /// <summary>
        /// Prefix passed when deriving child automation ids. SetAutomationId clears it.
        /// </summary>
        private string abbrevation = "rb";

        #region Constructors
        public RadioComponent()
        {
            InitializeComponent();
            UpdateRadioColors();
            // Sets the image for the IsChecked value current at construction. Later changes are
            // picked up in OnPropertyChanged.
            ImageSource = IsChecked ? _radioCheckedImage : _radioUncheckedImage;
        }
        #endregion

        #region Private Members
        /// <summary>
        /// Read-only takes priority over checked state: the image is disabled and gets the theme
        /// disabled color. Otherwise it is enabled and tinted with Color when checked, or with the
        /// theme hint color when not.
        /// </summary>
        private void UpdateRadioColors()
        {
            if (this.IsReadOnly)
            {
                RadioImage.IsEnabled = false;
                RadioImage.ImageColor = Color.FromHex(Theme.BaseControl.BaseTheme[ThemeColorName.DisabledColor]);
            }
            else
            {
                RadioImage.IsEnabled = true;
                RadioImage.ImageColor = IsChecked ? Color : Color.FromHex(Theme.BaseControl.BaseTheme[ThemeColorName.HintColor]);
            }
        }
        #endregion

        #region Property Changed Method

        protected override void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            base.OnPropertyChanged(propertyName);
            // Assigning ImageSource below calls this method again with its own property name,
            // which matches neither branch, so the call does not recurse.
            if (propertyName.Equals(IsCheckedProperty.PropertyName) ||
                propertyName.Equals(IsReadOnlyProperty.PropertyName) ||
                propertyName.Equals(ColorProperty.PropertyName))
            {
                // Image and tint are refreshed together because IsChecked affects both, while
                // IsReadOnly and Color affect the tint.
                ImageSource = IsChecked ? _radioCheckedImage : _radioUncheckedImage;
                UpdateRadioColors();
                return;
            }
            else if (propertyName == nameof(AutomationId))
            {
                SetAutomationIds();
            }
        }

        /// <summary>
        /// Does nothing until AutomationId is non-empty. The image id is built with a "circle"
        /// argument, and the label receives the same prefix and base id.
        /// </summary>
        private new void SetAutomationIds()
        {
            if (!string.IsNullOrEmpty(AutomationId))
            {
                RadioImage.AutomationId = this.AutomationId.ToAutomationID(abbrevation, "circle");
                RadioLabel.SetAutomationId(abbrevation, this.AutomationId);
            }
        }

        public void SetAutomationId(string baseString, string automationId)
        {
            // This must be cleared before AutomationId is assigned, because the assignment
            // triggers OnPropertyChanged and then SetAutomationIds, which reads it. For example,
            // baseString "form" and automationId "gender" give AutomationId "form_gender".
            abbrevation = string.Empty;
            this.AutomationId = baseString + "_" + automationId;
        }
        #endregion


        #region Event Handlers

        private void CheckedChanged_Tapped(object sender, EventArgs e)
        {
            TouchEffect(RadioImage);
            // The tap is expected from a ColoredSvgCachedImage two levels below a RadioComponent. The level
            // above that is the container searched for group members.
            var stackLayoutElement = ((ColoredSvgCachedImage)sender).Parent.Parent;
            var rootStackLayoutView = ((ColoredSvgCachedImage)sender).Parent.Parent.Parent;
            // When either ancestor is missing, the tap ends after the touch feedback, so the
            // command and the event fire only inside this block.
            if (rootStackLayoutView != null && stackLayoutElement != null)
            {
                var radioElements = GetRadioComponents((View)rootStackLayoutView);
                foreach (var view in radioElements)
                {

                    // Only views whose GroupName equals the tapped component's are changed. The
                    // tapped one is recognised by equal Text, and only this instance is ever set
                    // to true. Example: option A (unchecked, tapped) and option B (checked) in one
                    // group end with A true and B false. Tapping A again while it is checked takes
                    // the else branch and sets A false.
                    if (stackLayoutElement is RadioComponent radioParent)
                    {
                        if (view.GroupName.Equals(radioParent.GroupName))
                        {
                            if (view.Text.Equals(radioParent.Text) && !IsChecked)
                            {
                                IsChecked = true;
                            }
                            else
                            {
                                view.IsChecked = false;
                            }
                        }
                    }
                }

                // Runs after the loop, so the command and the ElementSelected subscribers see the
                // updated IsChecked values.
                CheckedChangedCommand?.Execute(CheckedChangedCommandParameter);

                //Notify to parent 
                ElementSelected?.Invoke(this, new RadioItemSelectedEventArgs(Text));
            }
        }
        /// <summary>
        /// Lazily walks the visual tree depth first. A RadioComponent is yielded without looking
        /// inside it, a ContentView is searched through its Content, and a Layout&lt;View&gt;
        /// through each child in order. Any other view, or a null Content, yields nothing.
        /// </summary>
        private IEnumerable<RadioComponent> GetRadioComponents(View view)
        {
            if (view is RadioComponent radioElement)
            {
                yield return radioElement;
            }
            else if (view is ContentView contentView)
            {
                foreach (var foundRadioButton in GetRadioComponents(contentView.Content))
                {
                    yield return foundRadioButton;
                }
            }
            else if (view is Xamarin.Forms.Layout<Xamarin.Forms.View> layout)
            {
                foreach (Xamarin.Forms.View nestedView in layout.Children)
                {
                    foreach (var foundRadioButton in GetRadioComponents(nestedView))
                    {
                        yield return foundRadioButton;
                    }
                }
            }
        }
        /// <summary>
        /// Dims the image at once and restores full opacity about 100 ms later. The task is started
        /// without being awaited, so the tap handler continues immediately. The restore is posted
        /// to the main thread because view properties are updated there.
        /// </summary>
        private void TouchEffect(ColoredSvgCachedImage tappedImage)
        {
            tappedImage.Opacity = .7;
            async Task TouchEffectHandler()
            {
                await System.Threading.Tasks.Task.Delay(100);
                Device.BeginInvokeOnMainThread(() =>
                {
                    tappedImage.Opacity = 1;
                });
            }
            Task.Run(TouchEffectHandler);
        }
        #endregion
    }
    /// <summary>
    /// Carries the Text of the component that raised ElementSelected. The value is fixed at
    /// construction because the setter is private.
    /// </summary>
    public class RadioItemSelectedEventArgs : EventArgs
    {
        // event argument objects are to transmit event information from one object (the publisher, defined as part of the event declaration), 
        // to other objects (the subscribers)
        public RadioItemSelectedEventArgs(string selectedItem)
        {
            SelectedItem = selectedItem;
        }

        public string SelectedItem { get; private set; }
    }
}
