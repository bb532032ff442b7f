/*
 * Starts a phone call, SMS or email; an email takes To recipients plus optional Cc and Bcc lists
 * that default to null.
 */
using System.Collections.Generic;
using System.Threading.Tasks;

namespace BrariNor.Xamarin.Core.ContactServices
{
    public interface IContactService
    {
        void PlaceCall(string Number);
        Task SendSMS(string MessageText, string Recipient);
        Task SendEmail(string Subject, string Body, List<string> ToRecipients, List<string> CcRecipients = null, List<string> BccRecipients = null);
    }
}
