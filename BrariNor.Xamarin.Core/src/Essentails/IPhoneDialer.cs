/*
 * Opens the phone dialer for the given number string.
 */
namespace BrariNor.Xamarin.Core.Essentails
{
    public interface IPhoneDialer
    {
        void Open(string number);
    }
}
