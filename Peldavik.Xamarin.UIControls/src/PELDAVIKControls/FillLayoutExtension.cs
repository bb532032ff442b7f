/*
 * Lets XAML name, in one comma-separated attached string, which children of a layout stretch in
 * both directions. Setting the string stretches the matching children already present and hooks
 * ChildAdded, so children added later are checked as well. Each trimmed name is compared with the
 * child's StyleId.
 */
using System.Linq;
using Xamarin.Forms;

namespace Peldavik.Xamarin.UIControls.PELDAVIKControls
{
    /// <summary>
    /// Children: comma-separated names of a layout's children that take up the layout's free space
    /// (FillAndExpand), whether they are added before or after the names are set.
    /// </summary>
    public static class FillLayoutExtension
    {
        public static readonly BindableProperty ChildrenProperty =
            BindableProperty.CreateAttached("Children", typeof(string), typeof(FillLayoutExtension), null, propertyChanged: OnChildrenChanged);

        public static string GetChildren(BindableObject view) => (string)view.GetValue(ChildrenProperty);

        private static void OnChildrenChanged(BindableObject bindable, object oldValue, object newValue)
        {
            if (!(bindable is Layout<View> layout))
            {
                return;
            }
            // Removing the handler before adding it keeps a single subscription when the names are
            // set more than once on the same layout.
            layout.ChildAdded -= OnChildAdded;
            layout.ChildAdded += OnChildAdded;
            foreach (var child in layout.Children)
            {
                Fill(layout, child);
            }
        }

        private static void OnChildAdded(object sender, ElementEventArgs e) => Fill((Layout<View>)sender, e.Element as View);

        private static void Fill(Layout<View> layout, View child)
        {
            // For example "a, b" splits into "a" and " b", which are trimmed to "a" and "b"; an
            // unset string gives null names, so nothing is changed.
            var names = GetChildren(layout)?.Split(',').Select(name => name.Trim());
            if (child != null && names != null && names.Contains(child.StyleId))
            {
                child.HorizontalOptions = LayoutOptions.FillAndExpand;
                child.VerticalOptions = LayoutOptions.FillAndExpand;
            }
        }
    }
}
