/*
 * Opens an email composer empty, from a subject, body and any number of recipients, or from an
 * EmailMessage.
 */
using System.Threading.Tasks;
using Xamarin.Essentials;

namespace BrariNor.Xamarin.Core.Essentails
{
    public interface IEmail
    {
        Task ComposeAsync();
        Task ComposeAsync(string subject, string body, params string[] to);
        Task ComposeAsync(EmailMessage message);

    }
}
