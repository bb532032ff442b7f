/*
 * Animates a vertical timeline of status rows shown as list cells, revealing each item's status
 * icon and connecting progress line one row at a time. Bindable properties supply the items, the
 * four status icon sources, and the colors and fonts. The icon defaults point at SVG resources
 * embedded in this assembly. Each cell's Appearing event registers the cell in _viewCellList, and
 * once the number of registered cells equals the number of items, the cells are walked in
 * registration order and ShowLoading runs for each, one second apart. A cell's position in
 * _viewCellList is the index used into ControlItemsSource, so cell order and item order must
 * agree, and replacing ControlItemsSource empties the cell list so the count starts over.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using FFImageLoading.Svg.Forms;
using Peldavik.Xamarin.UIControls.ContentViewBase;
using Peldavik.Xamarin.UIControls.Enums;
using Peldavik.Xamarin.UIControls.Interfaces.TimelineControl;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using TimelineControlEnum = Peldavik.Xamarin.UIControls.Enums.TimelineControlEnum;

namespace Peldavik.Xamarin.UIControls.PELDAVIKControls.TimelineControlView
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class PeldavikTimelineControlView : BaseControlContentView
    {
        #region Bindable Properties
        /// <summary>
        /// Any new value, including null, clears the registered cells. The null-conditional covers
        /// a change raised during InitializeComponent, before the constructor has created the list.
        /// </summary>
        public static readonly BindableProperty ControlItemsSourceProperty =
            BindableProperty.Create("ControlItemsSource", typeof(IEnumerable<ITimeline>), typeof(PeldavikTimelineControlView), default(IEnumerable<ITimeline>), BindingMode.OneWay,
                propertyChanged: (bindable, oldValue, newValue) => ((PeldavikTimelineControlView)bindable)._viewCellList?.Clear());

        /// <summary>
        /// The assembly's full name is escaped before it is placed in the query string of the
        /// embedded-resource URIs below.
        /// </summary>
        private static readonly string _AssemblyName = Uri.EscapeUriString(typeof(PeldavikTimelineControlView).Assembly.FullName);
        public static readonly BindableProperty ControlDefaultStatusIconProperty =
            BindableProperty.Create("ControlDefaultStatusIcon", typeof(string), typeof(PeldavikTimelineControlView), $"resource://Peldavik.Xamarin.UIControls.Images.primary_state.svg?assembly={_AssemblyName}", BindingMode.OneWay);

        public static readonly BindableProperty ControlCompletedStatusIconProperty =
            BindableProperty.Create("ControlCompletedStatusIcon", typeof(string), typeof(PeldavikTimelineControlView), $"resource://Peldavik.Xamarin.UIControls.Images.completed.svg?assembly={_AssemblyName}", BindingMode.OneWay);

        public static readonly BindableProperty ControlNotStartedStatusIconProperty =
            BindableProperty.Create("ControlNotStartedStatusIcon", typeof(string), typeof(PeldavikTimelineControlView), $"resource://Peldavik.Xamarin.UIControls.Images.not_started.svg?assembly={_AssemblyName}", BindingMode.OneWay);

        public static readonly BindableProperty ControlFailedStatusIconProperty =
            BindableProperty.Create("ControlFailedStatusIcon", typeof(string), typeof(PeldavikTimelineControlView), $"resource://Peldavik.Xamarin.UIControls.Images.failed.svg?assembly={_AssemblyName}", BindingMode.OneWay);

        public static readonly BindableProperty ControlProgressBarColorProperty =
            BindableProperty.Create("ControlProgressBarColor", typeof(Color), typeof(PeldavikTimelineControlView), Color.Green, BindingMode.OneWay);

        public static readonly BindableProperty ControlProgressBarPrimaryColorProperty =
            BindableProperty.Create("ControlProgressBarPrimaryColor", typeof(Color), typeof(PeldavikTimelineControlView), Color.LightGray, BindingMode.OneWay);

        public static readonly BindableProperty ControlTitleFontSizeProperty =
            BindableProperty.Create("ControlTitleFontSize", typeof(double), typeof(PeldavikTimelineControlView), 12d, BindingMode.OneWay);

        public static readonly BindableProperty ControlTitleFontAttributeProperty =
            BindableProperty.Create("ControlTitleFontAttribute", typeof(FontAttributes), typeof(PeldavikTimelineControlView), FontAttributes.Bold, BindingMode.OneWay);

        public static readonly BindableProperty ControlTitleFontFamilyProperty =
            BindableProperty.Create("ControlTitleFontFamily", typeof(string), typeof(PeldavikTimelineControlView), default(string), BindingMode.OneWay);

        public static readonly BindableProperty ControlTitleFontColorProperty =
            BindableProperty.Create("ControlTitleFontColor", typeof(Color), typeof(PeldavikTimelineControlView), Color.Red, BindingMode.OneWay);

        public static readonly BindableProperty ControlDescriptionFontSizeProperty =
            BindableProperty.Create("ControlDescriptionFontSize", typeof(double), typeof(PeldavikTimelineControlView), 10d, BindingMode.OneWay);

        public static readonly BindableProperty ControlDescriptionFontAttributeProperty =
            BindableProperty.Create("ControlDescriptionFontAttribute", typeof(FontAttributes), typeof(PeldavikTimelineControlView), FontAttributes.None, BindingMode.OneWay);

        public static readonly BindableProperty ControlDescriptionFontFamilyProperty =
            BindableProperty.Create("ControlDescriptionFontFamily", typeof(string), typeof(PeldavikTimelineControlView), default(string), BindingMode.OneWay);

        public static readonly BindableProperty ControlDescriptionFontColorProperty =
            BindableProperty.Create("ControlDescriptionFontColor", typeof(Color), typeof(PeldavikTimelineControlView), Color.Red, BindingMode.OneWay);

        public static readonly BindableProperty ControlDateFontSizeProperty =
            BindableProperty.Create("ControlDateFontSize", typeof(double), typeof(PeldavikTimelineControlView), 12d, BindingMode.OneWay);

        public static readonly BindableProperty ControlDateFontAttributeProperty =
            BindableProperty.Create("ControlDateFontAttribute", typeof(FontAttributes), typeof(PeldavikTimelineControlView), FontAttributes.None, BindingMode.OneWay);

        public static readonly BindableProperty ControlDateFontFamilyProperty =
            BindableProperty.Create("ControlDateFontFamily", typeof(string), typeof(PeldavikTimelineControlView), default(string), BindingMode.OneWay);

        public static readonly BindableProperty ControlDateFontColorProperty =
            BindableProperty.Create("ControlDateFontColor", typeof(Color), typeof(PeldavikTimelineControlView), Color.Red, BindingMode.OneWay);

        /// <summary>
        /// Both handlers call Count() and ToList() on this value, so it must be non-null once cells
        /// start appearing; a null value makes Count() throw. It is enumerated again on every use.
        /// </summary>
        public IEnumerable<ITimeline> ControlItemsSource
        {
            get => (IEnumerable<ITimeline>)GetValue(ControlItemsSourceProperty);
            set => SetValue(ControlItemsSourceProperty, value);
        }

        public string ControlDefaultStatusIcon
        {
            get => (string) GetValue(ControlDefaultStatusIconProperty);
            set => SetValue(ControlDefaultStatusIconProperty, value);
        }

        public string ControlCompletedStatusIcon
        {
            get => (string)GetValue(ControlCompletedStatusIconProperty);
            set => SetValue(ControlCompletedStatusIconProperty, value);
        }

        public string ControlNotStartedStatusIcon
        {
            get => (string)GetValue(ControlNotStartedStatusIconProperty);
            set => SetValue(ControlNotStartedStatusIconProperty, value);
        }

        public string ControlFailedStatusIcon
        {
            get => (string)GetValue(ControlFailedStatusIconProperty);
            set => SetValue(ControlFailedStatusIconProperty, value);
        }

        public Color ControlProgressBarColor
        {
            get => (Color)GetValue(ControlProgressBarColorProperty);
            set => SetValue(ControlProgressBarColorProperty, value);
        }

        public Color ControlProgressBarPrimaryColor
        {
            get => (Color)GetValue(ControlProgressBarPrimaryColorProperty);
            set => SetValue(ControlProgressBarPrimaryColorProperty, value);
        }

        public double ControlTitleFontSize
        {
            get => (double)GetValue(ControlTitleFontSizeProperty);
            set => SetValue(ControlTitleFontSizeProperty, value);
        }

        public FontAttributes ControlTitleFontAttribute
        {
            get => (FontAttributes)GetValue(ControlTitleFontAttributeProperty);
            set => SetValue(ControlTitleFontAttributeProperty, value);
        }

        public string ControlTitleFontFamily
        {
            get => (string)GetValue(ControlTitleFontFamilyProperty);
            set => SetValue(ControlTitleFontFamilyProperty, value);
        }

        public Color ControlTitleFontColor
        {
            get => (Color)GetValue(ControlTitleFontColorProperty);
            set => SetValue(ControlTitleFontColorProperty, value);
        }

        public double ControlDescriptionFontSize
        {
            get => (double)GetValue(ControlDescriptionFontSizeProperty);
            set => SetValue(ControlDescriptionFontSizeProperty, value);
        }

        public FontAttributes ControlDescriptionFontAttribute
        {
            get => (FontAttributes)GetValue(ControlDescriptionFontAttributeProperty);
            set => SetValue(ControlDescriptionFontAttributeProperty, value);
        }

        public string ControlDescriptionFontFamily
        {
            get => (string)GetValue(ControlDescriptionFontFamilyProperty);
            set => SetValue(ControlDescriptionFontFamilyProperty, value);
        }

        public Color ControlDescriptionFontColor
        {
            get => (Color)GetValue(ControlDescriptionFontColorProperty);
            set => SetValue(ControlDescriptionFontColorProperty, value);
        }

        public double ControlDateFontSize
        {
            get => (double)GetValue(ControlDateFontSizeProperty);
            set => SetValue(ControlDateFontSizeProperty, value);
        }

        public FontAttributes ControlDateFontAttribute
        {
            get => (FontAttributes)GetValue(ControlDateFontAttributeProperty);
            set => SetValue(ControlDateFontAttributeProperty, value);
        }

        public string ControlDateFontFamily
        {
            get => (string)GetValue(ControlDateFontFamilyProperty);
            set => SetValue(ControlDateFontFamilyProperty, value);
        }

        public Color ControlDateFontColor
        {
            get => (Color)GetValue(ControlDateFontColorProperty);
            set => SetValue(ControlDateFontColorProperty, value);
        }
        #endregion

        /// <summary>
        /// Cells are added once each, in the order they first raise Appearing, and are cleared
        /// when ControlItemsSource is replaced.
        /// </summary>
        private readonly List<ViewCell> _viewCellList;

        public PeldavikTimelineControlView()
        {
            InitializeComponent();
            _viewCellList = new List<ViewCell>();
        }

        /// <summary>
        /// Runs each time a cell raises Appearing, including repeat appearances of a cell already
        /// registered. Once every item has a registered cell, each such event replays the whole
        /// reveal sequence. Because this is an async void handler, its awaits free the UI thread
        /// between rows, and any exception is not returned to a caller.
        /// </summary>
        private async void Cell_OnAppearing(object sender, EventArgs e)
        {
            // The sender must be a ViewCell whose View is a Grid holding the status image, the
            // base bar BoxView and the progress BoxView as children 0, 1 and 2; any other shape
            // throws on these casts or dereferences. The status image is reset to the default icon
            // on every appearance, so a replay starts from the neutral icon.
            var viewCell = sender as ViewCell;
            var grid = viewCell.View as Grid;
            ((SvgCachedImage)grid.Children[0]).Source = ControlDefaultStatusIcon;

            // The Contains check keeps a cell from being counted twice when it appears again. As a
            // result, the count below reaches the item count only after every distinct cell has
            // appeared.
            if (!_viewCellList.Contains(viewCell))
                _viewCellList.Add(viewCell);

            var listItemCount = 0;
            // Example with three items: cells A, B and C appear in that order, and only when C
            // appears does the count reach 3. The loop then shows A, B and C with indexes 0, 1 and
            // 2. If fewer distinct cells appear than there are items, nothing is animated.
            if (_viewCellList.Count == ControlItemsSource.Count())
            {
                // The cell whose appearance completed the set has its base bar hidden. The loop
                // reads that hidden state and passes shouldBeVisible false for that cell, so its
                // progress bar is not shown.
                grid.Children[1].IsVisible = false;
                foreach (var cell in _viewCellList)
                {
                    var cellGrid = cell.View as Grid;

                    if (cellGrid.Children[1].IsVisible == false)
                    {
                        // ShowLoading is started without await, so each cell's icon and bar
                        // animation runs on while the loop moves ahead. Only the one-second delay
                        // below spaces the rows.
                        ShowLoading((BoxView)cellGrid.Children[1], (BoxView)cellGrid.Children[2], (SvgCachedImage)cellGrid.Children[0], false, listItemCount);
                    }
                    else
                    {
                        ShowLoading((BoxView)cellGrid.Children[1], (BoxView)cellGrid.Children[2], (SvgCachedImage)cellGrid.Children[0], true, listItemCount);
                    }

                    // Each row's animations take about one second: a 500 ms icon scale followed by
                    // a 500 ms bar growth. With this delay, row n starts roughly as row n-1
                    // finishes.
                    await Task.Delay(1000);
                    listItemCount++;
                }
            }
        }

        /// <summary>
        /// Shows the final state of the item at listItemCount. First it sets the matching status
        /// icon and scales it to 1.5x over 500 ms. Then, only for a Completed item that is not the
        /// last, it draws the progress bar down to the base bar's height. Here sender is the
        /// progress BoxView, and progressBaseBar only supplies the target height.
        /// </summary>
        private async Task ShowLoading(BoxView progressBaseBar, BoxView sender, SvgCachedImage statusImg, bool shouldBeVisible, int listItemCount)
        {
            var progressBar = sender;

            // Each check builds a new list from ControlItemsSource, and items are matched to cells
            // by position only.
            if (ControlItemsSource.ToList()[listItemCount].Status ==
                TimelineControlEnum.TimelineControlStatus.Completed)
            {
                statusImg.Source = ControlCompletedStatusIcon;
                await statusImg.ScaleTo(1.5, 500); ;
            }
            else if (ControlItemsSource.ToList()[listItemCount].Status ==
                     TimelineControlEnum.TimelineControlStatus.NotStarted)
            {
                statusImg.Source = ControlNotStartedStatusIcon;
                await statusImg.ScaleTo(1.5, 500); ;
            }
            else
            {
                // Every status other than Completed and NotStarted falls through to the failed
                // icon, including any value added to the enumeration later.
                statusImg.Source = ControlFailedStatusIcon;
                await statusImg.ScaleTo(1.5, 500);
            }

            // The last item gets no bar: with three items, index 2 gives 3 < 3, which is false. A
            // NotStarted or Failed item also leaves its bar untouched.
            if (listItemCount + 1 < ControlItemsSource.Count() && ControlItemsSource.ToList()[listItemCount].Status == TimelineControlEnum.TimelineControlStatus.Completed)
            {
                progressBar.IsVisible = shouldBeVisible;
                // The zero-duration LayoutTo collapses the bar to height 0 at x 10, y 24, width 4.
                // The next call then grows it from nothing to progressBaseBar.Height over 500 ms,
                // even on a replay where the bar was already full.
                await progressBar.LayoutTo(new Rectangle(10, 24, 4, 0), 0, Easing.Linear);
                await progressBar.LayoutTo(new Rectangle(10, 24, 4, progressBaseBar.Height), 500, Easing.Linear);
            }
        }
    }
}
