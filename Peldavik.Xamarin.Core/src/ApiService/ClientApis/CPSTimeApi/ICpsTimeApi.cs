/*
 * Contract for the two time lookups, one keyed by customer, both returning a CPSTimeModel
 * asynchronously.
 */
using System.Threading.Tasks;
using Peldavik.Xamarin.Core.Model.CPSTime;

namespace Peldavik.Xamarin.Core.ApiService.ClientApis.CPSTimeApi
{
    public interface ICpsTimeApi
    {
        Task<CPSTimeModel> GetCPSTimestamp(string CustomerKey);
        Task<CPSTimeModel> GetCPSCurrentTime();
        
    }
}
