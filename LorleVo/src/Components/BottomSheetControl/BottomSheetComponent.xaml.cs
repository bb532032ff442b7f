/*
 * Shows a panel sized to half the screen height that slides up each time the control becomes
 * visible, and a tap handler hides it again. The half-screen value is computed once in the
 * constructor and reused as the panel's height request and as the starting offset of the slide.
 */
using System.Runtime.CompilerServices;
using LorleVo.Components.BaseComponents;
using LorleVo.CustomRenderer;
using LorleVo.DependencyInjection;
using LorleVo.Services;
using Xamarin.Forms;

namespace LorleVo.Components.BottomSheetControl
{
    public partial class BottomSheetComponent : Grid, IBaseView
    {
        private double positionY;

        public object Context { get; set; }

        public static readonly BindableProperty ContentProperty = BindableProperty.Create("Content", typeof(View),
            typeof(BottomSheetComponent), defaultValue: null, BindingMode.TwoWay);

        public static readonly BindableProperty ColorProperty = BindableProperty.Create("Color", typeof(Color),
            typeof(BottomSheetComponent), defaultValue: Color.FromHex(Theme.BaseControl.BaseTheme[Enums.ThemeColorName.CardColor]), BindingMode.TwoWay);

        public View Content
        {
            get => (View) GetValue(ContentProperty);
            set => SetValue(ContentProperty, value);
        }

        public Color Color
        {
            get => (Color) GetValue(ColorProperty);
            set => SetValue(ColorProperty, value);
        }

        public BottomSheetComponent()
        {
            InitializeComponent();

            InitSheetPosition();
        }

        private void InitSheetPosition()
        {
            var deviceDisplay = IocHelper.Resolve<IDeviceDisplay>();
            // Pixels divided by density give device-independent units, e.g. 2400 / 3 = 800, so
            // positionY and the height request both become 400.
            var screenHeight = deviceDisplay.MainDisplayInfo.Height / deviceDisplay.MainDisplayInfo.Density;

            positionY = screenHeight / 2;

            this.frameView.HeightRequest = positionY;
        }

        protected override void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            base.OnPropertyChanged(propertyName);

            if (propertyName == "IsVisible")
            {
                HandleAnimation();
            }
        }

        private async void HandleAnimation()
        {
            if (IsVisible)
            {
                this.frameView.TranslationY = positionY;

                // The panel starts pushed down by positionY and animates to Height - positionY,
                // which is 0 once its height matches the requested half screen; before layout has
                // measured it, the target is 0 directly.
                await frameView.TranslateTo(this.frameView.TranslationX, this.frameView.Height > 0 ? this.frameView.Height - positionY : 0);
            }
        }

        private void CloseSheetTapped(object sender, System.EventArgs e)
        {
            // Hiding raises the IsVisible change, but HandleAnimation acts only when visible, so
            // the sheet disappears without an animation.
            this.IsVisible = false;
        }
    }
}
