/*
 * Shows alerts and action sheets on the application's current main page and returns the user's
 * choice. There is a one-button alert, a two-button alert that returns whether accept was chosen,
 * and an action sheet that returns the chosen button's text.
 */
using System;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Essentials;
using LorleVo.Components.BaseComponents;

namespace LorleVo.Components
{
    public class PopupComponent : IPopupComponent
    {
        public async Task DisplayAlertAsync(string title, string description, string cancel)
        {
            await Application.Current.MainPage.DisplayAlert(title, description, cancel);
        }
        public async Task<bool> DisplayAlertAsync(string title, string description, string accept, string cancel)
        {
            return await Application.Current.MainPage.DisplayAlert(title, description, accept, cancel);
        }
        public async Task<string> DisplayActionSheetAsync(string title, string cancelText, string deleteText, params string[] options)
        {
            string actionName;

            // A null, empty or whitespace deleteText is passed on as null, so no destructive
            // button is shown.
            if (!string.IsNullOrWhiteSpace(deleteText))
                actionName = await Application.Current.MainPage.DisplayActionSheet(title, cancelText, deleteText, options);
            else
                actionName = await Application.Current.MainPage.DisplayActionSheet(title, cancelText, null, options);
            return actionName;
        }
    }
}
