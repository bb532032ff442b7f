/*
 * Content view for the card-style list cell; InitializeComponent builds its layout from compiled
 * XAML.
 */
using LorleVo.Enums;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace LorleVo.Components.ListViewControl
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class CardViewCell : ContentView
    {
        public CardViewCell()
        {
            InitializeComponent();
        }
    }
}
