/*
 * Badge content kind: Image is zero and Text is one.
 */
namespace Peldavik.Xamarin.UIControls.Enums
{
    public enum PeldavikBadgeType
    {
        Image,
        Text
    }
}
