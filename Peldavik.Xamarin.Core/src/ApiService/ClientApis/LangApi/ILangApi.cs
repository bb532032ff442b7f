/*
 * Contract for fetching a language pack from a LangPackRequestModel.
 */
using System.Threading.Tasks;
using Peldavik.Xamarin.Core.Model.LangPack;

namespace Peldavik.Xamarin.Core.ApiService.ClientApis.LangApi
{
    public interface ILangApi
    {
        Task<LangPackResponseModel> GetLangPack(LangPackRequestModel langPackRequestModel);
    }
}
