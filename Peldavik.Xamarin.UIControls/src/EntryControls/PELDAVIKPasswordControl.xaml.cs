using Peldavik.Xamarin.UIControls.BaseControls;
using Peldavik.Xamarin.UIControls.Enums;
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Peldavik.Xamarin.UIControls.EntryControls
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class PELDAVIKPasswordControl : DefaultEntryContentViewBase
    {
        #region Fields

        /// <summary>
        /// Holds the placeholder while it is removed from the entry during focus.
        /// </summary>
        string placeholder { get; set; }

        /// <summary>
        /// Stays true until ControlEntryFontSize is set; while true, the font size is derived from
        /// the height.
        /// </summary>
        bool updateFontSize = true;

        /// <summary>
        /// Built once per type load from nameof parts, so the embedded resource path follows the
        /// namespace names. The assembly is taken from PELDAVIKEntryControl, so ShowPass.svg must
        /// be embedded in that control's assembly. Its full name holds spaces and commas, hence the
        /// escaping before it goes into the query string.
        /// </summary>
        private static string defaultShowPasswordValue = $"resource://{nameof(Peldavik)}.{nameof(Xamarin)}.{nameof(UIControls)}.Images.ShowPass.svg?assembly={Uri.EscapeUriString(typeof(PELDAVIKEntryControl).Assembly.FullName)}";
        /// <summary>
        /// Same form as the show icon, pointing at HidePass.svg. Both are the defaults of the
        /// bindable properties below.
        /// </summary>
        private static string defaultHidePasswordValue = $"resource://{nameof(Peldavik)}.{nameof(Xamarin)}.{nameof(UIControls)}.Images.HidePass.svg?assembly={Uri.EscapeUriString(typeof(PELDAVIKEntryControl).Assembly.FullName)}";

        #endregion

        #region Bindable Properties

        /// <summary>
        /// The bindable password show text image source property.
        /// </summary>
        public static readonly BindableProperty PasswordShowTextImageSourceProperty = BindableProperty.Create(nameof(PasswordShowTextImageSource), typeof(string), typeof(PELDAVIKPasswordControl),
                        defaultValue: defaultShowPasswordValue, defaultBindingMode: BindingMode.TwoWay);

        /// <summary>
        /// Gets or sets the password image source show.
        /// </summary>
        public string PasswordShowTextImageSource
        {
            get
            {
                return (string)GetValue(PasswordShowTextImageSourceProperty);
            }
            set
            {
                SetValue(PasswordShowTextImageSourceProperty, value);
            }
        }

        /// <summary>
        /// The bindable password hide text image source property.
        /// </summary>
        public static readonly BindableProperty PasswordHideTextImageSourceProperty = BindableProperty.Create(nameof(PasswordHideTextImageSource), typeof(string), typeof(PELDAVIKPasswordControl),
                        defaultValue: defaultHidePasswordValue, defaultBindingMode: BindingMode.TwoWay);

        /// <summary>
        /// Gets or sets the password image source hide.
        /// </summary>
        public string PasswordHideTextImageSource
        {
            get
            {
                return (string)GetValue(PasswordHideTextImageSourceProperty);
            }
            set
            {
                SetValue(PasswordHideTextImageSourceProperty, value);
            }
        }

        /// <summary>
        /// The bindable password is error property.
        /// </summary>
        public static readonly BindableProperty PasswordIsErrorProperty = BindableProperty.Create(nameof(PasswordIsError), typeof(bool), typeof(PELDAVIKPasswordControl),
                        defaultValue: false, defaultBindingMode: BindingMode.TwoWay);

        /// <summary>
        /// Gets or sets the password is error.
        /// </summary>
        public bool PasswordIsError
        {
            get
            {
                return (bool)GetValue(PasswordIsErrorProperty);
            }
            set
            {
                SetValue(PasswordIsErrorProperty, value);
            }
        }

        #endregion

        #region Constructors

        /// <inheritdoc cref="PELDAVIKPasswordControl"/>
        public PELDAVIKPasswordControl()
        {
            InitializeComponent();

            // Register the focused event for the Base Entry.
            BaseEntry.Focused += BaseEntry_Focused;
            // Register the unfocused event for the Base Entry.
            BaseEntry.Unfocused += BaseEntry_Unfocused;
            // Create and register the Tap Recognizer for the PasswordTextImageSource image view.
            var tapGestureRecognizer = new TapGestureRecognizer();
            tapGestureRecognizer.Tapped += TapGestureRecognizer_Tapped;
            ShowPasswordImage.GestureRecognizers.Add(tapGestureRecognizer);
        }

        #endregion

        #region HelperMethods

        void TapGestureRecognizer_Tapped(object sender, EventArgs e)
        {
            // Toggling IsPassword switches between masked and plain text; the icon then shows the
            // action that the next tap will perform.
            BaseEntry.IsPassword = !BaseEntry.IsPassword;
            if(BaseEntry.IsPassword)
            {
                ShowPasswordImage.Source = PasswordShowTextImageSource;
            }
            else
            {
                ShowPasswordImage.Source = PasswordHideTextImageSource;
            }
        }

        async void BaseEntry_Unfocused(object sender, FocusEventArgs e)
        {
            // The header drops and the placeholder returns only when nothing was typed; with text
            // the header stays raised.
            if (string.IsNullOrEmpty(BaseEntry.Text))
            {
                await Task.WhenAll(HeaderLabel.FadeTo(0, 180),
                    HeaderLabel.TranslateTo(HeaderLabel.TranslationX, HeaderLabel.Height, 200, Easing.BounceIn));

                // The placeholder is restored after the animation completes so it does not overlap
                // the falling header.
                BaseEntry.Placeholder = this.placeholder;
                HeaderLabel.IsVisible = false;
            }
        }

        async void BaseEntry_Focused(object sender, FocusEventArgs e)
        {
            // Opacity and visibility are reset before animating, so a header hidden by an earlier
            // unfocus can animate back in.
            HeaderLabel.TextColor = ControlHeaderTextColor;
            HeaderLabel.Opacity = 1;
            HeaderLabel.IsVisible = true;

            if (string.IsNullOrEmpty(BaseEntry.Text))
            {
                await Task.WhenAll(HeaderLabel.FadeTo(1, 120),
                    HeaderLabel.TranslateTo(HeaderLabel.TranslationX, 0, 200, Easing.BounceIn));

                // The placeholder is cleared so it does not show under the raised header.
                BaseEntry.Placeholder = null;
            }
        }

        void SetEntryPosition(bool? isLeftAligned)
        {
            // Start maps to column 0 and so does null; Start maps to column 1, End and null map to
            // column 0. With a side image on the start side the entry shifts right by one column.
            int position = isLeftAligned == false ? 0 : (isLeftAligned == true ? 1 : 0);
            // The side image goes to column 3, after the entry's three columns, only when aligned
            // End; for Start or null it stays in column 0.
            int imageControlPosition = isLeftAligned == null ? 0 : (isLeftAligned == false ? 3 : 0);

            ControlDescriptionImage.IsVisible = (isLeftAligned == false ? true : (isLeftAligned == true ? true : false));

            // With no side image the entry spans all four columns; with one it gives up a column
            // to the image.
            Grid.SetColumnSpan(BaseEntry, (isLeftAligned == null ? 4 : 3));
            Grid.SetColumnSpan(ShowPasswordImage, (isLeftAligned == null ? 4 : 3));

            Grid.SetColumn(BaseEntry, position);
            Grid.SetColumn(ShowPasswordImage, position);
            Grid.SetColumn(ControlDescriptionImage, imageControlPosition);
            Grid.SetColumn(HeaderLabel, position);
            Grid.SetColumn(FooterLabel, position);
            Grid.SetColumn(ErrorLabel, position);
        }

        #endregion

        #region OverrirdeProperties

        protected override void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            base.OnPropertyChanged(propertyName);

            if (propertyName == "AutomationId" &&
               !string.IsNullOrWhiteSpace(this.AutomationId))
            {
                this.ParentGrid.AutomationId = this.AutomationId + "ParentGrid";
                this.HeaderLabel.AutomationId = this.AutomationId + "HeaderLabel";
                this.ControlDescriptionImage.AutomationId = this.AutomationId + "PasswordImage";
                this.BaseEntry.AutomationId = this.AutomationId + "PELDAVIKEntry";
                this.FooterLabel.AutomationId = this.AutomationId + "FooterLabel";
                this.ErrorLabel.AutomationId = this.AutomationId + "ErrorLabel";
            }

            if(propertyName == "ControlImagePosition")
            {
                // Start maps to true, End to false, any other value to null, which hides the side
                // image and widens the entry.
                bool? isLeftAligned = ControlImagePosition == ElementPositionEnum.Start ? true : (ControlImagePosition == ElementPositionEnum.End ? false : (bool?)null) ;

                SetEntryPosition(isLeftAligned);
            }

            if(propertyName == "ControlEntryImagePosition")
            {
                if(ControlEntryImagePosition == ElementPositionEnum.None)
                {
                    this.ShowPasswordImage.IsVisible = false;
                }
                else
                {
                    this.ShowPasswordImage.IsVisible = true;
                }
                this.ShowPasswordImage.HorizontalOptions = ControlEntryImagePosition == ElementPositionEnum.Start ? LayoutOptions.Start : LayoutOptions.End;
                // The margin grows by the entry border width so the icon sits inside the border on
                // whichever side it is placed.
                this.ShowPasswordImage.Margin = ControlEntryImagePosition == ElementPositionEnum.Start ? new Thickness(BaseEntry.BorderWidth + 10, 0, 5, 0) : new Thickness(5, 0, BaseEntry.BorderWidth + 10, 0);
            }

            if(propertyName == "ControlEntryFontSize")
            {
                // Once a caller sets the entry font size explicitly, the size derived from the
                // height is never applied again, so it cannot overwrite the caller's choice.
                this.updateFontSize = false;
            }

            // The renderer is attached only after the native view exists, so layout and font
            // settings that depend on it are reapplied here.
            if (propertyName == "Renderer")
            {
                // A field that already has text starts with its header raised, since no focus
                // event will lift it.
                if (!string.IsNullOrEmpty(BaseEntry.Text) && !string.IsNullOrEmpty(HeaderLabel.Text))
                {
                    HeaderLabel.TextColor = ControlHeaderTextColor;

                    HeaderLabel.TranslateTo(HeaderLabel.TranslationX - 25, (BaseEntry.Y - BaseEntry.Height), 200, Easing.BounceIn);
                }

                // With no footer or error text the footer is hidden so it takes no space, and so is
                // the header of an empty field. The error label keeps its binding to PasswordIsError.
                if(string.IsNullOrWhiteSpace(ErrorLabel.Text) && string.IsNullOrWhiteSpace(FooterLabel.Text))
                {
                    this.FooterLabel.IsVisible = false;
                    if (string.IsNullOrEmpty(BaseEntry.Text)) this.HeaderLabel.IsVisible = false;
                }

                if(updateFontSize)
                {
                    SetEntryFontSize();
                }

                bool? isLeftAligned = ControlImagePosition == ElementPositionEnum.Start ? true : (ControlImagePosition == ElementPositionEnum.End ? false : (bool?)null);

                SetEntryPosition(isLeftAligned);

                if (ControlEntryImagePosition == ElementPositionEnum.None)
                {
                    this.ShowPasswordImage.IsVisible = false;
                }
                else
                {
                    this.ShowPasswordImage.IsVisible = true;
                }
                this.ShowPasswordImage.HorizontalOptions = ControlEntryImagePosition == ElementPositionEnum.Start ? LayoutOptions.Start : LayoutOptions.End;
                this.ShowPasswordImage.Margin = ControlEntryImagePosition == ElementPositionEnum.Start ? new Thickness(BaseEntry.BorderWidth + 10, 0, 5, 0) : new Thickness(5, 0, BaseEntry.BorderWidth + 10, 0);
            }

            if (propertyName == nameof(this.ControlIsFocused))
            {
                if(this.ControlIsFocused)
                {
                    // Focus is posted to the main thread because the property can change from a
                    // binding on another thread, and the native view can only be focused from the
                    // UI thread.
                    Device.BeginInvokeOnMainThread(() =>
                    {
                        this.BaseEntry.Focus();
                    });
                }
            }

			if (propertyName == nameof(this.ControlPlaceholder))
			{
                // Only the first placeholder is kept, because focusing clears
                // BaseEntry.Placeholder and the saved value is what unfocus restores.
                if(string.IsNullOrEmpty(this.placeholder))
                {
                    this.placeholder = this.ControlPlaceholder;
                }
			}
        }

        #endregion

        void SetEntryFontSize()
        {
            // The font size follows the requested height, e.g. a HeightRequest of 45 gives 10. If
            // HeightRequest is unset (-1), the size is left as it is.
            if (this.HeightRequest > 0)
                this.ControlEntryFontSize = this.HeightRequest / 4.5;
        }
    }
}
