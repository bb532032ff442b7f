using System;

namespace LorleVo.Components.PopupMenuButton
{
    /// <summary>
    /// Enum of menu item icon image types, types are PNG or SVG icons
    /// </summary>
    public enum IconType
    {
        /// <summary>
        /// PNG image type
        /// </summary>
        Png, // -> PNG image type

        /// <summary>
        /// SVG image type
        /// </summary>
        Svg // -> SVG image type
    }

}
