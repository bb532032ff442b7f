using Xamarin.Forms;

namespace LorleVo.SolneTra
{
    /// <summary>
    /// The round button FloatingActionButtonComponent wraps.
    /// </summary>
    public class FloatingActionButton : Button
    {
    }
}
