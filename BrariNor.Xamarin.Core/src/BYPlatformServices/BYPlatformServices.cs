using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Threading.Tasks;
using BrariNor.Xamarin.Core.ApiService;
using BrariNor.Xamarin.Core.ApiService.ClientApis.CPSTimeApi;
using BrariNor.Xamarin.Core.ApiService.ClientApis.LangApi;
using BrariNor.Xamarin.Core.ApiService.ClientApis.RegistrationApi;
using BrariNor.Xamarin.Core.ApiService.ClientApis.SAMLApi;
using BrariNor.Xamarin.Core.DatabaseServices;
using BrariNor.Xamarin.Core.DataManager.Interfaces;
using BrariNor.Xamarin.Core.DataPreferences;
using BrariNor.Xamarin.Core.DependencyInjection;
using BrariNor.Xamarin.Core.Essentails;
using BrariNor.Xamarin.Core.Helpers;
using BrariNor.Xamarin.Core.Helpers.Interfaces;
using BrariNor.Xamarin.Core.Model.CPSTime;
using BrariNor.Xamarin.Core.Model.LangPack;
using BrariNor.Xamarin.Core.Model.Registration;
using BrariNor.Xamarin.Core.Model.SAML;
using BrariNor.Xamarin.Core.Network;
using BrariNor.Xamarin.Core.Security;
using Newtonsoft.Json;
using Xamarin.Essentials;

namespace BrariNor.Xamarin.Core.BYPlatformServices
{
    /// <summary>
    /// Facade over the stored registration response. Most getters fill their field the first time
    /// they are read and return that field afterwards; clearing the registration data empties them.
    /// </summary>
    public class BYPlatformServices : IBYPlatformServices
    {
        #region private fields

        private string _BaseAPIUrl;
        private Theme _ThemeData;
        private string _CustomerKey;
        private string _CustomerID;
        private bool _IsRegistrationDataLoaded;

        private AnalyticsConfigurations _analytics = null;

        private List<FeatureConfiguration> _features;
        private List<AppConfiguration> _appConfiguration;
        private List<ScreenConfiguration> _screenConfigurations;
        private RegistrationResponseModel registrationResponseData = null;
        private string _TermsAndConditions;
        private string _About;
        private string _Help;
        private string _supportContact;
        private string _supportEmail;
        private string _supportUrl;
        private string _supportContent;
        private string _langCode;

        private DateTime _CpsTimestamp;
        private AuthConfiguration _AuthConfiguration;

        private Dictionary<string, string> _GenericKeys;
        private SAMLResponse _SAMLData;
        private string _CustomerLogoUrl;
        private string _UserAnalytics;
        private WorkflowConfigurations _workflowConfiguration = null;
        private bool _mdmEnabled = false;
        private PushConfigurations _pushConfiguration = null;

        #endregion

        #region private objects from dependency injection

        private readonly ISecurityService _securityService;
        private readonly IRegistrationApi _regitrationApi;
        private readonly ICpsTimeApi _cpsTimeApi;
        private readonly ILangApi _langApi;
        private readonly IDatabaseService _databaseService;
        private readonly IRegistrationDataAccess _regitrationDataAccess;
        private readonly INativeHelpers _nativeHelpers;
        private readonly IEssentialsService _essentialsService;
        private readonly ILogWriterWrapper _logWriterWrapper;
        private readonly INetworkService _networkService;
        private readonly IPrefrencesService _prefrencesService;

        #endregion

        static IAuthenticationApi _authenticationApi;
        static IAuthenticationApi AuthenticationApi
        {
            get
            {
                if (_authenticationApi is null)
                {
                    _authenticationApi = IocHelper.Resolve<IAuthenticationApi>();
                }
                return _authenticationApi;
            }
        }

