using Xamarin.Forms;

namespace Peldavik.Xamarin.UIControls.CustomEntry
{
    /// <summary>
    /// The plain entry that Core's RegistrationPage places for the customer key.
    /// </summary>
    public class CustomEntry : Entry
    {
    }
}
