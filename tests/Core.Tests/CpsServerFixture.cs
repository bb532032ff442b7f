using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json.Nodes;
using CpsServer;
using Microsoft.AspNetCore.Builder;
using Microsoft.Extensions.Hosting;

namespace BrariNor.Core.Tests
{
    /// <summary>
    /// Starts the stand-in registration server (stubs/CpsServer) in this process on a free loopback port,
    /// on a copy of its data file, and records the requests it gets ("METHOD path").
    /// </summary>
    public sealed class CpsServerFixture : IDisposable
    {
        readonly WebApplication app;
        readonly string original = Path.Combine(AppContext.BaseDirectory, "cps-data.json");

        public string BaseUrl { get; }
        public string DataPath { get; }
        public List<string> Requests { get; } = new List<string>();

        public CpsServerFixture()
        {
            DataPath = Path.Combine(Path.GetTempPath(), "cps-data-" + Guid.NewGuid().ToString("N") + ".json");
            ResetData();
            app = CpsServerApp.Build(0, DataPath);
            app.Use(async (context, next) =>
            {
                lock (Requests) Requests.Add(context.Request.Method + " " + context.Request.Path.Value.TrimStart('/'));
                await next();
            });
            app.Start();
            BaseUrl = app.Urls.First() + "/";
        }

        /// <summary>Puts the server's data back as shipped.</summary>
        public void ResetData() => File.Copy(original, DataPath, true);

        /// <summary>Changes the server's data, as its operator would; the server reads it on every request.</summary>
        public void Edit(Action<JsonObject> change)
        {
            var data = JsonNode.Parse(File.ReadAllText(DataPath)).AsObject();
            change(data);
            File.WriteAllText(DataPath, data.ToJsonString());
        }

        public JsonObject Customer(JsonObject data, string code) =>
            data["customers"].AsArray().First(c => (string)c["code"] == code).AsObject();

        public void Dispose()
        {
            app.StopAsync().Wait();
            File.Delete(DataPath);
        }
    }
}
