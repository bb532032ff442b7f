namespace Peldavik.Xamarin.UIControls.Interfaces.EntryControl
{
    /// <summary>
    /// Helps to create custom Suggestion items 
    /// </summary>
    public interface ISuggestionsView
    {
        /// <summary>
        /// Value of Id
        /// </summary>
        string Id { get; set; }

        /// <summary>
        /// Value of Description
        /// </summary>
        string Description { get; set; }
    }
}
