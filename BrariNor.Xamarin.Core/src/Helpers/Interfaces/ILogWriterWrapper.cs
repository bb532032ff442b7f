using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace BrariNor.Xamarin.Core.Helpers.Interfaces
{
    /// <summary>
    /// Wrapper to write logs in both XForms libary/plugin and then send to the log telemetry.
    /// use service LogWriteWrapper.WriteError/WriteLog to write logs.
    /// This would only be useful in Deployed app, in debug mode you can use: System.Console.WriteLine.
    /// 
    /// Deprecated: use the new LogWriter instead.
    /// </summary>
    public interface ILogWriterWrapper
    {
        /// <summary>
        /// Write Error/Exceptions
        /// If stack trace needed pass it as extra boolean parameter
        /// Caller Member Auto injects the invoking memeber name
        /// </summary>
        /// <param name="ex">exception</param>
        /// <param name="printStackTrace">Print Stack trace if true.(optional). default=false </param>
        /// <param name="callerMember">Auto injects invoking member name(automatic parameter - its optional)</param>
        void WriteError(System.Exception ex, bool printStackTrace = false, IDictionary<string, string> logProps = null,
            [CallerMemberName] string callerMember = null);

        /// <summary>
        /// Write Error log, as string message
        /// </summary>
        /// <param name="errorMessage">simple error message string</param>
        void WriteError(string errorMessage, IDictionary<string, string> logProps = null);

        /// <summary>
        /// Write Message to the log.
        /// </summary>
        /// <param name="message"></param>
        void WriteLog(string message, IDictionary<string, string> logProps = null);

        /// <summary>
        /// Write Message to Log console.
        /// </summary>
        /// <param name="message"></param>
        void WriteConsole(string message, IDictionary<string, string> logProps = null);
    }
}
