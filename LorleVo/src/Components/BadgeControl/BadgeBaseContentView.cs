/*
 * When a Style is assigned, copies each setter's value straight onto the same-named public
 * property of this view, so the setters take effect as direct property values as well as through
 * the style.
 */
using System.Linq;
using System.Runtime.CompilerServices;
using Xamarin.Forms;

namespace LorleVo.Components.BadgeControl
{
    public class BadgeBaseContentView : ContentView
    {
        protected override void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            base.OnPropertyChanged(propertyName);

            if (propertyName == "Style" && Style != null)
            {
                SetStylePropertiesForBase();
            }
        }

        private void SetStylePropertiesForBase()
        {
            foreach (var item in Style.Setters)
            {
                SetBasePropertyForSetter(item);
            }
        }

        private void SetBasePropertyForSetter(Setter item)
        {
            // Matching uses ContentView's CLR property names; a setter with no matching property
            // is skipped by the null-conditional call.
            var property = typeof(ContentView).GetProperties().FirstOrDefault(x => x.Name == item.Property.PropertyName);
            property?.SetValue(this, item.Value);
        }
    }
}
