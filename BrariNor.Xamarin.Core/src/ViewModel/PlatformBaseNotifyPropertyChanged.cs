/*
 * Base class that lets view models raise PropertyChanged. SetProperty stores a new value and
 * raises the event only when that value differs under the type's default equality comparer, and it
 * returns whether the value changed.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace BrariNor.Xamarin.Core.ViewModel
{
    public  class PlatformBaseNotifyPropertyChanged : INotifyPropertyChanged
    {
        #region INotifyPropertyChanged
        public  event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// CallerMemberName fills propertyName with the calling property's name, so a setter passes
        /// only the field and the value.
        /// </summary>
        protected bool SetProperty<T>(ref T storage, T value, [CallerMemberName] string propertyName = null)
        {
            if (EqualityComparer<T>.Default.Equals(storage, value))
            {
                return false;
            }
            storage = value;
            OnPropertyChanged(propertyName);
            return true;
        }
        
        protected void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
        #endregion
        
    }
}
