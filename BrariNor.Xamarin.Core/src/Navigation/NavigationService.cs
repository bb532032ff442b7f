/*
 * Wraps the navigation stack reached through PlatformCore.Navigation with push, pop, multi-level
 * pop, pop-to-root and reset-to-one-page operations, and notifies the affected view models. The
 * async operations share the _isNavigating flag: a call that arrives while another is running
 * returns at once without doing anything. Each of them clears the flag on both the success path
 * and the exception path. Pops call NavigatedFrom on the removed page's view model and, when
 * asked, PopTo on the page now exposed; pushes call NavigatedTo with the caller's parameter.
 * RemovePreviousPage and the trimming loop in PopWithLevelAsync edit the stack directly, without
 * the flag.
 */
using System;
using System.Threading.Tasks;
using Xamarin.Forms;
using BrariNor.Xamarin.Core.ViewModel;

namespace BrariNor.Xamarin.Core.Navigation
{
    /// <summary>
    /// Navigation service
    /// </summary>
    /// <seealso cref="INavigationService" />
    public class NavigationService : INavigationService
    {
        /// <summary>
        /// Set at the start of PopAsync, PushAsync, ClearNavigationAndInsertPage and
        /// PopToRootAsync. While it is true, each of them drops new calls instead of queuing them.
        /// </summary>
        private bool _isNavigating = false;

        /// <summary>
        /// Pops the asynchronous.
        /// </summary>
        /// <param name="refresh">if set to <c>true</c> [refresh].</param>
        /// <param name="parameter">The parameter.</param>
        public virtual async Task PopAsync(bool refresh = false, object parameter = null, bool animation = true)
        {
            // Drop the call when another navigation is still running.
            if (this._isNavigating)
            {
                return;
            }

            try
            {
                // The awaited pop returns the removed page, whose view model is told it was left.
                // If that page's binding context is not a PlatformBaseViewModel, the cast gives
                // null and the call throws, which lands in the catch and skips the refresh step.
                this._isNavigating = true;
                (((await PlatformCore.Navigation.PopAsync(animation)).BindingContext as PlatformBaseViewModel) as PlatformBaseViewModel).NavigatedFrom();
                // After the pop, the last entry of NavigationStack is the page now shown.
                var count = PlatformCore.Navigation.Navigation.NavigationStack.Count;
                // The non-short-circuit & gives the same result as && here. For example, a stack
                // of 3 before the pop leaves count 2, so PopTo goes to index 1 when refresh is
                // true.
                if (count > 0 & refresh)
                {
                    ((PlatformCore.Navigation.Navigation.NavigationStack[count - 1].BindingContext as PlatformBaseViewModel) as PlatformBaseViewModel).PopTo(parameter);
                }

                // Release the guard so the next navigation can run.
                this._isNavigating = false;
            }
            catch (Exception ex)
            {
                // The exception is swallowed; resetting the guard keeps later navigation from
                // being blocked for good.
                this._isNavigating = false;
            }
        }

        /// <summary>
        /// Pops the with level asynchronous.
        /// </summary>
        /// <param name="level">The level.</param>
        /// <param name="refresh">if set to <c>true</c> [refresh].</param>
        /// <param name="parameter">The parameter.</param>
        public virtual Task PopWithLevelAsync(int level, bool refresh = false, object parameter = null, bool animation = true)
        {
            // Removes level-1 pages just below the top, and PopAsync then removes the top. For
            // example, level 3 on [A,B,C,D] removes C (index count-2), then B, leaving [A,D]; the
            // pop then shows A. A level of 1 or less skips the loop and acts as a plain pop.
            for (int i = level - 1; i > 0; i--)
            {
                var count = PlatformCore.Navigation.Navigation.NavigationStack.Count;
                // Trimming stops when only the root and the top page remain, so a level larger
                // than the stack allows never removes the root.
                if (count > 2)
                {
                    PlatformCore.Navigation.Navigation.RemovePage(
                            PlatformCore.Navigation.Navigation.NavigationStack[count - 2]);
                }
            }

            // This pop is subject to the _isNavigating guard while the removals above are not. If
            // a navigation is running, the pages below are already gone but the top page stays.
            return this.PopAsync(refresh, parameter, animation);
        }

