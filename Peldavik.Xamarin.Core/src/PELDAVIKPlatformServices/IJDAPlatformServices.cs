/*
 * Contract for a platform service that exposes registration-derived configuration (theme,
 * analytics settings, features, URLs, labels, auth and workflow configuration), identity token
 * operations and SAML data. Most members are read-only getters, and only CustomerKey, SAMLData and
 * MdmEnabled have setters.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Peldavik.Xamarin.Core.Model.LangPack;
using Peldavik.Xamarin.Core.Model.Registration;
using Peldavik.Xamarin.Core.Model.SAML;

namespace Peldavik.Xamarin.Core.PELDAVIKPlatformServices
{
    public interface IJDAPlatformServices
    {
        // Registration
        #region Registration

        string ApiBaseUrl { get; }
        double CpsTimestamp { get; }
        Theme AppTheme { get; }
        /// <summary>
        /// One of only three settable members; the other properties in the registration region are
        /// read-only.
        /// </summary>
        string CustomerKey { get; set; }
        bool IsRegistrationDataLoaded { get; }
        AppCenterAnalytics AppCenterAnalytics { get; }
        Googleanalytics GoogleAnalytics { get; }
        string AccessToken { get; }
        Features Features { get; }
        List<AppConfiguration> AppConfiguration { get; }
        List<ScreenTracking> ScreenTracking { get; }
        string CpsLocale { get; }
        /// <summary>
        /// Yields a RegistrationResponseModel; LangCode is optional and defaults to null, as it
        /// does in CheckForNewLang.
        /// </summary>
        Task<RegistrationResponseModel> RefreshCpsConfiguration(string LangCode = null);
        void KeepDataInMemory();
        string GetAppVersion();
        string GetAppPackageName();
        string TermsAndConditionsUrl { get; }
        string AboutUrl { get; }
        string HelpUrl { get; }
        FirebaseAnalytics FirebaseAnalytics { get; }
        Task<IList<AppLabels>> GetAppLabels();
        Task<bool> CheckForNewLang(string LangCode = null);
        AuthConfiguration AuthConfiguration { get; }
        Dictionary<string, string> GenericKeys { get; }
        #endregion

        #region Identity APP
        /// <summary>
        /// GetAccessToken and RefreshAccessToken are asynchronous, and the refresh yields a bool,
        /// while SignOutUser is synchronous.
        /// </summary>
        Task<string> GetAccessToken();
        Task<bool> RefreshAccessToken();
        void SignOutUser();
        #endregion

        #region Saml
        /// <summary>
        /// Settable directly, alongside the asynchronous GetSamlData, which also yields a
        /// SAMLResponse.
        /// </summary>
        SAMLResponse SAMLData { get; set; }
        Task<SAMLResponse> GetSamlData();
        string CustomerLogoUrl { get; }
        #endregion
        string UserAnalytics { get; }
        WorkflowConfiguration WorkflowConfiguration { get; }

        List<PlatformConfiguration> PlatformConfiguration { get; }

        Task AutoUpdateCpsConfiguration();

        bool MdmEnabled { get; set; }
    }
}
