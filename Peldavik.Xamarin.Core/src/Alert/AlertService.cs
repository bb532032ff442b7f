/*
 * Shows alerts on Application.Current.MainPage through DisplayAlert, filling a null title and null
 * button labels with fixed defaults.
 */
using System.Threading.Tasks;
using Xamarin.Forms;

namespace Peldavik.Xamarin.Core.Alert
{
    public interface IAlertService
    {
        void ShowAlert(string Title = null, string Message = null, string Button = null);

        Task<bool> ShowYesOrNoAlert(string Title = null, string Message = null, string Yesbutton = null, string NoButton = null);

    }

    public class AlertService : IAlertService
    {
        /// <summary>
        /// DisplayAlert is not awaited, so this returns before the user dismisses the alert; a null
        /// Title shows as Alert and a null Button as Ok.
        /// </summary>
        public void ShowAlert(string Title = null, string Message = null, string Button = null)
        {
            var currentPage = Application.Current.MainPage;
            currentPage.DisplayAlert(Title ?? "Alert", Message, Button ?? "Ok");
        }

        /// <summary>
        /// The task completes with true when the accept button (Yesbutton, default Ok) is tapped
        /// and with false for the cancel button (default Cancel).
        /// </summary>
        public Task<bool> ShowYesOrNoAlert(string Title = null, string Message = null, string Yesbutton = null, string NoButton = null)
        {
            var currentPage = Application.Current.MainPage;         

            return currentPage.DisplayAlert(Title ?? "Alert", Message, Yesbutton ?? "Ok", NoButton ?? "Cancel");
        }
    }
}
