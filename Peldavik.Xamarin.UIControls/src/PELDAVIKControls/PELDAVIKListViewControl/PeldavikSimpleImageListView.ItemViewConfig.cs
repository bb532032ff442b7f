/*
 * Assigning a string to ItemViewConfig hands it, with this view, to MarkupHelper.BuildControlView.
 */
using Peldavik.Xamarin.UIControls.ContentViewBase;
using Peldavik.Xamarin.UIControls.Helpers;
using Peldavik.Xamarin.UIControls.Interfaces;
using System.Runtime.CompilerServices;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Peldavik.Xamarin.UIControls.PELDAVIKControls.PELDAVIKListViewControl
{
	public partial class PeldavikSimpleImageListView : BaseControlContentView
	{
		/// <summary>
		/// Write-only: the string isn't stored, and each assignment runs BuildControlView again
		/// with a new MarkupHelper.
		/// </summary>
		public string ItemViewConfig
		{
			set
			{
				new MarkupHelper().BuildControlView(this, value);
			}
		}
	}
}
