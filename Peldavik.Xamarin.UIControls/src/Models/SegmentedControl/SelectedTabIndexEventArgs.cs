using System;

namespace Peldavik.Xamarin.UIControls.Models.SegmentedControl
{
		/// <summary>
		/// Carries the index of the tab that became selected.
		/// </summary>
		public class SelectedTabIndexEventArgs : EventArgs
		{
        /// <summary>
        /// Selected tab index
        /// </summary>
        public int SelectedTabIndex { get; set; }
    }
}
