/*
 * Adds type-ahead suggestions to an entry: each text change filters AutoCompleteSuggestionsSource
 * by a case-insensitive substring match on Id or Description. It shows the matches in one reused
 * list view overlaid on an AbsoluteLayout ancestor, just below the control. Tapping a match closes
 * the list and writes its Id or Description back into the entry, either replacing the text or, in
 * Multiple mode, appending a "; "-terminated item. The IsSelectedFromList flag links the tap
 * handler and the text-changed handler, so that the entry write raised by a selection does not
 * reopen the list. Overridden property-change handling pushes styling, font size, focus and
 * automation ids down to the XAML parts.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Peldavik.Xamarin.UIControls.Behavior;
using Peldavik.Xamarin.UIControls.BaseControls;
using Peldavik.Xamarin.UIControls.Helpers;
using Peldavik.Xamarin.UIControls.Enums;
using Peldavik.Xamarin.UIControls.Interfaces.EntryControl;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using System.Runtime.CompilerServices;

namespace Peldavik.Xamarin.UIControls.EntryControls
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class PELDAVIKAutoCompleteControl : EntryContentViewBase
    {
        #region Bindable Properties

        /// <summary>
        /// Candidates for the list; UpdateSuggestions does nothing with a null source, and it
        /// re-filters the whole sequence on every text change.
        /// </summary>
        public IEnumerable<ISuggestionsView> AutoCompleteSuggestionsSource
        {
            get => (IEnumerable<ISuggestionsView>)GetValue(AutoCompleteSuggestionsSourceProperty);
            set => SetValue(AutoCompleteSuggestionsSourceProperty, value);
        }

        public string AutoCompleteResetImageSource
        {
            get => (string)GetValue(AutoCompleteResetImageSourceProperty);
            set => SetValue(AutoCompleteResetImageSourceProperty, value);
        }

        /// <summary>
        /// UpdateSuggestions builds the list only when this value's underlying number is 0; any
        /// other value shows no suggestions.
        /// </summary>
        public SuggestionType AutoCompleteSuggestionType
        {
            get => (SuggestionType)GetValue(AutoCompleteSuggestionTypeProperty);
            set => SetValue(AutoCompleteSuggestionTypeProperty, value);
        }

        /// <summary>
        /// Multiple makes the entry hold several ';'-separated picks, and only the text after the
        /// last ';' is searched; any other value searches and replaces the whole text.
        /// </summary>
        public SuggestionMode AutoCompleteSuggestionMode
        {
            get => (SuggestionMode)GetValue(AutoCompleteSuggestionModeProperty);
            set => SetValue(AutoCompleteSuggestionModeProperty, value);
        }

        /// <summary>
        /// Compared with the search text's length, which in Multiple mode is the trimmed part after
        /// the last ';'; with the default 3, "Lo" shows nothing and "Lon" filters.
        /// </summary>
        public int AutoCompleteMinimumSearchCharacters
        {
            get => (int)GetValue(AutoCompleteMinimumSearchCharactersProperty);
            set => SetValue(AutoCompleteMinimumSearchCharactersProperty, value);
        }

        public SeparatorVisibility AutoCompleteSuggestionsSeparatorVisibility
        {
            get => (SeparatorVisibility)GetValue(AutoCompleteSuggestionsSeparatorVisibilityProperty);
            set => SetValue(AutoCompleteSuggestionsSeparatorVisibilityProperty, value);
        }

        public Color AutoCompleteSuggestionsSeparatorColor
        {
            get => (Color)GetValue(AutoCompleteSuggestionsSeparatorColorProperty);
            set => SetValue(AutoCompleteSuggestionsSeparatorColorProperty, value);
        }

        public Color AutoCompleteSuggestionsBackgroundColor
        {
            get => (Color)GetValue(AutoCompleteSuggestionsBackgroundColorProperty);
            set => SetValue(AutoCompleteSuggestionsBackgroundColorProperty, value);
        }

        public Color AutoCompleteSuggestedItemBackgroundColor
        {
            get => (Color)GetValue(AutoCompleteSuggestedItemBackgroundColorProperty);
            set => SetValue(AutoCompleteSuggestedItemBackgroundColorProperty, value);
        }

        public Color AutoCompleteSuggestedItemPrimaryTextColor
        {
            get => (Color)GetValue(AutoCompleteSuggestedItemPrimaryTextColorProperty);
            set => SetValue(AutoCompleteSuggestedItemPrimaryTextColorProperty, value);
        }

        public Color AutoCompleteSuggestedItemSecondaryTextColor
        {
            get => (Color)GetValue(AutoCompleteSuggestedItemSecondaryTextColorProperty);
            set => SetValue(AutoCompleteSuggestedItemSecondaryTextColorProperty, value);
        }

        public double AutoCompleteSuggestedItemPrimaryFontSize
        {
            get => (double)GetValue(AutoCompleteSuggestedItemPrimaryFontSizeProperty);
            set => SetValue(AutoCompleteSuggestedItemPrimaryFontSizeProperty, value);
        }

        public double AutoCompleteSuggestedItemSecondaryFontSize
        {
            get => (double)GetValue(AutoCompleteSuggestedItemSecondaryFontSizeProperty);
            set => SetValue(AutoCompleteSuggestedItemSecondaryFontSizeProperty, value);
        }

        /// <summary>
        /// Copied to the list's HeightRequest each time the list is positioned, so a change shows
        /// the next time suggestions open.
        /// </summary>
        public double AutoCompleteSuggestionsHeightRequest
        {
            get => (double)GetValue(AutoCompleteSuggestionsHeightRequestProperty);
            set => SetValue(AutoCompleteSuggestionsHeightRequestProperty, value);
        }

        public static readonly BindableProperty AutoCompleteSuggestionsSourceProperty =
            BindableProperty.Create(nameof(AutoCompleteSuggestionsSource), typeof(IEnumerable<ISuggestionsView>), typeof(PELDAVIKAutoCompleteControl),
                null, BindingMode.OneWay, null, null, null, null, null);

        /// <summary>
        /// Points at the embedded Clear.svg resource in the assembly holding PELDAVIKEntryControl.
        /// The assembly name is URI-escaped so it can go in the query string.
        /// </summary>
        private static string defaultClearDataValue = $"resource://Peldavik.Xamarin.UIControls.Images.Clear.svg?assembly={Uri.EscapeUriString(typeof(PELDAVIKEntryControl).Assembly.FullName)}";

        /// <summary>
        /// The default comes from defaultClearDataValue, which is declared above; static
        /// initializers run in textual order, so moving it below this line would make the default
        /// null.
        /// </summary>
        public static readonly BindableProperty AutoCompleteResetImageSourceProperty =
            BindableProperty.Create(nameof(AutoCompleteResetImageSource), typeof(string), typeof(PELDAVIKAutoCompleteControl),
                defaultClearDataValue, BindingMode.TwoWay, null, null, null, null, null);

        public static readonly BindableProperty AutoCompleteSuggestionTypeProperty =
            BindableProperty.Create(nameof(AutoCompleteSuggestionType), typeof(SuggestionType), typeof(PELDAVIKAutoCompleteControl),
                SuggestionType.List, BindingMode.TwoWay, null, null, null, null, null);

        public static readonly BindableProperty AutoCompleteSuggestionModeProperty =
            BindableProperty.Create(nameof(AutoCompleteSuggestionMode), typeof(SuggestionMode), typeof(PELDAVIKAutoCompleteControl),
                SuggestionMode.Single, BindingMode.TwoWay, null, null, null, null, null);

        public static readonly BindableProperty AutoCompleteMinimumSearchCharactersProperty =
            BindableProperty.Create(nameof(AutoCompleteMinimumSearchCharacters), typeof(int), typeof(PELDAVIKAutoCompleteControl),
                3, BindingMode.TwoWay, null, null, null, null, null);

        public static readonly BindableProperty AutoCompleteSuggestionsSeparatorVisibilityProperty =
            BindableProperty.Create(nameof(AutoCompleteSuggestionsSeparatorVisibility), typeof(SeparatorVisibility), typeof(PELDAVIKAutoCompleteControl),
                SeparatorVisibility.Default, BindingMode.TwoWay, null, null, null, null, null);

        public static readonly BindableProperty AutoCompleteSuggestionsSeparatorColorProperty =
            BindableProperty.Create(nameof(AutoCompleteSuggestionsSeparatorColor), typeof(Color), typeof(PELDAVIKAutoCompleteControl),
                Color.LightGray, BindingMode.TwoWay, null, null, null, null, null);

        public static readonly BindableProperty AutoCompleteSuggestionsBackgroundColorProperty =
            BindableProperty.Create(nameof(AutoCompleteSuggestionsBackgroundColor), typeof(Color), typeof(PELDAVIKAutoCompleteControl),
                Color.Default, BindingMode.TwoWay, null, null, null, null, null);

        public static readonly BindableProperty AutoCompleteSuggestedItemBackgroundColorProperty =
            BindableProperty.Create(nameof(AutoCompleteSuggestedItemBackgroundColor), typeof(Color), typeof(PELDAVIKAutoCompleteControl),
                Color.Default, BindingMode.TwoWay, null, null, null, null, null);

        public static readonly BindableProperty AutoCompleteSuggestedItemPrimaryTextColorProperty =
            BindableProperty.Create(nameof(AutoCompleteSuggestedItemPrimaryTextColor), typeof(Color), typeof(PELDAVIKAutoCompleteControl),
                Color.Default, BindingMode.TwoWay, null, null, null, null, null);

        public static readonly BindableProperty AutoCompleteSuggestedItemSecondaryTextColorProperty =
            BindableProperty.Create(nameof(AutoCompleteSuggestedItemSecondaryTextColor), typeof(Color), typeof(PELDAVIKAutoCompleteControl),
                Color.Default, BindingMode.TwoWay, null, null, null, null, null);

        /// <summary>
        /// The primary and secondary item font sizes, like the item colors, are read by the item
        /// template only when a cell is created, so changes reach only cells built afterwards.
        /// </summary>
        public static readonly BindableProperty AutoCompleteSuggestedItemPrimaryFontSizeProperty =
            BindableProperty.Create(nameof(AutoCompleteSuggestedItemPrimaryFontSize), typeof(double), typeof(PELDAVIKAutoCompleteControl),
                (double)16, BindingMode.TwoWay, null, null, null, null, null);

        public static readonly BindableProperty AutoCompleteSuggestedItemSecondaryFontSizeProperty =
            BindableProperty.Create(nameof(AutoCompleteSuggestedItemSecondaryFontSize), typeof(double), typeof(PELDAVIKAutoCompleteControl),
                (double)12, BindingMode.TwoWay, null, null, null, null, null);

        public static readonly BindableProperty AutoCompleteSuggestionsHeightRequestProperty =
            BindableProperty.Create(nameof(AutoCompleteSuggestionsHeightRequest), typeof(double), typeof(PELDAVIKAutoCompleteControl),
                (double)120, BindingMode.TwoWay, null, null, null, null, null);
        #endregion

        #region Internal properties

        /// <summary>
        /// Stays true, so the font follows HeightRequest, until ControlEntryFontSize changes; after
        /// that it is never set back.
        /// </summary>
        private bool updateFontSize = true;
        /// <summary>
        /// Created once in SetSuggestionList and added to or removed from ContainerParent's
        /// children to show or hide it.
        /// </summary>
        private PELDAVIKListView SuggestionsList;
        /// <summary>
        /// Set just before a tap writes into the entry; the next UpdateSuggestions call only clears
        /// it instead of reopening the list.
        /// </summary>
        private bool IsSelectedFromList = false;
        /// <summary>
        /// Found lazily on the first text change and cached; suggestions appear only when it is an
        /// AbsoluteLayout.
        /// </summary>
        private Element ContainerParent;
        private ScreenCoordinatesHelper coordinatesHelper;

        #endregion

        #region Constructor
        public PELDAVIKAutoCompleteControl()
        {
            // Must run first: SetUpControl touches AutoCompleteEntry and ClearDataImage, which the
            // XAML creates.
            InitializeComponent();
            coordinatesHelper = new ScreenCoordinatesHelper();
            SetUpControl();
        }

        private void SetUpControl()
        {
            SetSuggestionList();
            SetFontSize();
        }

        /// <summary>
        /// Need to find the page on which control is added.
        /// </summary>
        /// <param name="sender"></param>
        private void GetParent(object sender)
        {
            // Walks up from the entry's parent and keeps the last ancestor before the first
            // ContentPage. For Entry → Grid → this control → StackLayout → AbsoluteLayout →
            // ContentPage the result is the AbsoluteLayout. If no ContentPage is found, the
            // entry's Grid is used. If the Grid's own parent is the page, nothing is assigned and
            // the search repeats on the next change.
            var tempParent = (Grid)((PELDAVIKEntry)sender).Parent;
            var tempParentWithType = ((PELDAVIKEntry)sender).Parent;
            var contentPage = (Navigation?.NavigationStack)?.LastOrDefault();
            Element tempReference = tempParent;
            while (!(tempParentWithType is null))
            {
                tempParentWithType = tempParentWithType.Parent;
                if (tempParentWithType is ContentPage)
                {
                    break;
                }
                else
                {
                    ContainerParent = tempParentWithType is null ? tempReference : tempParentWithType;
                }
            }
        }

        /// <summary>
        /// Event on selecting an item on suggestion list
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void SuggestionsList_ItemTapped(object sender, ItemTappedEventArgs e)
        {
            // The list is taken down before the entry is written, so the text changes below never
            // find it open.
            var selectedItem = (ISuggestionsView)e.Item;
            IsSelectedFromList = true;
            if (ContainerParent is AbsoluteLayout parent)
            {
                parent.Children.Remove(SuggestionsList);
            }
            if (this.AutoCompleteSuggestionMode == SuggestionMode.Multiple)
            {
                // With IsSelectedFromList already true, GetSearchText also cuts the entry back to
                // its last ';', or empties it, dropping the partial word before the pick is
                // appended.
                var searchText = GetSearchText(AutoCompleteEntry.Text);
                var textValue = GetSelectedText(searchText, selectedItem);

                // For "Paris; Lon" the text is first cut to "Paris;" and then becomes
                // "Paris;London; " when London is picked.
                this.AutoCompleteEntry.Text = this.AutoCompleteEntry.Text + textValue + "; ";
            }
            else
            {
                var textValue = GetSelectedText(AutoCompleteEntry.Text, selectedItem);
                this.AutoCompleteEntry.Text = textValue;
            }
            // Clearing the selection lets the same row be tapped again to raise ItemTapped.
            if (sender is ListView view)
                view.SelectedItem = null;
        }

        /// <summary>
        /// Prefers Id when it contains the search text, ignoring case, and otherwise falls back to
        /// Description; for search "lon", Id "LHR" and Description "London", the result is
        /// "London".
        /// </summary>
        private string GetSelectedText(string searchText, ISuggestionsView selection)
        {
            if (selection.Id.ToLower().Contains(searchText.ToLower()))
            {
                return selection.Id;
            }

            return selection.Description;
        }

        private string GetSearchText(string entryText)
        {
            string searchText;
            if (this.AutoCompleteSuggestionMode == SuggestionMode.Multiple)
            {
                // A ';' at index 0 fails the position > 0 test, so the whole text is treated as
                // one search term.
                var position = entryText.LastIndexOf(';');
                if (position > 0)
                {
                    searchText = entryText.Substring(position + 1);
                    // Only a selection trims the entry; while typing, this method just reads.
                    if (IsSelectedFromList)
                    {
                        this.AutoCompleteEntry.Text = this.AutoCompleteEntry.Text.Substring(0, position + 1);
                    }

                }
                else
                {
                    searchText = entryText;
                    if (IsSelectedFromList)
                    {
                        this.AutoCompleteEntry.Text = "";
                    }
                }
                // Trimming drops the space after "; ", so " Lon" searches as "Lon"; text ending in
                // "; " yields an empty search that is shorter than any positive minimum.
                searchText = searchText.Trim();
            }
            else
            {
                searchText = entryText;
            }

            return searchText;
        }

        private void ClearEntryTapped(object sender, EventArgs e)
        {
            // Setting the text raises TextChanged, and UpdateSuggestions then removes any open
            // list.
            this.AutoCompleteEntry.Text = "";
        }

        /// <summary>
        /// Event fired on text change
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void UpdateSuggestions(object sender, TextChangedEventArgs e)
        {
            // Only an AbsoluteLayout container can host the overlay; for any other container,
            // typing changes nothing here.
            if (ContainerParent == null)
                GetParent(sender);
            if (ContainerParent is AbsoluteLayout parent)
            {
                if (!IsSelectedFromList)
                {
                    // Any open list is removed first and rebuilt from the new text, so it never
                    // shows stale matches.
                    if (parent.Children.Contains(SuggestionsList))
                        parent.Children.Remove(SuggestionsList);
                    // Empty or whitespace-only input resets the entry to "", so spaces alone never
                    // stay in it.
                    if (!string.IsNullOrWhiteSpace(e.NewTextValue))
                    {
                        var SearchText = GetSearchText(e.NewTextValue);

                        if (SearchText.Length >= AutoCompleteMinimumSearchCharacters
                            && AutoCompleteSuggestionsSource != null && AutoCompleteSuggestionType == 0)
                        {
                            var suggestions = AutoCompleteSuggestionsSource
                                .Where(p => p.Id.ToLower().Contains(SearchText.ToLower())
                                 || p.Description.ToLower().Contains(SearchText.ToLower())).ToList();
                            // With no matches the list stays removed instead of showing empty.
                            if (suggestions.Count >= 1)
                            {
                                SuggestionsList.ItemsSource = suggestions;
                                SetListViewPosition(sender);
                                parent.Children.Add(SuggestionsList);
                            }
                        }
                    }
                    else
                    {
                        AutoCompleteEntry.Text = "";
                    }
                }
                else
                {
                    // This change came from a selection, so the flag is consumed and no list
                    // opens.
                    IsSelectedFromList = false;
                }
            }
        }

        /// <summary>
        /// Specify position of complete list in AbsoluteLayout
        /// </summary>
        /// <param name="sender"></param>
        private void SetListViewPosition(object sender)
        {
            // Assumes the entry sits in a Grid that is this control's direct child; the casts
            // throw for any other tree.
            var tappedEntry = (PELDAVIKEntry)sender;
            var parentGrid = (Grid)((PELDAVIKEntry)sender).Parent;
            var autoCompleteControl = (PELDAVIKAutoCompleteControl)parentGrid.Parent;

            coordinatesHelper = new ScreenCoordinatesHelper();
            // The two values returned for this control and ContainerParent are used as X and Y
            // offsets; for a control at (20, 100) and 50 high, the list goes to X 20, Y 150,
            // directly under it.
            var coordinates = coordinatesHelper.GetScreenCoordinates(autoCompleteControl, ContainerParent);

            SuggestionsList.HeightRequest = this.AutoCompleteSuggestionsHeightRequest;
            // The list is as wide as the whole control, so it lines up with the entry's edges.
            SuggestionsList.WidthRequest = autoCompleteControl.Width; ;
            SuggestionsList.TranslationX = coordinates.Item1;
            SuggestionsList.TranslationY = coordinates.Item2 + autoCompleteControl.Height;
        }

        protected override void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            base.OnPropertyChanged(propertyName);
            // Child AutomationIds are derived from the control's own id, so UI tests can reach
            // each part, for example "CityEntryGrid" and "CityPELDAVIKEntry".
            if (propertyName == "AutomationId" && !string.IsNullOrWhiteSpace(AutomationId))
            {
                this.EntryGrid.AutomationId = this.AutomationId + "EntryGrid";
                this.AutoCompleteEntry.AutomationId = this.AutomationId + "PELDAVIKEntry";
                this.ClearDataImage.AutomationId = this.AutomationId + "ClearDataImage";
            }

            // None hides the clear image; Start pins it left and any other value pins it right,
            // keeping the border width plus 10 as margin on that side. With BorderWidth 2, Start
            // gives Thickness(12, 0, 5, 0).
            if (propertyName == "ControlEntryImagePosition")
            {
                if (ControlEntryImagePosition == ElementPositionEnum.None)
                    ClearDataImage.IsVisible = false;
                else
                    ClearDataImage.IsVisible = true;

                ClearDataImage.HorizontalOptions = (ControlEntryImagePosition == ElementPositionEnum.Start) ? LayoutOptions.Start : LayoutOptions.End;
                ClearDataImage.Margin = (ControlEntryImagePosition == ElementPositionEnum.Start) ? new Thickness(AutoCompleteEntry.BorderWidth + 10, 0, 5, 0) : new Thickness(5, 0, AutoCompleteEntry.BorderWidth + 10, 0);
            }

            // The three list-style handlers below skip a null list, which happens when a property
            // changes before SetSuggestionList runs.
            if (propertyName == "AutoCompleteSuggestionsBackgroundColor")
            {
                if (SuggestionsList != null)
                {
                    SuggestionsList.BackgroundColor = AutoCompleteSuggestionsBackgroundColor;
                }
            }

            if (propertyName == "AutoCompleteSuggestionsSeparatorColor")
            {
                if (SuggestionsList != null)
                {
                    SuggestionsList.SeparatorColor = AutoCompleteSuggestionsSeparatorColor;
                }
            }

            if (propertyName == "AutoCompleteSuggestionsSeparatorVisibility")
            {
                if (SuggestionsList != null)
                {
                    SuggestionsList.SeparatorVisibility = AutoCompleteSuggestionsSeparatorVisibility;
                }
            }

            // Turning off automatic sizing first makes SetFontSize apply the explicit size, now
            // and on later HeightRequest changes.
            if (propertyName == "ControlEntryFontSize")
            {
                this.updateFontSize = false;
                this.SetFontSize();
            }
            if (propertyName == "HeightRequest")
            {
                this.SetFontSize();
            }
            if (propertyName == "ControlIsFocused" && this.ControlIsFocused)
            {
                // Focus is queued on the main thread so it runs after the current property change
                // finishes.
                Device.BeginInvokeOnMainThread(() =>
                {
                    this.AutoCompleteEntry.Focus();
                });
            }
        }

        /// <summary>
        /// Font size depending on height of control
        /// </summary>
        private void SetFontSize()
        {
            // Automatic sizing sets the font to 40% of HeightRequest, so a height of 50 gives 20.
            // A non-positive height, such as the unset value, leaves the font alone.
            if (this.updateFontSize)
            {
                if (this.HeightRequest > 0)
                    this.AutoCompleteEntry.FontSize = this.HeightRequest / 2.5;
            }
            else
            {
                this.AutoCompleteEntry.FontSize = this.ControlEntryFontSize;
            }
        }

        /// <summary>
        /// This methods creates the complete list object
        /// </summary>
        private void SetSuggestionList()
        {
            // Subscribed here, once in the constructor, so every text change goes through
            // UpdateSuggestions.
            AutoCompleteEntry.TextChanged += UpdateSuggestions;
            SuggestionsList = new PELDAVIKListView
            {
                HasUnevenRows = true,
                ItemTemplate = new DataTemplate(() =>
                {
                    // The lambda runs for each new cell and reads the current item properties,
                    // which is why later property changes affect only new cells.
                    return new AutoCompleteViewCell
                    {
                        SuggestionsListCellBackgroundColor = AutoCompleteSuggestedItemBackgroundColor,
                        SuggestionsListCellPrimaryTextColor = AutoCompleteSuggestedItemPrimaryTextColor,
                        SuggestionListPrimaryLabelFontSize = AutoCompleteSuggestedItemPrimaryFontSize,
                        SuggestionsListCellSecondaryTextColor = AutoCompleteSuggestedItemSecondaryTextColor,
                        SuggestionListSecondaryLabelFontSize = AutoCompleteSuggestedItemSecondaryFontSize,
                    };
                })
            };
            // The list and its tap handler live for the whole control; showing it again only swaps
            // ItemsSource.
            SuggestionsList.ItemTapped += SuggestionsList_ItemTapped;

            // Tapping the clear image empties the entry through ClearEntryTapped.
            var clearGesture = new TapGestureRecognizer();
            clearGesture.Tapped += ClearEntryTapped;
            ClearDataImage.GestureRecognizers.Add(clearGesture);
        }
        #endregion
    }
}
