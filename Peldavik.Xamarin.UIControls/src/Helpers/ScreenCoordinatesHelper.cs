/*
 * Finds a view's offset from a container by adding the view's X and Y to each ancestor's position
 * and translation while climbing the parent chain.
 */
using Xamarin.Forms;

namespace Peldavik.Xamarin.UIControls.Helpers
{
    internal class ScreenCoordinatesHelper
    {
        public (double X, double Y) GetScreenCoordinates(VisualElement view, Element ContainerParent)
        {
            var ax = view.X;
            var ay = view.Y;
            VisualElement p = (VisualElement)view.Parent;

            while (p != null)
            {
                ax = ax + p.X + p.TranslationX;
                ay = ay + p.Y + p.TranslationY;
                // The container's own position and translation are added before the walk stops,
                // and with no match the walk goes on to the root.
                if (p == ContainerParent)
                    p = null;
                else
                    p = (VisualElement)p.Parent;
            }

            return (ax, ay);
        }
    }
}
