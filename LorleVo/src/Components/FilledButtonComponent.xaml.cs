/*
 * Keeps a filled button's label, icon, colors, margins, shape and automation ids in line with its
 * bindable properties. OnPropertyChanged routes each named property change to a helper, and each
 * helper rewrites the XAML child views from the control's current values. Size changes of the
 * outline frame set the corner radius, and they set a padded height when no height was requested.
 * A tap dims the frame briefly, plays a Lottie animation when IsCard is set, and raises
 * ButtonClicked. The animation's finish or failure then brings the normal content back.
 */
using System;
using System.Threading.Tasks;
using LorleVo.BaseControls;
using LorleVo.Components.ButtonControl;
using LorleVo.Enums;
using LorleVo.Theme;
using LorleVo.Utils;
using Lottie.Forms;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

#nullable disable
namespace LorleVo.Components
{
    public partial class FilledButtonComponent : ButtonBaseComponent
    {
        public FilledButtonComponent()
        {
            InitializeComponent();
            // Colors are applied once here because OnPropertyChanged reapplies them only when
            // TextColor or IconFillColor change. With default colors, the theme's primary
            // brightness color is used.
            SetColorForButtonControl();
            // The shape depends on the rendered height, which is not known until layout, so it is
            // set from the frame's SizeChanged event.
            ButtonOutlineFrame.SizeChanged += ButtonOutlineFrame_SizeChanged;
        }

        public static readonly BindableProperty ShapeProperty = BindableProperty.Create(nameof(Shape), typeof(ButtonShape), typeof(FilledButtonComponent), ButtonShape.RoundedRectangle, BindingMode.OneWay);
        public ButtonShape Shape  { get => (ButtonShape)GetValue(ShapeProperty); set => SetValue(ShapeProperty, value); }

        public Action ValidateForm { get; set; }

        public event EventHandler<EventArgs> ButtonClicked;

        protected override void OnPropertyChanged([System.Runtime.CompilerServices.CallerMemberName] string propertyName = null)
        {
            base.OnPropertyChanged(propertyName);

            if (propertyName == "Renderer")
            {
                SetControlForButtonText();
            }
            else if (propertyName == "Text")
            {
                // All-caps is applied before the layout pass so that the label receives the
                // upper-cased text.
                SetAllCapsProperty(IsAllCaps);
                SetControlForButtonText();
            }
            else if (propertyName == "TextColor" || propertyName == "IconFillColor")
            {
                SetColorForButtonControl();
            }
            else if (propertyName == "IsAllCaps")
            {
                SetAllCapsProperty(IsAllCaps);
            }
            else if (propertyName == "FillOptions")
            {
                SetFillOptions(FillOptions);
            }
            else if (propertyName == "IconPosition")
            {
                SetControlImagePosition(IconPosition);
            }
            else if (propertyName == "AutomationId")
            {
                SetAutomationIds();
            }
            else if(propertyName == "IsCard")
            {
                // Changing IsCard reloads the animation that a tap plays in card mode.
                animationView.SetAnimationFromStream(GetStreamFromFile());
            }
        }

        private void ButtonOutlineFrame_SizeChanged(object sender, EventArgs e)
        {
            // The sender is the outline frame that the constructor subscribed to.
            SetButtonShape((sender as Xamarin.Forms.Frame).Height);
        }

        private void SetColorForButtonControl()
        {
            if (TextColor == Color.Default)
            {
                CentralLabel.TextColor = Color.FromHex(BaseControl.BaseTheme[ThemeColorName.PrimaryColorBrightness]);
            }
            else
            {
                CentralLabel.TextColor = TextColor;
            }

            if (IconFillColor == Color.Default)
            {
                LeadingImage.ImageColor = Color.FromHex(BaseControl.BaseTheme[ThemeColorName.PrimaryColorBrightness]);
            }
            else
            {
                LeadingImage.ImageColor = IconFillColor;
            }
        }

        /// <summary>
        /// No icon with empty text collapses the grid to a height of 20. Blank text spans the icon
        /// across all three columns with 12-unit side margins. Otherwise the label goes in the
        /// middle column with 16-unit margins, and the icon placement may narrow one margin to 12.
        /// Whitespace-only text with no icon reaches the second branch, not the first.
        /// </summary>
        private void SetControlForButtonText()
        {
            if (IconPosition == Position.None && string.IsNullOrEmpty(Text))
            {
                ParentGrid.HeightRequest = 20;
            }
            else if (string.IsNullOrWhiteSpace(Text))
            {
                ParentGrid.Margin = new Thickness(12, 0, 12, 0);
                Grid.SetColumn(LeadingImage, 0);
                Grid.SetColumnSpan(LeadingImage, 3);
            }
            else
            {
                ParentGrid.Margin = new Thickness(16, 0, 16, 0);
                Grid.SetColumn(CentralLabel, 1);
                SetControlImagePosition(IconPosition);
            }

            // The label text is set in all three layouts, including the collapsed one.
            CentralLabel.Text = Text;
        }

        private void SetAutomationIds()
        {
            if (!string.IsNullOrWhiteSpace(AutomationId))
            {
                // Each child id combines the control's AutomationId, the current abbreviation and
                // a fixed suffix. A blank AutomationId leaves the children's ids unchanged.
                ButtonOutlineFrame.AutomationId = AutomationId.ToAutomationID(abbreviation, "complete_view");
                ParentGrid.AutomationId = AutomationId.ToAutomationID(abbreviation, "content_wrap_view");
                LeadingImage.AutomationId = AutomationId.ToAutomationID(abbreviation, "icon");
                CentralLabel.AutomationId = AutomationId.ToAutomationID(abbreviation, "text");
            }
        }

