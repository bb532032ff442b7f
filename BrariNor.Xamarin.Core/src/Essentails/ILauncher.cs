/*
 * Checks whether a URI, given as a string or a Uri, can be opened, and opens it.
 */
using System;
using System.Threading.Tasks;

namespace BrariNor.Xamarin.Core.Essentails
{
    public interface ILauncher
    {
        Task<bool> CanOpenAsync(string uri);
        Task<bool> CanOpenAsync(Uri uri);
        Task OpenAsync(string uri);
        Task OpenAsync(Uri uri);
    }
}
