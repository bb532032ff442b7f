/*
 * Each explicit IClipboard member forwards to the static Xamarin.Essentials Clipboard class, which
 * holds the clipboard state. The tasks it returns are passed back unchanged.
 */
using System.Diagnostics.CodeAnalysis;
using System.Threading.Tasks;
using Xamarin.Essentials;

namespace BrariNor.Xamarin.Core.Essentails
{
    [ExcludeFromCodeCoverage]
    public class ClipboardImplementation : IEssentialsImplementation, IClipboard
    {
        Task IClipboard.SetTextAsync(string text)
        {
            return Clipboard.SetTextAsync(text);
        }

        Task<string> IClipboard.GetTextAsync()
        {
            return Clipboard.GetTextAsync();
        }

        /// <summary>
        /// Read from Essentials on every access, so it reflects changes made by other apps.
        /// </summary>
        bool IClipboard.HasText => Clipboard.HasText;

    }
}
