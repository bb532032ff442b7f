/*
 * A Xamarin.Forms entry control with a floating header label, an optional side image and an image
 * inside the entry, laid out in a grid. The focus and unfocus handlers animate the header in and
 * out and swap the entry placeholder for the text kept in the placeholder field. OnPropertyChanged
 * coordinates the rest: it moves grid columns through SetEntryPosition, renames child
 * AutomationIds, and on the Renderer change re-applies layout and sizes the font once from the
 * height. The placeholder and updateFontSize fields carry state between these handlers.
 */
using Peldavik.Xamarin.UIControls.BaseControls;
using System;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using System.Windows.Input;
using Peldavik.Xamarin.UIControls.Enums;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Peldavik.Xamarin.UIControls.EntryControls
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class DefaultEntryControl : DefaultEntryContentViewBase
    {
        /// <summary>
        /// Holds the first non-empty ControlPlaceholder value; the unfocus handler puts it back on
        /// the entry after focus cleared it.
        /// </summary>
        private string placeholder { get; set; }

        /// <summary>
        /// Starts true and turns false on any ControlEntryFontSize change, whether from a caller or
        /// from SetEntryFontSize itself, after which the font is no longer sized from the height.
        /// </summary>
        private bool updateFontSize = true;

        public DefaultEntryControl()
        {
            InitializeComponent();
            // Must follow InitializeComponent, because BaseEntry is only assigned once the XAML
            // has loaded.
            InitalizeControl();
        }

        #region Properties

        /// <summary>
        /// These fields hold the same BindableProperty instances as PELDAVIKEntryControl, so both
        /// types read and write values through one property definition.
        /// </summary>
        public static readonly BindableProperty DefaultEntryImageSourceProperty = PELDAVIKEntryControl.DefaultEntryImageSourceProperty;
        public static readonly BindableProperty DefaultEntryIsErrorProperty = PELDAVIKEntryControl.DefaultEntryIsErrorProperty;
        public static readonly BindableProperty DefaultEntryImageTappedCommandProperty = PELDAVIKEntryControl.DefaultEntryImageTappedCommandProperty;

        public string DefaultEntryImageSource
        {
            get => (string)GetValue(DefaultEntryImageSourceProperty);
            set => SetValue(DefaultEntryImageSourceProperty, value);
        }


        public bool DefaultEntryIsError
        {
            get => (bool)GetValue(DefaultEntryIsErrorProperty);
            set => SetValue(DefaultEntryIsErrorProperty, value);
        }


        public ICommand DefaultEntryImageTappedCommand
        {
            get => (ICommand)GetValue(DefaultEntryImageTappedCommandProperty);
            set => SetValue(DefaultEntryImageTappedCommandProperty, value);
        }

        #endregion


        private void InitalizeControl()
        {
            BaseEntry.Focused += BaseEntry_Focused;
            BaseEntry.Unfocused += BaseEntry_Unfocused;
        }


        /// <summary>
        /// Only an empty entry loses its header: it fades out over 180 ms while sliding down by its
        /// own height over 200 ms. After both finish, the placeholder returns and the header is
        /// hidden. An entry with text keeps its header in place.
        /// </summary>
        private async void BaseEntry_Unfocused(object sender, FocusEventArgs e)
        {
            if (string.IsNullOrEmpty(BaseEntry.Text))
            {
                await Task.WhenAll(
                    HeaderLabel.FadeTo(0, 180),
                    HeaderLabel.TranslateTo(HeaderLabel.TranslationX, HeaderLabel.Height, 200, Easing.BounceIn)
                );

                BaseEntry.Placeholder = placeholder;
                HeaderLabel.IsVisible = false;
            }
        }


        /// <summary>
        /// The header is only made visible when ControlHeaderText has text. For an empty entry it
        /// then slides up to Y 0 and the placeholder is cleared, so the same hint is not shown
        /// twice.
        /// </summary>
        private async void BaseEntry_Focused(object sender, FocusEventArgs e)
        {
            if (!string.IsNullOrEmpty(ControlHeaderText))
            {
                HeaderLabel.TextColor = ControlHeaderTextColor;
                HeaderLabel.Opacity = 1;
                HeaderLabel.IsVisible = true;
            }

            if (string.IsNullOrEmpty(BaseEntry.Text))
            {
                await Task.WhenAll(
                    HeaderLabel.FadeTo(1, 120),
                    HeaderLabel.TranslateTo(HeaderLabel.TranslationX, 0, 200, Easing.BounceIn)
                );

                BaseEntry.Placeholder = null;
            }
        }

        /// <summary>
        /// Maps the image side onto grid columns. true gives entry column 1, image column 0, span
        /// 3; false gives entry column 0, image column 3, span 3; null hides the image and lets the
        /// entry span all 4 columns from column 0.
        /// </summary>
        private void SetEntryPosition(bool? isLeftAligned)
        {
            var entryColumn = (isLeftAligned == false || !isLeftAligned.HasValue) ? 0 : 1;
            var imageColumn = isLeftAligned == false ? 3 : 0;

            ControlDescriptionImage.IsVisible = isLeftAligned != null;
            
            Grid.SetColumnSpan(BaseEntry, isLeftAligned == null ? 4 : 3);
            Grid.SetColumnSpan(ShowPasswordImage, isLeftAligned == null ? 4 : 3);

            Grid.SetColumn(BaseEntry, entryColumn);
            Grid.SetColumn(ShowPasswordImage, entryColumn);

            Grid.SetColumn(ControlDescriptionImage, imageColumn);

            Grid.SetColumn(HeaderLabel, entryColumn);
            Grid.SetColumn(FooterLabel, entryColumn);
            Grid.SetColumn(ErrorLabel, entryColumn);

            // Waits 100 ms before reading widths, then sets the width on the main thread. Example:
            // a grid 300 wide and an image 40 wide give a WidthRequest of 245.
            Task.Run(async () =>
            {
                await Task.Delay(100);
                Device.BeginInvokeOnMainThread(() => BaseEntry.WidthRequest = ParentGrid.Width - (ControlDescriptionImage.Width + 15));
            });

        }


        protected override void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            base.OnPropertyChanged(propertyName);

            // Each child gets the control's AutomationId plus a fixed suffix; a blank id leaves
            // the children unchanged.
            if (propertyName == nameof(AutomationId) && !string.IsNullOrWhiteSpace(AutomationId))
            {
                ParentGrid.AutomationId = AutomationId + "ParentGrid";
                HeaderLabel.AutomationId = AutomationId + "HeaderLabel";
                ControlDescriptionImage.AutomationId = AutomationId + "EntryImage";
                BaseEntry.AutomationId = AutomationId + "PELDAVIKEntry";
                FooterLabel.AutomationId = AutomationId + "FooterLabel";
                ErrorLabel.AutomationId = AutomationId + "ErrorLabel";
            }
            
            if (propertyName == nameof(ControlImagePosition))
            {
                // None and any unlisted enum value both map to null, which hides the side image.
                bool? isLeftAligned;
                switch (ControlImagePosition)
                {
                    case ElementPositionEnum.Start:
                        isLeftAligned = true;
                        break;
                    case ElementPositionEnum.End:
                        isLeftAligned = false;
                        break;
                    case ElementPositionEnum.None:
                    default:
                        isLeftAligned = null;
                        break;
                }

                SetEntryPosition(isLeftAligned);
            }


            if (propertyName == nameof(ControlEntryImagePosition))
            {
                // Start puts the image on the left with a left margin of BorderWidth + 10, e.g. 12
                // for a border of 2, and a right margin of 5; any other value mirrors this on the
                // right.
                ShowPasswordImage.IsVisible = ControlEntryImagePosition != ElementPositionEnum.None;

                ShowPasswordImage.HorizontalOptions = ControlEntryImagePosition == ElementPositionEnum.Start ? LayoutOptions.Start : LayoutOptions.End;

                ShowPasswordImage.Margin = ControlEntryImagePosition == ElementPositionEnum.Start ? new Thickness(BaseEntry.BorderWidth + 10, 0, 5, 0) : new Thickness(5, 0, BaseEntry.BorderWidth + 10, 0);
            }


            if (propertyName == nameof(ControlEntryFontSize))
            {
                // An explicit font size stops the automatic height-based sizing in the Renderer
                // branch.
                updateFontSize = false;
            }


            // Re-applies the layout work here when the Renderer property changes, so it runs even
            // if the position properties were never set.
            if (propertyName == "Renderer")
            {
                // An entry that already has text shows its header at once, moved 25 left and to
                // one entry height above the entry's Y.
                if (!string.IsNullOrEmpty(BaseEntry.Text) && !string.IsNullOrEmpty(HeaderLabel.Text))
                {
                    HeaderLabel.IsVisible = true;
                    HeaderLabel.TextColor = ControlHeaderTextColor;
                    HeaderLabel.TranslateTo(HeaderLabel.TranslationX - 25, BaseEntry.Y - BaseEntry.Height, 200, Easing.BounceIn);
                }

                // When both footer and error text are blank, the footer is hidden, and so is the
                // header of an empty entry. The error label keeps its binding to DefaultEntryIsError.
                if (string.IsNullOrWhiteSpace(ErrorLabel.Text) && string.IsNullOrWhiteSpace(FooterLabel.Text))
                {
                    FooterLabel.IsVisible = false;
                    if (string.IsNullOrEmpty(BaseEntry.Text)) HeaderLabel.IsVisible = false;
                }

                // This must follow the ControlEntryFontSize check above. Once SetEntryFontSize
                // assigns that property, the line switches updateFontSize off, so the size is
                // worked out from the height only once.
                if(updateFontSize) SetEntryFontSize();

                // Same mapping as the ControlImagePosition branch, repeated so the default
                // position is laid out too.
                bool? isLeftAligned;

                switch (ControlImagePosition)
                {
                    case ElementPositionEnum.Start:
                        isLeftAligned = true;
                        break;
                    case ElementPositionEnum.End:
                        isLeftAligned = false;
                        break;
                    case ElementPositionEnum.None:
                    default:
                        isLeftAligned = null;
                        break;
                }

                SetEntryPosition(isLeftAligned);

                // Alignment and margin are repeated here, but visibility is only set in the
                // ControlEntryImagePosition branch.
                ShowPasswordImage.HorizontalOptions = ControlEntryImagePosition == ElementPositionEnum.Start ? LayoutOptions.Start : LayoutOptions.End;

                ShowPasswordImage.Margin = ControlEntryImagePosition == ElementPositionEnum.Start ? new Thickness(BaseEntry.BorderWidth + 10, 0, 5, 0) : new Thickness(5, 0, BaseEntry.BorderWidth + 10, 0);
            }

            // Only a change to true requests focus; setting it back to false does not unfocus the
            // entry.
            if (propertyName == "ControlIsFocused" && ControlIsFocused)
            {
                Device.BeginInvokeOnMainThread(() => BaseEntry.Focus());
            }

            // The placeholder is captured once; later ControlPlaceholder changes do not replace
            // the text restored on unfocus.
            if (propertyName == nameof(ControlPlaceholder) && string.IsNullOrEmpty(placeholder))
            {
                placeholder = ControlPlaceholder;
            }
        }

        private void SetEntryFontSize()
        {
            // Example: a HeightRequest of 45 gives a font size of 10. If HeightRequest was never
            // set it stays at -1, and the size is left as it is.
            if (HeightRequest > 0)
                ControlEntryFontSize = HeightRequest / 4.5;
        }

      
        /// <summary>
        /// The tap only gives visual feedback on the image and runs no command itself.
        /// </summary>
        private void Control_Tapped(object sender, EventArgs args)
        {
            ControlTouchEffect();
        }

        /// <summary>
        /// Dims the image to 0.7 and restores full opacity about 100 ms later on the main thread.
        /// </summary>
        private void ControlTouchEffect()
        {
            ShowPasswordImage.Opacity = 0.7;

            Task.Run(async () =>
            {
                await Task.Delay(100);
                Device.BeginInvokeOnMainThread(() => ShowPasswordImage.Opacity = 1);
            });
        }
    }
}
