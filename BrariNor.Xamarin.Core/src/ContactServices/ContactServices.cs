/*
 * Hands the caller's values unchanged to the dialer, SMS and e-mail services, which are resolved
 * from IocHelper on each call and never cached, so a provider rebuilt later is picked up.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using BrariNor.Xamarin.Core.DependencyInjection;
using BrariNor.Xamarin.Core.Essentails;
using Xamarin.Essentials;

namespace BrariNor.Xamarin.Core.ContactServices
{
    /// <summary>
    /// Opens the device's dialer, SMS composer and e-mail composer with the given values.
    /// </summary>
    public class ContactServices : IContactService
    {
        public void PlaceCall(string Number)
        {
            // Resolve returns null when IPhoneDialer is not registered or BuildServiceProvider has
            // not run, and this call then throws NullReferenceException.
            IocHelper.Resolve<IPhoneDialer>().Open(Number);
        }

        public Task SendSMS(string MessageText, string Recipient)
        {
            return IocHelper.Resolve<ISms>().ComposeAsync(new SmsMessage(MessageText, Recipient));
        }

        public Task SendEmail(string Subject, string Body, List<string> ToRecipients, List<string> CcRecipients = null, List<string> BccRecipients = null)
        {
            // Cc and Bcc stay null when the caller leaves them out.
            return IocHelper.Resolve<IEmail>().ComposeAsync(new EmailMessage
            {
                Subject = Subject,
                Body = Body,
                To = ToRecipients,
                Cc = CcRecipients,
                Bcc = BccRecipients
            });
        }
    }
}
