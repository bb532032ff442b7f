/*
 * Contract for requesting a share of plain text, titled text, or a Xamarin.Essentials text or file
 * request.
 */
using System.Threading.Tasks;
using Xamarin.Essentials;

namespace BrariNor.Xamarin.Core.Essentails
{
    public interface IShare
    {
        Task RequestAsync(string text);
        Task RequestAsync(string text, string title);
        Task RequestAsync(ShareTextRequest request);
        Task RequestAsync(ShareFileRequest request);
    }
}
