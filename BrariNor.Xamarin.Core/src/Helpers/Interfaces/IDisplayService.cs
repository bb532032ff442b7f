/*
 * Contract for awaitable dialogs: a two-button alert that yields a bool, a one-button alert, and
 * an action sheet built from the given options that yields a string.
 */
using System.Threading.Tasks;
using Xamarin.Forms;

namespace BrariNor.Xamarin.Core.Helpers.Interfaces
{
    public interface IDisplayService
    {
        Task<bool> DisplayAlert(string title, string message, string ok, string cancel);
        Task DisplayAlert(string title, string message, string cancel);
        Task<string> DisplayActionSheet(string header, string cancel, params string[] options);
    }
}
