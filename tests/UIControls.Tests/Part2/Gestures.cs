using System.Linq;
using Xamarin.Forms;

namespace UIControls.Tests.Part2
{
    /// <summary>What the phone does when a finger taps or swipes a view.</summary>
    static class Gestures
    {
        public static void Tap(View view) =>
            view.GestureRecognizers.OfType<TapGestureRecognizer>().ToList().ForEach(g => g.SendTapped(view));

        public static void Swipe(View view, SwipeDirection direction) =>
            view.GestureRecognizers.OfType<SwipeGestureRecognizer>().ToList().ForEach(g => g.SendSwiped(view, direction));
    }
}
