/*
 * Stores a new value in a backing field through SetProperty and raises PropertyChanged with the
 * calling property's name, but only when the value actually differs.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace Peldavik.Xamarin.UIControls.Models
{
    /// <summary>
    /// Base of the control models: raises PropertyChanged when SetProperty changes a value.
    /// </summary>
    public class BaseModel : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        protected bool SetProperty<T>(ref T backingStore, T value, [CallerMemberName] string propertyName = "")
        {
            // Compares with the type's default equality comparer, under which two nulls are equal;
            // an equal value returns false and raises no event, so bindings are not refreshed for
            // a no-op set.
            if (EqualityComparer<T>.Default.Equals(backingStore, value))
                return false;

            backingStore = value;
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
            return true;
        }
    }
}
