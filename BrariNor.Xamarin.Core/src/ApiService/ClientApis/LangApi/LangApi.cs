/*
 * Fetches langs/{langId} by GET through BaseClientApi; the id is inserted unescaped, so a null id
 * requests "langs/".
 */
using BrariNor.Xamarin.Core.Model.LangPack;
using System;
using System.Threading.Tasks;

namespace BrariNor.Xamarin.Core.ApiService.ClientApis.LangApi
{
    public class LangApi : BaseClientApi, ILangApi
    {
        public async Task<LangPackResponseModel> GetLangPack(string langId)
        {
            return await GetAsync<LangPackResponseModel>($"langs/{langId}");
            
        }
    }
}
