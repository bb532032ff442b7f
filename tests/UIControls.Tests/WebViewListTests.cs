/*
 * Tests drive the web view list and the card view through public Xamarin.Forms APIs. The first
 * test hosts the list in a navigation page, simulates row taps and checks that each tap runs the
 * bound command and pushes a cookie web view for the item's link. The second checks that a padding
 * style setter reaches the card.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Peldavik.Xamarin.UIControls.Interfaces;
using Peldavik.Xamarin.UIControls.Models.WebViewListControl;
using Peldavik.Xamarin.UIControls.PELDAVIKControls;
using Peldavik.Xamarin.UIControls.PELDAVIKControls.CardView;
using Peldavik.Xamarin.UIControls.PELDAVIKControls.WebViewListControl;
using Xamarin.Forms;
using Xunit;

namespace UIControls.Tests
{
    /// <summary>
    /// Sharing this collection keeps these tests from running in parallel with other tests in it.
    /// </summary>
    [Collection("Forms")]
    public class WebViewListTests
    {
        [Fact]
        public void ItemTapRunsTheCommandAndPushesACookieWebView()
        {
            var page = new WebViewPage
            {
                PageId = "help", PageName = "Help", PageLink = "https://help.example/faq",
                HeaderCookies = new List<PeldavikCookie> { new PeldavikCookie("session", "42", "/", "help.example") }
            };
            object tapped = null;
            var list = new PeldavikWebViewList
            {
                ControlItemsSource = new ObservableCollection<IWebViewPage> { page, new NewsPage { PageId = "news", PageLink = "https://news.example/" } },
                ControlItemTappedCommand = new Command(p => tapped = p)
            };
            var host = new ContentPage { Content = list };
            // Wrapping the host gives the list a navigation stack, which the push assertions below
            // read.
            var navigation = new NavigationPage(host);

            // Row 0 is the cookie-carrying page, tapped with a null cell.
            list.FindByName<ListView>("menuList").NotifyRowTapped(0, null);

            Assert.Same(page, tapped);
            // Two entries: the host page plus the pushed web view page.
            Assert.Equal(2, navigation.Navigation.NavigationStack.Count);
            var web = Assert.IsType<CookieWebView>(((ContentPage)navigation.CurrentPage).Content);
            Assert.Equal("https://help.example/faq", ((UrlWebViewSource)web.Source).Url);
            // The cookie's domain and path "/" match this URI, so exactly one cookie, valued 42,
            // must come back.
            Assert.Equal("42", web.Cookies.GetCookies(new System.Uri("https://help.example/")).Cast<System.Net.Cookie>().Single().Value);

            // Another implementation of the page interface opens its page too.
            list.FindByName<ListView>("menuList").NotifyRowTapped(1, null);
            // Pushed pages stack, so the news page lands above the first web view page.
            Assert.Equal(3, navigation.Navigation.NavigationStack.Count);
            Assert.Equal("https://news.example/", ((UrlWebViewSource)((CookieWebView)((ContentPage)navigation.CurrentPage).Content).Source).Url);
        }

        /// <summary>
        /// Instances leave HeaderCookies null, so the second tap covers a page without cookies.
        /// </summary>
        class NewsPage : IWebViewPage
        {
            public string PageId { get; set; }
            public string PageName { get; set; }
            public string PageLink { get; set; }
            public string ReturnPage { get; set; }
            public List<PeldavikCookie> HeaderCookies { get; set; }
        }

        [Fact]
        public void StyleSettersReachTheContentViewProperties()
        {
            var card = new PeldavikCardViewControl();
            card.Style = new Style(typeof(PeldavikCardViewControl))
            {
                Setters =
                {
                    new Setter { Property = Button.PaddingProperty, Value = new Thickness(7) }
                }
            };
            Assert.Equal(new Thickness(7), card.Padding);
        }
    }
}
