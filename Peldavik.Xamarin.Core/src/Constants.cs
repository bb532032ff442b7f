/*
 * Gathers the strings shared across the core library: server base URLs, relative API paths, names
 * of stored settings and messages, response field names, environment labels and Google OAuth
 * settings. Everything is a compile-time constant except BASE_URL, which is the only value that
 * can change at run time. The base URLs end with a slash and none of the relative paths starts
 * with one, so a full endpoint is plain concatenation.
 */
using System.Collections.Generic;

namespace Peldavik.Xamarin.Core
{
    public static class Constants
    {
        /// <summary>
        /// Starts equal to PROD_BASE_URL. Because it has a public setter, assigning it, for example
        /// to STAGE_BASE_URL or DEV_BASE_URL, changes the server for every later reader.
        /// </summary>
        public static string BASE_URL { set; get; } = "https://mobility.example/api/cps/";


        public const string PROD_BASE_URL = "https://mobility.example/api/cps/";
        public const string STAGE_BASE_URL = "https://mobility-stage.example/api/cps/";
        public const string DEV_BASE_URL = "https://cps-dev.example/api/cps/";

        public const string DEV_BY_LOGO_URL = "https://media-dev.example/registration/logo_white.png";
        public const string PROD_BY_LOGO_URL = "https://media.example/registration/logo_white.png";
        public const string REGISTRATION = "registrations";
        public const string PN_TOKEN_END_URL = "pntoken/";
        public const string LOGIN_API_END_URL = "login/";

        /// <summary>
        /// These strings name entries in device storage, so editing a value leaves anything saved
        /// under the old name unread.
        /// </summary>
        public const string PN_TOKEN_STORAGE_KEY = "PN_TOKEN_SECURE_STORAGE_KEY";
        public const string PN_TOKEN_PROVIDER_STORAGE_KEY = "PN_TOKEN__PROVIDER_SECURE_STORAGE_KEY";
        public const string CUSTOMER_KEY_STORAGE_KEY = "CustomerKey";
        public const string ISAUTHENTICATED_KEY = "ISAUTHENTICATED_KEY";
        public const string WELCOME_API_URL = "welcome/";
        public const string PNMESSAGE_RECEIVEDTIME = "notification/pnreceived/";
        public const string PNMESSAGE_READTIME = "notification/pnread/";
        public const string PNTOPIC_SETTINGS = "notification/setting/";
        public const string CURRENT_USERNAME_KEY = "USERNAME_STORAGE_KEY";
        public const string AUTHENTICATION_CHANGED_MESSAGING_KEY = "AUTHENTICATION_CHANGED_MESSAGING_KEY";

        /// <summary>
        /// Each value here equals its constant's name, for example THEME_DATA is "THEME_DATA", so a
        /// literal seen in stored data maps straight back to its constant.
        /// </summary>
        public const string API_BASE_URL = "API_BASE_URL";
        public const string CUSTOMER_KEY = "CUSTOMER_KEY";
        public const string REGISTRATION_DATA = "REGISTRATION_DATA";
        public const string THEME_DATA = "THEME_DATA";
        public const string IS_REGISTRATION_DATA_LOADED = "IS_REGISTRATION_DATA_LOADED";
        public const string APPCENTER_DATA = "APPCENTER_DATA";
        public const string GOOGLE_ANALYTICS_DATA = "GOOGLE_ANALYTICS_DATA";
        public const string ACCESS_TOKEN = "ACCESS_TOKEN";
        public const string AUTHENTICATION_URL = "AUTHENTICATION_URL";
        public const string GUID = "GUID";

        public const string PUSHNOTIFICATIONSGUID = "PushNotificationGuid";

        // API Response keys
        public const string ENVIRONMENTS = "environments";
        /// <summary>
        /// These are field names expected in server responses, so they can only change together
        /// with the server's JSON.
        /// </summary>
        public const string CPSTIMESTAMP = "timestamp";
        public const string CPSCURRENTSERVERTIME = "currentservertime";
        public const string CUSTOMERS = "customers";
        public const string APPLABEL = "applabel";