        #region constructor
        /// <summary>
        /// Initializes a new instance of the <see cref="T:BrariNor.Xamarin.Core.BYPlatformServices.BYPlatformServices"/> class.
        /// </summary>
        /// <param name="networkService">Network service.</param>
        /// <param name="prefrencesService">Prefrences service.</param>
        /// <param name="securityService">Security service.</param>
        /// <param name="registrationApi">Registration API.</param>
        /// <param name="cpsTimeApi">Cps time API.</param>
        /// <param name="langApi">Language API.</param>
        /// <param name="databaseService">Database service.</param>
        /// <param name="regitrationDataAccess">Regitration data access.</param>
        /// <param name="nativeHelpers">Native helpers.</param>
        /// <param name="essentialsService">Essentials service.</param>
        /// <param name="logWriterWrapper">Log writer wrapper.</param>
        public BYPlatformServices(INetworkService networkService,
                                  IPrefrencesService prefrencesService,
                                  ISecurityService securityService,
                                  IRegistrationApi registrationApi,
                                  ICpsTimeApi cpsTimeApi,
                                  ILangApi langApi,
                                  IDatabaseService databaseService,
                                  IRegistrationDataAccess regitrationDataAccess,
                                  INativeHelpers nativeHelpers,
                                  IEssentialsService essentialsService,
                                  ILogWriterWrapper logWriterWrapper)
        {
            _networkService = networkService;
            _prefrencesService = prefrencesService;
            _securityService = securityService;
            _regitrationApi = registrationApi;
            _cpsTimeApi = cpsTimeApi;
            _langApi = langApi;
            _databaseService = databaseService;
            _regitrationDataAccess = regitrationDataAccess;
            _nativeHelpers = nativeHelpers;
            _essentialsService = essentialsService;
            _logWriterWrapper = logWriterWrapper;
        }
        #endregion

        #region Interface implementation
        /// <summary>
        /// Gets the API base URL.
        /// </summary>
        /// <value>The API base URL.</value>
        public string ApiBaseUrl
        {
            get
            {
                if (string.IsNullOrWhiteSpace(_BaseAPIUrl))
                {
                    if (registrationResponseData == null)
                    {
                        // KeepDataInMemory returns once the decrypt has finished, so the data is
                        // in memory on the next line whenever it is stored.
                        KeepDataInMemory();
                    }
                    _BaseAPIUrl = registrationResponseData.BaseURI;
                }
                return _BaseAPIUrl;
            }
        }
        /// <summary>
        /// Gets the app theme.
        /// </summary>
        /// <value>The app theme.</value>
        public Theme AppTheme
        {
            get
            {
                if (_ThemeData == null)
                {
                    if (registrationResponseData == null)
                    {
                        KeepDataInMemory();
                    }
                    _ThemeData = registrationResponseData.Theme;
                }

                return _ThemeData;
            }
        }
        /// <summary>
        /// Gets or sets the customer key.
        /// </summary>
        /// <value>The customer key.</value>
        public string CustomerKey
        {
            get
            {
                if (string.IsNullOrWhiteSpace(_CustomerKey))
                {
                    if (registrationResponseData == null)
                    {
                        KeepDataInMemory();
                    }
                    // This is one of the few getters that uses ?. here, so it returns null instead
                    // of throwing when no registration data is stored.
                    _CustomerKey = registrationResponseData?.Code;
                }

                return _CustomerKey;
            }
            set
            {
                // this one used in when registration is not performed but customer key is used in various places in app. no where key is asked from preferneces. 
                // so it is required to set the key at authenticaion time directly to _customer variable
                _CustomerKey = value;
            }
        }
        /// <summary>
        /// Gets or sets the customer identifier.
        /// </summary>
        /// <value>The customer identifier.</value>
        public string CustomerID
        {
            get {
                if (string.IsNullOrWhiteSpace(_CustomerID))
                {
                    if (registrationResponseData == null)
                    {
                        KeepDataInMemory();
                    }
                    _CustomerID = registrationResponseData.CustomerId;
                }
                return _CustomerID;
            }
            set
            {
                // this one used in when registration is not performed but customer key is used in various places in app. no where key is asked from preferneces. 
                // so it is required to set the key at authenticaion time directly to _customer variable
                _CustomerID = value;
            }
        }
        /// <summary>
        /// Gets a value indicating whether this instance is registration data loaded.
        /// </summary>
        /// <value><c>true</c> if this instance is registration data loaded; otherwise, <c>false</c>.</value>
        public bool IsRegistrationDataLoaded
        {
            get
            {
                // Only a false value is re-read from preferences. Once true, it stays true in
                // memory until the private setter resets it.
                if (!_IsRegistrationDataLoaded)
                {
                    _IsRegistrationDataLoaded = _prefrencesService.Get("IS_REGISTRATION_DATA_LOADED", false);
                }
                return _IsRegistrationDataLoaded;
            }
            private set
            {
                _IsRegistrationDataLoaded = value;
            }
        }
        /// <summary>
        /// Gets the analytics.
        /// </summary>
        /// <value>The analytics.</value>
        public AnalyticsConfigurations Analytics
        {
            get
            {
                if (_analytics == null)
                {
                    if (registrationResponseData == null)
                    {
                        KeepDataInMemory();
                    }
                    _analytics = registrationResponseData.AnalyticsConfigurations;
                }
                return _analytics;
            }
        }
        /// <summary>
        /// Gets the access token.
        /// </summary>
        /// <value>The access token.</value>
        public string AccessToken
        {
            get
            {
                // This blocks on the async token call with .Result, which answers the current
                // token (refreshed once expired), as GetAccessToken does.
                return GetAccessToken().Result;
            }
        }
        /// <summary>
        /// Gets the features.
        /// </summary>
        /// <value>The features.</value>
        public List<FeatureConfiguration> Features
        {
            get
            {
                if (_features == null)
                {
                    if (registrationResponseData == null)
                    {
                        KeepDataInMemory();
                    }
                    _features = registrationResponseData.FeatureConfigurations;
                }
                return _features;
            }
        }
        /// <summary>
        /// Gets the app configurations.
        /// </summary>
        /// <value>The app configurations.</value>
        public List<AppConfiguration> AppConfigurations
        {
            get
            {
                if (_appConfiguration == null)
                {
                    if (registrationResponseData == null)
                    {
                        KeepDataInMemory();
                    }
                    _appConfiguration = registrationResponseData.AppConfigurations;
                }
                return _appConfiguration;
            }
        }

