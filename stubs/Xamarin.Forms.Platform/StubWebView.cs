// Stand-in for the phone's WebView renderer: loads the source URL, follows redirects, raises Navigating for each URL (a Cancel stops the load) and Navigated at the end.
using System;
using System.Net.Http;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;

namespace Xamarin.Forms.Platform.Stub
{
    static class StubWebView
    {
        static readonly HttpClient Http = new HttpClient(new HttpClientHandler { AllowAutoRedirect = false });
        static readonly ConditionalWeakTable<WebView, object> shown = new ConditionalWeakTable<WebView, object>();

        /// <summary>As on a phone, a web view gets its renderer, and starts loading, once its page is in the application.</summary>
        internal static void Watch(Application app)
        {
            app.DescendantAdded += (sender, e) =>
            {
                if (e.Element is WebView web && !shown.TryGetValue(web, out _))
                {
                    shown.Add(web, null);
                    web.PropertyChanged += (s, args) =>
                    {
                        if (args.PropertyName == WebView.SourceProperty.PropertyName)
                            Load(web);
                    };
                    Load(web);
                }
            };
        }

        static void Load(WebView web)
        {
            if (web.Source is UrlWebViewSource source && !string.IsNullOrEmpty(source.Url))
                Task.Run(() => Navigate(web, source, source.Url));
        }

        static async Task Navigate(WebView web, WebViewSource source, string url)
        {
            var result = WebNavigationResult.Success;
            while (true)
            {
                var navigating = new WebNavigatingEventArgs(WebNavigationEvent.NewPage, source, url);
                web.SendNavigating(navigating);
                if (navigating.Cancel)
                    return;
                try
                {
                    using (var response = await Http.GetAsync(url))
                    {
                        if (response.Headers.Location == null)
                            break;
                        url = new Uri(new Uri(url), response.Headers.Location).AbsoluteUri;
                    }
                }
                catch (Exception)
                {
                    result = WebNavigationResult.Failure;
                    break;
                }
            }
            web.SendNavigated(new WebNavigatedEventArgs(WebNavigationEvent.NewPage, source, url, result));
        }
    }
}
