using System;

namespace LorleVo.Components.AutoCompleteTextFieldControl
{
    /// <summary>
    /// Enum of filter names to filter results
    /// </summary>
    public enum AutoCompleteFilterCriteria
    {

        /// <summary>
        /// Search names by prefix
        /// </summary>
        StartsWith, // -> searches for names that begin with the text query

        /// <summary>
        /// Search names if they include a string
        /// </summary>
        Contains // -> searches for names that include the text query

    }

    /// <summary>
    /// Enum to define fixed placement of the suggested query results, either above the search bar component or below it. The Auto option places it either above or below, depending on where the search bar component is positioned on the screen.
    /// </summary>
    public enum SuggestionsBoxPlacement
    {

        /// <summary>
        /// Places suggestion box at the top of the search bar 
        /// </summary>
        Top, // -> places suggestions box above the search bar

        /// <summary>
        /// Places suggestion box at the bottom of the search bar 
        /// </summary>
        Bottom, // -> places suggestions box below the search bar

        /// <summary>
        /// Automatically places the suggestion box at top or bottom, depending whether the search bar is situated in the bottommost or topmost 20% of the screen
        /// </summary>
        Auto // -> places suggestions box either above the search bar or below it, depending where the search bar is placed

    }

}
