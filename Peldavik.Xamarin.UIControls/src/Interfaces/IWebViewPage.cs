/*
 * Contract for a web page entry: id, name, link and return page strings, plus a list of
 * PeldavikCookie header cookies.
 */
using Peldavik.Xamarin.UIControls.Models.WebViewListControl;
using System.Collections.Generic;

namespace Peldavik.Xamarin.UIControls.Interfaces
{
    public interface IWebViewPage
    {
        string PageId { get; set; }
        string PageName { get; set; }
        string PageLink { get; set; }
        string ReturnPage { get; set; }
        List<PeldavikCookie> HeaderCookies { get; set; }
    }
}