        /// <summary>
        /// Gets the screen configurations.
        /// </summary>
        /// <value>The screen configurations.</value>
        public List<ScreenConfiguration> ScreenConfigurations
        {
            get
            {
                if (_screenConfigurations == null)
                {
                    if (registrationResponseData == null)
                    {
                        KeepDataInMemory();
                    }
                    _screenConfigurations = registrationResponseData.ScreenConfigurations;
                }
                return _screenConfigurations;
            }
        }
        /// <summary>
        /// Gets the terms and conditions URL.
        /// </summary>
        /// <value>The terms and conditions URL.</value>
        public string TermsAndConditionsUrl
        {
            get
            {
                if (string.IsNullOrWhiteSpace(_TermsAndConditions))
                {
                    if (registrationResponseData == null)
                    {
                        KeepDataInMemory();
                    }
                    _TermsAndConditions = registrationResponseData?.Langs?.Tos;
                }
                return _TermsAndConditions;

            }
        }
        /// <summary>
        /// Gets the about URL.
        /// </summary>
        /// <value>The about URL.</value>
        public string AboutUrl
        {
            get
            {
                if (string.IsNullOrWhiteSpace(_About))
                {
                    if (registrationResponseData == null)
                    {
                        KeepDataInMemory();
                    }
                    _About = registrationResponseData?.Langs?.About;
                }
                return _About;

            }
        }
        /// <summary>
        /// Gets the help URL.
        /// </summary>
        /// <value>The help URL.</value>
        public string HelpUrl
        {
            get
            {
                if (string.IsNullOrWhiteSpace(_Help))
                {
                    if (registrationResponseData == null)
                    {
                        KeepDataInMemory();
                    }
                    _Help = registrationResponseData?.Langs?.HelpURI;
                }
                return _Help;

            }
        }
        /// <summary>
        /// Gets the support contact.
        /// </summary>
        /// <value>The support contact.</value>
        public string SupportContact
        {
            get
            {

                if (string.IsNullOrWhiteSpace(_supportContact))
                {
                    if (registrationResponseData == null)
                    {
                        KeepDataInMemory();
                    }
                    _supportContact = registrationResponseData?.Langs?.SupportContact;
                }
                return _supportContact;
            }
        }
        /// <summary>
        /// Gets the support email.
        /// </summary>
        /// <value>The support email.</value>
        public string SupportEmail
        {
            get
            {

                if (string.IsNullOrWhiteSpace(_supportEmail))
                {
                    if (registrationResponseData == null)
                    {
                        KeepDataInMemory();
                    }
                    _supportEmail = registrationResponseData?.Langs?.SupportEmail;
                }
                return _supportEmail;
            }
        }
        /// <summary>
        /// Gets the support URL.
        /// </summary>
        /// <value>The support URL.</value>
        public string SupportUrl
        {
            get
            {

                if (string.IsNullOrWhiteSpace(_supportUrl))
                {
                    if (registrationResponseData == null)
                    {
                        KeepDataInMemory();
                    }
                    _supportUrl = registrationResponseData?.Langs?.SupportURI;
                }
                return _supportUrl;
            }
        }
        /// <summary>
        /// Gets the content of the support.
        /// </summary>
        /// <value>The content of the support.</value>
        public string SupportContent
        {
            get
            {

                if (string.IsNullOrWhiteSpace(_supportContent))
                {
                    if (registrationResponseData == null)
                    {
                        KeepDataInMemory();
                    }
                    _supportContent = registrationResponseData?.Langs?.SupportContent;
                }
                return _supportContent;
            }
        }
        /// <summary>
        /// Gets the lang code.
        /// </summary>
        /// <value>The lang code.</value>
        public string LangCode
        {
            get
            {

                if (string.IsNullOrWhiteSpace(_langCode))
                {
                    if (registrationResponseData == null)
                    {
                        KeepDataInMemory();
                    }
                    _langCode = registrationResponseData?.Langs?.LangCode;
                }
                return _langCode;
            }
        }
        /// <summary>
        /// Gets the auth configuration.
        /// </summary>
        /// <value>The auth configuration.</value>
        public AuthConfiguration AuthConfiguration
        {
            get
            {
                if (_AuthConfiguration == null)
                {
                    if (registrationResponseData == null)
                    {
                        KeepDataInMemory();
                    }
                    _AuthConfiguration = registrationResponseData.AuthConfiguration;

                }
                return _AuthConfiguration;
            }
        }

