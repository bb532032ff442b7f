/*
 * Sends registration and label requests as JSON posts to the registrations and registrations/lang
 * paths through BaseClientApi.PostAsync.
 */
using System.Threading.Tasks;
using Peldavik.Xamarin.Core.Model.LangPack;
using Peldavik.Xamarin.Core.Model.Registration;

namespace Peldavik.Xamarin.Core.ApiService.ClientApis.RegistrationApi
{
    public class RegistrationAPI : BaseClientApi, IRegistrationApi
    {
        /// <summary>
        /// A failed post returns a RegistrationResponseModel with Success false and the error
        /// message, so callers check Success rather than catching an exception.
        /// </summary>
        public async Task<RegistrationResponseModel> RegisterAsync(RegistrationRequestModel registrationRequestModel)
        {
            return await PostAsync<RegistrationRequestModel, RegistrationResponseModel>(registrationRequestModel, "registrations");
        }

        public async Task<RegistrationLangResponseModel> GetRegistrationLabelsAsync(RegistrationLangRequestModel registrationLangRequestModel)
        {
            return await PostAsync<RegistrationLangRequestModel, RegistrationLangResponseModel>(registrationLangRequestModel, "registrations/lang");
        }
    }
}
