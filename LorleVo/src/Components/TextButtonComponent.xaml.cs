using System;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using LorleVo.Components.ButtonControl;
using LorleVo.Enums;
using LorleVo.Theme;
using LorleVo.Utils;
using Xamarin.Forms;

namespace LorleVo.Components
{
    public partial class TextButtonComponent : ButtonBaseComponent
    {
        #region Constructor
        public TextButtonComponent()
        {
            // InitializeComponent creates CentralLabel, LeadingImage and ParentGrid from the XAML,
            // so it has to run before SetColorForControl, which writes to them.
            InitializeComponent();
            SetColorForControl();
        }
        #endregion

        #region Properties that are visible to the user
        public event EventHandler<EventArgs> ButtonClicked;

        public Action ValidateForm { get; set; }
        #endregion

        #region Property Changed and Setting Methods
        /// <summary>
        /// Each property change goes to its layout helper by name. The "Renderer" case re-applies
        /// the text layout once a renderer is attached.
        /// </summary>
        protected override void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            base.OnPropertyChanged(propertyName);
            switch (propertyName)
            {
                case "Renderer":
                    SetControlForText();
                    break;
                case nameof(Text):
                    // Upper-casing runs before the layout update. Upper-casing a string that is
                    // already upper case gives the same value, so repeated passes for Text settle.
                    SetAllCapsProperty(IsAllCaps);
                    SetControlForText();
                    break;
                case nameof(IsAllCaps):
                    SetAllCapsProperty(IsAllCaps);
                    break;
                case nameof(FillOptions):
                    SetFillOptions(FillOptions);
                    break;
                case nameof(IconPosition):
                    SetImagePosition(IconPosition);
                    break;
                case nameof(AutomationId):
                    SetAutomationIds();
                    break;
                case nameof(TextColor):
                case nameof(IconFillColor):
                    SetColorForControl();
                    break;
            }
        }

        private void SetColorForControl()
        {
            // Color.Default means no colour was set, so the theme's ButtonColor is used. This runs
            // from the constructor and again whenever TextColor or IconFillColor changes.
            if (TextColor == Color.Default)
                CentralLabel.TextColor = Color.FromHex(BaseControl.BaseTheme[ThemeColorName.ButtonColor]);
            else
                CentralLabel.TextColor = this.TextColor;

            if (IconFillColor == Color.Default)
                LeadingImage.ImageColor = Color.FromHex(BaseControl.BaseTheme[ThemeColorName.ButtonColor]);
            else
                LeadingImage.ImageColor = this.IconFillColor;
        }

        /// <summary>
        /// Lot of auto deduced values are set to AutomationIds to get a uniform naming
        /// convention.
        /// Eg: If AutomationId is login_button then the ParentGrid id will be
        /// login_button_btn_content_wrap_view
        /// </summary>
        private void SetAutomationIds()
        {
            // A null or whitespace AutomationId changes nothing, and the children keep whatever
            // ids they had.
            if (!String.IsNullOrWhiteSpace(AutomationId))
            {
                var suffix = "btn";
                ParentGrid.AutomationId = AutomationId.ToAutomationID(suffix, "content_wrap_view");
                LeadingImage.AutomationId = AutomationId.ToAutomationID(suffix, "icon");
                CentralLabel.AutomationId = AutomationId.ToAutomationID(suffix, "text");
            }
        }

        private void SetControlForText()
        {
            // With no text the button shows only the icon. The margins are a symmetric 12, and the
            // icon spans all three columns so it stays centred. IconPosition is not applied on
            // this path.
            if (String.IsNullOrWhiteSpace(Text))
            {
                ParentGrid.Margin = new Thickness(12, 0, 12, 0);
                Grid.SetColumn(LeadingImage, 0);
                Grid.SetColumnSpan(LeadingImage, 3);
            }
            else
            {
                ParentGrid.Margin = new Thickness(16, 0, 16, 0);
                Grid.SetColumn(CentralLabel, 1);
                // This overrides the 16/16 margin from the line above for Leading and Trailing.
                // For example, Leading gives 12 on the icon side and 16 on the label side. Any
                // other position keeps 16/16.
                SetImagePosition(IconPosition);
            }
        }

        /// <summary>
        /// The label sits in column 1, and the icon goes into column 0 or column 2. The icon's
        /// 8-unit margin always faces the label.
        /// </summary>
        private void SetImagePosition(Position imagePosition)
        {
            switch (imagePosition)
            {
                case Position.Leading:
                    LeadingImage.IsVisible = true;
                    LeadingImage.Margin = new Thickness(0, 0, 8, 0);
                    Grid.SetColumn(LeadingImage, 0);
                    ParentGrid.Margin = new Thickness(12, 0, 16, 0);
                    break;

                case Position.Trailing:
                    LeadingImage.IsVisible = true;
                    LeadingImage.Margin = new Thickness(8, 0, 0, 0);
                    Grid.SetColumn(LeadingImage, 2);
                    ParentGrid.Margin = new Thickness(16, 0, 12, 0);
                    break;
                // Any other Position value hides the icon, but its column and margin stay as they
                // were.
                default:
                    LeadingImage.IsVisible = false;
                    break;
            }
        }

        /// <summary>
        /// FillParent gives the middle column a star width, so the label column takes the remaining
        /// space. WrapContent sizes it to the text and centres the component. Other values leave
        /// the layout unchanged.
        /// </summary>
        private void SetFillOptions(FillOptions FillOptions)
        {
            if (FillOptions == FillOptions.FillParent)
            {
                this.HorizontalOptions = LayoutOptions.FillAndExpand;
                ParentGrid.HorizontalOptions = LayoutOptions.FillAndExpand;
                MidColumn.Width = GridLength.Star;
            }
            else if (FillOptions == FillOptions.WrapContent)
            {
                this.HorizontalOptions = LayoutOptions.CenterAndExpand;
                ParentGrid.HorizontalOptions = LayoutOptions.FillAndExpand;
                MidColumn.Width = GridLength.Auto;
            }
        }

        private void SetAllCapsProperty(bool IsAllCaps)
        {
            // Turning IsAllCaps off does not restore the earlier casing, because Text itself was
            // overwritten.
            if (IsAllCaps)
                Text = Text?.ToUpper();
        }
        #endregion

        #region On Component Clicked
        private void Button_Clicked(object sender, EventArgs args)
        {
            // The dimming starts before the ButtonClicked subscribers run, so feedback shows even
            // if a handler is slow.
            TouchEffect(ParentGrid);
            ButtonClicked?.Invoke(this, args);
        }

        /// <summary>
        /// Touch Effect to a tapped Frame
        /// </summary>
        /// <param name="tappedFrame"></param>
        void TouchEffect(View tappedFrame)
        {
            // The view drops to 70% opacity at once. It is restored to 1 about 100 ms later.
            tappedFrame.Opacity = 0.7;
            // The delay runs off the UI thread so the click handler returns at once. The opacity
            // reset is marshalled back with BeginInvokeOnMainThread because view properties are
            // changed on the main thread. Each tap schedules its own reset.
            Task.Run(async () =>
            {
                await Task.Delay(100);
                Device.BeginInvokeOnMainThread(() =>
                {
                    tappedFrame.Opacity = 1;
                });
            });
        }
        #endregion
    }
}
