/*
 * Declares the platform configuration the core reads: URLs, theme, feature, app and screen
 * configurations, support details, language and timestamp data, tokens and SAML data. It also
 * declares the calls that register, refresh configuration, fetch labels and sign out. CustomerKey,
 * SAMLData and MdmEnabled are the only members with setters, and every method that takes LangCode
 * defaults it to null.
 */
using BrariNor.Xamarin.Core.Model.LangPack;
using BrariNor.Xamarin.Core.Model.Registration;
using BrariNor.Xamarin.Core.Model.SAML;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace BrariNor.Xamarin.Core.BYPlatformServices
{
    public interface IBYPlatformServices
    {
        string ApiBaseUrl { get; }

        Theme AppTheme { get; }

        string CustomerKey { get; set; }

        bool IsRegistrationDataLoaded { get; }
        /// <summary>
        /// AnalyticsFactory.SetupAnalytics reads Analytics.FirebaseAnalytics to decide whether the
        /// FirebaseImplementation instance is set up or removed from the container.
        /// </summary>
        AnalyticsConfigurations Analytics { get; }

        string AccessToken { get; }

        List<FeatureConfiguration> Features { get; }

        List<AppConfiguration> AppConfigurations { get; }

        List<ScreenConfiguration> ScreenConfigurations { get; }

        void KeepDataInMemory();

        string TermsAndConditionsUrl { get; }
        string AboutUrl { get; }
        string HelpUrl { get; }
        string SupportContact { get; }
        string SupportEmail { get; }
        string SupportUrl { get; }
        string SupportContent { get; }

        string LangCode { get; }

        DateTime CpsTimestamp { get; }

        Task<RegistrationResponseModel> RefreshCpsConfiguration(string LangCode = null);

        string GetAppVersion();

        string GetAppPackageName();

        Task<System.Collections.Generic.IList<AppLabels>> GetAppLabels();

        Task<bool> CheckForNewLang(string LangCode = null);

        AuthConfiguration AuthConfiguration { get; }

        System.Collections.Generic.Dictionary<string, string> GenericKeys { get; }

        SAMLResponse SAMLData { get; set; }

        Task<string> GetAccessToken();

        Task<bool> RefreshAccessToken();

        void SignOutUser();

        System.Threading.Tasks.Task<BrariNor.Xamarin.Core.Model.SAML.SAMLResponse> GetSamlData();

        string CustomerLogoUrl { get; }
        WorkflowConfigurations WorkflowConfiguration { get; }

        string CpsLocaleId { get; }


        System.Threading.Tasks.Task AutoUpdateCpsConfiguration();

        bool MdmEnabled { get; set; }

        Task<RegistrationResponseModel> PerformRegistration(string LangCode = null);

        void ClearRegistrationData();

        PushConfigurations PushConfiguration { get; }

    }
}
