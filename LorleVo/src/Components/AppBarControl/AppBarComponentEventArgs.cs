/*
 * Event data carrying one AppBarActionItem, fixed at construction because Value has a private
 * setter.
 */
using System;

namespace LorleVo.Components.AppBarControl
{
	public class AppBarComponentEventArgs : EventArgs
	{
		public AppBarActionItem Value { get; private set; }

		public AppBarComponentEventArgs(AppBarActionItem value)
		{
			Value = value;
		}
	}
}
