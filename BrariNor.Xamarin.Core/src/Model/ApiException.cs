/*
 * Exception type for API failures that can carry error text in a settable ErrorJson string, with a
 * protected constructor for serialization.
 */
using System;
using System.Runtime.Serialization;

namespace BrariNor.Xamarin.Core.Model
{
    [Serializable]
    public class ApiException : Exception
    {
        protected ApiException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }

        public ApiException()
        {
        }

        public string ErrorJson
        {
            get;
            set;
        }
    }
}
