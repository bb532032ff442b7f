/*
 * Result base class whose defaults describe a success: status OK, Success true, and Message set to
 * the text "OK".
 */
using System.Net;

namespace BrariNor.Xamarin.Core.Model
{
    public class BaseModel
    {
        public HttpStatusCode HttpStatusCode { get; set; } = HttpStatusCode.OK;

        public bool Success { get; set; } = true;

        public string Message { get; set; } = HttpStatusCode.OK.ToString();
    }
}
