/*
 * Builds a tappable icon view. The constructor creates an SVG image and a tap recognizer and binds
 * both to this view's own properties. Setting IconSource or OnMenuItemTappedCommand at any later
 * time therefore updates them with no further code.
 */
using System.Windows.Input;
using Peldavik.Xamarin.UIControls.BaseControls;
using Xamarin.Forms;

namespace Peldavik.Xamarin.UIControls.PELDAVIKControls
{
    /// <summary>
    /// The hamburger icon of the top navigation bar: shows IconSource and runs
    /// OnMenuItemTappedCommand when tapped.
    /// </summary>
    public class PeldavikHamburgerMenu : ContentView
    {
        public static readonly BindableProperty IconSourceProperty =
            BindableProperty.Create(nameof(IconSource), typeof(string), typeof(PeldavikHamburgerMenu), default(string));

        public static readonly BindableProperty OnMenuItemTappedCommandProperty =
            BindableProperty.Create(nameof(OnMenuItemTappedCommand), typeof(ICommand), typeof(PeldavikHamburgerMenu), default(ICommand));

        public PeldavikHamburgerMenu()
        {
            var icon = new PELDAVIKSvgCachedImage { Aspect = Aspect.AspectFit };
            // With source: this, the binding reads the view's own property rather than its
            // BindingContext, so it keeps working whatever BindingContext the view is given.
            icon.SetBinding(Image.SourceProperty, new Binding(nameof(IconSource), source: this));
            Content = icon;
            var tap = new TapGestureRecognizer();
            // The recognizer sits on the whole view, so a tap anywhere in its bounds runs the
            // command; a null command does nothing.
            tap.SetBinding(TapGestureRecognizer.CommandProperty, new Binding(nameof(OnMenuItemTappedCommand), source: this));
            GestureRecognizers.Add(tap);
        }

        public string IconSource
        {
            get => (string)GetValue(IconSourceProperty);
            set => SetValue(IconSourceProperty, value);
        }

        public ICommand OnMenuItemTappedCommand
        {
            get => (ICommand)GetValue(OnMenuItemTappedCommandProperty);
            set => SetValue(OnMenuItemTappedCommandProperty, value);
        }
    }
}
