/*
 * Six IBrowser overloads, taking a string or a Uri plus an optional launch mode or options, each
 * pass their arguments unchanged to the matching Xamarin.Essentials Browser.OpenAsync overload.
 * The task it produces is returned as is.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Threading.Tasks;
using Xamarin.Essentials;

namespace BrariNor.Xamarin.Core.Essentails
{
    [ExcludeFromCodeCoverage]
    public class BrowserImplementation : IEssentialsImplementation, IBrowser
    {
        Task IBrowser.OpenAsync(string uri)
        {
            return Browser.OpenAsync(uri);
        }

        Task IBrowser.OpenAsync(string uri, BrowserLaunchMode launchMode)
        {
            return Browser.OpenAsync(uri, launchMode);
        }

        /// <summary>
        /// This overload is typed as Task, so callers get no bool result from it. The Uri overload
        /// with options is the only one that returns Task&lt;bool&gt;.
        /// </summary>
        Task IBrowser.OpenAsync(string uri, BrowserLaunchOptions options)
        {
            return Browser.OpenAsync(uri, options);
        }

        Task IBrowser.OpenAsync(Uri uri)
        {
            return Browser.OpenAsync(uri);
        }

        Task IBrowser.OpenAsync(Uri uri, BrowserLaunchMode launchMode)
        {
            return Browser.OpenAsync(uri, launchMode);
        }

        /// <summary>
        /// This is the only overload that hands back the Task&lt;bool&gt; produced by Essentials.
        /// </summary>
        Task<bool> IBrowser.OpenAsync(Uri uri, BrowserLaunchOptions options)
        {
            return Browser.OpenAsync(uri, options);
        }
    }
}
