/*
 * Passes the request straight to the IRegistrationApi resolved from IocHelper and returns that
 * call's task without awaiting it, so the API's exceptions reach whoever awaits the result.
 */
using System.Threading.Tasks;
using BrariNor.Xamarin.Core.ApiService.ClientApis.RegistrationApi;
using BrariNor.Xamarin.Core.DataManager.Interfaces;
using BrariNor.Xamarin.Core.DependencyInjection;
using BrariNor.Xamarin.Core.Model.Registration;

namespace BrariNor.Xamarin.Core.DataManager
{
    /// <summary>
    /// Sends the registration request through the registered IRegistrationApi.
    /// </summary>
    public class RegistrationDataAccess : IRegistrationDataAccess
    {
        public Task<RegistrationResponseModel> RegisterAsync(RegistrationRequestModel registrationRequestModel)
        {
            return IocHelper.Resolve<IRegistrationApi>().RegisterAsync(registrationRequestModel);
        }
    }
}
