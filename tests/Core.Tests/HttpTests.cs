using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;
using BrariNor.Xamarin.Core;
using BrariNor.Xamarin.Core.ApiService.ClientApis;
using BrariNor.Xamarin.Core.ApiService.ClientApis.Paylods;
using BrariNor.Xamarin.Core.ApiService.RestServices;
using BrariNor.Xamarin.Core.Model;
using Newtonsoft.Json;
using Xamarin.Essentials;
using Xunit;

namespace BrariNor.Core.Tests
{
    /// <summary>
    /// A loopback server that answers every request with what it got (method, path, content type, body, X-Test header);
    /// a "status" query parameter sets the reply's status, and a "raw" one replies its text instead.
    /// </summary>
    public sealed class EchoServer : IDisposable
    {
        readonly HttpListener listener = new HttpListener();

        public string BaseUrl { get; }

        /// <summary>
        /// A public field so Interlocked can update it by ref while Serve runs on another thread;
        /// tests read it before and after a call to show no request was sent.
        /// </summary>
        public int Requests;

        public EchoServer()
        {
            // Binding to port 0 lets the OS pick a free port; the probe is started only to read
            // that number and is stopped before HttpListener claims the port.
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            BaseUrl = $"http://127.0.0.1:{((IPEndPoint)probe.LocalEndpoint).Port}/";
            probe.Stop();
            listener.Prefixes.Add(BaseUrl);
            listener.Start();
            // Serve runs on the thread pool, so the constructor returns as soon as the listener is
            // started.
            Task.Run(Serve);
        }

        async Task Serve()
        {
            while (listener.IsListening)
            {
                HttpListenerContext context;
                // Dispose closes the listener, which makes the pending GetContextAsync throw; the
                // catch ends the loop, and IsListening is false on the next check.
                try { context = await listener.GetContextAsync(); } catch { return; }
                System.Threading.Interlocked.Increment(ref Requests);
                var request = context.Request;
                var echo = new Echo
                {
                    Method = request.HttpMethod,
                    Path = request.Url.AbsolutePath,
                    ContentType = request.ContentType,
                    Body = new StreamReader(request.InputStream).ReadToEnd(),
                    Header = request.Headers["X-Test"]
                };
                // A "raw" value replaces the echo JSON, e.g. "login?raw=busy" answers with the
                // text busy. The query is not part of AbsolutePath, so "orders?status=404" still
                // echoes the path "/orders".
                var bytes = Encoding.UTF8.GetBytes(request.QueryString["raw"] ?? JsonConvert.SerializeObject(echo));
                // The status defaults to 200; "orders?status=400" gives a 400 whose body is still
                // the echo.
                context.Response.StatusCode = int.Parse(request.QueryString["status"] ?? "200");
                context.Response.ContentType = "application/json";
                await context.Response.OutputStream.WriteAsync(bytes, 0, bytes.Length);
                context.Response.Close();
            }
        }

        public void Dispose() => listener.Close();
    }

    public class Echo
    {
        public string Method { get; set; }
        public string Path { get; set; }
        public string ContentType { get; set; }
        public string Body { get; set; }
        public string Header { get; set; }
    }

    public class HttpTests : IClassFixture<EchoServer>
    {
        readonly EchoServer server;

        public HttpTests(EchoServer server) => this.server = server;

        [Fact]
        public async Task PostDataObjectPostsJsonAndReturnsTheTypedReply()
        {
            var reply = await Started.Resolve<IApiManager>().PostDataObjectAsync<object, Echo>(new { code = "DEMO" }, server.BaseUrl + "orders");
            Assert.Equal(("POST", "/orders", "{\"code\":\"DEMO\"}"), (reply.Method, reply.Path, reply.Body));
            Assert.StartsWith("application/json", reply.ContentType);
        }

