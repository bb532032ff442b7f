/*
 * Icon kinds; Busy is set to 0 explicitly, so Available, Add and Custome follow as 1, 2 and 3.
 */
namespace Peldavik.Xamarin.UIControls.Enums
{
    public enum ImageIconType
    {
        Busy = 0,
        Available,
        Add,
        Custome
    }
}
