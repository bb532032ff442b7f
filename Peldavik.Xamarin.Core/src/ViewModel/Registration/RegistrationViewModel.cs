using System;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using Peldavik.Xamarin.Core.Helpers.Interfaces;
using Peldavik.Xamarin.Core.PELDAVIKPlatformServices;
using Peldavik.Xamarin.Core.Localization;
using Peldavik.Xamarin.Core.MVVM;
using Peldavik.Xamarin.Core.Navigation;
using Peldavik.Xamarin.Core.Network;
using Xamarin.Forms;

namespace Peldavik.Xamarin.Core.ViewModel.Registration
{
    public class RegistrationViewModel : PlatformBaseViewModel
    {
        private Command _RegistrationClicked;
        private Command _CancelPopUp;
        private Command _SavePopUpClicked;
        private readonly Page _navigationPage;
        private string _copyrightInfo;
        private readonly IJDAPlatformServices _platformServices;
        private readonly INetworkService _networkService;
        private readonly INativeHelpers _nativeHelpers;
        private readonly INavigationService _navigationService;
        private readonly IDisplayService _displayService;
        private bool _showMandatoryLabel;
        private bool _showToastView;
        private string _toastMessage;
        private bool _showOtherPopUp;
        private string _otherEnvUrl;
        private string _customerKey;
        private bool _maskEntry;

        public Command RegistrationClicked
        {
            get { return _RegistrationClicked; }
            set
            {
                SetProperty(ref _RegistrationClicked, value);
            }
        }

        public Command CancelPopUp
        {
            get { return _CancelPopUp; }
            set
            {
                SetProperty(ref _CancelPopUp, value);
            }
        }

        public Command SavePopUpClicked
        {
            get { return _SavePopUpClicked; }
            set
            {
                SetProperty(ref _SavePopUpClicked, value);
            }
        }

        public bool ShowMandatoryLabel
        {
            get { return _showMandatoryLabel; }
            set
            {
                SetProperty(ref _showMandatoryLabel, value);
            }
        }

        public bool ShowOtherPopUp
        {
            get { return _showOtherPopUp; }
            set
            {
                SetProperty(ref _showOtherPopUp, value);
            }
        }

        public bool ShowToastView
        {
            get { return _showToastView; }
            set
            {
                SetProperty(ref _showToastView, value);
            }
        }


        public string OtherEnvUrl
        {
            get
            {
                return _otherEnvUrl;
            }
            set
            {
                SetProperty(ref _otherEnvUrl, value);
            }
        }

        public string CopyrightInfo
        {
            get { return _copyrightInfo; }

            set
            {
                SetProperty(ref _copyrightInfo, value);
            }
        }
        public string ToastMessage
        {
            get { return _toastMessage; }

            set
            {
                SetProperty(ref _toastMessage, value);
            }
        }

        public string CustomerKey
        {
            get
            {
                return _customerKey;
            }

            set
            {
                SetProperty(ref _customerKey, value);
            }
        }

        public bool MaskEntry
        {
            get
            {
                return _maskEntry;
            }
            set
            {
                SetProperty(ref _maskEntry, value);
            }
        }

        public RegistrationViewModel(Page navigationPage,
            IJDAPlatformServices platformServices,
            INetworkService networkService,
            INativeHelpers nativeHelpers,
            INavigationService navigationService,
            IDisplayService displayService)
        {
            _navigationPage = navigationPage;

            CopyrightInfo = string.Format(JazframeworkResource.CopyRightInformation, DateTime.Now.Year);

            RegistrationClicked = new Command(() =>
            {
                ExecuteRegistrationClicked();
            });

            CancelPopUp = new Command(() =>
            {
                ExecuteCancelPopUp();
            });

            SavePopUpClicked = new Command(() =>
            {
                ExecuteSavePopUpClicked();
            });

            _networkService = networkService;
            _platformServices = platformServices;
            _nativeHelpers = nativeHelpers;
            _navigationService = navigationService;
            _displayService = displayService;

            if (!string.IsNullOrEmpty(_platformServices.CustomerKey))
            {
                CustomerKey = _platformServices.CustomerKey;
                MaskEntry = true;
                ExecuteRegistrationClicked();
            }
        }

        #region Win Registration

        private async Task ExecuteRegistrationClicked()
        {
            ShowMandatoryLabel = false;
            ShowToastView = false;

            if (!string.IsNullOrEmpty(CustomerKey))
            {
                if (CustomerKey.Trim().Equals(Constants.REGISTRATIONHACKCODE))
                {
                    await ShowCpsEnvConfiguration();
                }
                else
                {
                    await ExecuteRegistration();
                }
            }
            else
            {
                ShowMandatoryLabel = true;
            }
        }

        internal async Task ExecuteRegistration()
        {
            if (_networkService.IsConnected)
            {
                if (!IsBusy)
                {
                    IsBusy = true;
                    try
                    {
                        _platformServices.CustomerKey = CustomerKey.Trim().ToUpper();

                        string lang = _nativeHelpers.GetDeviceLanguage();
                        var cpsResponse = await _platformServices.RefreshCpsConfiguration(lang);

                        if (cpsResponse.Success)
                        {
                            await _navigationService.PushAsync(_navigationPage); 

                        }
                        else if (cpsResponse.Message.Equals(Constants.NotAllowedToRegister))
                        {
                            string message = PlatformResources.Rx("strNotAllowedToRegister");
                            string buttonText = PlatformResources.Rx("strOK");
                            await _displayService.DisplayAlert("", message, buttonText);
                        }
                        else
                        {
                            ShowToastView = true;
                            ToastMessage = PlatformResources.Rx("strSomeProblem");
                        }
                    }
                    catch (System.Exception ex)
                    {
                        ShowToastView = true;
                        ToastMessage = PlatformResources.Rx("strSomeProblem");
                    }
                    IsBusy = false;
                }
            }
            else
            {
                IsBusy = false;
                ShowToastView = true;
                ToastMessage = PlatformResources.Rx("strConnectivityIssue");
            }

        }

        private async Task ShowCpsEnvConfiguration()
        {
            try
            {
                string action = await _displayService.DisplayActionSheet("Choose your environment:", "Cancel",
                    Constants.PROD,
                    Constants.STAGE,
                    Constants.DEV,
                    Constants.OTHER);

                switch (action)
                {
                    case Constants.PROD:
                        Constants.BASE_URL = Constants.PROD_BASE_URL;
                        break;
                    case Constants.STAGE:
                        Constants.BASE_URL = Constants.STAGE_BASE_URL;
                        break;
                    case Constants.DEV:
                        Constants.BASE_URL = Constants.DEV_BASE_URL;
                        break;
                    case Constants.OTHER:
                        ShowPopUp();
                        break;
                }

                CustomerKey = string.Empty;

            }
            catch (System.Exception ex)
            {
               
            }
        }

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
            catch (System.Exception ex)
            {
                
            }
        }

        private void ExecuteCancelPopUp()
        {
            ShowOtherPopUp = false;
            CustomerKey = string.Empty;
        }

        private void ShowPopUp()
        {
            ShowOtherPopUp = true;
        }
        #endregion
    }
}
