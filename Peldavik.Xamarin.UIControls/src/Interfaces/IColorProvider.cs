using Xamarin.Forms;

namespace Peldavik.Xamarin.Interface.UIControls
{
    /// <summary>
    /// Gives the colour for a row of a list.
    /// </summary>
    public interface IColorProvider
    {
        Color GetColor(int rowIndex, object item);
    }
}
