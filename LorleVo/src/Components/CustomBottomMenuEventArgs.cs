/*
 * Event arguments that carry one bottom bar menu model, which handlers can read but not replace.
 */
using System;
using LorleVo.Models;

#nullable disable
namespace LorleVo.Components
{
    public class CustomBottomMenuEventArgs : EventArgs
    {
        public CustomBottomMenuEventArgs(BottomBarMenuModel value)
        {
            Value = value;
        }

        public BottomBarMenuModel Value { get; private set; }
    }
}
