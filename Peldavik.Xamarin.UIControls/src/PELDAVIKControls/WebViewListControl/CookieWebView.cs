/*
 * Turns a bound list of cookie models into a CookieContainer and assigns it to WebView.Cookies
 * each time the property is given a new value.
 */
using System.Collections.Generic;
using System.Net;
using Peldavik.Xamarin.UIControls.Models.WebViewListControl;
using Xamarin.Forms;

namespace Peldavik.Xamarin.UIControls.PELDAVIKControls.WebViewListControl
{
    /// <summary>
    /// A web view that sends the given cookies with its requests (they go into WebView.Cookies).
    /// </summary>
    public class CookieWebView : WebView
    {
        public static readonly BindableProperty HeaderCookiesProperty = BindableProperty.Create(nameof(HeaderCookies), typeof(List<PeldavikCookie>), typeof(CookieWebView), null, propertyChanged: OnHeaderCookiesChanged);

        public List<PeldavikCookie> HeaderCookies
        {
            get { return (List<PeldavikCookie>)GetValue(HeaderCookiesProperty); }
            set { SetValue(HeaderCookiesProperty, value); }
        }

        private static void OnHeaderCookiesChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var webView = (CookieWebView)bindable;
            // A fresh container is built on every change, so cookies from the previous list are
            // not carried over, and a null list gives an empty container. Only assigning the
            // property triggers this; editing the list in place does not.
            var container = new CookieContainer();
            foreach (var cookie in (List<PeldavikCookie>)newValue ?? new List<PeldavikCookie>())
            {
                // Each model becomes a Cookie from its name, value, path and domain;
                // CookieContainer.Add throws for a cookie whose domain is empty.
                container.Add(new Cookie(cookie.Name, cookie.Value, cookie.Path, cookie.Domain));
            }
            webView.Cookies = container;
        }
    }
}
