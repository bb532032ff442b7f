/*
 * Contract for getting an access token, with an optional code, and for a token refresh that
 * reports success as a bool.
 */
using System.Threading.Tasks;

namespace Peldavik.Xamarin.Core.ApiService.ClientApis.SAMLApi
{
    
    public interface IAuthenticationApi
    {
        Task<string> GetAccessTokenAsync(string code = null);
        Task<bool> RefreshTokenAsync();
    }
}
