// Stand-in for the phone's WebView renderer: loads the source URL, follows redirects, raises Navigating for each URL (a Cancel stops the load) and Navigated at the end.
using System;
using System.Net.Http;
using System.Threading.Tasks;

namespace Xamarin.Forms.Platform.Stub
{
    static class StubWebView
    {
        static readonly HttpClient Http = new HttpClient(new HttpClientHandler { AllowAutoRedirect = false });

        /// <summary>What the renderer does once the web view is on screen: loads its source, and again whenever the source changes.</summary>
        internal static void Show(WebView web)
        {
            web.PropertyChanged += (sender, e) =>
            {
                if (e.PropertyName == WebView.SourceProperty.PropertyName)
                    Load(web);
            };
            Load(web);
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
