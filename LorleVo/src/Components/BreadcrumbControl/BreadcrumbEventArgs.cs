/*
 * Event data that holds the index passed in at construction; Index can still be set afterwards.
 */
using System;

namespace LorleVo.Components.BreadcrumbControl
{
    public class BreadcrumbEventArgs : EventArgs
    {
        public int Index { get; set; }
        
        public BreadcrumbEventArgs(int index)
        {
            Index = index;
        }
    }
}
