/*
 * Code-behind for the registration screen. The constructor builds a RegistrationViewModel from
 * services resolved through IocHelper plus the page passed in. It also turns on the iOS safe area
 * and Android resize-on-keyboard and hides the navigation bar. SetImage picks the logo URL by an
 * exact match on Constants.BASE_URL and sizes the logo from the main display width.
 * Username_Focussed toggles the customer key label and the placeholder color as focus changes.
 */
using BrariNor.Xamarin.Core.BYPlatformServices;
using BrariNor.Xamarin.Core.DependencyInjection;
using BrariNor.Xamarin.Core.Helpers.Interfaces;
using BrariNor.Xamarin.Core.Network;
using BrariNor.Xamarin.Core.ViewModel.Registration;
using BrariNor.Xamarin.Core.Navigation;
using BrariNor.Xamarin.Core.Essentails;
using Xamarin.Forms;

using Xamarin.Forms.PlatformConfiguration.AndroidSpecific;

namespace BrariNor.Xamarin.Core.View.Pages
{
	public partial class RegistrationPage : ContentPage
	{
		public RegistrationPage (Page navigationPage)
		{
			InitializeComponent ();
			global::Xamarin.Forms.PlatformConfiguration.iOSSpecific.Page.SetUseSafeArea(On<global::Xamarin.Forms.PlatformConfiguration.iOS>(), true);
			// This setting goes through Application.Current, so it applies to the whole Android
			// app, not just this page: the window resizes when the soft keyboard opens.
			global::Xamarin.Forms.Application.Current.On<global::Xamarin.Forms.PlatformConfiguration.Android>().UseWindowSoftInputModeAdjust(WindowSoftInputModeAdjust.Resize);
            global::Xamarin.Forms.NavigationPage.SetHasNavigationBar(this, false);
            var platformService = IocHelper.Resolve<IBYPlatformServices>();
            var networkService = IocHelper.Resolve<INetworkService>();
            var nativeHelper = IocHelper.Resolve<INativeHelpers>();
            var navService = IocHelper.Resolve<INavigationService>();
            var displayService= IocHelper.Resolve<IDisplayService>();
            // Assigned after InitializeComponent, so the XAML bindings pick up the view model when
            // BindingContext is set.
            BindingContext = new RegistrationViewModel(navigationPage, platformService, networkService, nativeHelper, navService, displayService);
            SetImage();
		}

        private void SetImage()
        {
            // Only an exact string match selects the first logo URL; any other base URL, even one
            // differing by a trailing slash, gets the second.
            if(Core.Constants.BASE_URL.Equals(@"https://api.registration.example/mobile/registration/v1/"))
            {
                PELDAVIKLogo.Source= "https://media.registration.example/registration/logo_white.png";
            }
            else
            {
                PELDAVIKLogo.Source = "https://assets-dev.registration.example/registration/logo_white.png";
            }
            // For example, a width of 400 is at most 480, so the logo gets 400 × 0.7 − 20 = 260; a
            // width of 1080 gets the fixed 234.
            double mainDisplayInfoWidth = IocHelper.Resolve<IDeviceDisplay>().MainDisplayInfo.Width;
            double logoWidth = mainDisplayInfoWidth * 0.7;
            int defaultDeviceWidth = 234;
            int defaultDeviceHeight = 33;
            if (mainDisplayInfoWidth <= 480)
            {
                PELDAVIKLogo.WidthRequest = logoWidth - 20;
            }
            else
            {
                PELDAVIKLogo.WidthRequest = defaultDeviceWidth;
            }
            // The height is 33 in both cases, so on narrow screens only the width changes and the
            // aspect ratio is not kept.
            PELDAVIKLogo.HeightRequest = defaultDeviceHeight;
            // Loaded as an embedded resource, so the string must match the manifest resource name
            // exactly.
            LoginLogo.Source = ImageSource.FromResource(@"Peldavik.Xamarin.Core.login.png");
        }

        private void Username_Focussed(object sender, FocusEventArgs e)
        {
            // Handles both focus and unfocus; e.IsFocused tells which one.
            if (this.CustomerKeyEntry != null)
            {
                // The label hides only when the entry loses focus while empty, and the placeholder
                // then shows in OnBackgroundVaraint. When the entry is focused or has text, the
                // label shows and the placeholder turns transparent.
                if (string.IsNullOrEmpty(this.CustomerKeyEntry.Text) && !e.IsFocused)
                {
                    this.CustomerKeyLabel.IsVisible = false;
                    this.CustomerKeyEntry.PlaceholderColor = Core.Colors.OnBackgroundVaraint;
                }
                else
                {
                    this.CustomerKeyLabel.IsVisible = true;
                    this.CustomerKeyEntry.PlaceholderColor = Color.Transparent;
                }
            }
        }
    }
}
