namespace LorleVo.Enums
{
	/// <summary>
	/// Enum of ByUiToast message length
	/// </summary>
	public enum ByUiToastLength
	{
		/// <summary>
		/// Display long message
		/// </summary>
		Long,

		/// <summary>
		/// Display short message
		/// </summary>
		Short
	}

	/// <summary>
	/// Enum of SnackToast location
	/// </summary>
	public enum ByUiSnackToastLocation
	{
		/// <summary>
		/// Display message at bottom
		/// </summary>
		Bottom, // -> Display snack toast message at bottom

		/// <summary>
		/// Display message at top
		/// </summary>
		Top // -> Display message at top
	}

	/// <summary>
	/// Enum of snack bar animation type
	/// </summary>
	public enum ByUiSnackBarAnimationType
	{
		/// <summary>
		/// Fade animation
		/// </summary>
		FadeInFadeOut, // -> Default

		/// <summary>
		/// SlideFromBottomToTop animation
		/// </summary>
		SlideFromBottomToTop,

		/// <summary>
		/// SlideFromBottomBackToBottom animation
		/// </summary>
		SlideFromBottomBackToBottom,

		/// <summary>
		/// SlideFromLeftToRight animation
		/// </summary>
		SlideFromLeftToRight,

		/// <summary>
		/// SlideFromRightToLeft animation
		/// </summary>
		SlideFromRightToLeft,

		/// <summary>
		/// Flip animation
		/// </summary>
		Flip
	}
	/// <summary>
	/// Badge types
	/// </summary>
	public enum BadgeType
	{
		/// <summary>
		/// Image badge displays a custom image
		/// </summary>
		Image,
		/// <summary>
		/// Regular badge displays text
		/// </summary>
		Text,
	}

	/// <summary>
	/// Badge image types
	/// </summary>
	public enum BadgeIconImageType
	{
		/// <summary>
		/// Badge displays Busy image
		/// </summary>
		Busy,
		/// <summary>
		/// Badge displays Available image
		/// </summary>
		Available,
		/// <summary>
		/// Badge displays Add image
		/// </summary>
		Add,
		/// <summary>
		/// Badge displays Custom image
		/// </summary>
		Custom
	}

	/// <summary>
	/// Badge positions
	/// </summary>
	public enum BadgePositionType
	{
		/// <summary>
		/// Badge displays at bottom right
		/// </summary>
		BottomRight,
		/// <summary>
		/// Badge displays at bottom left
		/// </summary>
		BottomLeft,
		/// <summary>
		/// Badge displays at top left
		/// </summary>
		TopLeft,
		/// <summary>
		/// Badge displays at top right
		/// </summary>
		TopRight
	}

	/// <summary>
	/// Enum of button's states to start and stop animation
	/// </summary>
	public enum ButtonPlayStopAnimation
	{
		/// <summary>
		/// State to start animation
		/// </summary>
		Play,

		/// <summary>
		/// State to stop animation
		/// </summary>
		Stop
	}

	/// <summary>
	/// Enum of Virtual list templates type
	/// </summary>
	public enum ListTemplateType
	{
		/// <summary>
		/// Name a custom xaml you want it to show.
		/// </summary>
		Custom,

		/// <summary>
		/// Material design list template type.
		/// </summary>
		Material,

		/// <summary>
		/// Plain card list template type.
		/// </summary>
		Card,

		/// <summary>
		/// Business card list template type.
		/// </summary>
		BusinessCard
	}

	/// <summary>
	/// Enum of types of image shapes
	/// </summary>
	public enum ImageShape
	{
		/// <summary>
		/// Display default image
		/// </summary>
		Default,

		/// <summary>
		/// Display curved corner image
		/// </summary>
		Curved,

		/// <summary>
		/// Display circle corner image
		/// </summary>
		Circle
	}

	/// <summary>
	/// Enum of types of cards
	/// </summary>
	public enum CardType
	{
		/// <summary>
		/// These members have no explicit values, so Elevated is 0, Outlined is 1 and Regular is 2;
		/// reordering them changes stored or bound numeric values.
		/// </summary>
		Elevated,
		Outlined,
		Regular
	}

