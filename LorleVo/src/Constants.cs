/*
 * Shared string constants: focus, toggle and switch state names, a keyboard-hiding key, an
 * exception message prefix, and a month/day/year date format pattern.
 */
namespace LorleVo
{
	public static class Constants
	{
		public const string IS_FOCUSED = "IsFocused";

		public const string EXCEPTION = "Exception occurs at : ";

		public const string TOGGLE_STATE_END = "End";

		public const string TOGGLE_STATE_CHANGING = "Changing";

		public const string SWITCH_ON = "SwitchOn";

		public const string SWITCH_OFF = "SwitchOff";

		public const string HIDE_KEYBOARD = "HideKeyboard";

		public const string DATEFORMAT_ENUS = "MM/dd/yyyy";
	}
}
