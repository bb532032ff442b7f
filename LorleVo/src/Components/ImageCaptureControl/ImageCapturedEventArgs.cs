using System;
using LorleVo.Models;

namespace LorleVo.Components.ImageCaptureControl
{
    /// <summary>
    /// Event data raised when a capture control has just taken an image. The image is fixed at
    /// construction and cannot be replaced afterwards.
    /// </summary>
    public class ImageCapturedEventArgs : EventArgs
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ImageCapturedEventArgs"/> class.
        /// </summary>
        /// <param name="value">Value.</param>
        public ImageCapturedEventArgs(ImageData value)
        {
            Value = value;
        }

        /// <summary>
        /// Gets the value.
        /// </summary>
        public ImageData Value { get; private set; }
    }
}
