/*
 * At construction, the application blocks until the stored registration data has been checked. If
 * registration is marked loaded but the base URL cannot be read, it re-registers with the customer
 * key saved in preferences. Otherwise it asks the timestamp service whether the key still exists,
 * and on a not-found answer it clears the registration data and reloads the resources. Last,
 * unless re-registration already ran, it starts the automatic configuration update.
 */
using System;
using System.Net;
using System.Threading.Tasks;
using BrariNor.Xamarin.Core.ApiService.ClientApis.CPSTimeApi;
using BrariNor.Xamarin.Core.BYPlatformServices;
using BrariNor.Xamarin.Core.DataPreferences;
using BrariNor.Xamarin.Core.DependencyInjection;
using BrariNor.Xamarin.Core.Model.CPSTime;
using BrariNor.Xamarin.Core.Security;
using Xamarin.Forms;

namespace BrariNor.Xamarin.Core.AppStart
{
    public class ByApplication : Application
    {
        /// <summary>
        /// Set only on the re-registration path, so CheckForAppUpdate does not update a second time
        /// in the same start.
        /// </summary>
        private bool _isCpsUpdated;
        public ByApplication()
        {
            // Task.Run with Wait makes the async checks finish before the constructor returns; a
            // failure surfaces wrapped in an AggregateException.
            Task.Run(async () =>
            {
                await CheckCpsRegistration();
            }).Wait();
        }
        /// <summary>
        /// The corruption check must run first, because the update check reads the flag it may set.
        /// </summary>
        private async Task CheckCpsRegistration()
        {
            // Just incase the installed app is updated, and the CpsRegistration data is deleted/corrupted due to domain change
            await CheckForRegDataCorruption();

            // CPS:Check for app updates as app start and update reg-data if app is updated.
            await CheckForAppUpdate();
        }

        private async Task CheckForRegDataCorruption()
        {
            var platformServices = IocHelper.Resolve<IBYPlatformServices>();
            var prefrencesService = IocHelper.Resolve<IPrefrencesService>();
            string url = string.Empty;
            // Reading the URL can throw when the stored data is missing; the exception is
            // swallowed and the empty URL then selects re-registration.
            try
            {
                url = platformServices.ApiBaseUrl;
            }
            catch (Exception) { }

            if (platformServices.IsRegistrationDataLoaded && string.IsNullOrWhiteSpace(url))
            {
                platformServices.CustomerKey = prefrencesService.Get("CUSTOMER_KEY", string.Empty);
                await platformServices.PerformRegistration();
                _isCpsUpdated = true;
            }
            else if (platformServices.IsRegistrationDataLoaded)
            {
                await CheckForCustomerKeyDeleted();
            }
        }
        private async Task CheckForCustomerKeyDeleted()
        {
            var platfromservices = IocHelper.Resolve<IBYPlatformServices>();
            var _cpsTimeApi = IocHelper.Resolve<ICpsTimeApi>();
            CPSRequestModel request = new CPSRequestModel();

            request.CustomerCode = platfromservices.CustomerKey.Trim().ToUpper();
            request.ProductCode = PlatformCore.productId;
            request.Attribute = "updated";
            CPSTimeModel response = await _cpsTimeApi.GetCPSTimestamp(request);

            // Only a failed not-found answer clears data; a null response or another status leaves
            // it untouched.
            if (response != null && response.Success == false && response.HttpStatusCode == HttpStatusCode.NotFound)
            {
                platfromservices.ClearRegistrationData();
                await Localization.PlatformResources.Init();
            }
        }
        private async Task CheckForAppUpdate()
        {
            if (!_isCpsUpdated)
            {
                var platformServices = IocHelper.Resolve<IBYPlatformServices>();
                await platformServices.AutoUpdateCpsConfiguration();
            }
        }
    }
}
