using System.Threading.Tasks;
using Xamarin.Essentials;

namespace Peldavik.Xamarin.Core.Essentails
{
    /// <summary>
    /// Abstraction over the Xamarin.Essentials SMS composer.
    /// </summary>
    public interface ISms
    {
        Task ComposeAsync();
        Task ComposeAsync(SmsMessage message);
    }
}
