/*
 * Writes and reads clipboard text asynchronously and reports whether any text is present.
 */
using System.Threading.Tasks;

namespace BrariNor.Xamarin.Core.Essentails
{
    public interface IClipboard
    {
        Task SetTextAsync(string text);
        Task<string> GetTextAsync();
        bool HasText { get; }
    }
}
