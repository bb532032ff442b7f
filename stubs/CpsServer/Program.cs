// Stand-in for the registration (CPS) server: an ASP.NET minimal API on 127.0.0.1; customers and language packs in cps-data.json beside it.
using System.Collections.Concurrent;
using System.Text.Json.Nodes;

namespace CpsServer
{
    public static class CpsServerApp
    {
        /// <summary>Usage: CpsServer PORT [DATA_FILE]. PORT 0 picks a free port.</summary>
        public static void Main(string[] args)
        {
            var app = Build(int.Parse(args[0]), args.Length > 1 ? args[1] : null);
            app.Start();
            Console.WriteLine("CPS stand-in listening on " + app.Urls.First() + "/");
            app.WaitForShutdown();
        }

        /// <summary>Builds the server on 127.0.0.1:port. The data file is read on every request, so edits take effect at once.</summary>
        public static WebApplication Build(int port, string dataPath = null)
        {
            dataPath ??= Path.Combine(AppContext.BaseDirectory, "cps-data.json");
            var builder = WebApplication.CreateSlimBuilder();
            builder.Logging.ClearProviders();
            builder.WebHost.UseUrls($"http://127.0.0.1:{port}");
            var app = builder.Build();

            JsonObject Data() => JsonNode.Parse(File.ReadAllText(dataPath)).AsObject();
            JsonObject Customer(JsonObject data, string code) => data["customers"].AsArray()
                .FirstOrDefault(c => string.Equals((string)c["code"], code?.Trim(), StringComparison.OrdinalIgnoreCase))?.AsObject();
            async Task<JsonObject> Body(HttpRequest request) => JsonNode.Parse(await new StreamReader(request.Body).ReadToEndAsync())?.AsObject() ?? new JsonObject();
            IResult Json(JsonNode node) => Results.Content(node.ToJsonString(), "application/json");
            IResult NotFound(string what) => Results.Json(new { error = what + " not found" }, statusCode: 404);

            // Registration: the customer's configuration, with the language entry matching the requested locale.
            app.MapPost("environments/validate", async (HttpRequest request) =>
            {
                var body = await Body(request);
                var data = Data();
                var customer = Customer(data, (string)body["code"]);
                if (customer == null)
                    return NotFound("customer");
                var reply = customer["configuration"].DeepClone().AsObject();
                reply["code"] = (string)customer["code"];
                reply["updated"] = customer["updated"]?.DeepClone();
                var langs = customer["langs"].AsArray();
                reply["langs"] = (PickLocale(langs, (string)body["locale"]) ?? langs[0]).DeepClone();
                // Relative addresses in the data are answered under this server's own address.
                var self = $"{request.Scheme}://{request.Host}/";
                foreach (var node in new[] { reply, reply["langs"].AsObject() })
                    foreach (var key in new[] { "baseURI", "applicationURI", "customerLogo", "helpURI", "supportURI" })
                        if (node[key] is JsonNode uri && !((string)uri).Contains("://"))
                            node[key] = self + (string)uri;
                // Sign-in runs on this server too; a relative redirect comes back to it under the name localhost.
                if (reply["authConfigurations"] is JsonObject auth)
                    foreach (var key in new[] { "authorizeUri", "accessTokenUri", "redirectUri" })
                        if (auth[key] is JsonNode uri && !((string)uri).Contains(':'))
                            auth[key] = (key == "redirectUri" ? $"http://localhost:{request.Host.Port}/" : self) + (string)uri;
                return Json(reply);
            });

            // A language pack's labels, by its id.
            app.MapGet("langs/{langId}", (string langId) =>
            {
                var pack = Data()["langPacks"]?[langId];
                if (pack == null)
                    return NotFound("language pack");
                return Json(new JsonObject { ["_id"] = langId, ["resources"] = pack.DeepClone() });
            });

            // The registration screens' strings for a locale (its language alone if the full locale is not there).
            app.MapPost("langs/register", async (HttpRequest request) =>
            {
                var locale = (string)(await Body(request))["locale"] ?? string.Empty;
                var labels = Data()["registrationLabels"].AsObject();
                var strings = labels[locale] ?? labels[locale.Split('-')[0]] ?? new JsonArray();
                return Json(new JsonObject { ["resources"] = strings.DeepClone() });
            });

            // The customer's attribute asked for (the app asks for "updated"), with the server time.
            app.MapPost("environments/configuration", async (HttpRequest request) =>
            {
                var body = await Body(request);
                var customer = Customer(Data(), (string)body["code"]);
                if (customer == null)
                    return NotFound("customer");
                var attribute = (string)body["attribute"] ?? "updated";
                return Json(new JsonObject { [attribute] = customer[attribute]?.DeepClone(), ["timestamp"] = DateTime.UtcNow });
            });

            app.MapGet("utilities/timestamp", () => Json(new JsonObject { ["timestamp"] = DateTime.UtcNow }));

            // Sign-in, a plain stand-in with no login form: authorize sends the browser straight back to the app's
            // redirect with a one-time code, for a client that some customer's authConfigurations name.
            var codes = new ConcurrentDictionary<string, string>();
            var refreshTokens = new ConcurrentDictionary<string, string>();
            JsonNode Client(string clientId) => Data()["customers"].AsArray()
                .Select(c => c["configuration"]?["authConfigurations"])
                .FirstOrDefault(auth => auth != null && (string)auth["clientId"] == clientId);

            app.MapGet("authorize", (HttpRequest request) =>
            {
                string clientId = request.Query["client_id"], redirect = request.Query["redirect_uri"];
                if (string.IsNullOrEmpty(redirect))
                    return Results.Json(new { error = "invalid_request" }, statusCode: 400);
                var back = redirect + (redirect.Contains('?') ? "&" : "?");
                if (Client(clientId) == null)
                    return Results.Redirect(back + "error=unauthorized_client&error_description=" + Uri.EscapeDataString("Unknown client " + clientId));
                var code = Guid.NewGuid().ToString("N");
                codes[code] = clientId + " " + redirect;
                return Results.Redirect(back + "code=" + code);
            });

            // Tokens for a code issued to this client and redirect (once), or for a refresh token issued to it.
            app.MapPost("token", async (HttpRequest request) =>
            {
                var form = await request.ReadFormAsync();
                string clientId = form["client_id"], grant = form["grant_type"], refresh = form["refresh_token"];
                var known = grant == "authorization_code"
                    ? codes.TryRemove((string)form["code"] ?? "", out var issued) && issued == clientId + " " + form["redirect_uri"]
                    : grant == "refresh_token" && refreshTokens.TryGetValue(refresh ?? "", out var owner) && owner == clientId;
                var client = Client(clientId);
                if (!known || client == null || (string)client["clientSecret"] != (string)form["client_secret"])
                    return Results.Json(new { error = "invalid_grant" }, statusCode: 400);
                if (grant == "authorization_code")
                    refreshTokens[refresh = Guid.NewGuid().ToString("N")] = clientId;
                return Json(new JsonObject { ["access_token"] = Guid.NewGuid().ToString("N"), ["token_type"] = "Bearer", ["expires_in"] = 3600, ["refresh_token"] = refresh });
            });

            return app;
        }

        static JsonNode PickLocale(JsonArray langs, string locale)
        {
            if (string.IsNullOrEmpty(locale))
                return null;
            return langs.FirstOrDefault(l => string.Equals((string)l["langCode"], locale, StringComparison.OrdinalIgnoreCase))
                ?? langs.FirstOrDefault(l => string.Equals(((string)l["langCode"]).Split('-')[0], locale.Split('-')[0], StringComparison.OrdinalIgnoreCase));
        }
    }
}