	/// <summary>
	/// Enum of types of card shapes
	/// </summary>
	public enum CardShape
	{
		/// <summary>
		/// Rectangle is 0 and the default value of an unset CardShape field.
		/// </summary>
		Rectangle,

		Curved
	}

	/// <summary>
	/// Bar chart types
	/// </summary>
	public enum ChartType
	{
		/// <summary>
		/// Bar chart
		/// </summary>
		Bar,

		/// <summary>
		/// Donut chart
		/// </summary>
		Donut,

		/// <summary>
		/// Pie chart
		/// </summary>
		Pie,

		/// <summary>
		/// Line chart
		/// </summary>
		Line,

		/// <summary>
		/// PointChart
		/// </summary>
		Point,

		/// <summary>
		/// Radial gauge chart
		/// </summary>
		RadialGauge
	}

	/// <summary>
	/// Enum of custom keyboard types
	/// </summary>
	public enum KeyboardType
	{
		/// <summary>
		/// Default keyboard with default layout
		/// </summary>
		Default,

		/// <summary>
		/// Keyboard with text layout
		/// </summary>
		Text,

		/// <summary>
		/// Keyboard with number layout
		/// </summary>
		Number,

		/// <summary>
		/// Keyboard with phone number layout
		/// </summary>
		Phone,

		/// <summary>
		/// Keyboard with Email layout
		/// </summary>
		Email,

		/// <summary>
		/// Keyboard with URL layout
		/// </summary>
		Url,

		/// <summary>
		/// Keyboard with chat layout
		/// </summary>
		Chat,

		/// <summary>
		/// Keyboard with password layout
		/// </summary>
		VisiblePassword
	}

	/// <summary>
	/// Indicates type of title will be displayed either Title or URI(Web Address) or Html format
	/// </summary>
	public enum TextType
	{
		/// <summary>
		/// Text type
		/// </summary>
		Text, // -> Display normal label

		/// <summary>
		/// Html type
		/// </summary>
		Html, // -> Display html label

		/// <summary>
		/// Html links type
		/// </summary>
		HtmlLinks // -> Display html links lable
	}

	/// <summary>
	/// Indicates the label position, if label should be displayed before or after the title
	/// </summary>
	public enum LabelPosition
	{
		/// <summary>
		/// Label position displays at leading
		/// </summary>
		Leading,
		/// <summary>
		/// Label position displays at trailing
		/// </summary>
		Trailing
	}

	/// <summary>
	/// Indicates the text will be clipped or ellipsed
	/// </summary>
	public enum TextOverflow
	{

		/// <summary>
		/// The default value, inherits the value from the parent
		/// </summary>
		None,

		/// <summary>
		/// Forces the text to be clipped and hides the remaining text that is outside the clipping area
		/// </summary>
		Clip,

		/// <summary>
		/// Forces the text to ellipse when cut off by the parent container
		/// </summary>
		Ellipse

	}

	/// <summary>
	/// Enum of types of image that comes from
	/// </summary>
	public enum ImageSourceType
	{
		/// <summary>
		/// Image from resource file
		/// </summary>
		Resource,

		/// <summary>
		/// Image from URL
		/// </summary>
		Url,

		/// <summary>
		/// Image file as stream
		/// </summary>
		Stream
	}

	/// <summary>
	/// Enum of types of image shapes
	/// </summary>
	public enum ListItemImageType
	{
		/// <summary>
		/// Display avatar image
		/// </summary>
		AvatarImage,

		/// <summary>
		/// Display square image
		/// </summary>
		SquareImage,

		/// <summary>
		/// Display rectangle image
		/// </summary>
		RectangleImage
	}

	/// <summary>
	/// Enum of types of button shapes
	/// </summary>
	public enum ButtonShape
	{
		/// <summary>
		/// Display rectangle button
		/// </summary>
		Rectangle,

		/// <summary>
		/// Display rounded rectangle button
		/// </summary>
		RoundedRectangle,

		/// <summary>
		/// Display stadium shape button
		/// </summary>
		Stadium,

