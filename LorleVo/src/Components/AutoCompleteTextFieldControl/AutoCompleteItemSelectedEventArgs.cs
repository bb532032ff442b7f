using System;

namespace LorleVo.Components.AutoCompleteTextFieldControl
{
    /// <summary>
    /// AutoCompleteOption Item Selected event arguments
    /// </summary>
    public class AutoCompleteItemSelectedEventArgs : EventArgs
    {
        /// <summary>
        /// Initializes a new instance of the
        /// <see cref="AutoCompleteItemSelectedEventArgs"/> class.
        /// </summary>
        /// <param name="selectedItem">Selected item.</param>
        public AutoCompleteItemSelectedEventArgs(string selectedItem)
        {
            // The constructor stores the picked suggestion's text as given, with no check.
            // Handlers should allow for null or empty text, since nothing here prevents it.
            // Subscribers can read the value but cannot change it.
            SelectedItem = selectedItem;
        }

        /// <summary>
        /// Gets the selected item.
        /// </summary>
        public string SelectedItem { get; private set; }
    }
}
