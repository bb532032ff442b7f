using Xamarin.Forms;

namespace LorleVo.Components
{
    /// <summary>
    /// The round button FloatingActionButtonComponent wraps.
    /// </summary>
    public class FloatingActionButton : Button
    {
    }
}
