using System.Threading.Tasks;
using Xamarin.Forms;

namespace Peldavik.Xamarin.Core.ViewModel
{
    public abstract class PlatformBaseViewModel : PlatformBaseNotifyPropertyChanged
    {
        private bool _isBusy;

        public virtual Task InitializeAsync(object navigationData) => Task.FromResult(false);

        #region Variables /////
        //// This variable is used to  represent a change in the state of the current operation.
        public bool IsBusy
        {
            get => _isBusy;
            set => SetProperty(ref _isBusy, value);
        }
        #endregion /////

        public virtual void NavigatedTo(object parameter = null) { }
        public virtual void NavigatedFrom() { }
        public virtual void PopTo(object parameter = null) { }
    }
}
