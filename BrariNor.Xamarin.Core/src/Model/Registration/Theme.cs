/*
 * Theme colors as received in the registration JSON. Every value, colors and brightness fields
 * alike, is a plain string with no parsing or validation here. A key missing from the JSON leaves
 * its property null, so consumers must supply fallbacks.
 */
using Newtonsoft.Json;

namespace BrariNor.Xamarin.Core.Model.Registration
{
    public class Theme
    {
        /// <summary>
        /// Each color below keeps the raw string from the JSON, so conversion to a platform color
        /// is left to the consumer.
        /// </summary>
        [JsonProperty("primaryColor")]
        public string PrimaryColor { get; set; }

        [JsonProperty("primaryColorLight")]
        public string PrimaryColorLight { get; set; }

        [JsonProperty("primaryColorDark")]
        public string PrimaryColorDark { get; set; }

        /// <summary>
        /// The brightness fields are strings too, paired with the color of the same prefix.
        /// </summary>
        [JsonProperty("primaryColorBrightness")]
        public string PrimaryColorBrightness { get; set; }

        [JsonProperty("accentColor")]
        public string AccentColor { get; set; }

        [JsonProperty("accentColorBrightness")]
        public string AccentColorBrightness { get; set; }

        [JsonProperty("backgroundColor")]
        public string BackgroundColor { get; set; }

        [JsonProperty("backgroundColorBrightness")]
        public string BackgroundColorBrightness { get; set; }

        [JsonProperty("cardColor")]
        public string CardColor { get; set; }

        [JsonProperty("cardColorBrightness")]
        public string CardColorBrightness { get; set; }

        [JsonProperty("bottomAppBarColor")]
        public string BottomAppBarColor { get; set; }

        [JsonProperty("bottomAppBarColorBrightness")]
        public string BottomAppBarColorBrightness { get; set; }

        [JsonProperty("buttonColor")]
        public string ButtonColor { get; set; }

        [JsonProperty("buttonColorBrightness")]
        public string ButtonColorBrightness { get; set; }

        /// <summary>
        /// The divider, disabled, hint and dialog-background colors have no brightness companion
        /// field.
        /// </summary>
        [JsonProperty("dividerColor")]
        public string DividerColor { get; set; }

        [JsonProperty("disabledColor")]
        public string DisabledColor { get; set; }

        [JsonProperty("hintColor")]
        public string HintColor { get; set; }

        [JsonProperty("dialogBackgroundColor")]
        public string DialogBackgroundColor { get; set; }

        /// <summary>
        /// ErrorColor and ErrorColorBrightness are a pair, like the warning and success fields that
        /// follow.
        /// </summary>
        [JsonProperty("errorColor")]
        public string ErrorColor { get; set; }

        [JsonProperty("errorColorBrightness")]
        public string ErrorColorBrightness { get; set; }

        [JsonProperty("warningColor")]
        public string WarningColor { get; set; }

        [JsonProperty("warningColorBrightness")]
        public string WarningColorBrightness { get; set; }

        [JsonProperty("successColor")]
        public string SuccessColor { get; set; }

        [JsonProperty("successColorBrightness")]
        public string SuccessColorBrightness { get; set; }
    }
}
