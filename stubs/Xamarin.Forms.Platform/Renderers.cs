// Stand-in for the phone's renderers: what attaching a native view does to the Forms elements on screen.
using System.Linq;

namespace Xamarin.Forms.Platform.Stub
{
    public static partial class PlatformStub
    {
        /// <summary>The attached property a renderer sets on the element it draws.</summary>
        public static readonly BindableProperty RendererProperty =
            BindableProperty.CreateAttached("Renderer", typeof(object), typeof(PlatformStub), null);

        /// <summary>
        /// What the activity's LoadApplication does: the app becomes current and every page it shows,
        /// now or later, gets its renderers (so alerts go out and views hear "Renderer").
        /// </summary>
        public static void LoadApplication(Application app)
        {
            Application.Current = app;
            Attach(app.MainPage);
            app.PropertyChanged += (sender, e) =>
            {
                if (e.PropertyName == nameof(Application.MainPage))
                    Attach(app.MainPage);
            };
        }

        /// <summary>Gives an element and everything below it, now and later, a renderer.</summary>
        public static void Attach(Element element)
        {
            if (element == null)
                return;
            element.DescendantAdded += (sender, e) => Render(e.Element);
            Render(element);
            foreach (var child in element.Descendants().ToList())
                Render(child);
        }

        static void Render(Element element)
        {
            if (!(element is VisualElement visual) || visual.GetValue(RendererProperty) != null)
                return;
            visual.IsPlatformEnabled = true;
            visual.SetValue(RendererProperty, new object());
            if (visual is WebView web)
                StubWebView.Show(web);
        }
    }
}
