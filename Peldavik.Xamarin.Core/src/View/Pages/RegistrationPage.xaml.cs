/*
 * Code-behind for the registration screen. It builds a RegistrationViewModel from
 * container-resolved services and sets it as the binding context. It also adjusts the layout per
 * platform: safe area on iOS, resize when the Android keyboard opens, and no navigation bar. It
 * then picks and sizes the logos and shows a floating label over the customer key entry depending
 * on focus and content.
 */
using System;
using System.Timers;
using Peldavik.Xamarin.Core.DependencyInjection;
using Peldavik.Xamarin.Core.Essentails;
using Peldavik.Xamarin.Core.Helpers.Interfaces;
using Peldavik.Xamarin.Core.PELDAVIKPlatformServices;
using Peldavik.Xamarin.Core.Navigation;
using Peldavik.Xamarin.Core.Network;
using Peldavik.Xamarin.Core.ViewModel.Registration;
using Xamarin.Forms;
using Xamarin.Forms.PlatformConfiguration;
using Xamarin.Forms.PlatformConfiguration.AndroidSpecific;
using Xamarin.Forms.PlatformConfiguration.iOSSpecific;

namespace Peldavik.Xamarin.Core.View.Pages
{
    public partial class RegistrationPage : ContentPage
    {
        #region Constructor
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="navigationPage">Navigation Page</param>
        public RegistrationPage(Page navigationPage)
        {
            // Must run before setImage, which sets properties on the named XAML elements.
            this.InitializeComponent();
            
            this.On<iOS>().SetUseSafeArea(true);
            // Applies to the whole Application, not only this page, so the resize mode stays in
            // effect after navigating away.
            global::Xamarin.Forms.Application.Current.On<Android>().UseWindowSoftInputModeAdjust(WindowSoftInputModeAdjust.Resize);

			global::Xamarin.Forms.NavigationPage.SetHasNavigationBar(this, false);  

            var peldavikPlatformServices = IocHelper.Resolve<IJDAPlatformServices>();
            var networkService = IocHelper.Resolve<INetworkService>();
            var nativeHelpers = IocHelper.Resolve<INativeHelpers>();
            var navigationService = IocHelper.Resolve<INavigationService>();
            var displayService = IocHelper.Resolve<IDisplayService>();
            // The page passed in is handed straight to the view model.
            BindingContext = new RegistrationViewModel(navigationPage, peldavikPlatformServices, networkService, nativeHelpers, navigationService, displayService);
            setImage();
        }

        private void setImage() {

            // The logo is chosen by matching the base URL against one fixed value; any other base
            // URL selects the second image.
            if (Constants.BASE_URL.Equals("https://mobility.example/api/cps/"))
            {
                PELDAVIKLogo.Source = "https://media.example/registration/logo_white.png";
            }
            else
            {

                PELDAVIKLogo.Source = "https://assets-dev.example/registration/logo_white.png";
            }

            var device = IocHelper.Resolve<IDeviceDisplay>();
            // MainDisplayInfo.Width is in physical pixels, not device-independent units.
            var width = device.MainDisplayInfo.Width;
            var width70 = width * 0.7;
            var imageWidth = 234;
            var imageHeight = 33;

            // Narrow displays get 70% of the width minus 20: 480 gives 336 − 20 = 316. Wider
            // displays, such as 1080, use the fixed 234, and the height is 33 either way.
            if (width <= 480)
            {
                PELDAVIKLogo.WidthRequest = width70 - 20;
                
            }
            else
            {
                PELDAVIKLogo.WidthRequest = imageWidth;
                
            }
            PELDAVIKLogo.HeightRequest = imageHeight;

            // Loaded by manifest resource name, so the image must be embedded under exactly that
            // name.
            LoginLogo.Source = ImageSource.FromResource("Peldavik.Xamarin.Core.login.png");
        }

        private void Username_Focussed(object sender, FocusEventArgs e)
        {
            if (CustomerKeyEntry != null)
            {
                // The label is hidden and the placeholder shown only when focus leaves an empty
                // entry. While focused, or once text is present, the label appears and the
                // placeholder turns transparent so the two never overlap.
                if (String.IsNullOrEmpty(CustomerKeyEntry.Text) && e.IsFocused == false)
                {
                    CustomerKeyLabel.IsVisible = false;
                    CustomerKeyEntry.PlaceholderColor = Colors.OnBackgroundVaraint;
                }
                else
                {
                    CustomerKeyLabel.IsVisible = true;
                    CustomerKeyEntry.PlaceholderColor = Color.Transparent;
                }

            }

        }
        #endregion

    }
}
