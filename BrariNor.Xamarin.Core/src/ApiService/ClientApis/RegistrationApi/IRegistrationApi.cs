using BrariNor.Xamarin.Core.Model.LangPack;
using BrariNor.Xamarin.Core.Model.Registration;
using System.Threading.Tasks;

namespace BrariNor.Xamarin.Core.ApiService.ClientApis.RegistrationApi
{
    /// <summary>
    /// Contract for device registration and for fetching the labels shown during registration.
    /// </summary>
    public interface IRegistrationApi
    {
        /// <summary>
        /// Method for Registration
        /// </summary>
        /// <param name="registrationRequestModel"></param>
        /// <returns></returns>
        Task<RegistrationResponseModel> RegisterAsync(RegistrationRequestModel registrationRequestModel);
        /// <summary>
        /// method for Registration labels
        /// </summary>
        /// <param name="registrationLangRequestModel"></param>
        /// <returns></returns>
        Task<RegistrationLangResponseModel> GetRegistrationLabelsAsync(RegistrationLangRequestModel registrationLangRequestModel);

    }
}
