/*
 * Log calls go to the static PlatformCore.LogWriter through null-conditional calls. If no writer
 * has been set, every method does nothing and raises no error, and callers never need their own
 * null check.
 */
using BrariNor.Xamarin.Core.Helpers.Interfaces;
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace BrariNor.Xamarin.Core.Helpers
{
    public class LogWriterWrapper : ILogWriterWrapper
    {
        public void WriteConsole(string message, IDictionary<string, string> logProps = null)
        {
            PlatformCore.LogWriter?.WriteConsole(message, logProps);
        }

        /// <summary>
        /// CallerMemberName fills callerMember with the calling method's name when the argument is
        /// left out. Passing a value explicitly overrides it.
        /// </summary>
        public void WriteError(Exception ex, bool printStackTrace = false, IDictionary<string, string> logProps = null, [CallerMemberName] string callerMember = null)
        {
            PlatformCore.LogWriter?.WriteError(ex, printStackTrace, logProps, callerMember);
        }

        public void WriteError(string errorMessage, IDictionary<string, string> logProps = null)
        {
            PlatformCore.LogWriter?.WriteError(errorMessage, logProps);
        }

        public void WriteLog(string message, IDictionary<string, string> logProps = null)
        {
            PlatformCore.LogWriter?.WriteLog(message, logProps);
        }
    }
}
