using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using BrariNor.Xamarin.Core;
using BrariNor.Xamarin.Core.Helpers;
using Xamarin.Forms.Platform.Stub;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace BrariNor.Core.Tests
{
    /// <summary>
    /// Starts the phone stand-ins on a fresh phone folder, as the host does, before a test uses Core.
    /// </summary>
    public static class Phone
    {
        static readonly object Gate = new object();
        static bool started;

        public static readonly List<string> Log = new List<string>();

        public static string Folder { get; private set; }

        public static void Start()
        {
            lock (Gate)
            {
                if (started)
                    return;
                Folder = Path.Combine(Path.GetTempPath(), "brarinor-tests-" + Guid.NewGuid().ToString("N"));
                Directory.CreateDirectory(Folder);
                Environment.SetEnvironmentVariable("BRARINOR_PHONE_DIR", Folder);
                // LocalApplicationData is XDG_DATA_HOME on Linux, and empty while that folder is missing.
                Environment.SetEnvironmentVariable("XDG_DATA_HOME", Directory.CreateDirectory(Path.Combine(Folder, "appdata")).FullName);
                PlatformStub.Init();
                PlatformCore.LogWriter = new ListLogWriter();
                started = true;
            }
        }

        /// <summary>Waits (up to 10 s) for what the app does in the background; a time-out names the open dialogs and the last log lines.</summary>
        public static async Task Until(Func<bool> done)
        {
            for (var waited = 0; !done(); waited += 20)
            {
                Assert.True(waited < 10000, "timed out; dialogs: " + string.Join(" | ", PlatformStub.Dialogs) + "; log: " + string.Join(" | ", Log.TakeLast(5)));
                await Task.Delay(20);
            }
        }

        class ListLogWriter : ILogWriter
        {
            public void WriteError(Exception ex, bool printStackTrace = false, IDictionary<string, string> logProps = null, string callerMember = null) => Add("error: " + ex.Message);
            public void WriteError(string errorMessage, IDictionary<string, string> logProps = null) => Add("error: " + errorMessage);
            public void WriteLog(string message, IDictionary<string, string> logProps = null) => Add(message);
            public void WriteConsole(string message, IDictionary<string, string> logProps = null) => Add(message);
            static void Add(string line) { lock (Log) Log.Add(line); }
        }
    }
}
