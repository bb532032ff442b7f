/*
 * Gathers the string values the core library shares: API base URLs and endpoint fragments, keys
 * under which data is saved and looked up, environment names, OAuth settings for Google sign-in
 * and analytics keys. All are compile-time constants except BASE_URL, a settable static property
 * that starts out equal to DEV_BASE_URL, so the development host stays in use until startup code
 * assigns another value.
 */
namespace BrariNor.Xamarin.Core
{
    public static class Constants
    {
        /// <summary>
        /// base URL includes the host address to access our API's. 
        /// Set this variable on starupt of the app if you want to 
        /// change the default host address. 
        /// </summary>
        public static string BASE_URL { get; set; } = DEV_BASE_URL;

        //Base URLs
        public const string PROD_BASE_URL = "https://api.mobile-platform.example/mobile/registration/v1/";
        /// <summary>
        /// The production and development bases share one path and differ only in host, but the
        /// staging base has its own path, so a relative endpoint combined with it lands under a
        /// different route.
        /// </summary>
        public const string STAGE_BASE_URL = "https://mobility-stg.mobile-platform.example/api/cps/";
        public const string DEV_BASE_URL = "https://api-tst.mobile-platform.example/mobile/registration/v1/";

        
        //Logo URLs
        public const string DEV_BY_LOGO_URL = "https://assets-dev.mobile-platform.example/registration/logo_white.png";
        public const string PROD_BY_LOGO_URL = "https://media.mobile-platform.example/registration/logo_white.png";

        //Services
        public const string REGISTRATION = "environments/validate?";
        /// <summary>
        /// These endpoint fragments end in a slash, as do the base URLs, so a value joined after
        /// one of them stays a separate path segment.
        /// </summary>
        public const string PN_TOKEN_END_URL = "pntoken/";
        public const string LOGIN_API_END_URL = "login/";
        public const string PN_TOKEN_STORAGE_KEY = "PN_TOKEN_SECURE_STORAGE_KEY";
        public const string PN_TOKEN_PROVIDER_STORAGE_KEY = "PN_TOKEN__PROVIDER_SECURE_STORAGE_KEY";
        public const string CUSTOMER_KEY_STORAGE_KEY = "CustomerKey";
        public const string CUSTOMER_KEY = "CUSTOMER_KEY";
        public const string ISAUTHENTICATED_KEY = "ISAUTHENTICATED_KEY";
        public const string WELCOME_API_URL = "welcome/";
        public const string PNMESSAGE_RECEIVEDTIME = "notification/pnreceived/";
        public const string PNMESSAGE_READTIME = "notification/pnread/";
        public const string PNTOPIC_SETTINGS = "notification/setting/";
        public const string CURRENT_USERNAME_KEY = "USERNAME_STORAGE_KEY";
        public const string AUTHENTICATION_CHANGED_MESSAGING_KEY = "AUTHENTICATION_CHANGED_MESSAGING_KEY";
        
        public const string CustomerKeyDeletedOrNotExists = "CustomerKeyDeletedOrNotExists";
        //Data Storage
        public const string API_BASE_URL = "API_BASE_URL";
        
        public const string REGISTRATION_DATA = "REGISTRATION_DATA";
        public const string THEME_DATA = "THEME_DATA";
        public const string IS_REGISTRATION_DATA_LOADED = "IS_REGISTRATION_DATA_LOADED";
        public const string APPCENTER_DATA = "APPCENTER_DATA";
        public const string GOOGLE_ANALYTICS_DATA = "GOOGLE_ANALYTICS_DATA";




        public const string ACCESS_TOKEN = "ACCESS_TOKEN";
        public const string AUTHENTICATION_URL = "AUTHENTICATION_URL";
        public const string GUID = "GUID";
        public const string PUSHNOTIFICATIONSGUID = "PushNotificationGuid";
        /// <summary>
        /// Settings for the OAuth authorization flow against Google. Each platform's redirect URL
        /// is the reverse form of that platform's client ID, so changing a client ID needs the
        /// matching redirect URL and scheme changed with it.
        /// </summary>
        public static class GoogleCredentails
        {
            public const string iOSClientId = "<IOS_CLIENT_ID>.apps.googleusercontent.com";
            
            public const string AndroidClientId = "<ANDROID_CLIENT_ID>.apps.googleusercontent.com";
            
            public const string Scope = "https://www.googleapis.com/auth/userinfo.email";
            public const string AuthorizeUrl = "https://accounts.google.com/o/oauth2/auth";
            public const string AccessTokenUrl = "https://www.googleapis.com/oauth2/v4/token";
            public const string UserInfoUrl = "https://www.googleapis.com/oauth2/v2/userinfo";

            public const string iOSRedirectUrl = "com.googleusercontent.apps.<IOS_CLIENT_ID>:/oauth2redirect";
            public const string AndroidRedirectUrl = "com.googleusercontent.apps.<ANDROID_CLIENT_ID>:/oauth2redirect";
            public const string CUSTOM_URL_ANDROID = "com.googleusercontent.apps.<ANDROID_CLIENT_ID>";
        }
        public const string ENVIRONMENTS = "environments";
        public const string UPDATEATTRIBUTE = "updated";
        //CPS API CALLS KEypoints
        public const string CPSTIMESTAMP = "environments/configuration?code=<FUNCTION_KEY>";
        public const string CPSCURRENTSERVERTIME = "utilities/timestamp?code=<FUNCTION_KEY>";
        public const string CUSTOMERS = "customers";

        //Localization
        public const string APPLABEL = "langs/{0}";
        public const string REGISTRATIONAPPLABELS = "langs/register";
        public const string LANGDATA = "LangData";
        public const string EXISTINGLANG = "ExistingLang";
        public const string AUTHDATA = "AuthenticationData";
        public const string PATHDELIMITER = "/";
        public const string REGISTRATIONHACKCODE = "#09#";
        public const string STAGE = "Staging";
        public const string OTHER = "Other";
        public const string DEV = "Development";
        public const string PROD = "Production";
        public const string ApplicationJson = "application/json";
        public const string LocaleId = "LocaleId";
        public const string DbKey = "DbKey";
        /// <summary>
        /// PlatformCore saves the running app version under this key and compares against it on
        /// later launches. Renaming the key makes the stored value unreachable, and because the
        /// read falls back to the current version, the next launch then sees no change and skips
        /// the configuration refresh.
        /// </summary>
        public const string AppVersion = "AppVersion";

        public const string NotAllowedToRegister = "NotAllowedToRegister";
        public const string NoInternet = "NoInternet";

        // Configurations
        public const string CONFIGURATION_AUTO_UPGRADE = "CONFIGURATION_AUTO_UPGRADE";
        public const string IS_MDM_ENABLED = "IS_MDM_ENABLED";

        //Push
        public const string PUSH_VERSION = "PUSH_VERSION";
        //Analytics
        public const string DEFAULTGAKEY = "<GOOGLE_ANALYTICS_KEY>";
        public const string DEFAULTAPPCANDROIDKEY = "<APPCENTER_ANDROID_SECRET>;";
        public const string DEFAULTAPPCIOSKEY = "<APPCENTER_IOS_SECRET>;";
        public const string CUSTOMERGAKEY = "GAKey";
        public const string CUSTOMERAPPCANDROIDKEY = "AppCAndroidKey";
        public const string CUSTOMERAPPCIOSKEY = "AppCiOSKey";
        public const string SingleLogoutUrl = "SingleLogout_URL";
        
    }
}
