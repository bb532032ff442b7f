/*
 * Contract for opening SMS composition, either empty or prefilled from an SmsMessage.
 */
using System.Threading.Tasks;
using Xamarin.Essentials;

namespace BrariNor.Xamarin.Core.Essentails
{
    public interface ISms
    {
        Task ComposeAsync();
        Task ComposeAsync(SmsMessage message);
    }
}