        /// <summary>
        /// Gets the CPS timestamp.
        /// </summary>
        /// <value>The CPS timestamp.</value>
        public DateTime CpsTimestamp
        {
            get
            {
                // DateTime.MinValue means "not yet read". If the stored Updated value is itself
                // MinValue, the field is reloaded on every read.
                if (_CpsTimestamp == DateTime.MinValue)
                {
                    if (registrationResponseData == null)
                    {
                        KeepDataInMemory();
                    }
                    _CpsTimestamp = registrationResponseData.Updated;
                }
                return _CpsTimestamp;
            }
        }
        /// <summary>
        /// Gets the generic keys.
        /// </summary>
        /// <value>The generic keys.</value>
        public Dictionary<string, string> GenericKeys
        {
            get
            {
                if (_GenericKeys == null)
                {
                    if (registrationResponseData == null)
                    {
                        KeepDataInMemory();
                    }
                    _GenericKeys = registrationResponseData.GenericConfigurations;
                }
                return _GenericKeys;
            }
        }
        /// <summary>
        /// Gets or sets the SAML data.
        /// </summary>
        /// <value>The SAML data.</value>
        public SAMLResponse SAMLData
        {
            get
            {
                if (_SAMLData == null)
                {
                    // The load runs on the thread pool and is waited for, so the first read after
                    // a start already sees the stored data.
                    Task.Run(() => GetSamlData()).Wait();
                }
                return _SAMLData;
            }
            set
            {
                _SAMLData = value;
            }
        }
        /// <summary>
        /// Gets or sets the customer logo URL.
        /// </summary>
        /// <value>The customer logo URL.</value>
        public string CustomerLogoUrl
        {
            get
            {
                if (string.IsNullOrWhiteSpace(_CustomerLogoUrl))
                {
                    if (registrationResponseData == null)
                    {
                        KeepDataInMemory();
                    }
                    _CustomerLogoUrl = registrationResponseData.CustomerLogo;
                }
                return _CustomerLogoUrl;
            }
        }

        /// <summary>
        /// Gets the workflow configuration.
        /// </summary>
        /// <value>The workflow configuration.</value>
        public WorkflowConfigurations WorkflowConfiguration
        {
            get
            {
                if (_workflowConfiguration == null)
                {
                    if (registrationResponseData == null)
                    {
                        KeepDataInMemory();
                    }
                    _workflowConfiguration = registrationResponseData.WorkflowConfigurations;
                }
                return _workflowConfiguration;
            }
        }

