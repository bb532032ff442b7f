using System;
using System.Linq;
using System.Threading;
using Xamarin.Forms;
using Xunit;

// Every LorleVo test touches static Forms state: one collection, run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace LorleVo.Tests
{
    [CollectionDefinition("Forms")]
    public class FormsCollection : ICollectionFixture<FormsFixture> { }

    public class FormsFixture
    {
        public FormsFixture() => Xamarin.Forms.Platform.Stub.PlatformStub.Init();
    }

    static class Ui
    {
        // What a renderer does when it attaches to a view: the view hears "Renderer" change.
        static readonly BindableProperty RendererProperty = BindableProperty.CreateAttached("Renderer", typeof(object), typeof(Ui), null);

        public static void Render(Element view) => view.SetValue(RendererProperty, new object());

        public static T Part<T>(Element control, string name) where T : Element => control.FindByName<T>(name);

        public static void Tap(View view)
        {
            foreach (var tap in view.GestureRecognizers.OfType<TapGestureRecognizer>())
                tap.SendTapped(view);
        }

        public static bool WaitFor(Func<bool> condition)
        {
            for (var i = 0; i < 200 && !condition(); i++)
                Thread.Sleep(10);
            return condition();
        }
    }
}