		/// <summary>
		/// Display super ellipse shape button
		/// </summary>
		SuperEllipse,

		/// <summary>
		/// Display circle shape button
		/// </summary>
		Circle
	}

	/// <summary>
	/// Enum of types of buttons
	/// </summary>
	public enum ButtonType
	{
		/// <summary>
		/// Button type is text
		/// </summary>
		Text,

		/// <summary>
		/// Button type is outline type
		/// </summary>
		Outline,

		/// <summary>
		/// Button type is filled type
		/// </summary>
		Filled
	}

	/// <summary>
	/// Enum of theme color names
	/// </summary>
	public enum ThemeColorName
	{
		// -------------------------------------------------------------
		// Primary color names

		/// <summary>
		/// Primary color
		/// </summary>
		PrimaryColor,

		/// <summary>
		/// Primary color light
		/// </summary>
		PrimaryColorLight,

		/// <summary>
		/// Primary color dark
		/// </summary>
		PrimaryColorDark,


		/// <summary>
		/// Primary color brightness
		/// </summary>
		PrimaryColorBrightness,

		// -------------------------------------------------------------
		// Accent color names

		/// <summary>
		/// Accent color
		/// </summary>
		AccentColor,
		/// <summary>
		/// Accent color brightness
		/// </summary>
		AccentColorBrightness,

		// -------------------------------------------------------------
		// BackgroundColor color name

		/// <summary>
		/// Background color
		/// </summary>
		BackgroundColor,
		/// <summary>
		/// Background color brightness
		/// </summary>
		BackgroundColorBrightness,

		// -------------------------------------------------------------
		// CardColor color name

		/// <summary>
		/// Card color
		/// </summary>
		CardColor,
		/// <summary>
		/// Card color brightness
		/// </summary>
		CardColorBrightness,

		// -------------------------------------------------------------
		// Bottom app bar color name
		/// <summary>
		/// Bottom app bar color
		/// </summary>
		BottomAppBarColor,
		/// <summary>
		/// Bottom app bar color brightness
		/// </summary>
		BottomAppBarColorBrightness,

		// -------------------------------------------------------------
		// Button color name
		/// <summary>
		/// Button color
		/// </summary>
		ButtonColor,
		/// <summary>
		/// Button color brightness
		/// </summary>
		ButtonColorBrightness,

		// -------------------------------------------------------------
		// Colors without any brightness value

		/// <summary>
		/// Divider color
		/// </summary>
		DividerColor,
		/// <summary>
		/// Disabled color
		/// </summary>
		DisabledColor,
		/// <summary>
		/// Hint color
		/// </summary>
		HintColor,
		/// <summary>
		/// Dialog background color
		/// </summary>
		DialogBackgroundColor,

		// -------------------------------------------------------------
		// Error color name
		/// <summary>
		/// Error color
		/// </summary>
		ErrorColor,
		/// <summary>
		/// Error color brightness
		/// </summary>
		ErrorColorBrightness,

		// -------------------------------------------------------------
		// Warning color name

		/// <summary>
		/// Warning color
		/// </summary>
		WarningColor,
		/// <summary>
		/// Warning color brightness
		/// </summary>
		WarningColorBrightness,

		// -------------------------------------------------------------
		// HighlightColor color name

		/// <summary>
		/// HighlightColor color
		/// </summary>
		HighlightColor,

		// -------------------------------------------------------------
		// Success color name

		/// <summary>
		/// Success color
		/// </summary>
		SuccessColor,
		/// <summary>
		/// Success color brightness
		/// </summary>
		SuccessColorBrightness,

		// -------------------------------------------------------------
		// Miscellaneous color names

		/// <summary>
		/// Splash color
		/// </summary>
		SplashColor,

		/// <summary>
		/// Toggleable@ activeColor color
		/// </summary>
		ToggleableActiveColor,