        [Fact]
        public async Task PostDataObjectErrorsGiveDefaultOrTheErrorJson()
        {
            var api = Started.Resolve<IApiManager>();
            // With no third argument, a 404 gives null instead of an exception.
            Assert.Null(await api.PostDataObjectAsync<object, Echo>(new { }, server.BaseUrl + "orders?status=404"));

            // Passing true makes the 400 throw ApiException; its ErrorJson holds the reply body,
            // and because the reply is an echo, that body contains the sent {"id":1}.
            var error = await Assert.ThrowsAsync<ApiException>(() => api.PostDataObjectAsync<object, Echo>(new { id = 1 }, server.BaseUrl + "orders?status=400", true));
            Assert.Equal("{\"id\":1}", JsonConvert.DeserializeObject<Echo>(error.ErrorJson).Body);

            var sent = server.Requests;
            try
            {
                // With no network the call gives null, and the unchanged counter shows the request
                // never reached the server.
                PhoneStandIn.SetNetwork(NetworkAccess.None);
                Assert.Null(await api.PostDataObjectAsync<object, Echo>(new { }, server.BaseUrl + "orders", true));
                Assert.Equal(sent, server.Requests);
            }
            finally
            {
                // Restored in finally, so later tests in the class still have network even if an
                // assertion fails.
                PhoneStandIn.SetNetwork(NetworkAccess.Internet, ConnectionProfile.WiFi);
            }
        }

        [Fact]
        public async Task HttpClientHandlerGetsPostsFormsAndSends()
        {
            var http = Started.Resolve<IHttpClientHandler>();
            async Task<Echo> Read(HttpResponseMessage response) => JsonConvert.DeserializeObject<Echo>(await response.Content.ReadAsStringAsync());
            var headers = new Dictionary<string, string> { ["X-Test"] = "one" };

            var got = await Read(await http.GetAsync(server.BaseUrl + "items", headers));
            Assert.Equal(("GET", "/items", "one"), (got.Method, got.Path, got.Header));
            var posted = await Read(await http.PostAsync(new { n = 2 }, server.BaseUrl + "items", headers));
            Assert.Equal(("POST", "{\"n\":2}"), (posted.Method, posted.Body));
            // The form encoder turns the space in "a b" into "+"; no headers are passed, so the
            // echoed X-Test is null.
            var form = await Read(await http.PostAsyncFormEncoded(new List<KeyValuePair<string, string>> { new KeyValuePair<string, string>("user", "a b") }, server.BaseUrl + "login"));
            Assert.Equal(("user=a+b", "application/x-www-form-urlencoded", null), (form.Body, form.ContentType, form.Header));
            var raw = await Read(await http.PostAsync(server.BaseUrl + "raw", new StringContent("text")));
            Assert.Equal("text", raw.Body);
            var sent = await Read(await http.SendAsync(new HttpRequestMessage(HttpMethod.Delete, server.BaseUrl + "items/3")));
            Assert.Equal(("DELETE", "/items/3"), (sent.Method, sent.Path));
        }

        /// <summary>
        /// A subclass is needed to reach PostAsyncFormEncoded on BaseClientApi; it posts an empty
        /// form to the relative url_end.
        /// </summary>
        class FormApi : BaseClientApi
        {
            public Task<BaseResult> Post(string url_end) => PostAsyncFormEncoded<BaseResult>(new List<KeyValuePair<string, string>>(), url_end);
        }

        [Fact]
        public async Task FormPostWithAnUnreadableReplyGivesAnError()
        {
            Started.App();
            var baseUrl = Constants.BASE_URL;
            // BASE_URL is static, so it is saved and pointed at the echo server for the relative
            // "login?raw=busy", then restored in finally.
            Constants.BASE_URL = server.BaseUrl;
            try
            {
                var result = await new FormApi().Post("login?raw=busy");
                // The reply is 200, but "busy" is not JSON, so the result carries an Error with
                // status OK and a message instead of throwing.
                Assert.Equal(HttpStatusCode.OK, result.Error.HttpStatusCode);
                Assert.False(string.IsNullOrEmpty(result.Error.ErrorMessage));
            }
            finally
            {
                Constants.BASE_URL = baseUrl;
            }
        }
    }
}
