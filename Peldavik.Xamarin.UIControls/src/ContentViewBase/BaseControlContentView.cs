/*
 * ContentView base class that reacts to a change of its Style. For each setter in the new style,
 * it finds a public ContentView property by name through reflection and assigns the setter's value
 * to that property directly.
 */
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using Xamarin.Forms;

namespace Peldavik.Xamarin.UIControls.ContentViewBase
{
    public class BaseControlContentView : ContentView
    {
        protected override void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            base.OnPropertyChanged(propertyName);

            if (propertyName == "Style")
            {
                SetStylePropertiesForBase();
            }
        }

        void SetStylePropertiesForBase()
        {
            foreach (Setter item in Style.Setters)
            {
                SetBasePropertyForSetter(item);
            }
        }

        void SetBasePropertyForSetter(Setter item)
        {
            // Only properties declared on ContentView are searched, so setters for subclass
            // properties are skipped, and a setter with no matching name does nothing.
            var property = typeof(ContentView).GetProperties().FirstOrDefault(x => x.Name == item.Property.PropertyName);
            // The value is assigned as the setter stores it, with no conversion, so a mismatched
            // type makes reflection throw.
            property?.SetValue(this, item.Value);
        }
    }
}
