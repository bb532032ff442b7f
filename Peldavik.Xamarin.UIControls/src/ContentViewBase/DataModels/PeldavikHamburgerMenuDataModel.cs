using System.ComponentModel;

namespace Peldavik.Xamarin.UIControls.ContentViewBase.DataModels
{
    /// <summary>
    /// Binding context of the hamburger menu; IsCollapseRequired tells whether the collapse icons show.
    /// </summary>
    public class PeldavikHamburgerMenuDataModel : INotifyPropertyChanged
    {
        private bool isCollapseRequired;

        public event PropertyChangedEventHandler PropertyChanged;

        public bool IsCollapseRequired
        {
            get => isCollapseRequired;
            set
            {
                isCollapseRequired = value;
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(IsCollapseRequired)));
            }
        }
    }
}
