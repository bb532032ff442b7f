/*
 * Hands out colours from a list in rotation by row index, wrapping past the end.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Peldavik.Xamarin.Interface.UIControls;
using Xamarin.Forms;

namespace Peldavik.Xamarin.UIControls
{
    public sealed class PaletteCollection : List<Color>, IColorProvider
    {
        public Color GetColor(int rowIndex, object item)
        {
            var cellColor = default(Color);
            // An empty list yields default(Color). Otherwise the index wraps: with 3 colours, row
            // 5 gives element 2.
            if (this.Count > 0)
                cellColor = this.ElementAt(rowIndex % this.Count);
            return cellColor;
        }
    }
}
