/*
 * Drives a registration screen where the user types a customer key. The registration command
 * either opens an environment picker or registers: it stores the normalized key in the platform
 * services, refreshes the configuration with the device language, and pushes the page given to the
 * constructor on success. Failures show a toast through ShowToastView and ToastMessage, or an
 * alert, and IsBusy keeps a second registration from starting while one is running. The picker
 * writes Constants.BASE_URL directly or opens a pop-up whose save and cancel commands finish the
 * choice. When the platform services already hold a key and MdmEnabled is set, the constructor
 * fills and masks the key and starts registration at once.
 */
using System;
using Xamarin.Forms;
using BrariNor.Xamarin.Core.Network;
using Xamarin.Essentials;
using BrariNor.Xamarin.Core.Localization;
using BrariNor.Xamarin.Core.BYPlatformServices;
using BrariNor.Xamarin.Core.Helpers.Interfaces;
using BrariNor.Xamarin.Core.Navigation;
using System.Threading.Tasks;
using BrariNor.Xamarin.Core.Model.Registration;
using System.Net.Http;
using Newtonsoft.Json;

namespace BrariNor.Xamarin.Core.ViewModel.Registration
{
    public class RegistrationViewModel : PlatformBaseViewModel
    {
        #region public properties

        /// <summary>
        /// The constructor assigns all three commands; the setters go through SetProperty so a
        /// bound view sees a replaced command.
        /// </summary>
        Command _RegistrationClicked, _CancelPopUp, _SavePopUpClicked;
        public Command RegistrationClicked
        {
            get
            {
                return _RegistrationClicked;
            }
            set
            {
                SetProperty(ref _RegistrationClicked, value);
            }
        }
        public Command CancelPopUp
        {
            get
            {
                return _CancelPopUp;
            }
            set
            {
                SetProperty(ref _CancelPopUp, value);
            }
        }
        public Command SavePopUpClicked
        {
            get { return _SavePopUpClicked; }
            set { SetProperty(ref _SavePopUpClicked, value); }
        }
        /// <summary>
        /// Reset at the start of every registration click and set only when the key is null or
        /// empty.
        /// </summary>
        bool _showMandatoryLabel;
        public bool ShowMandatoryLabel
        {
            get { return _showMandatoryLabel; }
            set { SetProperty(ref _showMandatoryLabel, value); }
        }
        /// <summary>
        /// True while the custom URL pop-up is open; save clears it only when a URL was entered,
        /// cancel always clears it.
        /// </summary>
        bool _showOtherPopUp;
        public bool ShowOtherPopUp
        {
            get { return _showOtherPopUp; }
            set { SetProperty(ref _showOtherPopUp, value); }
        }
        /// <summary>
        /// Reset at the start of every registration click and set together with ToastMessage
        /// whenever registration fails.
        /// </summary>
        bool _showToastView;
        public bool ShowToastView
        {
            get { return _showToastView; }
            set { SetProperty(ref _showToastView, value); }
        }
        /// <summary>
        /// Bound to the pop-up entry; on save it is copied into Constants.BASE_URL as typed and
        /// then emptied.
        /// </summary>
        string _otherEnvUrl;
        public string OtherEnvUrl
        {
            get { return _otherEnvUrl; }
            set { SetProperty(ref _otherEnvUrl, value); }
        }
        string _copyrightInfo;
        public string CopyrightInfo
        {
            get { return _copyrightInfo; }
            set { SetProperty(ref _copyrightInfo, value); }
        }
        string _toastMessage;
        public string ToastMessage
        {
            get
            {
                return _toastMessage;
            }
            set
            {
                SetProperty(ref _toastMessage, value);
            }
        }
        /// <summary>
        /// Kept as typed; only the copy written to the platform services is trimmed and
        /// upper-cased, so " ab12 " is stored as "AB12".
        /// </summary>
        string _customerKey;
        public string CustomerKey
        {
            get { return _customerKey; }
            set
            {
                SetProperty(ref _customerKey, value);
            }
        }
        /// <summary>
        /// Set true only when the constructor takes the key from the platform services.
        /// </summary>
        bool _maskEntry;
        public bool MaskEntry
        {
            get { return _maskEntry; }
            set { SetProperty(ref _maskEntry, value); }
        }
        #endregion

        #region private properties
        private readonly global::Xamarin.Forms.Page _navigationPage;
        private readonly IBYPlatformServices _platformServices;
        private readonly INetworkService _networkService;
        private readonly INativeHelpers _nativeHelpers;
        private readonly INavigationService _navigationService;
        private readonly IDisplayService _displayService;
        #endregion

        public RegistrationViewModel(global::Xamarin.Forms.Page navigationPage, IBYPlatformServices platformServices, INetworkService networkService, INativeHelpers nativeHelpers, INavigationService navigationService  , IDisplayService displayService)
        {
            _navigationPage = navigationPage;
            // The current year is formatted in once, when the view model is built.
            CopyrightInfo = string.Format(JazframeworkResource.CopyRightInformation, DateTime.Now.Year);
            // The registration command starts the async flow without awaiting the Task it returns.
            RegistrationClicked = new Command(() => ExecuteRegistrationClicked());
            CancelPopUp = new Command(() => ExecuteCancelPopUp());
            SavePopUpClicked = new Command(() => ExecuteSavePopUpClicked());
            _networkService = networkService;
            _platformServices = platformServices;
            _nativeHelpers = nativeHelpers;
            _navigationService = navigationService;
            _displayService = displayService;

            // This block must stay after the service fields are assigned, because registration
            // uses them. The call is not awaited, so the constructor returns while refresh and
            // navigation may still be pending.
            if (!string.IsNullOrEmpty(_platformServices.CustomerKey) && _platformServices.MdmEnabled)
            {
                CustomerKey = _platformServices.CustomerKey;
                MaskEntry = true;
                ExecuteRegistrationClicked();
            }
        }

