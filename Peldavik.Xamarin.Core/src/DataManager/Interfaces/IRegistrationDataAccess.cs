/*
 * Data-access contract that submits a registration request and returns its response model.
 */
using System.Threading.Tasks;
using Peldavik.Xamarin.Core.Model.Registration;

namespace Peldavik.Xamarin.Core.DataManager.Interfaces
{
    public interface IRegistrationDataAccess
    {
        Task<RegistrationResponseModel> RegisterAsync(RegistrationRequestModel registrationRequestModel);
    }
}
