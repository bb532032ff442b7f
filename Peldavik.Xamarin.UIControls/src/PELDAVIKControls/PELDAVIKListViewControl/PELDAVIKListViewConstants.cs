using Xamarin.Forms;

namespace Peldavik.Xamarin.UIControls.PELDAVIKControls.PELDAVIKListViewControl
{
    /// <summary>
    /// <para/> {m} ListViewCornerImageDefaultHeight: The default corner image height to be used.,
    /// <para/> {m} ListViewCornerImageDefaultWidth: The default corner image width to be used.,
    /// <para/> {m} ListViewCornerImageDefaultAspect: The default corner image aspect ratio to crop.,
    /// <para/> {m} ListViewCornerImageBackgroundColor: The default corner image background color.,
    /// <para/> {m} ListViewLineBreakMode: The default listview header title linebreak mode,
    /// <para/> {m} HeaderMaxLines: The default htmlwebviewtitle max lines to display before breaking,
    /// <para/> {m} HeaderTextColor: The default htmlwebview title text color to use,
    /// <para/> {m} HeaderFontSize: The default htmlwebview title fontsize to use,
    /// <para/> {m} ListViewHeaderFontAttribues: The default htmlwebview title font attribute to to use,
    /// <para/> {m} BackgroundColor: The default header background color,
    /// <para/> {m} DescriptionMaxLines: The default listview description max lines to display before breaking,
    /// <para/> {m} DescriptionTextColor: The default listview description text color to use,
    /// <para/> {m} DescriptionFontSize: The default listview description font size to use,
    /// <para/> {m} ListViewDescriptionFontAttribues: The default listview description text font attributes to use,
    /// </summary>
    /// <remarks>
    /// <para/> {c} This class contains the header - and description - related local properties
    /// </remarks>
    public static class PELDAVIKListViewConstants
    {
        /// <summary>
        /// HasUnevenRowsDefault: The default specifies whether or not the listview header has uneven rows,
        /// </summary>
        public static bool HasUnevenRowsDefault { get; set; } = true;

        /// <summary>
        /// ListViewCornerImageDefaultHeight: The default corner image height to be used,
        /// </summary>
        public static double ListViewCornerImageDefaultHeight { get; set; } = 45;

        /// <summary>
        /// ListViewCornerImageDefaultWidth: The default corner image width to be used,
        /// </summary>
        public static double ListViewCornerImageDefaultWidth { get; set; } = 45;

        /// <summary>
        /// ListViewCornerImageDefaultAspect: The default corner image aspect ratio to crop,
        /// </summary>
        public static Aspect ListViewCornerImageDefaultAspect { get; set; } = Aspect.AspectFit;

        /// <summary>
        /// ListViewCornerImageBackgroundColor: The default corner image background color,
        /// </summary>
        public static Color ListViewCornerImageBackgroundColor { get; set; } = Color.Transparent;

        /// <summary>
        /// ListViewLineBreakMode: The default listview header title linebreak mode
        /// </summary>
        public static LineBreakMode ListViewLineBreakMode { get; set; } = LineBreakMode.TailTruncation;
        /// <summary>
        /// HeaderMaxLines: The default htmlwebviewtitle max lines to display before breaking
        /// </summary>
        public static int HeaderMaxLines { get; set; } = 1;
        /// <summary>
        /// <para/>HeaderTextColor: The default htmlwebview title text color to use
        /// </summary>
        public static Color HeaderTextColor { get; set; } = Color.Black;

        /// <summary>
        /// HeaderFontSize: The default htmlwebview title fontsize to use
        /// </summary>
        public static int HeaderFontSize { get; set; } = 15;

        /// <summary>
        /// ListViewHeaderFontAttribues: The default htmlwebview title font attribute to to use
        /// </summary>
        public static FontAttributes ListViewHeaderFontAttribues { get; set; } = FontAttributes.Bold;

        /// <summary>
        /// BackgroundColor: The default header background color
        /// </summary>
        public static Color BackgroundColor { get; set; } = Color.Transparent;

        /// <summary>
        /// DescriptionMaxLines: The default listview description max lines to display before breaking
        /// </summary>
        public static int DescriptionMaxLines { get; set; } = 2;

        /// <summary>
        /// DescriptionTextColor: The default listview description text color to use
        /// </summary>
        public static Color DescriptionTextColor { get; set; } = Color.Black;

        /// <summary>
        /// DescriptionFontSize: The default listview description font size to use
        /// </summary>
        public static int DescriptionFontSize { get; set; } = 14;

        /// <summary>
        /// ListViewDescriptionFontAttribues: The default listview description text font attributes to use
        /// </summary>
        public static FontAttributes ListViewDescriptionFontAttribues { get; set; } = FontAttributes.None;
    }
}