        /// <summary>
        /// Pushes the asynchronous.
        /// </summary>
        /// <param name="page">The page.</param>
        /// <param name="parameter">The parameter.</param>
        public virtual async Task PushAsync(Page page, object parameter = null)
        {
            // Ignored while another navigation is running.
            if (this._isNavigating)
            {
                return;
            }

            try
            {
                this._isNavigating = true;
                // Animated push; the view model is notified only after the page is on the stack.
                await PlatformCore.Navigation.PushAsync(page, true);

                (page.BindingContext as PlatformBaseViewModel)?.NavigatedTo(parameter);
                // Keeps the guard set for another 100 ms after the push finishes, so calls
                // arriving in that window are dropped.
                await Task.Delay(100);
                this._isNavigating = false;
            }
            catch (Exception ex)
            {
                // Swallow the failure but release the guard.
                this._isNavigating = false;
            }
        }

        /// <summary>
        /// Clears the navigation and insert page.
        /// </summary>
        /// <param name="page">The page.</param>
        /// <param name="parameter">The parameter.</param>
        /// <param name="isAnimated">if set to <c>true</c> [is animated].</param>
        public virtual async Task ClearNavigationAndInsertPage(Page page, object parameter = null, bool isAnimated = true)
        {
            if (this._isNavigating)
            {
                return;
            }

            try
            {
                // Block other navigation while the stack is rebuilt.
                this._isNavigating = true;
                // With a non-empty stack, the new page is slotted in under the current root and
                // everything above it is popped, so it becomes the only page. For example, [A,B,C]
                // becomes [P,A,B,C] after the insert and [P] after the pop to root.
                if (PlatformCore.Navigation.Navigation.NavigationStack.Count > 0)
                {
                    PlatformCore.Navigation.Navigation.InsertPageBefore(
                        page, PlatformCore.Navigation.Navigation.NavigationStack[0]);
                    // NavigatedTo follows the pop, so the view model sees the final stack. A
                    // binding context that is not a PlatformBaseViewModel throws there and ends in
                    // the catch.
                    await PlatformCore.Navigation.PopToRootAsync(isAnimated);
                    (page.BindingContext as PlatformBaseViewModel).NavigatedTo(parameter);
                }
                else
                {
                    // The guard must be cleared first, or PushAsync would see it set and return
                    // without pushing.
                    this._isNavigating = false;
                    await this.PushAsync(page, parameter);
                }

                // Release the guard after the rebuild or the fallback push.
                this._isNavigating = false;
            }
            catch (Exception ex)
            {
                // Swallow the failure but release the guard.
                this._isNavigating = false;
            }
        }

        /// <summary>
        /// Pops to root asynchronous.
        /// </summary>
        /// <param name="animate">if set to <c>true</c> [animate].</param>
        public virtual async Task PopToRootAsync(bool animate = true)
        {
            if (this._isNavigating)
            {
                return;
            }

            try
            {
                // Block other navigation during the pop.
                this._isNavigating = true;
                // Pop to the root, then tell the root's view model it was returned to, with a null
                // parameter.
                await PlatformCore.Navigation.PopToRootAsync(animate);
                // Check for an empty stack before reading index 0.
                if (PlatformCore.Navigation.Navigation.NavigationStack.Count > 0)
                {
                    (
                        PlatformCore.Navigation.Navigation.NavigationStack[0].BindingContext as PlatformBaseViewModel).PopTo(null);
                }

                // Release the guard once the root has been notified.
                this._isNavigating = false;
            }
            catch (Exception ex)
            {
                // Swallow the failure but release the guard.
                this._isNavigating = false;
            }
        }

        /// <summary>
        /// Removes the page just below the top one, without animation. This does not check the
        /// _isNavigating guard.
        /// </summary>
        public virtual void RemovePreviousPage()
        {
            // Needs at least two pages: the top stays and the one at index count-2 goes, so
            // [A,B,C] becomes [A,C].
            var count = PlatformCore.Navigation.Navigation.NavigationStack.Count;
            if (count > 1)
            {
                Page toRemoveNavigationPage = PlatformCore.Navigation.Navigation.NavigationStack[count - 2];
                PlatformCore.Navigation.Navigation.RemovePage(toRemoveNavigationPage);
            }
        }
    }
}
