/*
 * Shows alerts on Application.Current.MainPage through Xamarin.Forms DisplayAlert; a null title
 * becomes "Alert" and null buttons become "Ok" and "Cancel".
 */
using BrariNor.Xamarin.Core.BYPlatformServices;
using BrariNor.Xamarin.Core.DependencyInjection;
using Xamarin.Forms;
using System.Diagnostics.CodeAnalysis;
using System.Threading.Tasks;

namespace BrariNor.Xamarin.Core.Alert
{
    [ExcludeFromCodeCoverage]
    public class AlertService : IAlertService
    {
        public void ShowAlert(string Title = null, string Message = null, string Button = null)
        {
            // Returns before the dialog closes, because the task from DisplayAlert is not awaited.
            Application.Current.MainPage.DisplayAlert(Title ?? "Alert", Message, Button ?? "Ok");
        }

        /// <summary>
        /// Resolves to true when the Yesbutton text is tapped and false for NoButton.
        /// </summary>
        public Task<bool> ShowYesOrNoAlert(string Title = null, string Message = null, string Yesbutton = null, string NoButton = null)
        {
            return Application.Current.MainPage.DisplayAlert(Title ?? "Alert", Message, Yesbutton ?? "Ok", NoButton ?? "Cancel");
        }
    }
}
