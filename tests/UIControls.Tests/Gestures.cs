using System;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xunit;

namespace UIControls.Tests
{
    /// <summary>What the phone does when a finger taps or swipes a view.</summary>
    static class Gestures
    {
        public static void Tap(View view) =>
            view.GestureRecognizers.OfType<TapGestureRecognizer>().ToList().ForEach(g => g.SendTapped(view));

        public static void Swipe(View view, SwipeDirection direction) =>
            view.GestureRecognizers.OfType<SwipeGestureRecognizer>().ToList().ForEach(g => g.SendSwiped(view, direction));

        /// <summary>What the phone's swipe handler does when a finger pans a view and lifts: each recognizer hears the pan, then judges it by its own direction.</summary>
        public static void Pan(View view, double totalX, double totalY) =>
            view.GestureRecognizers.OfType<SwipeGestureRecognizer>().ToList().ForEach(g =>
            {
                ((ISwipeGestureController)g).SendSwipe(view, totalX, totalY);
                ((ISwipeGestureController)g).DetectSwipe(view, g.Direction);
            });

        /// <summary>What the renderers do when a view goes on screen: enable it and its children, then lay it out.</summary>
        public static void Show(VisualElement view, double width, double height)
        {
            Enable(view);
            view.Layout(new Rectangle(0, 0, width, height));
        }

        static void Enable(Element element)
        {
            if (element is VisualElement visual)
                visual.IsPlatformEnabled = true;
            foreach (var child in ((IElementController)element).LogicalChildren)
                Enable(child);
        }

        /// <summary>A named part of a control built in code (a private field).</summary>
        public static T Part<T>(object control, string name) =>
            (T)control.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(control);

        /// <summary>Waits (up to 5 s) for what a control does after its own delays.</summary>
        public static async Task Until(Func<bool> condition)
        {
            for (var i = 0; i < 100 && !condition(); i++)
                await Task.Delay(50);
            Assert.True(condition());
        }
    }
}