        /// <summary>
        /// Clears the previous label and toast, then branches: a null or empty key shows the
        /// mandatory label, the trigger string opens the environment picker, and any other key
        /// registers. A key of only spaces is not empty and goes on to registration.
        /// </summary>
        private async Task ExecuteRegistrationClicked()
        {
            ShowMandatoryLabel = false;
            ShowToastView = false;

            if (!string.IsNullOrEmpty(CustomerKey))
            {
                // The key is trimmed before the comparison, so surrounding spaces still open the
                // picker, and no registration follows.
                if(CustomerKey.Trim().Equals("#09#")){
                    await  ShowCpsEnvConfiguration();
                    return;
                }

                 await ExecuteRegistration();
            }
            else
            {
                ShowMandatoryLabel = true;
            }
        }

        /// <summary>
        /// When offline, shows the connectivity toast. When online and not busy, sets IsBusy,
        /// stores the key, and refreshes the configuration. A call made while IsBusy is already
        /// true does nothing.
        /// </summary>
        internal async Task ExecuteRegistration()
        {
            if (_networkService.IsConnected)
            {
                if (!IsBusy)
                {
                    IsBusy = true;
                    try
                    {
                        // The key is written before the refresh and stays written even if the
                        // refresh fails.
                        _platformServices.CustomerKey = CustomerKey.Trim().ToUpper();
                        string culture = _nativeHelpers.GetDeviceLanguage();
                        var response = await _platformServices.RefreshCpsConfiguration(culture);
                        // IsBusy is cleared only after the push completes, so a repeated click
                        // during navigation is ignored.
                        if(response.Success) {
                            await _navigationService.PushAsync(_navigationPage);
                            IsBusy = false;
                            return;
                        }
                        else if(response.Message.Equals("NotAllowedToRegister"))
                        {
                            string display_message = PlatformResources.Rx("MDM_Restriction");
                            string ok = PlatformResources.Rx("Ok");
                            await _displayService.DisplayAlert("", display_message, ok);
                            IsBusy = false;
                            return;
                        }
                        // Any other failed response falls through to the same toast that the catch
                        // shows.
                        ShowToastView = true;
                        ToastMessage = PlatformResources.Rx("Some_Problem");
                    }
                    catch (Exception e)
                    {
                        ShowToastView = true;
                        ToastMessage = PlatformResources.Rx("Some_Problem");
                    }
                    // This is also reached after an exception, which shows the same toast.
                    IsBusy = false;
                }
            }
            else
            {
                // Cleared here even though this branch never set it.
                IsBusy = false;
                ShowToastView = true;
                ToastMessage = PlatformResources.Rx("Connectivity_Issue");
            }
        }

        /// <summary>
        /// Offers four environments. A cancel, or any value that matches no case, leaves BASE_URL
        /// unchanged. The switch changes BASE_URL for all later requests that read it.
        /// </summary>
        private async Task ShowCpsEnvConfiguration()
        {
            try
            {
                var accepted = await _displayService.DisplayActionSheet("Choose your environment:", "Cancel", new string[] { "Production", "Staging", "Development", "Other" });
                switch (accepted)
                {
                    case "Production":
                        Constants.BASE_URL = "https://api.registration.example/mobile/registration/v1/";
                        break;
                    case "Staging":
                        Constants.BASE_URL = "https://mobility-staging.registration.example/api/cps/";
                        break;
                    case "Development":
                        Constants.BASE_URL = "https://api-test.registration.example/mobile/registration/v1/";
                        break;
                    case "Other":
                        // Only opens the pop-up; the URL is applied later by the save command.
                        ShowPopUp();
                        break;

                }
                // Runs after every choice, cancel included, so the trigger string does not stay in
                // the entry.
                CustomerKey = string.Empty;
            }
            catch (Exception e)
            {
            }
        }

        /// <summary>
        /// A non-empty URL replaces BASE_URL, closes the pop-up and clears both entries. An empty
        /// URL shows an alert and leaves the pop-up open.
        /// </summary>
        private void ExecuteSavePopUpClicked()
        {
            try
            {
                if (!string.IsNullOrEmpty(OtherEnvUrl))
                {
                    Constants.BASE_URL = OtherEnvUrl;
                    OtherEnvUrl = string.Empty;
                    ShowOtherPopUp = false;
                    CustomerKey = string.Empty;
                }
                else
                {
                    _displayService.DisplayAlert("", "Please enter a URL", "OK");
                }
            }
            catch (Exception e)
            {
            }
        }

        /// <summary>
        /// Closes the pop-up without touching BASE_URL and clears the key so the trigger string is
        /// gone.
        /// </summary>
        private void ExecuteCancelPopUp()
        {
            ShowOtherPopUp = false;
            CustomerKey = string.Empty;
        }

        /// <summary>
        /// Only opens the pop-up; nothing resets OtherEnvUrl before it is shown.
        /// </summary>
        private void ShowPopUp()
        {
            ShowOtherPopUp = true;
        }
    }
}
