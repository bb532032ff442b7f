/*
 * Implements a search entry with an autocomplete dropdown. Text changes, entry focus and taps on
 * the search image all lead to SetSuggestionsSource. When the text is blank it shows
 * SearchRecentSuggestionsSource. Otherwise it filters SearchSuggestionsSource with a
 * case-insensitive substring match on Id or Description. A single list view is inserted into a
 * container found by walking up the visual tree, and it is drawn only when that container is an
 * AbsoluteLayout, positioned just below the control. Tapping a suggestion removes the list, writes
 * the chosen Id or Description into the entry, and sets a one-shot flag so the resulting text
 * change does not reopen the list.
 */
using Peldavik.Xamarin.UIControls.Behavior;
using Peldavik.Xamarin.UIControls.BaseControls;
using Peldavik.Xamarin.UIControls.Enums;
using Peldavik.Xamarin.UIControls.Helpers;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Peldavik.Xamarin.UIControls.Interfaces.EntryControl;

namespace Peldavik.Xamarin.UIControls.EntryControls
{
    /// <summary>
    /// J D A search control. Extends <see cref="Peldavik.Xamarin.UIControls.EntryControls.EntryContentViewBase"/>
    /// </summary>
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class PELDAVIKSearchControl : EntryContentViewBase
    {

        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="T:Peldavik.Xamarin.UIControls.EntryControls.PELDAVIKSearchControl"/> class.
        /// </summary>
        public PELDAVIKSearchControl()
        {
            // InitializeComponent must run before SetControl, because SetSuggestionList subscribes
            // to SearchEntry and SearchDataImage, which only exist once the XAML is loaded.
            InitializeComponent();
            SetControl();
        }

        #endregion

        #region Private Fields
        /// <summary>
        /// Single dropdown instance, created once by SetSuggestionList and then added to and
        /// removed from ContainerParent's children as results change. It is null until that first
        /// call.
        /// </summary>
        private PELDAVIKListView SuggestionsList;
        /// <summary>
        /// One-shot flag set by an item tap. The next SetSuggestionsSource call, whichever event
        /// triggers it, skips its work and resets the flag.
        /// </summary>
        private bool IsSelectedFromList = false;
        /// <summary>
        /// True while the entry font size is derived from HeightRequest. It turns false permanently
        /// the first time ControlEntryFontSize changes.
        /// </summary>
        private bool updateFontSize = true;
        /// <summary>
        /// Layout that hosts the dropdown. It is resolved lazily by GetParent on the first
        /// SetSuggestionsSource call and reused afterwards, as long as it is not null.
        /// </summary>
        private Element ContainerParent;
        /// <summary>
        /// Set by a tap on the search image so that the minimum-character check is bypassed. It is
        /// cleared once a search passes that check.
        /// </summary>
        private bool IsSearchTapped;
        private ScreenCoordinatesHelper coordinatesHelper;
        #endregion

        #region Constructor-Methods

        /// <summary>
        /// Sets the control.
        /// </summary>
        private void SetControl()
        {
            // The helper is created first, then the list and its handlers, then the initial font
            // size from HeightRequest.
            coordinatesHelper = new ScreenCoordinatesHelper();
            SetSuggestionList();
            SetFontSize();
        }

        /// <summary>
        /// Gets the parent.
        /// </summary>
        private void GetParent(object sender)
        {
            // Casting to Grid throws InvalidCastException when the sender's parent is not a Grid.
            // That Grid is the fallback container if the walk never meets a ContentPage.
            Element currentParent = (Grid)((Element)sender).Parent;
            Element result = ((Element)sender).Parent;
            var navigationStack = Navigation.NavigationStack.LastOrDefault();
            // Walks up one level per pass, recording each ancestor until the next one is a
            // ContentPage. For Entry → Grid → control → AbsoluteLayout → ContentPage,
            // ContainerParent ends as the AbsoluteLayout. If the Grid's parent is the page itself,
            // nothing is recorded, and the next call tries again.
            while (result != null)
            {
                result = result.Parent;
                if (result is ContentPage)
                {
                    break;
                }
                // When the walk runs off the top of the tree (result becomes null), the sender's
                // Grid is used instead.
                ContainerParent = result == null ? currentParent : result;
            }
        }

        /// <summary>
        /// Handles Suggestions List item tapped event
        /// </summary>
        private void SuggestionsList_ItemTapped(object sender, ItemTappedEventArgs e)
        {
            // Every tapped item must implement ISuggestionsView, or this cast throws
            // InvalidCastException.
            ISuggestionsView suggestionsListModel = (ISuggestionsView)e.Item;
            // The flag must be set before Text is assigned. That assignment raises TextChanged,
            // and the flag stops the resulting SetSuggestionsSource call from reopening the list.
            IsSelectedFromList = true;
            if (ContainerParent is AbsoluteLayout)
            {
                ((AbsoluteLayout)ContainerParent).Children.Remove(SuggestionsList);
            }
            // Chooses Id or Description by comparing the selection with the text typed so far (see
            // GetSelectedText).
            string SelectedText = GetSelectedText(SearchEntry.Text, suggestionsListModel);
            SearchEntry.Text = SelectedText;
            var list = sender as ListView;
            if(list != null)
            {
                // Clearing SelectedItem removes the selection highlight, so the row is not left
                // marked the next time the list is shown.
                list.SelectedItem = null;
            }
            
        }

        #endregion

        #region Public Properties

        /// <summary>
        /// Property for binding search selected item command
        /// </summary>
        public static readonly BindableProperty SearchSelectedItemCommandProperty =
            BindableProperty.Create(propertyName: nameof(SearchSelectedItemCommand), returnType: typeof(ICommand), declaringType: typeof(PELDAVIKSearchControl), defaultValue: default(ICommand), defaultBindingMode: BindingMode.OneWay);

        /// <summary>
        /// Gets or sets the search selected item command.
        /// </summary>
        public ICommand SearchSelectedItemCommand
        {
            get { return (ICommand)GetValue(SearchSelectedItemCommandProperty); }
            set { SetValue(SearchSelectedItemCommandProperty, value); }
        }


        /// <summary>
        /// Property for binding search suggestions source
        /// </summary>
        public static readonly BindableProperty SearchSuggestionsSourceProperty =
            BindableProperty.Create(propertyName: nameof(SearchSuggestionsSource), returnType: typeof(IEnumerable<ISuggestionsView>), declaringType: typeof(PELDAVIKSearchControl), defaultValue: default(IEnumerable<ISuggestionsView>), defaultBindingMode: BindingMode.TwoWay);

        /// <summary>
        /// Gets or sets the search suggestions source.
        /// </summary>
        public IEnumerable<ISuggestionsView> SearchSuggestionsSource
        {
            // Pool that typed text is filtered against. Every item needs non-null Id and
            // Description, because both are lower-cased during filtering.
            get { return (IEnumerable<ISuggestionsView>)GetValue(SearchSuggestionsSourceProperty); }
            set { SetValue(SearchSuggestionsSourceProperty, value); }
        }

        /// <summary>
        /// Property for binding search recent suggestions source
        /// </summary>
        public static readonly BindableProperty SearchRecentSuggestionsSourceProperty =
            BindableProperty.Create(propertyName: nameof(SearchRecentSuggestionsSource), returnType: typeof(IEnumerable<ISuggestionsView>), declaringType: typeof(PELDAVIKSearchControl), defaultValue: default(IEnumerable<ISuggestionsView>), defaultBindingMode: BindingMode.TwoWay);

        /// <summary>
        /// Gets or sets the search recent suggestions source.
        /// </summary>
        public IEnumerable<ISuggestionsView> SearchRecentSuggestionsSource
        {
            // Shown unfiltered whenever the search text is null, empty or whitespace. When it is
            // null, blank text just clears the entry.
            get { return (IEnumerable<ISuggestionsView>)GetValue(SearchRecentSuggestionsSourceProperty); }
            set { SetValue(SearchRecentSuggestionsSourceProperty, value); }
        }

        /// <summary>
        /// Default icon: the embedded Search.svg resource from the assembly that contains
        /// PELDAVIKEntryControl, with the assembly's full name URI-escaped so it fits in the query
        /// string.
        /// </summary>
        private static string defaultSearchDataValue = $"resource://Peldavik.Xamarin.UIControls.Images.Search.svg?assembly={System.Uri.EscapeUriString(typeof(PELDAVIKEntryControl).Assembly.FullName)}";

        /// <summary>
        /// Property for binding search image source
        /// </summary>
        public static readonly BindableProperty SearchImageSourceProperty =
            BindableProperty.Create(propertyName: nameof(SearchImageSource), returnType: typeof(string), declaringType: typeof(PELDAVIKSearchControl), defaultValue: defaultSearchDataValue, defaultBindingMode: BindingMode.OneWay);

        /// <summary>
        /// Gets or sets the search image source.
        /// </summary>
        public string SearchImageSource
        {
            get { return (string)GetValue(SearchImageSourceProperty); }
            set { SetValue(SearchImageSourceProperty, value); }
        }

        /// <summary>
        /// Property for binding search minimum search characters
        /// </summary>
        public static readonly BindableProperty SearchMinimumSearchCharactersProperty =
            BindableProperty.Create(propertyName: nameof(SearchMinimumSearchCharacters), returnType: typeof(int), declaringType: typeof(PELDAVIKSearchControl), defaultValue: 3, defaultBindingMode: BindingMode.OneWay);

        /// <summary>
        /// Gets or sets the search minimum search characters.
        /// </summary>
        public int SearchMinimumSearchCharacters
        {
            // Typed text needs at least this many characters before filtering. With the default of
            // 3, "ab" shows nothing and "abc" filters. A tap on the search image ignores this
            // limit.
            get { return (int)GetValue(SearchMinimumSearchCharactersProperty); }
            set { SetValue(SearchMinimumSearchCharactersProperty, value); }
        }

        /// <summary>
        /// Property for binding search suggestions separator visibility
        /// </summary>
        public static readonly BindableProperty SearchSuggestionsSeparatorVisibilityProperty =
            BindableProperty.Create(propertyName: nameof(SearchSuggestionsSeparatorVisibility), returnType: typeof(SeparatorVisibility), declaringType: typeof(PELDAVIKSearchControl), defaultValue: SeparatorVisibility.Default, defaultBindingMode: BindingMode.OneWay);

        /// <summary>
        /// Gets or sets the search suggestions separator visibility.
        /// </summary>
        public SeparatorVisibility SearchSuggestionsSeparatorVisibility
        {
            get { return (SeparatorVisibility)GetValue(SearchSuggestionsSeparatorVisibilityProperty); }
            set { SetValue(SearchSuggestionsSeparatorVisibilityProperty, value); }
        }

        /// <summary>
        /// Property for binding search suggestions separator color
        /// </summary>
        public static readonly BindableProperty SearchSuggestionsSeparatorColorProperty =
            BindableProperty.Create(propertyName: nameof(SearchSuggestionsSeparatorColor), returnType: typeof(Color), declaringType: typeof(PELDAVIKSearchControl), defaultValue: Color.LightGray, defaultBindingMode: BindingMode.OneWay);

        /// <summary>
        /// Gets or sets the color of the search suggestions separator.
        /// </summary>
        public Color SearchSuggestionsSeparatorColor
        {
            // Pushed onto the existing list in OnPropertyChanged, so changes take effect right
            // away.
            get { return (Color)GetValue(SearchSuggestionsSeparatorColorProperty); }
            set { SetValue(SearchSuggestionsSeparatorColorProperty, value); }
        }

        /// <summary>
        /// Property for binding search suggestions background color.
        /// </summary>
        public static readonly BindableProperty SearchSuggestionsBackgroundColorProperty =
            BindableProperty.Create(propertyName: nameof(SearchSuggestionsBackgroundColor), returnType: typeof(Color), declaringType: typeof(PELDAVIKSearchControl), defaultValue: Color.Default, defaultBindingMode: BindingMode.OneWay);

        /// <summary>
        /// Gets or sets the color of the search suggestions background.
        /// </summary>
        public Color SearchSuggestionsBackgroundColor
        {
            // Like the separator settings, this is applied to the live list when the property
            // changes.
            get { return (Color)GetValue(SearchSuggestionsBackgroundColorProperty); }
            set { SetValue(SearchSuggestionsBackgroundColorProperty, value); }
        }

        /// <summary>
        /// Property for binding search suggested item background color
        /// </summary>
        public static readonly BindableProperty SearchSuggestedItemBackgroundColorProperty =
            BindableProperty.Create(propertyName: nameof(SearchSuggestedItemBackgroundColor), returnType: typeof(Color), declaringType: typeof(PELDAVIKSearchControl), defaultValue: Color.Default, defaultBindingMode: BindingMode.OneWay);

        /// <summary>
        /// Gets or sets the color of the search suggested item background.
        /// </summary>
        public Color SearchSuggestedItemBackgroundColor
        {
            // The cell colour and font properties are read when the item template builds each
            // cell, so a change only affects cells created afterwards.
            get { return (Color)GetValue(SearchSuggestedItemBackgroundColorProperty); }
            set { SetValue(SearchSuggestedItemBackgroundColorProperty, value); }
        }

        /// <summary>
        /// Property for binding search suggested item Primary Text color
        /// </summary>
        public static readonly BindableProperty SearchSuggestedItemPrimaryTextColorProperty =
            BindableProperty.Create(propertyName: nameof(SearchSuggestedItemPrimaryTextColor), returnType: typeof(Color), declaringType: typeof(PELDAVIKSearchControl), defaultValue: Color.Default, defaultBindingMode: BindingMode.OneWay);

        /// <summary>
        /// Gets or sets the color of the search suggested item primary text.
        /// </summary>
        public Color SearchSuggestedItemPrimaryTextColor
        {
            get { return (Color)GetValue(SearchSuggestedItemPrimaryTextColorProperty); }
            set { SetValue(SearchSuggestedItemPrimaryTextColorProperty, value); }
        }

        /// <summary>
        /// Property for binding search suggested item secondary text color
        /// </summary>
        public static readonly BindableProperty SearchSuggestedItemSecondaryTextColorProperty =
            BindableProperty.Create(propertyName: nameof(SearchSuggestedItemSecondaryTextColor), returnType: typeof(Color), declaringType: typeof(PELDAVIKSearchControl), defaultValue: Color.Default, defaultBindingMode: BindingMode.OneWay);

        /// <summary>
        /// Gets or sets the color of the search suggested item secondary text.
        /// </summary>
        public Color SearchSuggestedItemSecondaryTextColor
        {
            get { return (Color)GetValue(SearchSuggestedItemSecondaryTextColorProperty); }
            set { SetValue(SearchSuggestedItemSecondaryTextColorProperty, value); }
        }

        /// <summary>
        /// Property for binding search suggested item primary label font size
        /// </summary>
        public static readonly BindableProperty SearchSuggestedItemPrimaryLabelFontSizeProperty =
            BindableProperty.Create(propertyName: nameof(SearchSuggestedItemPrimaryLabelFontSize), returnType: typeof(double), declaringType: typeof(PELDAVIKSearchControl), defaultValue: 16.0, defaultBindingMode: BindingMode.OneWay);

        /// <summary>
        /// Gets or sets the search suggested item primary label font size.
        /// </summary>
        public double SearchSuggestedItemPrimaryLabelFontSize
        {
            get { return (double)GetValue(SearchSuggestedItemPrimaryLabelFontSizeProperty); }
            set { SetValue(SearchSuggestedItemPrimaryLabelFontSizeProperty, value); }
        }
        
        /// <summary>
        /// Property for binding search suggested item secondary label font size
        /// </summary>
        public static readonly BindableProperty SearchSuggestedItemSecondaryLabelFontSizeProperty =
            BindableProperty.Create(propertyName: nameof(SearchSuggestedItemSecondaryLabelFontSize), returnType: typeof(double), declaringType: typeof(PELDAVIKSearchControl), defaultValue: 12.0, defaultBindingMode: BindingMode.OneWay);

        /// <summary>
        /// Gets or sets the search suggested item secondary label font size.
        /// </summary>
        public double SearchSuggestedItemSecondaryLabelFontSize
        {
            get { return (double)GetValue(SearchSuggestedItemSecondaryLabelFontSizeProperty); }
            set { SetValue(SearchSuggestedItemSecondaryLabelFontSizeProperty, value); }
        }

        /// <summary>
        /// Property for binding search suggestions height request
        /// </summary>
        public static readonly BindableProperty SearchSuggestionsHeightRequestProperty =
            BindableProperty.Create(propertyName: nameof(SearchSuggestionsHeightRequest), returnType: typeof(double), declaringType: typeof(PELDAVIKSearchControl), defaultValue: 120.0, defaultBindingMode: BindingMode.OneWay);

        /// <summary>
        /// Gets or sets the search suggestions height request.
        /// </summary>
        public double SearchSuggestionsHeightRequest
        {
            // Copied onto the list's HeightRequest each time SetListViewPosition places it, not
            // when the property changes.
            get { return (double)GetValue(SearchSuggestionsHeightRequestProperty); }
            set { SetValue(SearchSuggestionsHeightRequestProperty, value); }
        }

        /// <summary>
        /// Property for binding search type
        /// </summary>
        public static readonly BindableProperty SearchTypeProperty =
            BindableProperty.Create(propertyName: nameof(SearchType), returnType: typeof(SearchType), declaringType: typeof(PELDAVIKSearchControl), defaultValue: SearchType.Both, defaultBindingMode: BindingMode.OneWay);

        /// <summary>
        /// Gets or sets the type of the search.
        /// </summary>
        public SearchType SearchType
        {
            // Selects which triggers search. Both and OnTextChanged react to typing, Both and
            // OnSearchClicked react to image taps. Entry focus searches under every value.
            get { return (SearchType)GetValue(SearchTypeProperty); }
            set { SetValue(SearchTypeProperty, value); }
        }

        #endregion

        #region Protected Methods

        /// <summary>
        /// Method to raise when any bindable property changed
        /// </summary>
        protected override void OnPropertyChanged(string propertyName = null)
        {
            // The base implementation runs first, then each recognised property name updates the
            // inner controls.
            base.OnPropertyChanged(propertyName);
            if (propertyName == "AutomationId")
            {
                // Inner AutomationIds are derived by suffixing the control's own id. A blank id
                // leaves the inner ids unchanged.
                if (!string.IsNullOrWhiteSpace(this.AutomationId))
                {
                    this.EntryGrid.AutomationId =  this.AutomationId + "EntryGrid";
                    this.SearchEntry.AutomationId =  this.AutomationId + "PELDAVIKEntry";
                    this.SearchDataImage.AutomationId =  this.AutomationId + "SearchDataImage";
                }
            }
            if (propertyName == "ControlEntryImagePosition")
            {
                // None hides the image. Start places it left with a left margin of BorderWidth +
                // 10, so BorderWidth 2 gives Thickness(12, 0, 5, 0). Any other value mirrors this
                // on the right.
                SearchDataImage.IsVisible = ControlEntryImagePosition == Enums.ElementPositionEnum.None ? false : true;
                SearchDataImage.HorizontalOptions = ControlEntryImagePosition == ElementPositionEnum.Start ? LayoutOptions.Start : LayoutOptions.End;
                SearchDataImage.Margin = ControlEntryImagePosition == ElementPositionEnum.Start ? new Thickness((double)(this.SearchEntry.BorderWidth + 10), 0, 5, 0) : new Thickness(5, 0, (double)(this.SearchEntry.BorderWidth + 10), 0);
            }
            // Becoming visible ensures the suggestions list exists and recomputes the font size.
            if (propertyName == "IsVisible" && IsVisible)
            {
                SetSuggestionList();
                SetFontSize();
            }
            if (propertyName == "SearchSuggestionsBackgroundColor")
            {
                // This null check covers notifications raised before SetSuggestionList has created
                // the list, such as properties set while the XAML loads.
                if (SuggestionsList != null)
                {
                    SuggestionsList.BackgroundColor = SearchSuggestionsBackgroundColor;
                }
            }
            if (propertyName == "SearchSuggestionsSeparatorColor")
            {
                if (SuggestionsList != null)
                {
                    SuggestionsList.SeparatorColor = SearchSuggestionsSeparatorColor;
                }
            }
            if (propertyName == "SearchSuggestionsSeparatorVisibility")
            {
                if (SuggestionsList != null)
                {
                    SuggestionsList.SeparatorVisibility = SearchSuggestionsSeparatorVisibility;
                }
            }
            if (propertyName == "ControlEntryFontSize")
            {
                // Switching the flag off means later HeightRequest changes no longer override the
                // explicit font size.
                updateFontSize = false;
                SetFontSize();
            }
            if (propertyName == "HeightRequest")
            {
                // This only has an effect while updateFontSize is still true.
                SetFontSize();
            }
            if (propertyName == "SearchSelectedItemCommand")
            {
                if (SuggestionsList != null)
                {
                    // Adds a behavior that runs SearchSelectedItemCommand on ItemTapped, alongside
                    // SuggestionsList_ItemTapped. It is skipped if the list does not exist yet.
                    SuggestionsList.Behaviors.Add(new EventToCommandBehavior
                    {
                        EventName = "ItemTapped",
                        Command = SearchSelectedItemCommand
                    });
                }
            }
            if (propertyName == "Renderer")
            {
                // Repeats the image visibility, alignment and margin placement whenever the
                // Renderer property changes.
                SearchDataImage.IsVisible = ControlEntryImagePosition == Enums.ElementPositionEnum.None ? false : true;
                SearchDataImage.HorizontalOptions = ControlEntryImagePosition == ElementPositionEnum.Start ? LayoutOptions.Start : LayoutOptions.End;
                SearchDataImage.Margin = ControlEntryImagePosition == ElementPositionEnum.Start ? new Thickness((double)(this.SearchEntry.BorderWidth + 10), 0, 5, 0) : new Thickness(5, 0, (double)(this.SearchEntry.BorderWidth + 10), 0);
            }
            if (propertyName == "ControlIsFocused")
            {
                // Only a true value moves focus. False does not unfocus the entry.
                if (ControlIsFocused == true)
                {
                    // Focus is posted to the main thread so it runs on the UI thread after the
                    // current property-change handling.
                    Device.BeginInvokeOnMainThread(() =>
                    {
                        SearchEntry.Focus();
                    });
                }
            }
            
        }

        private void SetFontSize()
        {
            // While updateFontSize is true, the font is derived from HeightRequest: 40 / 2.5 gives
            // 16. A non-positive HeightRequest, such as an unset one, leaves the font unchanged.
            if (updateFontSize)
            {
                if (HeightRequest > 0)
                    SearchEntry.FontSize = HeightRequest / 2.5;
            }
            else
            {
                // Once an explicit size has been set, it always wins over the height-derived
                // value.
                SearchEntry.FontSize = ControlEntryFontSize;
            }
        }
        #endregion

        #region Private Methods

        /// <summary>
        /// Sets the suggestion list.
        /// </summary>
        private void SetSuggestionList()
        {
            // Builds the list and attaches the text-changed, tap and focus handlers once; later
            // calls return early.
            if (SuggestionsList != null)
                return;
            // Typing drives suggestions through UpdateSuggestions, filtered by SearchType.
            SearchEntry.TextChanged += UpdateSuggestions;
            // The list is created once, so the instance added to the container layout is the one
            // later code removes.
            SuggestionsList = new PELDAVIKListView();
            SuggestionsList.HasUnevenRows = true;
            // The template factory runs once per cell and copies the current styling properties
            // into each AutoCompleteViewCell.
            SuggestionsList.ItemTemplate = new DataTemplate(() =>
            {
                return new Helpers.AutoCompleteViewCell()
                {
                    SuggestionsListCellBackgroundColor = SearchSuggestedItemBackgroundColor,
                    SuggestionsListCellPrimaryTextColor = SearchSuggestedItemPrimaryTextColor,
                    SuggestionListPrimaryLabelFontSize = SearchSuggestedItemPrimaryLabelFontSize,
                    SuggestionsListCellSecondaryTextColor = SearchSuggestedItemSecondaryTextColor,
                    SuggestionListSecondaryLabelFontSize = SearchSuggestedItemSecondaryLabelFontSize

                };
            });

            // A tap writes the choice into the entry. A command, if bound, runs through the
            // separate behavior.
            SuggestionsList.ItemTapped += SuggestionsList_ItemTapped;

            // A tap on the search image runs SearchEntryTapped, which forces a search regardless
            // of length.
            var tapGestureRecognizer = new TapGestureRecognizer();
            tapGestureRecognizer.Tapped += this.SearchEntryTapped;
            this.SearchDataImage.GestureRecognizers.Add(tapGestureRecognizer);
            // Focusing the entry re-runs the search with the current text. An empty entry
            // therefore shows recent suggestions on focus.
            SearchEntry.Focused += SearchEntry_Focused;
        }

        /// <summary>
        /// Returns Id when it contains the search text, ignoring case, and Description otherwise.
        /// With "12", Id "A123" returns "A123", while Id "X9" with Description "Item 12" returns
        /// "Item 12". Recent suggestions are shown with empty text, which every Id contains, so
        /// they always insert Id. A null searchText throws.
        /// </summary>
        private string GetSelectedText(string searchText, ISuggestionsView selection)
        {
            if (selection.Id.ToLower().Contains(searchText.ToLower()))
            {
                return selection.Id;
            }
            else 
            {
                return selection.Description;
            }
        }

        private void SearchEntryTapped(object sender, EventArgs e)
        {
            // IsSearchTapped is set before the search so that, with the default minimum of 3, a
            // single "a" is still filtered.
            if(this.SearchType == SearchType.Both || this.SearchType == SearchType.OnSearchClicked)
            {
                IsSearchTapped = true;
                SetSuggestionsSource(sender, SearchEntry.Text);
            }
        }

        private void UpdateSuggestions(object sender, TextChangedEventArgs e)
        {
            // Blank text passes even under OnSearchClicked, so clearing the entry always removes
            // old results and can show recent suggestions.
            if (this.SearchType == SearchType.Both || this.SearchType == SearchType.OnTextChanged || string.IsNullOrWhiteSpace(e.NewTextValue))
            {
                SetSuggestionsSource(sender, e.NewTextValue);
            }
        }

        

        private void SetSuggestionsSource(object sender, string NewTextValue)
        {
            // The container is resolved only once it is needed. If GetParent finds none, nothing
            // is shown, and the next call tries again.
            if (ContainerParent == null)
                GetParent(sender);
            // Suggestions are only shown inside an AbsoluteLayout, where the list can be overlaid
            // through translation. Other containers get no dropdown.
            if (ContainerParent is AbsoluteLayout)
            {
                AbsoluteLayout layout = (AbsoluteLayout)ContainerParent;
                // Right after a list selection, this call is skipped once and the flag reset, so
                // writing the chosen text does not reopen the list.
                if (IsSelectedFromList == false)
                {

                    // The list is removed before every new search so it appears at most once, and
                    // it stays hidden when the new text has no matches.
                    if (layout.Children.Contains(SuggestionsList))
                    {
                        layout.Children.Remove(SuggestionsList);
                    }
                    if (!string.IsNullOrWhiteSpace(NewTextValue) && SearchSuggestionsSource != null)
                    {
                        string SearchText = NewTextValue;
                        // Short text is ignored unless the search image was tapped. IsSearchTapped
                        // is only reset inside this branch.
                        if (SearchText.Length >= SearchMinimumSearchCharacters || IsSearchTapped)
                        {
                            // A case-insensitive substring match on Id or Description. "ab"
                            // matches Id "TAB1" or Description "Label".
                            List<ISuggestionsView> searchResults = SearchSuggestionsSource.Where(p => p.Id.ToLower().Contains(SearchText.ToLower()) || p.Description.ToLower().Contains(SearchText.ToLower())).ToList();
                            // With zero matches the list stays removed. With one or more, it gets
                            // the new source, is positioned, then added.
                            if (searchResults.Count >= 1)
                            {
                                SuggestionsList.ItemsSource = searchResults;
                                SetListViewPosition(sender);
                                layout.Children.Add(SuggestionsList);
                            }
                            IsSearchTapped = false;
                        }
                    }
                    else 
                    {
                        if(SearchRecentSuggestionsSource != null)
                        {
                            // Null or whitespace-only text is replaced with an empty string before
                            // recent suggestions are shown.
                            SearchEntry.Text = "";
                            SuggestionsList.ItemsSource = SearchRecentSuggestionsSource;
                            SetListViewPosition(sender);
                            layout.Children.Add(SuggestionsList);
                        }
                        else
                        {
                            // Without recent suggestions, blank text is still normalised to empty
                            // and no list is shown.
                            SearchEntry.Text = "";
                        }
                    }
                }
                else
                {
                    IsSelectedFromList = false;
                }
            }
        }

        private void SetListViewPosition(object sender)
        {
            PELDAVIKSearchControl searchControl;
            // Events reach here from the entry (typing, focus) or from the SVG image (tap). Both
            // sit in a Grid whose parent is this control. Any other sender or nesting makes these
            // casts throw.
            if (sender is PELDAVIKEntry)
            {
                searchControl = (PELDAVIKSearchControl)((Grid)((PELDAVIKEntry)sender).Parent).Parent;
            }
            else 
            {
                searchControl = (PELDAVIKSearchControl)((Grid)((FFImageLoading.Svg.Forms.SvgCachedImage)sender).Parent).Parent;
            }
            coordinatesHelper = new ScreenCoordinatesHelper();
            // Coordinates of the control relative to ContainerParent, so the list can be placed
            // with translations inside that layout.
            var coordinates = coordinatesHelper.GetScreenCoordinates(searchControl,ContainerParent);
            System.Console.WriteLine(coordinates.Item1.ToString(),coordinates.Item2.ToString());
            SuggestionsList.HeightRequest = SearchSuggestionsHeightRequest;
            // The list matches the control's width, and its top edge sits at the control's bottom.
            // With coordinates (10, 50) and height 40, TranslationY is 90.
            SuggestionsList.WidthRequest = searchControl.Width;
            SuggestionsList.TranslationX = coordinates.Item1;
            SuggestionsList.TranslationY = coordinates.Item2 + searchControl.Height;
        }

        /// <summary>
        /// Handles Entry OnFocus Event
        /// </summary>
        private void SearchEntry_Focused(object sender, FocusEventArgs e)
        {
            // Uses the entry's current text, so focus behaves like a text change under every
            // SearchType.
            SetSuggestionsSource(sender, SearchEntry.Text);
        }

        #endregion
    }
}
