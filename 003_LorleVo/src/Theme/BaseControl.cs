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
        public static Dictionary<RaltaVo, string> BaseTheme { get; } = new Dictionary<RaltaVo, string>
        {
            { RaltaVo.PrimaryColor, "#2196F3" },
            { RaltaVo.PrimaryColorLight, "#BBDEFB" },
            { RaltaVo.PrimaryColorDark, "#1976D2" },
            { RaltaVo.PrimaryColorBrightness, "#FFFFFF" },
            { RaltaVo.AccentColor, "#FF4081" },
            { RaltaVo.AccentColorBrightness, "#FFFFFF" },
            { RaltaVo.BackgroundColor, "#FAFAFA" },
            { RaltaVo.BackgroundColorBrightness, "#000000" },
            { RaltaVo.CardColor, "#FFFFFF" },
            { RaltaVo.CardColorBrightness, "#000000" },
            { RaltaVo.BottomAppBarColor, "#FFFFFF" },
            { RaltaVo.BottomAppBarColorBrightness, "#000000" },
            { RaltaVo.ButtonColor, "#2196F3" },
            { RaltaVo.ButtonColorBrightness, "#FFFFFF" },
            { RaltaVo.DividerColor, "#BDBDBD" },
            { RaltaVo.DisabledColor, "#9E9E9E" },
            { RaltaVo.HintColor, "#757575" },
            { RaltaVo.DialogBackgroundColor, "#FFFFFF" },
            { RaltaVo.ErrorColor, "#D32F2F" },
            { RaltaVo.ErrorColorBrightness, "#FFFFFF" },
            { RaltaVo.WarningColor, "#FFA000" },
            { RaltaVo.WarningColorBrightness, "#000000" },
            { RaltaVo.HighlightColor, "#FFEB3B" },
            { RaltaVo.SuccessColor, "#388E3C" },
            { RaltaVo.SuccessColorBrightness, "#FFFFFF" },
            { RaltaVo.SplashColor, "#E0E0E0" },
            { RaltaVo.ToggleableActiveColor, "#FF4081" },
            { RaltaVo.ChipColor, "#E0E0E0" },
            { RaltaVo.ChipOutlineColor, "#BDBDBD" },
            { RaltaVo.ChipHighlightColor, "#2196F3" },
            { RaltaVo.ChipTextColor, "#000000" },
            { RaltaVo.ChipHighlightedTextColor, "#FFFFFF" },
            { RaltaVo.SliderToolTipColor, "#616161" },
            { RaltaVo.SliderToolTipTextColor, "#FFFFFF" },
        };
    }
}
