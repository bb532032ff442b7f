using LorleVo.Enums;
using LorleVo.Theme;
using LorleVo.Utils;
using System;
using System.Collections.ObjectModel;
using System.Runtime.CompilerServices;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace LorleVo.Components
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class RadioGroupComponent : BaseView
    {
        /// <summary>
        /// The header text property
        /// </summary>
        public static readonly BindableProperty HeaderTextProperty = BindableProperty.Create(nameof(HeaderText), typeof(string), typeof(RadioGroupComponent), string.Empty, defaultBindingMode: BindingMode.TwoWay);

        /// <summary>
        /// The mandatory property
        /// </summary>
        public static readonly BindableProperty MandatoryProperty = BindableProperty.Create(nameof(Mandatory), typeof(bool), typeof(RadioGroupComponent), default(bool), defaultBindingMode: BindingMode.TwoWay);

        /// <summary>
        /// The validation error property
        /// </summary>
        public static readonly BindableProperty ValidationErrorProperty = BindableProperty.Create(nameof(ValidationError), typeof(bool), typeof(RadioGroupComponent), default(bool), defaultBindingMode: BindingMode.TwoWay);

        /// <summary>
        /// The error text property
        /// </summary>
        public static readonly BindableProperty ErrorTextProperty = BindableProperty.Create(nameof(ErrorText), typeof(string), typeof(RadioGroupComponent), string.Empty, defaultBindingMode: BindingMode.TwoWay);

        /// <summary>
        /// The hint text property
        /// </summary>
        public static readonly BindableProperty HintTextProperty = BindableProperty.Create(nameof(HintText), typeof(string), typeof(RadioGroupComponent), string.Empty, defaultBindingMode: BindingMode.TwoWay);

        /// <summary>
        /// The is read only property
        /// </summary>
        public static readonly BindableProperty IsReadOnlyProperty = BindableProperty.Create(nameof(IsReadOnly), typeof(bool), typeof(RadioGroupComponent), default(bool), defaultBindingMode: BindingMode.TwoWay);

        /// <summary>
        /// The items property
        /// </summary>
        public static readonly BindableProperty ItemsProperty = BindableProperty.Create(nameof(Items), typeof(ObservableCollection<RadioComponent>), typeof(RadioGroupComponent), defaultBindingMode: BindingMode.TwoWay);

        /// <summary>
        /// The inline property
        /// </summary>
        public static readonly BindableProperty InlineProperty = BindableProperty.Create(nameof(Inline), typeof(bool), typeof(RadioGroupComponent), default(bool), defaultBindingMode: BindingMode.TwoWay);

        /// <summary>
        /// Gets or sets the validate form.
        /// </summary>
        /// <value>
        /// The validate form.
        /// </value>
        public Action ValidateForm { get; set; }


        /// <summary>
        /// Occurs when [element selected].
        /// </summary>
        public event EventHandler<RadioItemSelectedEventArgs> ElementSelected;

        /// <summary>
        /// The abbrevation
        /// </summary>
        private string abbrevation = "rbg";

        /// <summary>
        /// Initializes a new instance of the <see cref="RadioGroupComponent"/> class.
        /// </summary>
        public RadioGroupComponent()
        {
            InitializeComponent();
        }

        #region Overridden Methods
        /// <summary>
        /// When this method is overridden in a derived class, it is expected that the derived implementation will call this base implementation.
        /// </summary>
        /// <param name="propertyName"></param>
        protected override void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            // The base call runs first so bindings and subscribers see the new value before the
            // layout below is adjusted to match it.
            base.OnPropertyChanged(propertyName);
            switch (propertyName)
            {
                case nameof(Inline):
                    // This runs only when Inline changes, so a group that never sets it keeps the
                    // StackLayout's own vertical stacking. True lays the options out in a row and
                    // false stacks them.
                    radioGroupLayout.Orientation = Inline ? StackOrientation.Horizontal : StackOrientation.Vertical;
                    break;

                case nameof(AutomationId):
                    // Child label ids are derived only when the group's AutomationId changes. Each
                    // one combines the group id, the "rbg" abbreviation and a fixed suffix per
                    // label.
                    SetAutomationIds();
                    break;

                case nameof(ValidationError):
                    // Colors are applied only when ValidationError changes, so until then the
                    // labels keep their default text colors. The asterisk and the error text both
                    // use the theme's error color, and the hint uses the hint color.
                    SetColorTheme();
                    break;

                case nameof(Items):
                    // Only assigning a new collection to Items reaches this case. Adding to or
                    // removing from the current collection does not raise a change for Items, so
                    // those options are not placed here.
                    GenerateRadioGroup();
                    break;
            }
        }
        #endregion

        #region Private Methods
        /// <summary>
        /// Sets the automation ids.
        /// </summary>
        private void SetAutomationIds()
        {
            // A null, empty or whitespace AutomationId leaves the child labels' ids unchanged.
            if (!string.IsNullOrWhiteSpace(AutomationId))
            {
                HeaderLabel.AutomationId = AutomationId.ToAutomationID(abbrevation, "header_text");
                HintLabel.AutomationId = AutomationId.ToAutomationID(abbrevation, "hint_text");
                ErrorLabel.AutomationId = AutomationId.ToAutomationID(abbrevation, "error_text");
                IsMandatoryLabel.AutomationId = AutomationId.ToAutomationID(abbrevation, "mandatory_asterisk_text");
            }
        }
        /// <summary>
        /// Sets the color theme.
        /// </summary>
        private void SetColorTheme()
        {
            //Hint Label
            HintLabel.TextColor = Xamarin.Forms.Color.FromHex(BaseControl.BaseTheme[ThemeColorName.HintColor]);

            //Mandatory Asterisk Label
            IsMandatoryLabel.TextColor = Xamarin.Forms.Color.FromHex(BaseControl.BaseTheme[ThemeColorName.ErrorColor]);

            //Error Label
            ErrorLabel.TextColor = Xamarin.Forms.Color.FromHex(BaseControl.BaseTheme[ThemeColorName.ErrorColor]);
        }

        /// <summary>
        /// Generates the radio group.
        /// </summary>
        private void GenerateRadioGroup()
        {
            for (int i = radioGroupLayout.Children.Count - 1; i >= 0; i--)
            {
                if (radioGroupLayout.Children[i] is RadioComponent old)
                {
                    old.ElementSelected -= Radio_ElementSelected;
                    radioGroupLayout.Children.RemoveAt(i);
                }
            }
            // A null or empty collection adds nothing to the layout.
            if (Items != null && Items.Count > 0)
            {
                foreach (RadioComponent radio in Items)
                {
                    // An id already set on an option is kept. Otherwise one is built from the
                    // group id and the option text, for example group "gender" with option "Male"
                    // gives "gender_Male", which is passed along with "rbg".
                    if (string.IsNullOrEmpty(radio.AutomationId))
                        radio.SetAutomationId(abbrevation, $"{AutomationId}_{radio.Text}");
                    // Subscribing here lets a selection on any option surface as this group's
                    // ElementSelected event.
                    radio.ElementSelected += Radio_ElementSelected;
                    // Options are added in collection order, so that order is the order on screen.
                    radioGroupLayout.Children.Add(radio);
                }

            }
        }

        /// <summary>
        /// Handles the ElementSelected event of the Radio control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="RadioItemSelectedEventArgs"/> instance containing the event data.</param>
        private void Radio_ElementSelected(object sender, RadioItemSelectedEventArgs e)
            => ElementSelected?.Invoke(sender, e);
        #endregion

        #region Public Properties

        /// <summary>
        /// Gets or sets the header text.
        /// </summary>
        /// <value>
        /// The header text.
        /// </value>
        public string HeaderText
        {
            get { return (string)GetValue(HeaderTextProperty); }
            set { SetValue(HeaderTextProperty, value); }
        }

        /// <summary>
        /// Gets or sets the mandatory.
        /// </summary>
        /// <value>
        /// The mandatory.
        /// </value>
        public bool Mandatory
        {
            get { return (bool)GetValue(MandatoryProperty); }
            set { SetValue(MandatoryProperty, value); }
        }

        /// <summary>
        /// Gets or sets the validation error.
        /// </summary>
        /// <value>
        /// The validation error.
        /// </value>
        public bool ValidationError
        {
            get { return (bool)GetValue(ValidationErrorProperty); }
            set { SetValue(ValidationErrorProperty, value); }
        }

        /// <summary>
        /// Gets or sets the error text.
        /// </summary>
        /// <value>
        /// The error text.
        /// </value>
        public string ErrorText
        {
            get { return (string)GetValue(ErrorTextProperty); }
            set { SetValue(ErrorTextProperty, value); }
        }

        /// <summary>
        /// Gets or sets the hint text.
        /// </summary>
        /// <value>
        /// The hint text.
        /// </value>
        public string HintText
        {
            get { return (string)GetValue(HintTextProperty); }
            set { SetValue(HintTextProperty, value); }
        }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is read only.
        /// </summary>
        /// <value>
        /// <c>true</c> if this instance is read only; otherwise, <c>false</c>.
        /// </value>
        public bool IsReadOnly
        {
            get { return (bool)GetValue(IsReadOnlyProperty); }
            set { SetValue(IsReadOnlyProperty, value); }
        }

        /// <summary>
        /// Gets or sets the items.
        /// </summary>
        /// <value>
        /// The items.
        /// </value>
        public ObservableCollection<RadioComponent> Items
        {
            get { return (ObservableCollection<RadioComponent>)GetValue(ItemsProperty); }
            set { SetValue(ItemsProperty, value); }
        }

        /// <summary>
        /// Gets or sets a value indicating whether this <see cref="RadioGroupComponent"/> is inline.
        /// </summary>
        /// <value>
        ///   <c>true</c> if inline; otherwise, <c>false</c>.
        /// </value>
        public bool Inline
        {
            get { return (bool)GetValue(InlineProperty); }
            set { SetValue(InlineProperty, value); }
        }
        #endregion
    }
}