        private string abbreviation = "btn";

        public void SetAutomationId(string _abbreviation, string _automationId)
        {
            // The abbreviation moves into AutomationId itself, so ("card", "login") gives
            // "card_login". The field is emptied first because setting AutomationId runs
            // SetAutomationIds, which reads it.
            abbreviation = string.Empty;
            AutomationId = string.IsNullOrEmpty(_abbreviation) ? _automationId : $"{_abbreviation}_{_automationId}";
        }

        /// <summary>
        /// Leading puts the icon in column 0 and Trailing puts it in column 2; any other value
        /// hides it. The 8-unit gap and the 12-unit margin on the icon's side are set only when
        /// there is visible text. Without visible text, earlier margins stay as they were.
        /// </summary>
        private void SetControlImagePosition(Position imagePosition)
        {
            switch (imagePosition)
            {
                case Position.Leading:
                    LeadingImage.IsVisible = true;
                    Grid.SetColumn(LeadingImage, 0);

                    if (!string.IsNullOrWhiteSpace(Text))
                    {
                        LeadingImage.Margin = new Thickness(0, 0, 8, 0);
                        ParentGrid.Margin = new Thickness(12, 0, 16, 0);
                    }

                    break;
                case Position.Trailing:
                    LeadingImage.IsVisible = true;
                    Grid.SetColumn(LeadingImage, 2);
                    if (!string.IsNullOrWhiteSpace(Text))
                    {
                        LeadingImage.Margin = new Thickness(8, 0, 0, 0);
                        ParentGrid.Margin = new Thickness(16, 0, 12, 0);
                    }

                    break;
                default:
                    LeadingImage.IsVisible = false;
                    break;
            }
        }

        private void SetFillOptions(FillOptions controlFillOptions)
        {
            // Any other FillOptions value leaves HorizontalOptions unchanged.
            if (controlFillOptions == FillOptions.FillParent)
            {
                HorizontalOptions = LayoutOptions.FillAndExpand;
            }
            else if (controlFillOptions == FillOptions.WrapContent)
            {
                HorizontalOptions = LayoutOptions.CenterAndExpand;
            }
        }

        private void SetAllCapsProperty(bool controlIsAllCaps)
        {
            if (controlIsAllCaps)
            {
                // Null text stays null. Clearing IsAllCaps later does not bring back the original
                // casing, because the text has been overwritten.
                Text = Text?.ToUpper();
            }
        }

        private void SetButtonShape(double height)
        {
            if (height > 0)
            {
                // A value of -1 means no height was requested. Only in that case is the height set
                // to the rendered height plus 18, so a height of 40 becomes 58. The check also
                // keeps the resize this causes from enlarging the frame again.
                if (ButtonOutlineFrame.HeightRequest == -1)
                {
                    ButtonOutlineFrame.HeightRequest = height + 18;
                }

                // The radius is recomputed on every size change from Shape and the measured
                // height.
                ButtonOutlineFrame.CornerRadius = CornerRadiusFor(Shape, height);
            }
        }

        private void Button_Clicked(object sender, EventArgs args)
        {
            if(IsCard)
            {
                // In card mode the animation replaces the content before the click is raised.
                ControlAnimationProperties(ButtonPlayStopAnimation.Play);
            }
            ControlTouchEffect(ButtonOutlineFrame);
            ButtonClicked?.Invoke(this, args);
        }

        private void ControlTouchEffect(Frame tappedFrame)
        {
            // The frame is dimmed to 0.7 for 100 ms. The restore waits on a background task and is
            // sent back to the main thread to change the view.
            tappedFrame.Opacity = 0.7;

            Task.Run(async () =>
            {
                await Task.Delay(100);

                Device.BeginInvokeOnMainThread(() =>
                {
                    tappedFrame.Opacity = 1;
                });
            });
        }

        private void animationView_OnFinishedAnimation(object sender, EventArgs e)
        {
            // A stop happens only if the animation view is visible, and a failure restores the
            // content the same way a finish does.
            if(animationView.IsVisible)
                ControlAnimationProperties(ButtonPlayStopAnimation.Stop);
        }
        
        private void animationView_OnFailure(object sender, Exception e)
        {
            if(animationView.IsVisible)
                ControlAnimationProperties(ButtonPlayStopAnimation.Stop);
        }

        private void ControlAnimationProperties(ButtonPlayStopAnimation condition)
        {
            switch (condition)
            {
                case ButtonPlayStopAnimation.Play:
                    // The animation takes the control's current height and stands in for the
                    // content grid. The frame turns transparent so that only the animation shows.
                    animationView.HeightRequest = this.Height;
                    animationView.IsVisible = true;
                    ButtonOutlineFrame.BackgroundColor = Color.Transparent;
                    this.ParentGrid.IsVisible = false;
                    animationView.PlayAnimation();
                    break;
                case ButtonPlayStopAnimation.Stop:
                    animationView.StopAnimation();
                    animationView.IsVisible = false;
                    this.ParentGrid.IsVisible = true;
                    // Stop undoes each Play step and restores the background from the control's
                    // Color property.
                    ButtonOutlineFrame.BackgroundColor = this.Color;
                    break;
            }
        }
    }
}
