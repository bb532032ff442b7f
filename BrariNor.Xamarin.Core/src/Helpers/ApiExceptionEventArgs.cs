/*
 * Carries a message, the exception and a terminate flag for an API failure event. The values are
 * set once in the constructor and are read-only afterwards.
 */
using System;

namespace BrariNor.Xamarin.Core.Helpers
{
    public class ApiExceptionEventArgs : EventArgs
    {
        public Exception Exception { get; private set; }
        public string Message { get; private set; }
        public bool Terminate { get; private set; }
        /// <summary>
        /// The arguments are stored exactly as given, with no null checks.
        /// </summary>
        public ApiExceptionEventArgs(string message, Exception ex, bool terminate)
        {
            Message = message;
            Exception = ex;
            Terminate = terminate;
        }
    }
}
