/*
 * Holds one app bar action: an ID, an icon image and text; the two-argument constructor leaves
 * ActionText null.
 */
using Xamarin.Forms;

namespace LorleVo.Components.AppBarControl
{
	public class AppBarActionItem
	{
		public string ID { get; set; }
		public ImageSource IconSource { get; set; }
		public string ActionText { get; set; }

		public AppBarActionItem()
		{
		}

		public AppBarActionItem(string id, ImageSource iconSource)
		{
			ID = id;
			IconSource = iconSource;
		}
	}
}
