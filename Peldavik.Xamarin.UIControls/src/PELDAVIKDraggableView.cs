/*
 * Moves itself to follow a pan gesture and keeps its offset from one pan to the next.
 */
using Xamarin.Forms;

namespace Peldavik.Xamarin.UIControls
{
    /// <summary>
    /// A content view the user can drag around: a pan moves it by the distance panned.
    /// </summary>
    public class PELDAVIKDraggableView : ContentView
    {
        private double startX;
        private double startY;

        public PELDAVIKDraggableView()
        {
            var pan = new PanGestureRecognizer();
            pan.PanUpdated += OnPanUpdated;
            GestureRecognizers.Add(pan);
        }

        private void OnPanUpdated(object sender, PanUpdatedEventArgs e)
        {
            switch (e.StatusType)
            {
                case GestureStatus.Started:
                    // Saving the current translation when a pan starts lets the next pan continue
                    // from where the last one left the view, instead of jumping back.
                    startX = TranslationX;
                    startY = TranslationY;
                    break;
                case GestureStatus.Running:
                    // TotalX and TotalY are measured from the pan's start: a start of 30 plus a
                    // pan of 20 places the view at 50.
                    TranslationX = startX + e.TotalX;
                    TranslationY = startY + e.TotalY;
                    break;
            }
        }
    }
}
