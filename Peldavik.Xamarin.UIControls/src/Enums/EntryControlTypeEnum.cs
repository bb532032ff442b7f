/*
 * Entry control kinds, each carrying a System.ComponentModel Description string that reflection
 * can read; Default is zero.
 */
using System.ComponentModel;
using System.Xml.Serialization;

namespace Peldavik.Xamarin.UIControls.Enums
{
    public enum EntryControlTypeEnum
    {
        [Description("Default Quantity")]
        Default,

        [Description("Autocomplete")]
        AutoComplete,

        /// <summary>
        /// The description "Stepper" differs from the member name, so a lookup by description and a
        /// lookup by name give different strings.
        /// </summary>
        [Description("Stepper")]
        QuantityStepper,
        [Description("Password")]
        Password,
        [Description("Search")]
        Search
    }
}
