/*
 * Alert and action-sheet dialogs are shown on whatever page is Application.Current.MainPage at the
 * moment of the call. An application with a main page must therefore already exist. The methods
 * are virtual so subclasses can replace them.
 */
using BrariNor.Xamarin.Core.Helpers.Interfaces;
using System.Diagnostics.CodeAnalysis;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace BrariNor.Xamarin.Core.Helpers
{
    [ExcludeFromCodeCoverage]
    public class DisplayService : IDisplayService
    {
        /// <summary>
        /// The task yields true when the accept button (ok) is pressed and false for cancel.
        /// </summary>
        public virtual Task<bool> DisplayAlert(string title, string message, string ok, string cancel)
        {
            return Application.Current.MainPage.DisplayAlert(title, message, ok, cancel);
        }

        public virtual Task DisplayAlert(string title, string message, string cancel)
        {
            return Application.Current.MainPage.DisplayAlert(title, message, cancel);
        }

        public virtual async Task<string> DisplayActionSheet(string header, string cancel, params string[] options)
        {
            // Passing null as the destruction button means the sheet has no destructive option.
            // The result is the text of the pressed button, for example the cancel string when the
            // sheet is cancelled.
            return await Application.Current.MainPage.DisplayActionSheet(header, cancel, null, options);
        }
    }
}
