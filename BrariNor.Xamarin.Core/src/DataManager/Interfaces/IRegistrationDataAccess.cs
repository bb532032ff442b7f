/*
 * Registration data access: submits a RegistrationRequestModel and returns a
 * RegistrationResponseModel, like IRegistrationApi.RegisterAsync.
 */
using System.Threading.Tasks;
using BrariNor.Xamarin.Core.Model.Registration;

namespace BrariNor.Xamarin.Core.DataManager.Interfaces
{
    public interface IRegistrationDataAccess
    {
        Task<RegistrationResponseModel> RegisterAsync(RegistrationRequestModel registrationRequestModel);
    }
}