        //List of API Consumption endpoints
        public const string REGISTRATIONAPPLABELS = "registrations/lang";

        public const string LANGDATA = "LangData";
        public const string EXISTINGLANG = "ExistingLang";
        public const string AUTHDATA = "AuthenticationData";

        public const string PATHDELIMITER = "/";

        public const string REGISTRATIONHACKCODE = "#09#";

        public const string STAGE = "Staging";
        public const string OTHER = "Other";
        public const string DEV = "Development";
        public const string PROD = "Production";

        /// <summary>
        /// The registered MIME type for JSON, the value that HTTP Content-Type and Accept headers
        /// use for it.
        /// </summary>
        public const string ApplicationJson = "application/json";


        public const string Locale = "Locale";
        public const string DbKey = "DbKey";
        public const string AppVersion = "AppVersion";


        public const string CustomerKeyDeletedOrNotExists = "CustomerKeyDeletedOrNotExists";
        public const string NotAllowedToRegister = "NotAllowedToRegister";
        public const string NoInternet = "NoInternet";
        public const string CONFIGURATION_AUTO_UPGRADE = "CONFIGURATION_AUTO_UPGRADE";

        public const string IS_MDM_ENABLED = "IS_MDM_ENABLED";

        public const string DEFAULTGAKEY = "YOUR_GA_TRACKING_ID";
        public const string DEFAULTAPPCANDROIDKEY = "YOUR_APPCENTER_ANDROID_KEY;";
        public const string DEFAULTAPPCIOSKEY = "YOUR_APPCENTER_IOS_KEY;";

        public const string CUSTOMERGAKEY = "GAKey";
        public const string CUSTOMERAPPCANDROIDKEY = "AppCAndroidKey";
        public const string CUSTOMERAPPCIOSKEY = "AppCiOSKey";

        /// <summary>
        /// Groups the OAuth 2.0 settings for Google sign-in: the client id for each platform, the
        /// requested scope, Google's authorization, token and user-info endpoints, and the redirect
        /// URIs.
        /// </summary>
        public static class GoogleCredentails
        {
            
            public const string iOSClientId = "YOUR_IOS_CLIENT_ID.apps.googleusercontent.com";
            public const string AndroidClientId = "YOUR_ANDROID_CLIENT_ID.apps.googleusercontent.com";

            //// These values do not need changing
            public const string Scope = "https://www.googleapis.com/auth/userinfo.email";
            /// <summary>
            /// The scope asks only for the user's email address. The three endpoints are Google's
            /// fixed authorization, token and userinfo addresses.
            /// </summary>
            public const string AuthorizeUrl = "https://accounts.google.com/o/oauth2/auth";
            public const string AccessTokenUrl = "https://www.googleapis.com/oauth2/v4/token";
            public const string UserInfoUrl = "https://www.googleapis.com/oauth2/v2/userinfo";

            ////// Set these to reversed iOS/Android client ids, with :/oauth2redirect appended
            public const string iOSRedirectUrl = "com.googleusercontent.apps.YOUR_IOS_CLIENT_ID:/oauth2redirect";
            public const string AndroidRedirectUrl = "com.googleusercontent.apps.YOUR_ANDROID_CLIENT_ID:/oauth2redirect";
         

            /// <summary>
            /// Equals AndroidRedirectUrl without its ":/oauth2redirect" suffix, which makes it the
            /// custom URI scheme the redirect arrives on. When AndroidClientId changes,
            /// AndroidRedirectUrl and this value must change with it so that all three agree.
            /// </summary>
            public const string CUSTOM_URL_ANDROID = "com.googleusercontent.apps.YOUR_ANDROID_CLIENT_ID";
        }

        /// <summary>
        /// Holds a key name, not an address, like the other *_URL key constants above.
        /// </summary>
        public const string SingleLogoutUrl = "SingleLogout_URL";
    }
}
