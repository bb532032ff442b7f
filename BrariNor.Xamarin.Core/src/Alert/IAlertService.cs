/*
 * Alert contract: a plain message with one button, and a two-button question answered
 * asynchronously as a bool.
 */
using System.Threading.Tasks;

namespace BrariNor.Xamarin.Core.Alert
{
    public interface IAlertService
    {
        void ShowAlert(string Title = null, string Message = null, string Button =null);
        Task<bool> ShowYesOrNoAlert(string Title = null, string Message = null, string Yesbutton = null, string NoButton = null);
    }
}
