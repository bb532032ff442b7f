/*
 * Fetches the language pack for one language id as LangPackResponseModel.
 */
using BrariNor.Xamarin.Core.Model.LangPack;
using System.Threading.Tasks;

namespace BrariNor.Xamarin.Core.ApiService.ClientApis.LangApi
{
    public interface ILangApi
    {
        Task<LangPackResponseModel> GetLangPack(string langId);
    }
}
