using System;
using System.Runtime.CompilerServices;
using System.Collections.Generic;
using System.Threading.Tasks;
using Peldavik.Xamarin.Core.DataPreferences;
using Peldavik.Xamarin.Core.DatabaseServices;
using Peldavik.Xamarin.Core.Helpers;

namespace Peldavik.Xamarin.Core.ApiService.RestServices
{
    /// <summary>
    /// Interface for the Rest API implemenation
    /// </summary>
    public interface IApiManager
    {
        /// <summary>
        /// Method used to get response from API for Login
        /// </summary>
        /// <typeparam name="TResult">return type</typeparam>
        /// <param name="loginData">All required data for Login request</param>
        /// <param name="url">End point URL</param>
        /// <returns>return after deserialization of respective Result</returns>
        Task<TResult> GetAuthToken<TResult>(List<KeyValuePair<string, string>> loginData, string url) where TResult : Model.BaseModel;

        /// <summary>
        /// Method used for posting data object and retriving it back for the same type
        /// </summary>
        /// <typeparam name="TRequest">Should be defined as "Model"</typeparam>
        /// <typeparam name="TResult">return type</typeparam>
        /// <param name="objectToPost">Object for the type to be posted</param>
        /// <param name="url">End point URL</param>
        /// <param name="throwException">if </param>
        /// <param name="callerMethod">The method which called the function. Its a optional parameter passed to trace the
        /// function which called the function.</param>
        /// <returns></returns>
        Task<TResult> PostDataObjectAsync<TRequest, TResult>(TRequest objectToPost, string url, bool throwException = false, [CallerMemberName]string callerMethod = null); 

       
        /// <summary>
        /// Method used for retrieveing data from api
        /// </summary>
        /// <typeparam name="TRequest">return type</typeparam>
        /// <param name="url">End point URL</param>
        /// <returns>return type object</returns>
        Task<TRequest> GetDataObjectFromAPI<TRequest>(string url);

        /// <summary>
        /// Method used for deleting data from api
        /// </summary>
        /// <typeparam name="TRequest">return type</typeparam>
        /// <param name="url">End point URL</param>
        /// <returns>return type object</returns>
        Task<TRequest> DeleteDataObjectFromAPI<TRequest>(string url);

        /// <summary>
        /// Method used for Put data on to API
        /// </summary>
        /// <typeparam name="TRequest">return type</typeparam>
        /// <typeparam name="TResult"></typeparam>
        /// <param name="objectToPut">object of type to put</param>
        /// <param name="url">End point URL</param>
        /// <returns>return type object</returns>
        Task<TResult> PutDataObjectAsync<TRequest, TResult>(TRequest objectToPut, string url);

        /// <summary>
        /// Event used to subscribe for API exceptions
        /// e.g - Lets say when you hit Login endpoint and got some exeption occured. The applciation can subscribe to this Event and can do actions specific to it.
        /// There are cases where specicifically app must be using id i.e. "ExchangeToken" for hitting other applications. if that endpoint returns some api exception,
        /// without destroying the existing session we can just refresh the token and make the request again.
        /// </summary>
        event EventHandler<ApiExceptionEventArgs> APIExceptionOccurred;

        /// <summary>
        /// Lets the implementation clear session state on logout.
        /// </summary>
        Task OnLogout();
    }
}
