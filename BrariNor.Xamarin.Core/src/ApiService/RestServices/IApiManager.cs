/*
 * REST operations for posting, getting, putting and deleting objects, fetching an auth token from
 * form data and logging out, plus an event for API exceptions.
 */
using BrariNor.Xamarin.Core.Helpers;
using BrariNor.Xamarin.Core.Model;
using BrariNor.Xamarin.Core.Model.Registration;
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;

namespace BrariNor.Xamarin.Core.ApiService.RestServices
{
    public interface IApiManager
    {

        Task<TResult> GetAuthToken<TResult>(List<KeyValuePair<string, string>> loginData, string url) where TResult : BaseModel;

        /// <summary>
        /// When callerMethod is omitted, the compiler fills it with the calling member's name.
        /// </summary>
        Task<TResult> PostDataObjectAsync<TRequest, TResult>(TRequest objectToPost, string url, bool throwException = false, [System.Runtime.CompilerServices.CallerMemberName]string callerMethod = null);

        Task<TRequest> GetDataObjectFromAPI<TRequest>(string url);

        Task<TRequest> DeleteDataObjectFromAPI<TRequest>(string url);

        Task<TResult> PutDataObjectAsync<TRequest, TResult>(TRequest objectToPut, string url);

        event EventHandler<ApiExceptionEventArgs> APIExceptionOccurred;

        Task OnLogout();
    }
}
