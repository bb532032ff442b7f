/*
 * Status code and message that BaseClientApi attaches to a failed BaseResult.
 */
using System.Net;

namespace BrariNor.Xamarin.Core.ApiService.ClientApis.Paylods
{
    public class BaseError
    {
        public HttpStatusCode HttpStatusCode { get; set; }
        public string ErrorMessage { get; set; }
    }
}