		// -------------------------------------------------------------
		// Chip color name
		/// <summary>
		/// Chip color
		/// </summary>
		ChipColor,
		/// <summary>
		/// Chip outline color
		/// </summary>
		ChipOutlineColor,
		/// <summary>
		/// Chip highlight color
		/// </summary>
		ChipHighlightColor,
		/// <summary>
		/// Chip text color
		/// </summary>
		ChipTextColor,
		/// <summary>
		/// Chip highlighted text color
		/// </summary>
		ChipHighlightedTextColor,
		/// <summary>
		/// SliderToolTipColor
		/// </summary>
		SliderToolTipColor,
		/// <summary>
		/// SliderToolTipTextColor
		/// </summary>
		SliderToolTipTextColor
	}

	/// <summary>
	/// Enum of layout options which the layout will suit to
	/// </summary>
	public enum FillOptions
	{
		/// <summary>
		/// Indicates to wrap content inside the layout
		/// </summary>
		WrapContent,

		/// <summary>
		/// Indicates to fill the layout with an parent content
		/// </summary>
		FillParent
	}

	/// <summary>
	/// Enum of time format types
	/// </summary>
	public enum TimeFormatType
	{
		/// <summary>
		/// Indicates the time format type is in 12 hours format
		/// </summary>
		Twelve,

		/// <summary>
		/// Indicates the time format type is in 24 hours format
		/// </summary>
		TwentyFour
	}

    /// <summary>
    /// Enum of segmented control display modes
    /// </summary>
    public enum SegmentedControlDiplayMode
    {
        /// <summary>
        /// display as buttons
        /// </summary>
        Button = 0,

        /// <summary>
        /// display as slider
        /// </summary>
        Slider = 1
    }

	/// <summary>
	/// indicates the position of the text in FAB either at left or right with Dots icon
	/// </summary>
	public enum Position
	{
		/// <summary>
		/// Position displays none in FAB layout
		/// </summary>
		None,
		/// <summary>
		/// Position displays text left side oh the icon
		/// </summary>
		Leading,
		/// <summary>
		/// Position displays text rigt side oh the icon
		/// </summary>
		Trailing
	}

	/// <summary>
	/// Enum of floating action button types
	/// </summary>
	public enum FloatingActionButtonTypeEnum
	{
		/// <summary>
		/// FAB type icon only
		/// </summary>
		Icon,

		/// <summary>
		/// FAB type text only
		/// </summary>
		Text,

		/// <summary>
		/// FAB type both icon and text
		/// </summary>
		Both
	}

	/// <summary>
	/// Enum of floating action button positions
	/// </summary>
	public enum FloatingActionButtonPositionEnum
	{
		/// <summary>
		/// Position in bottom right
		/// </summary>
		BottomRight,

		/// <summary>
		/// Position in bottom left
		/// </summary>
		BottomLeft,

		/// <summary>
		/// Position in top right
		/// </summary>
		TopRight,

		/// <summary>
		/// Position in top left
		/// </summary>
		TopLeft,

		/// <summary>
		/// Position in top center
		/// </summary>
		TopCenter,

		/// <summary>
		/// Position in center left
		/// </summary>
		CenterLeft,

		/// <summary>
		/// Position in center right
		/// </summary>
		CenterRight,

		/// <summary>
		/// Position in bottom center
		/// </summary>
		BottomCenter
	}

	/// <summary>
	/// Enum type of a textfield
	/// </summary>
	public enum TextFieldType
	{
		/// <summary>
		/// Indicates the type of the textfield should be an underline
		/// </summary>
		Underline,

		/// <summary>
		/// Indicates the type of the textfield should be a typical rounded edges around the text or the textfield
		/// </summary>
		Outline,
	}

	/// <summary>
	/// Enum of type of border in chip
	/// </summary>
	public enum ChipBorderType
	{
		/// <summary>
		/// Regular type
		/// </summary>
		Regular,
		/// <summary>
		/// Outlined is 1; Regular, as the first member, is the default for an unset field.
		/// </summary>
		Outlined
	}

	/// <summary>
	/// Enum of view orientations
	/// </summary>
	public enum ViewOrientation
	{
		/// <summary>
		/// Horizontal orientation
		/// </summary>
		Horizontal,

		/// <summary>
		/// Vertical orientation
		/// </summary>
		Vertical
	}
}
