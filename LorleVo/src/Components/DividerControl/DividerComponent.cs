using Xamarin.Forms;

namespace LorleVo.Components.DividerControl
{
    /// <summary>
    /// A thin line between items, drawn in Color.
    /// </summary>
    public class DividerComponent : BoxView
    {
        public DividerComponent()
        {
            HeightRequest = 1;
        }
    }
}
