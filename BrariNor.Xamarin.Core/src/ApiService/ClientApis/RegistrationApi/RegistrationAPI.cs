/*
 * Posts registration and registration-label requests as JSON through BaseClientApi.PostAsync, so a
 * network or status failure comes back as a response model with Success false rather than as an
 * exception.
 */
using BrariNor.Xamarin.Core.Model.LangPack;
using BrariNor.Xamarin.Core.Model.Registration;
using System;
using System.Threading.Tasks;

namespace BrariNor.Xamarin.Core.ApiService.ClientApis.RegistrationApi
{
    public class RegistrationAPI : BaseClientApi, IRegistrationApi
    {
        /// <summary>
        /// Method for Registration
        /// </summary>
        /// <param name="registrationRequestModel"></param>
        /// <returns></returns>
        public async Task<RegistrationResponseModel> RegisterAsync(RegistrationRequestModel registrationRequestModel)
        {
            // The trailing "?" stays in the path, giving BASE_URL plus "environments/validate?"
            // with an empty query.
            return await PostAsync<RegistrationRequestModel, RegistrationResponseModel>(registrationRequestModel, "environments/validate?");
            
        }

        /// <summary>
        /// method for Registration labels
        /// </summary>
        /// <param name="registrationLangRequestModel"></param>
        /// <returns></returns>
        public async Task<RegistrationLangResponseModel> GetRegistrationLabelsAsync(RegistrationLangRequestModel registrationLangRequestModel)
        {
            // An empty or whitespace 2xx body makes this return null.
            return await PostAsync<RegistrationLangRequestModel, RegistrationLangResponseModel>(registrationLangRequestModel, "langs/register");
        }
    }
}
