using Xamarin.Forms;

namespace Peldavik.Xamarin.UIControls.ContentViewBase
{
    /// <summary>
    /// A grid telling the views inside it, through IsViewMarginSet, whether their margins apply
    /// (read by MultiMarginConverter); true unless a host turns them off.
    /// </summary>
    public class ViewMarginGrid : Grid
    {
        public static readonly BindableProperty IsViewMarginSetProperty =
            BindableProperty.Create(nameof(IsViewMarginSet), typeof(bool), typeof(ViewMarginGrid), true);

        public bool IsViewMarginSet
        {
            get => (bool)GetValue(IsViewMarginSetProperty);
            set => SetValue(IsViewMarginSetProperty, value);
        }
    }
}
