/*
 * Reads time and configuration data through BaseClientApi: the current time by GET, and
 * configuration by posting a CPSRequestModel as JSON. Both paths carry a code query parameter
 * after Constants.BASE_URL, and failures come back as CPSTimeModel with Success false.
 */
using System;
using System.Threading.Tasks;
using BrariNor.Xamarin.Core.Model.CPSTime;

namespace BrariNor.Xamarin.Core.ApiService.ClientApis.CPSTimeApi
{
    public class CpsTimeApi : BaseClientApi, ICpsTimeApi
    {
        public async Task<CPSTimeModel> GetCPSCurrentTime()
        {
            return await GetAsync<CPSTimeModel>($"utilities/timestamp?code=YOUR_TIMESTAMP_FUNCTION_KEY");
           
        }

        public async Task<CPSTimeModel> GetCPSTimestamp(CPSRequestModel requestModel)
        {
            return await PostAsync<CPSRequestModel, CPSTimeModel>(requestModel, $"environments/configuration?code=YOUR_CONFIGURATION_FUNCTION_KEY");
           
        }
    }
}
