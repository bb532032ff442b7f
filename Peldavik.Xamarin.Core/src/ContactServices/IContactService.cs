/*
 * Places a call, sends an SMS to one recipient, and sends an email to a list of recipients, with
 * Cc and Bcc lists optional.
 */
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Peldavik.Xamarin.Core.ContactServices
{
    public interface IContactService
    {
        void PlaceCall(string Number);
        Task SendSMS(string MessageText, string Recipient);
        Task SendEmail(string Subject, string Body, List<string> ToRecipients,
            List<string> CcRecipients = null, List<string> BccRecipients = null);
    }
}
