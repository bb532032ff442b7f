using System;
using System.Linq;
using System.Threading;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Stub;
using Xamarin.Forms.Xaml;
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

        // An app page as its XAML would build it, bound to its view model and shown on the phone.
        public static ContentPage Show(string body, object viewModel)
        {
            var page = new ContentPage().LoadFromXaml(
                "<ContentPage xmlns=\"http://xamarin.com/schemas/2014/forms\" xmlns:x=\"http://schemas.microsoft.com/winfx/2009/xaml\" " +
                "xmlns:lv=\"clr-namespace:LorleVo.Components;assembly=LorleVo\">" + body + "</ContentPage>");
            page.BindingContext = viewModel;
            PlatformStub.LoadApplication(new Application { MainPage = page });
            return page;
        }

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
