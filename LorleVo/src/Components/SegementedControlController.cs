/*
 * Holds one segment's numeric id, text and image source, and wraps a single segment in event
 * arguments passed to handlers.
 */
using System;

namespace LorleVo.Components
{
    public class SegmentItem
    {
        public int Id { get; set; }

        public string Text { get; set; }

        public string ImageSource { get; set; }
    }

    public class SegementedControlEventArgs : EventArgs
    {
        public SegementedControlEventArgs(SegmentItem segmentItem)
        {
            SegmentItem = segmentItem;
        }
        /// <summary>
        /// Set only by the constructor, so handlers cannot replace the segment.
        /// </summary>
        public SegmentItem SegmentItem { get; private set; }
    }
}
