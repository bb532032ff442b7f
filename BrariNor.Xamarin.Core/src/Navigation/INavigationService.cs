/*
 * Contract for page navigation that pushes, pops, clears the stack or removes a page, with
 * optional parameter objects and animation flags carried through the calls.
 */
using System.Threading.Tasks;
using Xamarin.Forms;

namespace BrariNor.Xamarin.Core.Navigation
{
    /// <summary>
    /// Navigation implementation.
    /// </summary>
    public interface INavigationService
    {
        
        Task PushAsync(Page page, object parameter = null);

        /// <summary>
        /// Besides a parameter object, a pop can carry a refresh flag; animation defaults to true.
        /// </summary>
        Task PopAsync(bool refresh = false, object parameter = null,bool animation = true);

        Task PopWithLevelAsync(int level, bool refresh = false, object parameter = null, bool animation = true);


        Task ClearNavigationAndInsertPage(Page page, object parameter = null,bool isAnimated=true);

        Task PopToRootAsync(bool animate = true);

        void RemovePreviousPage();
    }
}
