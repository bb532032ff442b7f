namespace Peldavik.Xamarin.UIControls.Enums
{
    /// <summary>
    /// Helps determine the type of the Suggestion list
    /// </summary>
    public enum SuggestionType
    {
        /// <summary>
        /// Indicates the List type suggestion list
        /// </summary>
        List
    }
}
