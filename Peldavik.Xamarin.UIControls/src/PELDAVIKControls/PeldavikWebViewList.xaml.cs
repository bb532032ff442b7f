/*
 * Shows a list of IWebViewPage items whose look is set through bindable properties, and opens a
 * tapped item as a full-page web view. When an item is tapped, the handler looks up that item's
 * link in ControlItemsSource by PageId and runs ControlItemTappedCommand with the item. It then
 * builds a CookieWebView that carries the item's header cookies and walks up the Parent chain to
 * the nearest ContentPage. If one is found, it pushes a new page holding the web view onto that
 * page's Navigation. The styling properties only store values; the tap path reads
 * ControlItemsSource and ControlItemTappedCommand and none of the styling properties.
 */
using System.Collections.ObjectModel;
using System.Linq;
using System.Runtime.CompilerServices;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Peldavik.Xamarin.UIControls.Interfaces;
using Peldavik.Xamarin.UIControls.ContentViewBase;
using Peldavik.Xamarin.UIControls.Models.WebViewListControl;
using Peldavik.Xamarin.UIControls.PELDAVIKControls.WebViewListControl;
using System.Windows.Input;

namespace Peldavik.Xamarin.UIControls.PELDAVIKControls
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class PeldavikWebViewList : BaseControlContentView
    {

        #region Bindable Properties

        /// <summary>
        /// Every property below is a static BindableProperty plus a wrapper whose getter and setter
        /// only call GetValue and SetValue. The value given last to Create is what the getter
        /// returns until something sets or binds the property.
        /// </summary>
        public static readonly BindableProperty ControlItemValueUnderlineColorProperty = BindableProperty.Create(nameof(ControlItemValueUnderlineColor), typeof(Color), typeof(PeldavikWebViewList), Color.Default);

        public Color ControlItemValueUnderlineColor
        {
            get { return (Color)GetValue(ControlItemValueUnderlineColorProperty); }
            set { SetValue(ControlItemValueUnderlineColorProperty, value); }
        }

        /// <summary>
        /// Defaults to false, so the underline stays hidden even when
        /// ControlItemValueUnderlineColor is set, until this is turned on.
        /// </summary>
        public static readonly BindableProperty ControlItemValueUnderlineIsVisibleProperty = BindableProperty.Create(nameof(ControlItemValueUnderlineIsVisible), typeof(bool), typeof(PeldavikWebViewList), false);

        public bool ControlItemValueUnderlineIsVisible
        {
            get { return (bool)GetValue(ControlItemValueUnderlineIsVisibleProperty); }
            set { SetValue(ControlItemValueUnderlineIsVisibleProperty, value); }
        }


        /// <summary>
        /// Both value layout options default to Start rather than Fill.
        /// </summary>
        public static readonly BindableProperty ControlItemValueVerticalOptionsProperty = BindableProperty.Create(nameof(ControlItemValueVerticalOptions), typeof(LayoutOptions), typeof(PeldavikWebViewList), LayoutOptions.Start);

        public LayoutOptions ControlItemValueVerticalOptions
        {
            get { return (LayoutOptions)GetValue(ControlItemValueVerticalOptionsProperty); }
            set { SetValue(ControlItemValueVerticalOptionsProperty, value); }
        }

        public static readonly BindableProperty ControlItemValueHorizontalOptionsProperty = BindableProperty.Create(nameof(ControlItemValueHorizontalOptions), typeof(LayoutOptions), typeof(PeldavikWebViewList), LayoutOptions.Start);

        public LayoutOptions ControlItemValueHorizontalOptions
        {
            get { return (LayoutOptions)GetValue(ControlItemValueHorizontalOptionsProperty); }
            set { SetValue(ControlItemValueHorizontalOptionsProperty, value); }
        }

        public static readonly BindableProperty ControlItemValueBackgroundColorProperty = BindableProperty.Create(nameof(ControlItemValueBackgroundColor), typeof(Color), typeof(PeldavikWebViewList), Color.Default);

        public Color ControlItemValueBackgroundColor
        {
            get { return (Color)GetValue(ControlItemValueBackgroundColorProperty); }
            set { SetValue(ControlItemValueBackgroundColorProperty, value); }
        }

        /// <summary>
        /// A null default leaves the font family unset, so no named family is requested.
        /// </summary>
        public static readonly BindableProperty ControlItemValueFontFamilyProperty = BindableProperty.Create(nameof(ControlItemValueFontFamily), typeof(string), typeof(PeldavikWebViewList), null);

        public string ControlItemValueFontFamily
        {
            get { return (string)GetValue(ControlItemValueFontFamilyProperty); }
            set { SetValue(ControlItemValueFontFamilyProperty, value); }
        }

        public static readonly BindableProperty ControlItemValueFontAttributesProperty = BindableProperty.Create(nameof(ControlItemValueFontAttributes), typeof(FontAttributes), typeof(PeldavikWebViewList), FontAttributes.None);

        public FontAttributes ControlItemValueFontAttributes
        {
            get { return (FontAttributes)GetValue(ControlItemValueFontAttributesProperty); }
            set { SetValue(ControlItemValueFontAttributesProperty, value); }
        }

        /// <summary>
        /// The default is written as 14.0 because BindableProperty.Create requires the default to
        /// match the declared type double; an int literal would be rejected.
        /// </summary>
        public static readonly BindableProperty ControlItemValueFontSizeProperty = BindableProperty.Create(nameof(ControlItemValueFontSize), typeof(double), typeof(PeldavikWebViewList), 14.0);

        public double ControlItemValueFontSize
        {
            get { return (double)GetValue(ControlItemValueFontSizeProperty); }
            set { SetValue(ControlItemValueFontSizeProperty, value); }
        }

        /// <summary>
        /// Unlike the other colour properties, which default to Color.Default or Transparent, value
        /// text defaults to an explicit black.
        /// </summary>
        public static readonly BindableProperty ControlItemValueTextColorProperty = BindableProperty.Create(nameof(ControlItemValueTextColor), typeof(Color), typeof(PeldavikWebViewList), Color.Black);

        public Color ControlItemValueTextColor
        {
            get { return (Color)GetValue(ControlItemValueTextColorProperty); }
            set { SetValue(ControlItemValueTextColorProperty, value); }
        }

        /// <summary>
        /// With MaxLines at 1 and the line break mode below at TailTruncation, long values are cut
        /// to one line ending in an ellipsis unless either default is changed.
        /// </summary>
        public static readonly BindableProperty ControlItemValueMaxLinesProperty = BindableProperty.Create(nameof(ControlItemValueMaxLines), typeof(int), typeof(PeldavikWebViewList), 1);

        public int ControlItemValueMaxLines
        {
            get { return (int)GetValue(ControlItemValueMaxLinesProperty); }
            set { SetValue(ControlItemValueMaxLinesProperty, value); }
        }

        public static readonly BindableProperty ControlItemValueLineBreakModeProperty = BindableProperty.Create(nameof(ControlItemValueLineBreakMode), typeof(LineBreakMode), typeof(PeldavikWebViewList), LineBreakMode.TailTruncation);

        public LineBreakMode ControlItemValueLineBreakMode
        {
            get { return (LineBreakMode)GetValue(ControlItemValueLineBreakModeProperty); }
            set { SetValue(ControlItemValueLineBreakModeProperty, value); }
        }

        /// <summary>
        /// Padding and margin both default to a zero Thickness on all four sides.
        /// </summary>
        public static readonly BindableProperty ControlItemPaddingProperty = BindableProperty.Create(nameof(ControlItemPadding), typeof(Thickness), typeof(PeldavikWebViewList), new Thickness(0));

        public Thickness ControlItemPadding
        {
            get { return (Thickness)GetValue(ControlItemPaddingProperty); }
            set { SetValue(ControlItemPaddingProperty, value); }
        }

        public static readonly BindableProperty ControlItemBackgroundColorProperty = BindableProperty.Create(nameof(ControlItemBackgroundColor), typeof(Color), typeof(PeldavikWebViewList), Color.Default);

        public Color ControlItemBackgroundColor
        {
            get { return (Color)GetValue(ControlItemBackgroundColorProperty); }
            set { SetValue(ControlItemBackgroundColorProperty, value); }
        }

        public static readonly BindableProperty ControlItemMarginProperty = BindableProperty.Create(nameof(ControlItemMargin), typeof(Thickness), typeof(PeldavikWebViewList), new Thickness(0));

        public Thickness ControlItemMargin
        {
            get { return (Thickness)GetValue(ControlItemMarginProperty); }
            set { SetValue(ControlItemMarginProperty, value); }
        }

        /// <summary>
        /// The separator colour defaults to Transparent and its visibility to false, so no
        /// separator shows unless both defaults are changed.
        /// </summary>
        public static readonly BindableProperty ControlItemsListSeparatorColorProperty = BindableProperty.Create(nameof(ControlItemsListSeparatorColor), typeof(Color), typeof(PeldavikWebViewList), Color.Transparent);

        public Color ControlItemsListSeparatorColor
        {
            get { return (Color)GetValue(ControlItemsListSeparatorColorProperty); }
            set { SetValue(ControlItemsListSeparatorColorProperty, value); }
        }

        public static readonly BindableProperty ControlItemsListSeparatorVisibilityProperty = BindableProperty.Create(nameof(ControlItemsListSeparatorVisibility), typeof(bool), typeof(PeldavikWebViewList), false);

        public bool ControlItemsListSeparatorVisibility
        {
            get { return (bool)GetValue(ControlItemsListSeparatorVisibilityProperty); }
            set { SetValue(ControlItemsListSeparatorVisibilityProperty, value); }
        }


        /// <summary>
        /// Defaults to null. The tap handler uses it to look up the link, so with no source bound
        /// the opened web view gets a null link.
        /// </summary>
        public static readonly BindableProperty ControlItemsSourceProperty = BindableProperty.Create(nameof(ControlItemsSource), typeof(ObservableCollection<IWebViewPage>), typeof(PeldavikWebViewList), null);

        public ObservableCollection<IWebViewPage> ControlItemsSource
        {
            get { return (ObservableCollection<IWebViewPage>)GetValue(ControlItemsSourceProperty); }
            set { SetValue(ControlItemsSourceProperty, value); }
        }

        /// <summary>
        /// Optional. It is given the tapped IWebViewPage itself, not the link, and it runs before
        /// any navigation is attempted.
        /// </summary>
        public static readonly BindableProperty ControlItemTappedCommandProperty = BindableProperty.Create(nameof(ControlItemTappedCommand), typeof(ICommand), typeof(PeldavikWebViewList), null);

        public ICommand ControlItemTappedCommand
        {
            get { return (ICommand)GetValue(ControlItemTappedCommandProperty); }
            set { SetValue(ControlItemTappedCommandProperty, value); }
        }

        #endregion

        public PeldavikWebViewList()
        {
            // Loads the XAML half of this partial class; it is compiled ahead of time because of
            // the XamlCompilation attribute on the class.
            InitializeComponent();
        }

        /// <summary>
        /// Protected and virtual, so a subclass can replace the whole open-on-tap behaviour or
        /// extend it by calling the base handler.
        /// </summary>
        protected virtual void MenuList_ItemTapped(object sender, ItemTappedEventArgs e)
        {
            // Any IWebViewPage of the source can be tapped; its cookies and id are read here.
            var selectedItem = e.Item as IWebViewPage;
            // The null-conditional operator stops the whole chain when ControlItemsSource is null,
            // leaving pageLink null. Matching is by PageId, so if two items share an id, the link
            // of the first one in source order is used.
            var pageLink = ControlItemsSource?.FirstOrDefault(i => i.PageId == selectedItem.PageId).PageLink;

            // Runs before the web view is built. The command therefore sees the tap even when no
            // ContentPage ancestor exists and nothing is pushed.
            ControlItemTappedCommand?.Execute(selectedItem);

            // The web view fills the new page in both directions and receives the looked-up link
            // together with the tapped item's cookies.
            CookieWebView cookieWebView = new PELDAVIKControls.WebViewListControl.CookieWebView
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand,
                Source = pageLink,
                HeaderCookies = selectedItem.HeaderCookies
            };

            // Navigation is only available from a page, so the handler climbs from this view to
            // the closest ContentPage.
            var parent = GetParent();

            // When the view is not inside any ContentPage, the web view is built but dropped, and
            // no navigation happens.
            if (parent != null)
            {
                // A fresh page wraps the web view on every tap. Its PushAsync call is not awaited,
                // so the handler returns before the navigation finishes.
                var contentPage = new ContentPage
                {
                    Content = cookieWebView
                };

                ((ContentPage)parent).Navigation.PushAsync(contentPage);
            }

        }

        /// <summary>
        /// Returns the nearest ContentPage ancestor, or null once the chain ends. The search starts
        /// at Parent, not this view. For example, in ContentPage &gt; StackLayout &gt; this view,
        /// the first step sees the StackLayout, moves up one level, and returns the ContentPage.
        /// </summary>
        Element GetParent()
        {
            var parent = Parent;
            while (parent != null)
            {
                // Only a ContentPage is ever returned, which is what makes the cast to ContentPage
                // in the tap handler valid.
                if (parent is ContentPage)
                {
                    return parent;
                }
                parent = parent.Parent;
            }
            return null;
        }


        /// <summary>
        /// Only forwards to the base class. CallerMemberName fills in the calling property's name
        /// when no name is passed.
        /// </summary>
        protected override void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            base.OnPropertyChanged(propertyName);
        }

    }
}
