/*
 * Contract for submitting a registration and for fetching registration labels, each with its own
 * request and response model.
 */
using System.Threading.Tasks;
using Peldavik.Xamarin.Core.Model.LangPack;
using Peldavik.Xamarin.Core.Model.Registration;

namespace Peldavik.Xamarin.Core.ApiService.ClientApis.RegistrationApi
{
    public interface IRegistrationApi
    {
        Task<RegistrationResponseModel> RegisterAsync(RegistrationRequestModel registrationRequestModel);
        Task<RegistrationLangResponseModel> GetRegistrationLabelsAsync(
            RegistrationLangRequestModel registrationLangRequestModel);
    }
}