        /// <summary>
        /// Gets the CPS locale identifier.
        /// </summary>
        /// <value>The CPS locale identifier.</value>
        public string CpsLocaleId
        {
            get
            {
                return _prefrencesService.Get("LocaleId", string.Empty);
            }
        }

        /// <summary>
        /// Gets or sets the mdm enabled.
        /// </summary>
        /// <value>The mdm enabled.</value>
        public bool MdmEnabled
        {
            get
            {
                return _mdmEnabled;
            }
            set
            {
                _mdmEnabled = value;
            }
        }

        /// <summary>
        /// Gets the push configuration.
        /// </summary>
        /// <value>The push configuration.</value>
        public PushConfigurations PushConfiguration
        {
            get
            {
                if (_pushConfiguration == null)
                {
                    if (registrationResponseData == null)
                    {
                        KeepDataInMemory();
                    }
                    _pushConfiguration = registrationResponseData.PushConfigurations;
                }

                return _pushConfiguration;
            }

        }

        /// <summary>
        /// get the SAML data.
        /// </summary>
        /// <returns>SAML response model</returns>
        public async Task<SAMLResponse> GetSamlData()
        {
            if (_SAMLData == null)
            {
                await KeepSAMLDataInMemory();
            }
            return _SAMLData;
        }
        /// <summary>
        /// get access token.
        /// </summary>
        /// <returns>access token</returns>
        public async Task<string> GetAccessToken()
        {
            string token = await AuthenticationApi.GetAccessTokenAsync();
            return token;
        }
        /// <summary>
        /// refresh the access token.
        /// </summary>
        /// <returns>true or false</returns>
        public async Task<bool> RefreshAccessToken()
        {
            bool flag = await AuthenticationApi.RefreshTokenAsync();
            return flag;
        }
        /// <summary>
        /// hold the registration response data in memory
        /// </summary>
        public void KeepDataInMemory()
        {
            var dataFromPre = _prefrencesService.Get("REGISTRATION_DATA", string.Empty);
            // The decrypt runs on the thread pool and is waited for, as the getters read the
            // data right after this call.
            var data = Task.Run(() => _securityService.Decrypt(dataFromPre)).Result;
            if (!string.IsNullOrEmpty(data))
            {
                registrationResponseData = Newtonsoft.Json.JsonConvert.DeserializeObject<RegistrationResponseModel>(data);
            }
        }
        /// <summary>
        /// keep the saml data no memory.
        /// </summary>
        private async Task KeepSAMLDataInMemory()
        {
            var authDataFromPref = _prefrencesService.Get("AuthenticationData", string.Empty);
            // When nothing is stored, _SAMLData stays null, so every later read tries to load it
            // again.
            if (!string.IsNullOrWhiteSpace(authDataFromPref))
            {
                var samlData = await _securityService.Decrypt(authDataFromPref);
                _SAMLData = JsonConvert.DeserializeObject<SAMLResponse>(samlData);
            }
        }
        /// <summary>
        /// Refresh CPS configuration based on CPS timestamp and app installed on device.
        /// </summary>
        /// <returns>The CPS configuration.</returns>
        public async Task<RegistrationResponseModel> RefreshCpsConfiguration(string LangCode = null)
        {
            var data = new RegistrationResponseModel();
            try
            {
                if (_networkService.IsConnected)
                {
                    if (IsRegistrationDataLoaded)
                    {
                        if (String.IsNullOrEmpty(LangCode)) LangCode = _nativeHelpers.GetDeviceLanguage();
                        CPSRequestModel request = new CPSRequestModel();

                        // Customer codes are sent trimmed and in upper case, so " abc " and "ABC"
                        // refer to the same customer.
                        request.CustomerCode = CustomerKey.Trim().ToUpper();
                        request.ProductCode = PlatformCore.productId;
                        request.Attribute = "updated";
                        CPSTimeModel response = await _cpsTimeApi.GetCPSTimestamp(request);

                        // Registration is repeated only when the server timestamp is strictly
                        // newer than the stored one. Otherwise only the label language is checked.
                        if (response.LastUpdatedTime > CpsTimestamp)
                        {
                            return await PerformRegistration(LangCode);
                        }
                        else
                        {
                            await CheckForNewLang(LangCode);
                            return data;
                        }
                    }
                    else
                    {
                        return await PerformRegistration(LangCode);
                    }
                }
                else
                {
                    data.HttpStatusCode = System.Net.HttpStatusCode.BadRequest;
                    data.Message = "NoInternet";
                    data.Success = false;
                    return data;
                }
            }
            catch (Exception ex)
            {
                _logWriterWrapper.WriteError(ex);
                data.Message = ex.Message;
                data.Success = false;
                return data;
            }
        }

