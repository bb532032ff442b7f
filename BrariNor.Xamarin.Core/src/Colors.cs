/*
 * Holds the app's fixed color palette as static Xamarin.Forms colors, each parsed from a hex
 * string once when the class is first used. The setters are private and nothing here reassigns
 * them, so every value stays as initialized for the life of the process.
 */
using Xamarin.Forms;

namespace BrariNor.Xamarin.Core
{
    public static  class Colors
    {
        public static Color Primary { get; private set; } = Color.FromHex("#047ABC");
        public static Color PrimaryVariant { get; private set; } = Color.FromHex("#3395C7");
        /// <summary>
        /// Secondary and SecondaryVariant repeat the hex values of the Primary pair, and the On
        /// colors share two values between them, so changing one role's value does not change any
        /// of the others.
        /// </summary>
        public static Color Secondary { get; private set; } = Color.FromHex("#047ABC");
        public static Color SecondaryVariant { get; private set; } = Color.FromHex("#3395C7");
        public static Color Background { get; private set; } = Color.FromHex("#F0F2FA");
        public static Color Surface { get; private set; } = Color.FromHex("#FFFFFF");
        public static Color Error { get; private set; } = Color.FromHex("#EF4242");
        public static Color Badge { get; private set; } = Color.FromHex("#F56C08");
        public static Color OnPrimary { get; private set; } = Color.FromHex("#FFFFFF");
        public static Color OnSecondary { get; private set; } = Color.FromHex("#FFFFFF");
        public static Color OnBackground { get; private set; } = Color.FromHex("#3F4756");
        public static Color OnSurface { get; private set; } = Color.FromHex("#3F4756");
        public static Color OnSurfaceVaraint { get; private set; } = Color.FromHex("#3F4756");
        public static Color OnBackgroundVaraint { get; private set; } = Color.FromHex("#3F4756");
        public static Color OnError { get; private set; } = Color.FromHex("#FFFFFF");
        public static Color OnBadge { get; private set; } = Color.FromHex("#FFFFFF");
    }
}
