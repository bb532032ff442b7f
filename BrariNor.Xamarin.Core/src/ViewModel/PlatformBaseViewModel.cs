/*
 * Abstract view model base that adds an IsBusy flag, which raises PropertyChanged through
 * SetProperty, plus navigation hooks that do nothing until a subclass overrides them.
 */
using System.Threading.Tasks;
using Xamarin.Forms;

namespace BrariNor.Xamarin.Core.ViewModel
{
    public abstract class PlatformBaseViewModel : PlatformBaseNotifyPropertyChanged
    {
        private bool _isBusy;
        public virtual  Task InitializeAsync(object navigationData)
        {
            // Returns an already completed task, so awaiting the default does not yield.
            return Task.FromResult(false);
        }

        public bool IsBusy
        {
            get { return _isBusy; }
            set { SetProperty(ref _isBusy, value); }
        }





        public virtual void NavigatedTo(object parameter = null)
        {

        }

        public virtual void NavigatedFrom()
        {

        }


        public virtual void PopTo(object parameter = null)
        {

        }


    }
}
