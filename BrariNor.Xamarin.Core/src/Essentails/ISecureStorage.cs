using System.Threading.Tasks;

namespace BrariNor.Xamarin.Core.Essentails
{
    /// <summary>
    /// Encrypted key-value storage of the device.
    /// </summary>
    public interface ISecureStorage
    {
        Task<string> GetAsync(string key);
        Task SetAsync(string key, string value);
        bool Remove(string key);
        void RemoveAll();
    }
}
