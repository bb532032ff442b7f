/*
 * Obtains an access token, optionally from a code, and refreshes it, reporting success as a bool.
 */
using System.Net.Http;
using System.Threading.Tasks;

namespace BrariNor.Xamarin.Core.ApiService.ClientApis.SAMLApi
{
    public interface IAuthenticationApi
    {
        Task<string> GetAccessTokenAsync(string code = null);
        Task<bool> RefreshTokenAsync();
    }
}
