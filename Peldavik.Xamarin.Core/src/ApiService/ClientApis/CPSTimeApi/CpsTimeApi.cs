/*
 * Fetches the server time and a per-customer timestamp through BaseClientApi.GetAsync, so any
 * failure yields null rather than an exception.
 */
using System.Threading.Tasks;
using Peldavik.Xamarin.Core.Model.CPSTime;

namespace Peldavik.Xamarin.Core.ApiService.ClientApis.CPSTimeApi
{
    public class CpsTimeApi : BaseClientApi, ICpsTimeApi
    {
        public async Task<CPSTimeModel> GetCPSCurrentTime()
        {
            return await GetAsync<CPSTimeModel>("currentservertime");
        }


        public async Task<CPSTimeModel> GetCPSTimestamp(string CustomerKey)
        {
            // CustomerKey is inserted into the path as given, without URL encoding.
            return await GetAsync<CPSTimeModel>($"environments/{CustomerKey}/timestamp");
        }
    }
}
