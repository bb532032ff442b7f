/*
 * Holds a checkbox's nullable checked state and its text, and passes each new value to BaseModel's
 * SetProperty along with the backing field.
 */
namespace Peldavik.Xamarin.UIControls.Models
{
    public class CheckBoxItem : BaseModel
    {
        /// <summary>
        /// Null is allowed besides true and false, so an item can be neither checked nor unchecked.
        /// </summary>
        private bool? _isChecked;
        private string _text;

        /// <summary>
        /// Whether the item is checked
        /// </summary>
        public bool? IsChecked
        {
            get
            {
                return _isChecked;
            }
            set
            {
                // Passing the field by ref lets the base model write the value.
                SetProperty(ref _isChecked, value);
            }
        }

        /// <summary>
        /// The Item Text
        /// </summary>
        public string Text
        {
            get
            {
                return _text;
            }
            set
            {
                SetProperty(ref _text, value);
            }
        }
    }
}
