/*
 * An outlined button view that keeps its frame, grid, label and icon in step with bindable
 * properties, most of them inherited from its base class. OnPropertyChanged routes each changed
 * property name to a helper that recolours, re-lays out, uppercases or renames the inner parts.
 * Frame size changes set the corner radius, and also set a height request while none is set. A tap
 * dims the frame briefly and raises ButtonClicked. When IsCard is set, a tap also plays an
 * animation that hides the label and icon until it finishes or fails.
 */
using System;
using System.Threading.Tasks;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;

using LorleVo.Enums;
using LorleVo.Theme;
using LorleVo.Utils;

namespace LorleVo.Components
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class OutlineButtonComponent : ButtonControl.ButtonBaseComponent
    {
        /// <summary>
        /// Shape is read only in SetButtonShape, so a new value takes effect at the frame's next
        /// size change; no branch in OnPropertyChanged handles it.
        /// </summary>
        public static readonly BindableProperty ShapeProperty = BindableProperty.Create(
            propertyName: "Shape",
            returnType: typeof(ButtonShape),
            declaringType: typeof(OutlineButtonComponent),
            defaultValue: ButtonShape.RoundedRectangle,
            defaultBindingMode: BindingMode.TwoWay);

        public static readonly BindableProperty BorderWidthProperty = BindableProperty.Create(
            propertyName: "BorderWidth",
            returnType: typeof(int),
            declaringType: typeof(OutlineButtonComponent),
            defaultValue: 1);

        public ButtonShape Shape
        {
            get => (ButtonShape)GetValue(ShapeProperty);
            set => SetValue(ShapeProperty, value);
        }

        public int BorderWidth
        {
            get => (int)GetValue(BorderWidthProperty);
            set => SetValue(BorderWidthProperty, value);
        }
        /// <summary>Xamarin Hack Event For Form Validation</summary>
        public Action ValidateForm { get; set; }

        /// <summary>Standard Event ButtonClicked Handler</summary>
        public event EventHandler<EventArgs> ButtonClicked;

        /// <summary>
        /// InitializeComponent must run first because it creates OutlineFrame, CentralLabel and
        /// LeadingImage. SetColorForControl then applies the theme colour before any TextColor is
        /// bound.
        /// </summary>
        public OutlineButtonComponent()
        {
            InitializeComponent();
            SetColorForControl();
            OutlineFrame.SizeChanged += ButtonOutlineFrame_SizeChanged;
        }

        /// <summary>
        /// Dispatch is by the changed property's name, so each branch only reacts when a property
        /// with exactly that name changes.
        /// </summary>
        protected override void OnPropertyChanged([System.Runtime.CompilerServices.CallerMemberName] string propertyName = null)
        {
            base.OnPropertyChanged(propertyName);

            if (propertyName == "Renderer")
            {
                SetControlForText();
            }
            else if (propertyName == "Text")
            {
                // Uppercasing runs before the layout step. Setting Text inside it raises this
                // branch again, but the second ToUpper returns an equal string, so no further
                // change follows once the text is uppercase.
                SetControlAllCapsProperty(IsAllCaps);
                SetControlForText();
            }
            else if (propertyName == "TextColor" ||
                     propertyName == nameof(IconFillColor))
            {
                SetColorForControl();
            }
            else if (propertyName == "IsAllCaps")
            {
                SetControlAllCapsProperty(IsAllCaps);
            }
            else if (propertyName == "FillOptions")
            {
                SetControlFillOptions(FillOptions);
            }
            else if (propertyName == "IconPosition")
            {
                SetImagePosition(IconPosition);
            }
            else if (propertyName == "AutomationId")
            {
                SetAutomationIds();
            }
            else if (propertyName == "IsCard")
            {
                // Reloads the animation source each time IsCard changes, so it is ready before
                // Button_Clicked plays it.
                animationView.SetAnimationFromStream(GetStreamFromFile());
            }
        }

        /// <summary>
        /// Uses the frame's measured height, not its requested height, so the radius follows the
        /// real size.
        /// </summary>
        private void ButtonOutlineFrame_SizeChanged(object sender, EventArgs e) => SetButtonShape((sender as Frame).Height);

        /// <summary>
        /// Color.Default marks an unset colour; the label and the icon each fall back to the
        /// theme's ButtonColor on their own.
        /// </summary>
        private void SetColorForControl()
        {
            if(TextColor == Color.Default)
            {
                CentralLabel.TextColor = Color.FromHex(BaseControl.BaseTheme[ThemeColorName.ButtonColor]);
            } else
            {
                CentralLabel.TextColor = TextColor;
            }

            if (IconFillColor == Color.Default)
            {
                LeadingImage.ImageColor = Color.FromHex(BaseControl.BaseTheme[ThemeColorName.ButtonColor]);
            } else
            {
                LeadingImage.ImageColor = IconFillColor;
            }
        }

        private void SetControlForText()
        {
            // There are three layouts. No icon and null or empty text collapses the grid to height
            // 20. Whitespace-only text, or empty text with an icon, spreads the icon across all
            // three columns. Real text puts the label in the middle column. Whitespace-only text
            // with Position.None reaches the second case, because the first case uses
            // IsNullOrEmpty.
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
                // Can narrow the icon side's margin. With Leading and "OK", the margin 16,0,16,0
                // becomes 12,0,16,0.
                SetImagePosition(IconPosition);
            }

            // Assigned in every case, including the collapsed one.
            CentralLabel.Text = Text;
        }

        private void SetAutomationIds()
        {
            // With a blank AutomationId, the inner parts keep their previous ids.
            if (!string.IsNullOrWhiteSpace(AutomationId))
            {
                var uiType = "btn";
                OutlineFrame.AutomationId = AutomationId.ToAutomationID(uiType, controlPart: "complete_view");
                ParentGrid.AutomationId = AutomationId.ToAutomationID(uiType, controlPart: "content_wrap_view");
                LeadingImage.AutomationId = AutomationId.ToAutomationID(uiType, controlPart: "icon");
                CentralLabel.AutomationId = AutomationId.ToAutomationID(uiType, controlPart: "text");
            }
        }

        /// <summary>
        /// Any value other than Leading or Trailing hides the icon. The icon margins change only
        /// when there is visible text.
        /// </summary>
        private void SetImagePosition(Position imagePosition)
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

        private void SetControlFillOptions(FillOptions controlFillOptions)
        {
            // Any other FillOptions value leaves HorizontalOptions as it was.
            if (controlFillOptions == FillOptions.FillParent)
            {
                HorizontalOptions = LayoutOptions.FillAndExpand;
            } 
            else if (controlFillOptions == FillOptions.WrapContent)
            {
                HorizontalOptions = LayoutOptions.CenterAndExpand;
            }
        }

        private void SetControlAllCapsProperty(bool controlIsAllCaps)
        {
            // Only uppercases; turning IsAllCaps off later does not restore the original casing.
            if (controlIsAllCaps)
            {
                Text = Text?.ToUpper();
            }
        }

        private void SetButtonShape(double height)
        {
            // The first layout passes can report a height of 0, and those are skipped.
            if(height > 0)
            {
                // -1 means no height has been requested. With a measured height of 30 the request
                // becomes 48, and after that it is no longer -1, so the 18 is added only once.
                if(OutlineFrame.HeightRequest == -1)
                {
                    OutlineFrame.HeightRequest = height + 18;
                }
                OutlineFrame.CornerRadius = CornerRadiusFor(Shape, height);
            }
        }

        private void Button_Clicked(object sender, EventArgs args)
        {
            // Order matters. The animation starts first, then the frame dims, and only then do
            // subscribers hear of the click.
            if (IsCard)
                ControlAnimationProperties(ButtonPlayStopAnimation.Play);

            ControlTouchEffect(OutlineFrame);
            ButtonClicked?.Invoke(this, args);
        }

        private void ControlTouchEffect(Frame tappedFrame)
        {
            // The frame dims to 0.7 for about 100 ms. Opacity is restored through
            // BeginInvokeOnMainThread because the delay continues on a thread-pool thread.
            tappedFrame.Opacity = 0.7;
            _ = Task.Run(async () =>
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
            // The IsVisible check makes Stop run only after a Play.
            if (animationView.IsVisible)
            {
                ControlAnimationProperties(ButtonPlayStopAnimation.Stop);
            }
        }

        private void ControlAnimationProperties(ButtonPlayStopAnimation condition)
        {
            if (condition == ButtonPlayStopAnimation.Play)
            {
                // Sizes the animation to the button's current height. It hides the border, icon
                // and label so that only the animation shows.
                animationView.HeightRequest = Height;
                animationView.IsVisible = true;
                OutlineFrame.BorderColor = Color.Transparent;
                animationView.PlayAnimation();
                LeadingImage.IsVisible = false;
                CentralLabel.IsVisible = false;
                animationView.BackgroundColor = Color.Transparent;
            }
            else if (condition == ButtonPlayStopAnimation.Stop)
            {
                animationView.StopAnimation();
                animationView.IsVisible = false;
                // Restores the border to the base class's Color property. Icon and label become
                // visible whatever their state was before Play.
                OutlineFrame.BorderColor = Color;
                LeadingImage.IsVisible = true;
                CentralLabel.IsVisible = true;
            }
        }

        /// <summary>
        /// Failure is handled like completion, so a broken animation does not leave the button
        /// without its text and icon.
        /// </summary>
        private void animationView_OnFailure(object sender, Exception e)
        {
            if (animationView.IsVisible)
            {
                ControlAnimationProperties(ButtonPlayStopAnimation.Stop);
            }
        }
    }
}