        /// <summary>
        /// Performs the registration.
        /// </summary>
        /// <returns>The registration.</returns>
        public async Task<RegistrationResponseModel> PerformRegistration(string LangCode = null)
        {
            RegistrationResponseModel data = null;
            string lang = string.Empty;
            if (!String.IsNullOrEmpty(LangCode))
            {
                lang = LangCode;
            }
            else
            {
                lang = _nativeHelpers.GetDeviceLanguage();
            }

            var request = new RegistrationRequestModel()
            {
                CustomerKey = CustomerKey.Trim().ToUpper(),
                Lang = lang,
                ProductId = PlatformCore.productId,
                ProductVersion = GetAppVersion()
            };
            try
            {
                if (!string.IsNullOrEmpty(CustomerKey.Trim()))
                {
                    data = await _regitrationApi.RegisterAsync(request);
                    if (data != null && data.Success)
                    {
                        bool isMdmEnabled = PlatformHelpers.GetCPSValueByKey<bool>(data.GenericConfigurations, "IS_MDM_ENABLED");
                        // A customer flagged IS_MDM_ENABLED may register for the first time only
                        // when MdmEnabled is set. A device that is already registered may still
                        // refresh.
                        if (isMdmEnabled && MdmEnabled == false && IsRegistrationDataLoaded == false)
                        {
                            data.Message = "NotAllowedToRegister";
                            data.Success = false;
                        }
                        else
                        {
                            // Order matters here. Data is stored first, then labels are fetched,
                            // which uses the stored customer key. A new push GUID is created only
                            // after a successful store.
                            await SetDataIntoPrefs(data);
                            await GetMultiLangPack(LangCode);
                            await GeneratePushNotificationGuidAsync();
                        }

                        return data;
                    }
                    else if (data != null && !data.Success && data.HttpStatusCode == System.Net.HttpStatusCode.NotFound)
                    {
                        data.Message = "CustomerKeyDeletedOrNotExists";
                    }
                    else
                    {
                        return data;
                    }
                }
                return data;
            }
            catch (Exception ex)
            {
                _logWriterWrapper.WriteError(ex);
                return data;
            }
        }
        /// <summary>
        /// Generates the push notificatio guid async.
        /// </summary>
        private async Task GeneratePushNotificationGuidAsync()
        {
            try
            {
                string pushNotificationGuid = Guid.NewGuid().ToString();
                await _prefrencesService.SetSecureAsync("PushNotificationGuid", pushNotificationGuid);
            }
            catch (Exception ex)
            {
                _logWriterWrapper.WriteError(ex);
            }
        }
        private async Task SetDataIntoPrefs(RegistrationResponseModel data)
        {
            try
            {
                //Azusre push notifications token
                var pushNotificationToken = await _prefrencesService.GetSecureAsync("PN_TOKEN_SECURE_STORAGE_KEY");
                //clear all the registration data before registering registartion
                ClearRegistrationData();
                //Hold the azure registered token
                if (!string.IsNullOrWhiteSpace(pushNotificationToken))
                {
                    await _prefrencesService.SetSecureAsync("PN_TOKEN_SECURE_STORAGE_KEY", pushNotificationToken);
                }
                _prefrencesService.Set("CUSTOMER_KEY", data.Code);
                var encypteDataString = await _securityService.Encrypt(JsonConvert.SerializeObject(data));
                _prefrencesService.Set("REGISTRATION_DATA", encypteDataString);
                _prefrencesService.Set("IS_REGISTRATION_DATA_LOADED", true);
                IsRegistrationDataLoaded = true;
                // This is null when there are no generic configurations and false when the key is
                // absent. In both cases auto upgrade stays on, so only an explicit CPS value turns
                // it off.
                var configeValue = data.GenericConfigurations?.ContainsKey("CONFIGURATION_AUTO_UPGRADE");
                var isWorkFlowAutoRefreshEnabledInCPS = true;
                if (configeValue != null)
                {
                    if ((bool)configeValue)
                    {
                        isWorkFlowAutoRefreshEnabledInCPS = PlatformHelpers.GetCPSValueByKey<bool>(data.GenericConfigurations, "CONFIGURATION_AUTO_UPGRADE");
                    }
                }
                _prefrencesService.Set("CONFIGURATION_AUTO_UPGRADE", isWorkFlowAutoRefreshEnabledInCPS);
                _prefrencesService.Set("PUSH_VERSION", data.GenericConfigurations?.FirstOrDefault(x => x.Key == "PUSH_VERSION").Value);
                // The data is reloaded from preferences; the getters' fields were emptied above.
                KeepDataInMemory();
            }
            catch (Exception ex)
            {
                _logWriterWrapper.WriteError(ex);
            }
        }
        /// <summary>
        /// Gets the multi lang pack.
        /// </summary>
        /// <returns>The multi lang pack.</returns>
        private async Task<List<AppLabels>> GetMultiLangPack(string LangCode = null)
        {
            try
            {
                var request = new RegistrationRequestModel()
                {
                    CustomerKey = CustomerKey.Trim().ToUpper(),
                    Lang = LangCode,
                    ProductId = PlatformCore.productId,
                    ProductVersion = GetAppVersion()
                };
                if (!string.IsNullOrEmpty(CustomerKey.Trim()))
                {
                    var data = await _regitrationApi.RegisterAsync(request);
                    if (data != null && data.Success)
                    {
                        await SetDataIntoPrefs(data);
                        var langData = await _langApi.GetLangPack(data.Langs?.LangId);
                        if (langData != null)
                        {
                            _prefrencesService.Set("ExistingLang", data.Langs.LangCode);
                            // The database key must exist in secure storage before the database is
                            // used. It is generated only once, so existing encrypted data stays
                            // readable.
                            await GenerateDbKey();
                            var database = IocHelper.Resolve<IDatabaseService>();
                            database.DeleteUnEncryptedDb();
                            // Labels are replaced as a whole set. The table is emptied if it
                            // exists, or created otherwise, before the new labels are inserted.
                            if (await database.IsTableExists("AppLabels"))
                            {
                                await database.DeleteAllAsync<AppLabels>();
                            }
                            else
                            {
                                await database.CreateTableAsync<AppLabels>();
                            }
                            await database.InsertBulkAsync(langData.AppLabels);
                            // "LocaleId" is the source of CpsLocaleId. Updating it only here keeps
                            // it in line with the labels that were just stored.
                            _prefrencesService.Set("LocaleId", langData.Id);
                            return langData.AppLabels;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                _logWriterWrapper.WriteError(ex);
            }
            return null;
        }
        /// <summary>
        /// Generates the database key.
        /// </summary>
        private async Task GenerateDbKey()
        {
            try
            {
                string dbKey = await _prefrencesService.GetSecureAsync("DbKey");
                if (String.IsNullOrEmpty(dbKey))
                {
                    dbKey = Guid.NewGuid().ToString();
                    await _prefrencesService.SetSecureAsync("DbKey", dbKey);
                }
            }
            catch (Exception ex)
            {
                _logWriterWrapper.WriteError(ex);
            }
        }
        /// <summary>
        /// Checks for new lang.
        /// </summary>
        /// <returns><c>true</c>, if for new lang was checked, <c>false</c> otherwise.</returns>
        public async Task<bool> CheckForNewLang(string LangCode = null)
        {
            try
            {
                string lang = string.Empty;
                if (!String.IsNullOrEmpty(LangCode))
                {
                    lang = LangCode;
                }
                else
                {
                    lang = _nativeHelpers.GetDeviceLanguage();
                }

                // A language pack is fetched only when the requested language differs from the
                // last stored "ExistingLang". It returns true once the fetch has been attempted,
                // even if the fetch failed.
                if (!_prefrencesService.Get("ExistingLang", string.Empty).Equals(lang))
                {
                    await GetMultiLangPack(lang);
                    return true;
                }
                else
                    return false;
            }
            catch (Exception ex)
            {
                _logWriterWrapper.WriteError(ex);
                return false;
            }
        }
        /// <summary>
        /// Gets the app labels.
        /// </summary>
        /// <returns>The app labels.</returns>
        public async Task<IList<AppLabels>> GetAppLabels()
        {
            IList<AppLabels> labels = null;
            try
            {
                labels = await _databaseService.GetAllAsync<AppLabels>();

            }
            catch (Exception ex)
            {
                _logWriterWrapper.WriteError(ex);
            }
            // Both a read failure and an empty table fall back to fetching labels. The fallback
            // passes a null language code.
            if (labels == null || labels.Count == 0)
            {
                // Language was changed and new lang was not cached, So fetch it.
                labels = await GetMultiLangPack();
            }
            return labels;
        }
        /// <summary>
        /// Gets the app version.
        /// </summary>
        /// <returns>The app version.</returns>
        public string GetAppVersion()
        {
            string version = _essentialsService.BuildVersion;
            return version;
        }
        /// <summary>
        /// Gets the app package name.
        /// </summary>
        /// <returns>The app package name.</returns>
        public string GetAppPackageName()
        {
            string name = _essentialsService.PackageName;
            return name;
        }
        /// <summary>
        /// Signs the out user.
        /// </summary>
        public void SignOutUser()
        {
            // Registration data is kept, so the device stays registered after a sign-out.
            _prefrencesService.RemoveKeyFromPrefs("CUSTOMER_KEY");
            _prefrencesService.RemoveKeyFromPrefs("AuthenticationData");
            _SAMLData = null;
        }

        /// <summary>
        /// Autos the update CPS configuration.
        /// </summary>
        public async Task AutoUpdateCpsConfiguration()
        {
            try
            {

                // Auto update defaults to on when the preference has never been stored.
                if (_networkService.IsConnected && _prefrencesService.Get("CONFIGURATION_AUTO_UPGRADE", true) && IsRegistrationDataLoaded)
                {
                    CPSRequestModel request = new CPSRequestModel();

                    request.CustomerCode = CustomerKey.Trim().ToUpper();
                    request.ProductCode = PlatformCore.productId;
                    request.Attribute = "updated";
                    CPSTimeModel response = await _cpsTimeApi.GetCPSTimestamp(request);
                    if (response.LastUpdatedTime > CpsTimestamp)
                    {
                        string LangCode = _nativeHelpers.GetDeviceLanguage();
                        await PerformRegistration(LangCode);
                    }
                }

            }
            catch (Exception ex)
            {
                _logWriterWrapper.WriteError(ex);
            }
        }
        /// <summary>
        /// Clears the registration data.
        /// </summary>
        public void ClearRegistrationData()
        {
            try
            {
                // Every removal here is inside one try block, so a failure stops the remaining
                // removals and is silently ignored. The in-memory values are reset last; the
                // customer key stays, as the view model sets it just before registering.
                _prefrencesService.RemoveKeyFromSecureStorage("CustomerKey");
                _prefrencesService.RemoveKeyFromSecureStorage("USERNAME_STORAGE_KEY");
                _prefrencesService.RemoveKeyFromSecureStorage("PN_TOKEN_SECURE_STORAGE_KEY");
                _prefrencesService.RemoveKeyFromSecureStorage("GUID");
                _prefrencesService.RemoveKeyFromPrefs("REGISTRATION_DATA");
                _prefrencesService.RemoveKeyFromPrefs("PUSH_VERSION");
                _prefrencesService.RemoveKeyFromPrefs("IS_REGISTRATION_DATA_LOADED");
                IsRegistrationDataLoaded = false;
                registrationResponseData = null;
                _BaseAPIUrl = _CustomerID = _CustomerLogoUrl = _TermsAndConditions = _About = _Help = null;
                _supportContact = _supportEmail = _supportUrl = _supportContent = _langCode = null;
                _ThemeData = null;
                _analytics = null;
                _features = null;
                _appConfiguration = null;
                _screenConfigurations = null;
                _CpsTimestamp = DateTime.MinValue;
                _AuthConfiguration = null;
                _GenericKeys = null;
                _workflowConfiguration = null;
                _pushConfiguration = null;
            }
            catch (Exception)
            {
            }
        }

        #endregion
    }
}
