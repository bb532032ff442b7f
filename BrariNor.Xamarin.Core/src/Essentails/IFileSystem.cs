/*
 * Opens a file bundled in the app package as a stream and exposes the cache and app-data directory
 * paths.
 */
using System.IO;
using System.Threading.Tasks;

namespace BrariNor.Xamarin.Core.Essentails
{
    public interface IFileSystem
    {
        Task<Stream> OpenAppPackageFileAsync(string filename);
        string CacheDirectory { get; }
        string AppDataDirectory { get; }
    }
}
