using Peldavik.Xamarin.UIControls.Interfaces;
using System.Collections.Generic;

namespace Peldavik.Xamarin.UIControls.Models.WebViewListControl
{
    /// <summary>
    /// Pages are matched by PageId; ReturnPage holds another page's id rather than a link.
    /// </summary>
    public class WebViewPage : IWebViewPage
    {
        /// <summary>
        /// Page Id
        /// </summary>
        public string PageId { get; set; }
        /// <summary>
        /// Page Name
        /// </summary>
        public string PageName { get; set; }
        /// <summary>
        /// Page Link
        /// </summary>
        public string PageLink { get; set; }
        /// <summary>
        /// Return Page Id
        /// </summary>
        public string ReturnPage { get; set; }
        /// <summary>
        /// Page header cookies
        /// </summary>
        public List<PeldavikCookie> HeaderCookies { get; set; }
    }
}
