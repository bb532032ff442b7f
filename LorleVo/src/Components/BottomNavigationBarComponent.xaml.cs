/*
 * Builds a bottom navigation bar in code from the bound Items list, but only when a property named
 * "Renderer" changes and the list has at least one entry. RenderBottomNavigationUi clears
 * RootLayout, then AddMenuItems adds one column per item, up to five. Each column holds an inner
 * grid with a stack of an optional icon and a label, plus an optional circular badge. The first
 * column starts out selected and coloured active. A tap recolours every column, updates
 * SelectedItem and SelectedIndex, then runs NavigationItemClickedCommand and raises
 * NavigationItemClicked.
 */
using System;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using System.Windows.Input;
using LorleVo.BaseControls;
using LorleVo.Enums;
using LorleVo.Models;
using LorleVo.Theme;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace LorleVo.Components
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class BottomNavigationBarComponent : BaseView
    {
        #region Private Variables

        /// <summary>
        /// Index of the column being built. The helpers read it to give column 0 the active colour
        /// and to number their AutomationId suffixes. RenderBottomNavigationUi resets it to zero.
        /// </summary>
        private int _colIndex;
        /// <summary>
        /// Set once per render in AddMenuItems, before any column is built. The label and icon
        /// helpers read it, and so does the tap handler when it reapplies font sizes.
        /// </summary>
        private bool hasTitles;
        /// <summary>
        /// Set together with hasTitles. It decides which margin each label gets.
        /// </summary>
        private bool hasIcons;

        #endregion Private Variables

        #region Constructor

        public BottomNavigationBarComponent()
        {
            InitializeComponent();
        }

        #endregion Constructor

        #region Private Methods
        /// <summary>
        /// Only a change to "Renderer" rebuilds the bar. Changing Items, the colours or FontSize
        /// alone does not redraw anything. When Items is null, the null-conditional count compares
        /// as false, so neither a null nor an empty list renders, and any columns already shown
        /// stay in place.
        /// </summary>
        protected override void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            base.OnPropertyChanged(propertyName);
            if (propertyName.Equals("Renderer"))
            {
                if (Items?.Count > 0)
                {
                    RenderBottomNavigationUi();
                }
            }
        }
        /// <summary>
        /// Clears the children and the row and column definitions first, so a second render
        /// replaces the columns instead of adding to them. It then sets up a single row with 10
        /// units of padding at the top and bottom.
        /// </summary>
        private void RenderBottomNavigationUi()
        {
            _colIndex = 0;
            RootLayout.Children.Clear();
            RootLayout.RowDefinitions.Clear();
            RootLayout.ColumnDefinitions.Clear();
            RootLayout.RowDefinitions.Add(new RowDefinition());
            RootLayout.Padding = new Thickness(0, 10, 0, 10);
            AddMenuItems();
        }

        /// <summary>
        /// The flags are computed over the whole list before the loop, so every column is laid out
        /// by the same rule. RootLayout takes the component's AutomationId only when it has none of
        /// its own.
        /// </summary>
        private void AddMenuItems()
        {
            hasTitles = Items.Any(x => !string.IsNullOrWhiteSpace(x.Title));
            hasIcons = Items.Any(x => !string.IsNullOrWhiteSpace(x.Icon));
            if (string.IsNullOrWhiteSpace(RootLayout.AutomationId))
            {
                RootLayout.AutomationId = AutomationId;
            }
            foreach (var item in Items)
            {
                // Column indices 0 to 4 are built. When the index reaches 5 the method returns, so
                // with seven items only the first five appear and the rest are skipped.
                if (_colIndex > 4)
                {
                    return;
                }

                // Each new column has the default star width, so the rendered items share the bar
                // width equally.
                RootLayout.ColumnDefinitions.Add(new ColumnDefinition());
                RootLayout.MinimumHeightRequest = (56);
                // The two auto rows let the stack span both rows while the badge sits in row 0
                // over the top of the stack.
                var grid = new Grid
                {
                    HorizontalOptions = LayoutOptions.Center,
                    VerticalOptions = LayoutOptions.Center,
                    RowDefinitions =
                    {
                        new RowDefinition{ Height = GridLength.Auto },
                        new RowDefinition{ Height = GridLength.Auto },
                    },
                    ColumnDefinitions = { new ColumnDefinition() }
                };
                grid.AutomationId = AutomationId + "_grid" + _colIndex;
                var stackLayout = new StackLayout()
                {
                    HorizontalOptions = LayoutOptions.Center,
                    VerticalOptions = LayoutOptions.Center
                };
                stackLayout.AutomationId = AutomationId + "_stackLayout" + _colIndex;

                // Every render resets the selection to the first item, whatever SelectedIndex held
                // before.
                if (_colIndex == 0)
                {
                    SelectedItem = item;
                    SelectedIndex = 0;
                }
                // The icon is added before the label, so it sits above the label in the vertical
                // stack.
                AddMenuIcon(item, stackLayout);
                AddMenuLabel(item, stackLayout);
                Grid.SetRowSpan(stackLayout, 2);
                // The stack is added first and is therefore Children[0] of the inner grid. The tap
                // handler relies on that position.
                grid.Children.Add(stackLayout, 0, 0);
                // The badge is added after the stack, so it is layered over the stack's top row.
                AddBadgeIcon(item, grid);
                var tapGestureRecognizer = new TapGestureRecognizer();
                tapGestureRecognizer.Tapped += TapGestureRecognizer_Tapped;
                // The tapped item travels as the CommandParameter. The handler reads it back
                // through TappedEventArgs.Parameter.
                tapGestureRecognizer.CommandParameter = item;
                stackLayout.GestureRecognizers.Add(tapGestureRecognizer);
                // TabIndex stores the column index. The tap handler compares it to find the tapped
                // column and copies it into SelectedIndex.
                stackLayout.TabIndex = _colIndex;
                Grid.SetRow(grid, 0);
                Grid.SetColumn(grid, _colIndex);
                RootLayout.Children.Add(grid);
                _colIndex++;
            }
        }

        /// <summary>
        /// Adds a badge only when the item's Badge text is not blank. The badge goes in row 0,
        /// column 0 of the item's inner grid.
        /// </summary>
        private void AddBadgeIcon(BottomBarMenuModel item, Grid grid)
        {
            if (!string.IsNullOrWhiteSpace(item.Badge))
            {
                var badge = CreateCircleBadge(item.Badge);
                badge.AutomationId = AutomationId + "_frame" + _colIndex;

                Grid.SetRow(badge, 0);
                Grid.SetColumn(badge, 0);
                grid.Children.Add(badge, 0, 0);
            }
        }

        /// <summary>
        /// Every item gets a label, even with no title, so the stack is never empty. When no item
        /// has a title, font size 2 replaces FontSize. The default left margin of 5 is replaced in
        /// two cases. If other items have icons but this one does not, a top margin of 28 is used.
        /// If no item has an icon, margins of 12 above and 8 below are used.
        /// </summary>
        private void AddMenuLabel(BottomBarMenuModel item, StackLayout stackLayout)
        {
            var label = new LabelComponent()
            {
                Text = !string.IsNullOrWhiteSpace(item.Title) ? item.Title : string.Empty,
                VerticalOptions = LayoutOptions.CenterAndExpand,
                HorizontalOptions = LayoutOptions.CenterAndExpand,
                TextColor = _colIndex == 0 ? Color.FromHex(BaseControl.BaseTheme[ActiveColor]) : Color.FromHex(BaseControl.BaseTheme[InactiveColor]),
                FontSize = !hasTitles ? 2 : FontSize,
                HorizontalTextAlignment = TextAlignment.Center,
                VerticalTextAlignment = TextAlignment.Center,
                OverflowOptions = TextOverflow.Clip,
                Margin = new Thickness(5, 0, 0, 0),
                MaxLines = 1,
                AutomationId = AutomationId + "_label" + _colIndex
            };
            if (hasIcons && string.IsNullOrWhiteSpace(item.Icon))
            {
                label.Margin = new Thickness(0, 28, 0, 0);
            }
            if (!hasIcons)
            {
                label.Margin = new Thickness(0, 12, 0, 8);
            }

            // Trimming runs after the text is assigned and before the label is added. MaxLines is
            // then set to 1 again.
            GetMenuLabelLength(label);
            label.MaxLines = 1;
            stackLayout.Children.Add(label);
        }

        /// <summary>
        /// The limit depends on Items.Count, not on how many columns were drawn. With 3 items
        /// titles are cut to 20 characters, with 4 to 18, and with 5 to 15. For example, a
        /// 22-character title among 5 items keeps its first 15 characters. For any other count,
        /// such as 2 or 7, the text is not cut and the label switches to ellipsis overflow instead.
        /// </summary>
        private void GetMenuLabelLength(LabelComponent label)
        {
            var count = label.Text.Length;
            switch (Items.Count)
            {
                case 3:
                    {
                        if (count > 20)
                        {
                            label.Text = label.Text.Substring(0, 20);
                        }

                        break;
                    }

                case 4:
                    {
                        if (count > 18)
                        {
                            label.Text = label.Text.Substring(0, 18);
                        }

                        break;
                    }

                case 5:
                    {
                        if (count > 15)
                        {
                            label.Text = label.Text.Substring(0, 15);
                        }

                        break;
                    }
                default:
                    {
                        label.OverflowOptions = TextOverflow.Ellipse;
                        break;
                    }
            }
        }

        /// <summary>
        /// Adds an icon only for a non-blank Icon. Like the label, it is coloured active only in
        /// column 0. When no item has a title, a top margin of 14 is added.
        /// </summary>
        private void AddMenuIcon(BottomBarMenuModel item, StackLayout stackLayout)
        {
            if (!string.IsNullOrWhiteSpace(item.Icon))
            {
                var icon = new ColoredSvgCachedImage
                {
                    Source = item.Icon,
                    ImageColor = _colIndex == 0 ? Color.FromHex(BaseControl.BaseTheme[ActiveColor]) : Color.FromHex(BaseControl.BaseTheme[InactiveColor]),
                    MinimumHeightRequest = 24,
                    MinimumWidthRequest = 24
                };
                if (!hasTitles)
                {
                    icon.Margin = new Thickness(0, 14, 0, 0);
                }
                icon.AutomationId = AutomationId + "_image" + _colIndex;
                stackLayout.Children.Add(icon);
            }
        }

        /// <summary>
        /// A 20 by 20 frame with corner radius 10 draws as a circle. The margin of 25 on the left
        /// and -10 on top moves it right of centre and up past the top of its cell. The badge text
        /// uses the component's FontSize.
        /// </summary>
        private Frame CreateCircleBadge(string badge)
        {
            var badgeFrame = new Frame() { HeightRequest = 20, WidthRequest = 20, CornerRadius = 10, HorizontalOptions = LayoutOptions.Center, VerticalOptions = LayoutOptions.Start, Margin = new Thickness(25, -10, 0, 0), Padding = 0 };

            badgeFrame.BackgroundColor = Color.FromHex(BaseControl.BaseTheme[BadgeIconColor]);

            var badgeLabel = new LabelComponent();
            badgeLabel.Text = badge;
            badgeLabel.TextColor = Color.FromHex(BaseControl.BaseTheme[BadgeTextColor]);
            badgeLabel.HorizontalOptions = LayoutOptions.Center;
            badgeLabel.FontSize = FontSize;
            badgeLabel.VerticalOptions = LayoutOptions.Center;
            badgeLabel.HorizontalTextAlignment = TextAlignment.Center;
            badgeLabel.VerticalTextAlignment = TextAlignment.Center;
            badgeLabel.OverflowOptions = TextOverflow.Clip;
            badgeLabel.AutomationId = AutomationId + "_badgeLabel" + _colIndex;
            badgeFrame.Content = badgeLabel;

            return badgeFrame;
        }

        /// <summary>
        /// The sender is the item's stack. Its parent is the inner grid, and that grid's parent is
        /// RootLayout, whose children are the per-item grids being walked. SelectedItem and
        /// SelectedIndex are updated before the null check. Only the views inside each stack are
        /// recoloured, so the badge frames keep their colours.
        /// </summary>
        private void TapGestureRecognizer_Tapped(object sender, EventArgs e)
        {
            var tapStackLayout = (StackLayout)sender;
            TouchEffect(tapStackLayout);
            var item = (BottomBarMenuModel)((TappedEventArgs)e).Parameter;
            var children = ((Grid)tapStackLayout.Parent.Parent).Children;

            SelectedItem = item;
            SelectedIndex = tapStackLayout.TabIndex;
            if (children == null || SelectedItem == null)
            {
                return;
            }
            // A column turns active when its stack's TabIndex equals the tapped one. All other
            // columns turn inactive. Label font sizes are reapplied using the same no-title rule
            // as at render time.
            foreach (Grid child in children)
            {
                var stackLayout = (StackLayout)child.Children[0];

                var viewChildren = stackLayout.Children;
                if (viewChildren == null || viewChildren.Count == 0)
                {
                    return;
                }

                foreach (var view in viewChildren)
                {
                    if (view is ColoredSvgCachedImage byImage)
                    {
                        byImage.ImageColor = tapStackLayout.TabIndex == stackLayout.TabIndex
                            ? Color.FromHex(BaseControl.BaseTheme[ActiveColor])
                            : Color.FromHex(BaseControl.BaseTheme[InactiveColor]);
                    }
                    else if (view is LabelComponent byLabel)
                    {
                        byLabel.TextColor = tapStackLayout.TabIndex == stackLayout.TabIndex
                            ? Color.FromHex(BaseControl.BaseTheme[ActiveColor])
                            : Color.FromHex(BaseControl.BaseTheme[InactiveColor]);
                        byLabel.FontSize = !hasTitles ? 2 : FontSize;
                    }
                }
            }
            // The command runs first and receives the tapped item. The event is raised afterwards
            // with the same item.
            if (NavigationItemClickedCommand != null)
            {
                NavigationItemClickedCommand.Execute(item);
            }
            NavigationItemClicked?.Invoke(this, new CustomBottomMenuEventArgs(item));
        }

        /// <summary>
        /// Dims the tapped stack to 0.7 opacity. After about 100 ms, opacity goes back to 1 on the
        /// main thread. Task.Run keeps the tap handler from waiting on the delay.
        /// </summary>
        private void TouchEffect(StackLayout layout)
        {
            layout.Opacity = 0.7;
            Task.Run(async () =>
            {
                await Task.Delay(100);
                Device.BeginInvokeOnMainThread(() => { layout.Opacity = 1; });
            });
        }
        #endregion Private Methods

        #region Properties

        public ThemeColorName BackgroundColor
        {
            get => (ThemeColorName)GetValue(BackgroundColorProperty);
            set => SetValue(BackgroundColorProperty, value);
        }

        /// <summary>
        /// This holds a theme colour key. The XAML binding turns it into a Color for RootLayout
        /// through ThemeColorConverter.
        /// </summary>
        public static readonly BindableProperty BackgroundColorProperty =
            BindableProperty.Create(nameof(BackgroundColor), typeof(ThemeColorName), typeof(BottomNavigationBarComponent), ThemeColorName.BottomAppBarColor);

        /// <summary>
        /// A theme key, not a colour. It is looked up in BaseControl.BaseTheme and parsed with
        /// Color.FromHex each time a column is built or a tap recolours, so a change only shows on
        /// the next render or tap.
        /// </summary>
        public ThemeColorName InactiveColor
        {
            get => (ThemeColorName)GetValue(InactiveColorProperty);
            set => SetValue(InactiveColorProperty, value);
        }

        public static readonly BindableProperty InactiveColorProperty =
               BindableProperty.Create(nameof(InactiveColor), typeof(ThemeColorName), typeof(BottomNavigationBarComponent), ThemeColorName.HintColor);

        /// <summary>
        /// Used for column 0 at render time and for the tapped column afterwards, through the same
        /// theme lookup.
        /// </summary>
        public ThemeColorName ActiveColor
        {
            get => (ThemeColorName)GetValue(ActiveColorProperty);
            set => SetValue(ActiveColorProperty, value);
        }

        public static readonly BindableProperty ActiveColorProperty =
          BindableProperty.Create(nameof(ActiveColor), typeof(ThemeColorName), typeof(BottomNavigationBarComponent), ThemeColorName.PrimaryColor);

        /// <summary>
        /// The default is 12. Titled labels and badge text use this size, while labels in a bar
        /// with no titles use 2 instead.
        /// </summary>
        public double FontSize
        {
            get => (double)GetValue(FontSizeProperty);
            set => SetValue(FontSizeProperty, value);
        }

        public static readonly BindableProperty FontSizeProperty =
            BindableProperty.Create(nameof(FontSize), typeof(double), typeof(BottomNavigationBarComponent), 12.0);

        /// <summary>
        /// Read at render time and by the trimming rules. It has no default, so nothing renders
        /// until it is set and "Renderer" changes.
        /// </summary>
        public System.Collections.Generic.IList<BottomBarMenuModel> Items
        {
            get => (System.Collections.Generic.IList<BottomBarMenuModel>)GetValue(ItemsProperty);
            set => SetValue(ItemsProperty, value);
        }

        public static readonly BindableProperty ItemsProperty =
            BindableProperty.Create(nameof(Items), typeof(System.Collections.Generic.IList<BottomBarMenuModel>), typeof(BottomNavigationBarComponent));

        /// <summary>
        /// Theme key for the badge circle's background.
        /// </summary>
        public ThemeColorName BadgeIconColor
        {
            get => (ThemeColorName)GetValue(BadgeIconColorProperty);
            set => SetValue(BadgeIconColorProperty, value);
        }

        public static readonly BindableProperty BadgeIconColorProperty =
              BindableProperty.Create(nameof(BadgeIconColor), typeof(ThemeColorName), typeof(BottomNavigationBarComponent), ThemeColorName.PrimaryColor);

        /// <summary>
        /// Theme key for the badge text.
        /// </summary>
        public ThemeColorName BadgeTextColor
        {
            get => (ThemeColorName)GetValue(BadgeTextColorProperty);
            set => SetValue(BadgeTextColorProperty, value);
        }

        public static readonly BindableProperty BadgeTextColorProperty =
               BindableProperty.Create(nameof(BadgeTextColor), typeof(ThemeColorName), typeof(BottomNavigationBarComponent), ThemeColorName.PrimaryColorLight);

        /// <summary>
        /// Starts at -1. A render sets it to 0, and each tap sets it to the tapped column.
        /// </summary>
        public int SelectedIndex
        {
            get => (int)GetValue(SelectedIndexProperty);
            set => SetValue(SelectedIndexProperty, value);
        }

        public static readonly BindableProperty SelectedIndexProperty =
               BindableProperty.Create(nameof(SelectedIndex), typeof(int), typeof(BottomNavigationBarComponent), -1);

        /// <summary>
        /// Executed with the tapped BottomBarMenuModel whenever it is not null.
        /// </summary>
        public ICommand NavigationItemClickedCommand
        {
            get => (ICommand)GetValue(NavigationItemClickedCommandProperty);
            set => SetValue(NavigationItemClickedCommandProperty, value);
        }

        public static readonly BindableProperty NavigationItemClickedCommandProperty =
              BindableProperty.Create(nameof(NavigationItemClickedCommand), typeof(ICommand), typeof(BottomNavigationBarComponent));

        /// <summary>
        /// Set only by this class, either to the first item on render or to the tapped item.
        /// </summary>
        public BottomBarMenuModel SelectedItem
        {
            get => (BottomBarMenuModel)GetValue(SelectedItemProperty);
            private set => SetValue(SelectedItemProperty, value);
        }

        public static readonly BindableProperty SelectedItemProperty =
          BindableProperty.Create(nameof(SelectedItem), typeof(BottomBarMenuModel), typeof(BottomNavigationBarComponent));

        #endregion
        #region Events

        /// <summary>
        /// Raised on every completed tap, after NavigationItemClickedCommand has run.
        /// </summary>
        public event EventHandler<CustomBottomMenuEventArgs> NavigationItemClicked;

        #endregion Events
    }
}
