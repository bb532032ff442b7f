using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace BrariNor.Xamarin.Core.Helpers
{
    /// <summary>
    /// Interface of Log writer for diffrent plateforms which also wraps the log telemetry API
    /// This would be a wrapper to write logs in both XForms app/plugins and then send to the log telemetry service.
    /// 
    /// Only essential logs - error/exceptions/debug if absolutely needed go with these
    /// using BrariNor.Xamarin.Core.Helpers;
    /// use service LogWriter.WriteError/WriteLog to write to the log telemetry.
    /// This would only be useful in Deployed app, in debug mode you can use: System.Console.WriteLine.
    /// </summary>
    public interface ILogWriter
    {
        #region LogWriter Methods

        /// <summary>
        /// Write Error/Exceptions to log telemetry
        /// If stack trace needed pass it as extra boolean parameter
        /// Caller Member Auto injects the invoking memeber name
        /// </summary>
        /// <param name="ex">exception</param>
        /// <param name="printStackTrace">Print Stack trace if true.(optional). default=false </param>
        /// <param name="logProps">log Properties(key=value pairs), any additional datapoints to be added, think of it as an OBJECT you want to log for debug. 
        /// where KEY= canbe any string and its value is object to dump.(optional). default=null</param>
        /// <param name="callerMember">Auto injects invoking member name(automatic parameter - its optional)</param>
        void WriteError(System.Exception ex, 
            bool printStackTrace = false, 
            IDictionary<string, string> logProps = null,
            [CallerMemberName] string callerMember = null);

        /// <summary>
        /// Write Error log, as string message
        /// </summary>
        /// <param name="errorMessage">simple error message string</param>
        /// <param name="logProps">log Properties(key=value pairs), any additional datapoints to be added, think of it as an OBJECT you want to log for debug. 
        /// where KEY= canbe any string and its value is object to dump.(optional). default=null</param>
        void WriteError(string errorMessage, IDictionary<string, string> logProps = null);


        /// <summary>
        /// Write log to the log telemetry.
        /// This method is useful in case any action/steps needs to be tracked to diagnose any user issues
        /// basically something beyond the crash and normal logs.
        /// </summary>
        /// <param name="message">Normal log/information message - jsut a simple string message</param>
        /// <param name="logProps">log Properties(key=value pairs), any additional datapoints to be added, think of it as an OBJECT you want to log for debug. 
        /// where KEY= canbe any string and its value is object to dump.(optional). default=null</param>
        void WriteLog(string message, IDictionary<string, string> logProps = null);

        /// <summary>
        /// Write Message to Log console.
        /// </summary>
        /// <param name="message">Normal log/information message - jsut a simple string message</param>
        /// <param name="logProps">log Properties(key=value pairs), any additional datapoints to be added, think of it as an OBJECT you want to log for debug. 
        /// where KEY= canbe any string and its value is object to dump.(optional). default=null</param>
        void WriteConsole(string message, IDictionary<string, string> logProps = null);

        #endregion
    }
}
