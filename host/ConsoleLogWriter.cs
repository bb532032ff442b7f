/*
 * Writes every kind of log message as one line to standard error, with a prefix naming its kind;
 * the logProps dictionaries are not used.
 */
using System;
using System.Collections.Generic;
using BrariNor.Xamarin.Core.Helpers;

namespace BrariNor.Host
{
    /// <summary>The app's log writer: the phone's log is this console's standard error.</summary>
    public class ConsoleLogWriter : ILogWriter
    {
        /// <summary>
        /// The full exception text, stack trace included, is printed only when printStackTrace is
        /// true; otherwise only the message is printed.
        /// </summary>
        public void WriteError(Exception ex, bool printStackTrace = false, IDictionary<string, string> logProps = null, string callerMember = null) =>
            Console.Error.WriteLine($"error in {callerMember}: {(printStackTrace ? ex.ToString() : ex.Message)}");

        public void WriteError(string errorMessage, IDictionary<string, string> logProps = null) =>
            Console.Error.WriteLine("error: " + errorMessage);

        public void WriteLog(string message, IDictionary<string, string> logProps = null) =>
            Console.Error.WriteLine("log: " + message);

        public void WriteConsole(string message, IDictionary<string, string> logProps = null) =>
            Console.Error.WriteLine(message);
    }
}
