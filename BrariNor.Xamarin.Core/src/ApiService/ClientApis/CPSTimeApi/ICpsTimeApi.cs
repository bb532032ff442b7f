/*
 * Contract for fetching the current timestamp and posting a configuration request, both returning
 * CPSTimeModel.
 */
using System.Threading.Tasks;
using BrariNor.Xamarin.Core.Model.CPSTime;

namespace BrariNor.Xamarin.Core.ApiService.ClientApis.CPSTimeApi
{
    public interface ICpsTimeApi
    {
        Task<CPSTimeModel> GetCPSTimestamp(CPSRequestModel requestModel);
        Task<CPSTimeModel> GetCPSCurrentTime();
    }
}
