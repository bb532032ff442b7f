namespace Peldavik.Xamarin.UIControls.Enums
{
    /// <summary>
    /// Helps determine the selection mode for the SuggestionsList
    /// </summary>
    public enum SuggestionMode
    {
        /// <summary>
        /// Single selection mode 
        /// </summary>
        Single,

        /// <summary>
        /// Multi Selection mode
        /// </summary>
        Multiple
    }
}
