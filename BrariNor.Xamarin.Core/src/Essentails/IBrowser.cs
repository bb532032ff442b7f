/*
 * Opens a URI, given as a string or a Uri, with an optional launch mode or launch options.
 */
using System;
using System.Threading.Tasks;
using Xamarin.Essentials;

namespace BrariNor.Xamarin.Core.Essentails
{
    public interface IBrowser
    {
        Task OpenAsync(string uri);

        Task OpenAsync(string uri, BrowserLaunchMode launchMode);

        Task OpenAsync(string uri, BrowserLaunchOptions options);

        Task OpenAsync(Uri uri);

        Task OpenAsync(Uri uri, BrowserLaunchMode launchMode);

        /// <summary>
        /// Only this overload returns a bool; the others return a plain Task.
        /// </summary>
        Task<bool> OpenAsync(Uri uri, BrowserLaunchOptions options);
    }
}
