/*
 * Posts the language-pack request as JSON to the applabel path through PostAsync, so failures come
 * back as a LangPackResponseModel with Success false rather than as an exception.
 */
using System.Threading.Tasks;
using Peldavik.Xamarin.Core.ApiService.ClientApis.RegistrationApi;
using Peldavik.Xamarin.Core.Model.LangPack;

namespace Peldavik.Xamarin.Core.ApiService.ClientApis.LangApi
{
    public class LangApi : BaseClientApi, ILangApi
    {
        public async Task<LangPackResponseModel> GetLangPack(LangPackRequestModel langPackRequestModel)
        {
            return await PostAsync<LangPackRequestModel, LangPackResponseModel>(langPackRequestModel,
                "applabel");
        }
    }
}
