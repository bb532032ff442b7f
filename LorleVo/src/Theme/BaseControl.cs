/*
 * Holds the single palette that controls look up by ThemeColorName and parse with Color.FromHex.
 */
using System.Collections.Generic;
using LorleVo.Enums;

namespace LorleVo.Theme
{
    /// <summary>
    /// The theme every control reads its colours from, as "#RRGGBB" strings keyed by colour name.
    /// Filled when the type is first used, so static BindableProperty defaults can read it.
    /// </summary>
    public static class BaseControl
    {
        /// <summary>
        /// The property is get-only, but the dictionary itself can be changed. Replacing an entry
        /// affects only code that reads it later, such as a later ListItemsView.Draw or
        /// CardComponent.ApplyType; controls already built keep their colours. Looking up a name
        /// that has no entry throws KeyNotFoundException. Every value is a six-digit hex string,
        /// for example "#BDBDBD" for DividerColor. Several names share a value: ButtonColor and
        /// ChipHighlightColor both equal PrimaryColor, and ToggleableActiveColor equals
        /// AccentColor, so changing one of these does not change the others.
        /// </summary>
        public static Dictionary<ThemeColorName, string> BaseTheme { get; } = new Dictionary<ThemeColorName, string>
        {
            { ThemeColorName.PrimaryColor, "#2196F3" },
            { ThemeColorName.PrimaryColorLight, "#BBDEFB" },
            { ThemeColorName.PrimaryColorDark, "#1976D2" },
            { ThemeColorName.PrimaryColorBrightness, "#FFFFFF" },
            { ThemeColorName.AccentColor, "#FF4081" },
            { ThemeColorName.AccentColorBrightness, "#FFFFFF" },
            { ThemeColorName.BackgroundColor, "#FAFAFA" },
            { ThemeColorName.BackgroundColorBrightness, "#000000" },
            { ThemeColorName.CardColor, "#FFFFFF" },
            { ThemeColorName.CardColorBrightness, "#000000" },
            { ThemeColorName.BottomAppBarColor, "#FFFFFF" },
            { ThemeColorName.BottomAppBarColorBrightness, "#000000" },
            { ThemeColorName.ButtonColor, "#2196F3" },
            { ThemeColorName.ButtonColorBrightness, "#FFFFFF" },
            { ThemeColorName.DividerColor, "#BDBDBD" },
            { ThemeColorName.DisabledColor, "#9E9E9E" },
            { ThemeColorName.HintColor, "#757575" },
            { ThemeColorName.DialogBackgroundColor, "#FFFFFF" },
            { ThemeColorName.ErrorColor, "#D32F2F" },
            { ThemeColorName.ErrorColorBrightness, "#FFFFFF" },
            { ThemeColorName.WarningColor, "#FFA000" },
            { ThemeColorName.WarningColorBrightness, "#000000" },
            { ThemeColorName.HighlightColor, "#FFEB3B" },
            { ThemeColorName.SuccessColor, "#388E3C" },
            { ThemeColorName.SuccessColorBrightness, "#FFFFFF" },
            { ThemeColorName.SplashColor, "#E0E0E0" },
            { ThemeColorName.ToggleableActiveColor, "#FF4081" },
            { ThemeColorName.ChipColor, "#E0E0E0" },
            { ThemeColorName.ChipOutlineColor, "#BDBDBD" },
            { ThemeColorName.ChipHighlightColor, "#2196F3" },
            { ThemeColorName.ChipTextColor, "#000000" },
            { ThemeColorName.ChipHighlightedTextColor, "#FFFFFF" },
            { ThemeColorName.SliderToolTipColor, "#616161" },
            { ThemeColorName.SliderToolTipTextColor, "#FFFFFF" },
        };
    }
}
