/*
 * Builds, in code, a hamburger menu with a left and a right drawer stacked in the same cell of
 * MainGrid. Sizes, colors, texts, items and the tap command are bound to properties of this view.
 * Each drawer has a header image and label above a menu list, plus a transparent overlay beside
 * it. Tapping or swiping the overlay, or swiping the drawer, sets ControlIsPresented to false.
 */
using FFImageLoading.Forms;
using FFImageLoading.Svg.Forms;
using Peldavik.Xamarin.UIControls.BaseControls;
using Peldavik.Xamarin.UIControls.Behavior;
using Peldavik.Xamarin.UIControls.ContentViewBase;
using System;
using Xamarin.Forms;
using Xamarin.Forms.Internals;
using Xamarin.Forms.Xaml;

namespace Peldavik.Xamarin.UIControls.PELDAVIKControls.HamburgerMenuControl
{
    public partial class PeldavikHamburgerMenuControlView : BaseControlContentView
    {
        public PeldavikHamburgerMenuControlView()
        {
            InitializeComponent();
            // The view starts hidden when ControlIsPresented is false.
            IsVisible = ControlIsPresented;
            OnHamburgerMenuAlignmentChanged(this, null, ControlPanelAlignment);
        }

        private PeldavikHamburgerMenuControlView ParentHamburgerView;
        private Grid MainGrid;
        private Grid leftHamburgerGrid;
        private Grid leftHeaderGrid;
        private Frame leftProfileImageFrame;
        private SvgCachedImage leftImgSource;
        private PELDAVIKLabel leftHeaderName;
        private Grid leftMenuGrid;
        private PELDAVIKListView leftMenuList;
        private Grid rightHamburgerGrid;
        private Grid rightHeaderGrid;
        private Frame rightProfileImageFrame;
        private SvgCachedImage rightImgSource;
        private PELDAVIKLabel rightHeaderName;
        private Grid rightMenuGrid;
        private PELDAVIKListView RightMenuList;

        /// <summary>
        /// Overlay tap or swipe: closes the menu.
        /// </summary>
        private void CloseNavigation_Tapped(object sender, EventArgs e)
        {
            ControlIsPresented = false;
        }

        /// <summary>
        /// Keeps the index of the tapped item; ItemTappedCommand runs through the list's behavior.
        /// </summary>
        private void ListView_ItemTapped(object sender, ItemTappedEventArgs e)
        {
            // Both lists share this handler, so the index comes from whichever list was tapped
            // last.
            SelectedItemIndexValue = e.ItemIndex;
        }

        /// <summary>
        /// Builds the rows of the left menu list from CreateMenuItemTemplate.
        /// </summary>
        private class dc
        {
            internal object[] parentValues;
            internal PeldavikHamburgerMenuControlView root;

            /// <summary>
            /// Called for every row, so each row gets new content from a freshly created template.
            /// </summary>
            internal object LoadDataTemplate() => root.CreateMenuItemTemplate().CreateContent();
        }

        /// <summary>
        /// The same for the right menu list.
        /// </summary>
        private class dd : dc
        {
        }

        /// <summary>
        /// The left drawer puts the menu column, whose width is bound to ControlWidth, before the
        /// star overlay; the right drawer reverses that order. Each element's StyleId is set from
        /// its registered name only when it is still null.
        /// </summary>
        private void InitializeComponent()
        {
            ParentHamburgerView = this;

            MainGrid = new Grid
            {
                ColumnSpacing = 0,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand
            };
            MainGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Star });
            MainGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });

            // Left drawer
            var leftStack = new StackLayout();
            Grid.SetRow(leftStack, 0);
            Grid.SetColumn(leftStack, 0);
            var leftStackSwipe = new SwipeGestureRecognizer { Direction = SwipeDirection.Left };
            leftStackSwipe.Swiped += CloseNavigation_Tapped;
            leftStack.GestureRecognizers.Add(leftStackSwipe);

            leftHamburgerGrid = new Grid
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand,
                ColumnSpacing = 0
            };
            leftHamburgerGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Star });
            var leftMenuColumn = new ColumnDefinition();
            leftMenuColumn.SetBinding(ColumnDefinition.WidthProperty, new Binding("ControlWidth", source: this));
            leftHamburgerGrid.ColumnDefinitions.Add(leftMenuColumn);
            leftHamburgerGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });

            var leftContentGrid = new Grid
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand,
                RowSpacing = 0,
                Margin = new Thickness(0)
            };
            Grid.SetRow(leftContentGrid, 0);
            Grid.SetColumn(leftContentGrid, 0);
            var leftHeaderRow = new RowDefinition();
            leftHeaderRow.SetBinding(RowDefinition.HeightProperty, new Binding("ControlHeaderHeight", source: this));
            leftContentGrid.RowDefinitions.Add(leftHeaderRow);
            leftContentGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Star });
            leftContentGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });

            leftHeaderGrid = new Grid();
            Grid.SetRow(leftHeaderGrid, 0);
            Grid.SetColumn(leftHeaderGrid, 0);
            leftHeaderGrid.SetBinding(VisualElement.BackgroundColorProperty, new Binding("ControlHeaderBackgroundColor", source: this));
            leftHeaderGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(4, GridUnitType.Star) });
            leftHeaderGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Star });
            leftHeaderGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });

            leftProfileImageFrame = new Frame
            {
                Padding = new Thickness(0),
                HorizontalOptions = LayoutOptions.CenterAndExpand,
                VerticalOptions = LayoutOptions.CenterAndExpand,
                BackgroundColor = Color.Transparent,
                HasShadow = false
            };
            Grid.SetRow(leftProfileImageFrame, 0);
            Grid.SetColumn(leftProfileImageFrame, 0);
            leftProfileImageFrame.SetBinding(Frame.BorderColorProperty, new Binding("ControlHeaderImageBorderColor", source: this));
            leftProfileImageFrame.SetBinding(Frame.CornerRadiusProperty, new Binding("ControlHeaderImageCornerRadius", source: this));
            leftProfileImageFrame.SetBinding(VisualElement.HeightRequestProperty, new Binding("ControlHeaderImageHeight", source: this));
            leftProfileImageFrame.SetBinding(VisualElement.WidthRequestProperty, new Binding("ControlHeaderImageWidth", source: this));

            leftImgSource = new SvgCachedImage
            {
                Aspect = Aspect.AspectFit,
                HorizontalOptions = LayoutOptions.Fill,
                VerticalOptions = LayoutOptions.Fill
            };
            leftImgSource.SetBinding(CachedImage.SourceProperty, new Binding("ControlHeaderIcon", source: this));
            leftProfileImageFrame.Content = leftImgSource;
            leftHeaderGrid.Children.Add(leftProfileImageFrame);

            leftHeaderName = new PELDAVIKLabel
            {
                HorizontalOptions = LayoutOptions.Center,
                VerticalOptions = LayoutOptions.Start
            };
            Grid.SetRow(leftHeaderName, 1);
            Grid.SetColumn(leftHeaderName, 0);
            leftHeaderName.SetBinding(Label.TextProperty, new Binding("ControlHeaderText", source: this));
            leftHeaderName.SetBinding(Label.FontSizeProperty, new Binding("ControlHeaderFontSize", source: this));
            leftHeaderName.SetBinding(Label.FontAttributesProperty, new Binding("ControlHeaderFontAttribute", source: this));
            leftHeaderName.SetBinding(Label.FontFamilyProperty, new Binding("ControlHeaderFontFamily", source: this));
            leftHeaderName.SetBinding(Label.TextColorProperty, new Binding("ControlHeaderTextColor", source: this));
            leftHeaderGrid.Children.Add(leftHeaderName);
            leftContentGrid.Children.Add(leftHeaderGrid);

            leftMenuGrid = new Grid();
            Grid.SetRow(leftMenuGrid, 1);
            Grid.SetColumn(leftMenuGrid, 0);
            leftMenuGrid.SetBinding(VisualElement.BackgroundColorProperty, new Binding("ControlMenuBackgroundColor", source: this));

            leftMenuList = new PELDAVIKListView
            {
                Margin = new Thickness(0, 10, 0, 0),
                HasUnevenRows = false,
                SeparatorVisibility = SeparatorVisibility.None
            };
            leftMenuList.SetBinding(VisualElement.BackgroundColorProperty, new Binding("ControlMenuBackgroundColor", source: this));
            leftMenuList.ItemTapped += ListView_ItemTapped;
            leftMenuList.SetBinding(ListView.ItemsSourceProperty, new Binding("ControlMenuItemsSource", source: this));
            leftMenuList.SetBinding(ListView.RowHeightProperty, new Binding("ControlMenuItemHeight", source: this));
            var leftItemTappedBehavior = new EventToCommandBehavior();
            leftItemTappedBehavior.SetBinding(EventToCommandBehavior.CommandProperty, new Binding("ItemTappedCommand", source: this));
            leftItemTappedBehavior.SetValue(EventToCommandBehavior.EventNameProperty, "ItemTapped");
            leftMenuList.Behaviors.Add(leftItemTappedBehavior);
            var leftItemTemplate = new DataTemplate();
            var leftItemTemplateLoader = new dc
            {
                parentValues = new object[] { leftItemTemplate, leftMenuList, leftMenuGrid, leftContentGrid, leftHamburgerGrid, leftStack, MainGrid, this },
                root = this
            };
            ((IDataTemplate)leftItemTemplate).LoadTemplate = leftItemTemplateLoader.LoadDataTemplate;
            leftMenuList.ItemTemplate = leftItemTemplate;
            leftMenuGrid.Children.Add(leftMenuList);
            leftContentGrid.Children.Add(leftMenuGrid);
            leftHamburgerGrid.Children.Add(leftContentGrid);

            var leftOverlayGrid = new Grid { BackgroundColor = Color.Transparent };
            Grid.SetRow(leftOverlayGrid, 0);
            Grid.SetColumn(leftOverlayGrid, 1);
            var leftOverlayTap = new TapGestureRecognizer();
            leftOverlayTap.Tapped += CloseNavigation_Tapped;
            leftOverlayGrid.GestureRecognizers.Add(leftOverlayTap);
            var leftOverlaySwipe = new SwipeGestureRecognizer { Direction = SwipeDirection.Left };
            leftOverlaySwipe.Swiped += CloseNavigation_Tapped;
            leftOverlayGrid.GestureRecognizers.Add(leftOverlaySwipe);
            leftHamburgerGrid.Children.Add(leftOverlayGrid);

            leftStack.Children.Add(leftHamburgerGrid);
            MainGrid.Children.Add(leftStack);

            // Right drawer
            rightHamburgerGrid = new Grid
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand,
                ColumnSpacing = 0
            };
            Grid.SetRow(rightHamburgerGrid, 0);
            Grid.SetColumn(rightHamburgerGrid, 0);
            rightHamburgerGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Star });
            rightHamburgerGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
            var rightMenuColumn = new ColumnDefinition();
            rightMenuColumn.SetBinding(ColumnDefinition.WidthProperty, new Binding("ControlWidth", source: this));
            rightHamburgerGrid.ColumnDefinitions.Add(rightMenuColumn);
            var rightGridSwipe = new SwipeGestureRecognizer { Direction = SwipeDirection.Right };
            rightGridSwipe.Swiped += CloseNavigation_Tapped;
            rightHamburgerGrid.GestureRecognizers.Add(rightGridSwipe);

            var rightOverlayGrid = new Grid { BackgroundColor = Color.Transparent };
            Grid.SetRow(rightOverlayGrid, 0);
            Grid.SetColumn(rightOverlayGrid, 0);
            var rightOverlayTap = new TapGestureRecognizer();
            rightOverlayTap.Tapped += CloseNavigation_Tapped;
            rightOverlayGrid.GestureRecognizers.Add(rightOverlayTap);
            var rightOverlaySwipe = new SwipeGestureRecognizer { Direction = SwipeDirection.Right };
            rightOverlaySwipe.Swiped += CloseNavigation_Tapped;
            rightOverlayGrid.GestureRecognizers.Add(rightOverlaySwipe);
            rightHamburgerGrid.Children.Add(rightOverlayGrid);

            var rightContentGrid = new Grid
            {
                HorizontalOptions = LayoutOptions.Fill,
                VerticalOptions = LayoutOptions.Fill,
                RowSpacing = 0
            };
            Grid.SetRow(rightContentGrid, 0);
            Grid.SetColumn(rightContentGrid, 1);
            var rightHeaderRow = new RowDefinition();
            rightHeaderRow.SetBinding(RowDefinition.HeightProperty, new Binding("ControlHeaderHeight", source: this));
            rightContentGrid.RowDefinitions.Add(rightHeaderRow);
            rightContentGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Star });
            rightContentGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });

            rightHeaderGrid = new Grid();
            Grid.SetRow(rightHeaderGrid, 0);
            Grid.SetColumn(rightHeaderGrid, 0);
            rightHeaderGrid.SetBinding(VisualElement.BackgroundColorProperty, new Binding("ControlHeaderBackgroundColor", source: this));
            rightHeaderGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(4, GridUnitType.Star) });
            rightHeaderGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Star });
            rightHeaderGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });

            rightProfileImageFrame = new Frame
            {
                Padding = new Thickness(0),
                HorizontalOptions = LayoutOptions.CenterAndExpand,
                VerticalOptions = LayoutOptions.CenterAndExpand,
                BackgroundColor = Color.Transparent,
                HasShadow = false
            };
            Grid.SetRow(rightProfileImageFrame, 0);
            Grid.SetColumn(rightProfileImageFrame, 0);
            rightProfileImageFrame.SetBinding(Frame.BorderColorProperty, new Binding("ControlHeaderImageBorderColor", source: this));
            rightProfileImageFrame.SetBinding(Frame.CornerRadiusProperty, new Binding("ControlHeaderImageCornerRadius", source: this));
            rightProfileImageFrame.SetBinding(VisualElement.HeightRequestProperty, new Binding("ControlHeaderImageHeight", source: this));
            rightProfileImageFrame.SetBinding(VisualElement.WidthRequestProperty, new Binding("ControlHeaderImageWidth", source: this));

            rightImgSource = new SvgCachedImage
            {
                Aspect = Aspect.AspectFit,
                HorizontalOptions = LayoutOptions.Fill,
                VerticalOptions = LayoutOptions.Fill
            };
            rightImgSource.SetBinding(CachedImage.SourceProperty, new Binding("ControlHeaderIcon", source: this));
            rightProfileImageFrame.Content = rightImgSource;
            rightHeaderGrid.Children.Add(rightProfileImageFrame);

            rightHeaderName = new PELDAVIKLabel
            {
                HorizontalOptions = LayoutOptions.Center,
                VerticalOptions = LayoutOptions.Start
            };
            Grid.SetRow(rightHeaderName, 1);
            Grid.SetColumn(rightHeaderName, 0);
            rightHeaderName.SetBinding(Label.TextProperty, new Binding("ControlHeaderText", source: this));
            rightHeaderName.SetBinding(Label.FontSizeProperty, new Binding("ControlHeaderFontSize", source: this));
            rightHeaderName.SetBinding(Label.FontAttributesProperty, new Binding("ControlHeaderFontAttribute", source: this));
            rightHeaderName.SetBinding(Label.FontFamilyProperty, new Binding("ControlHeaderFontFamily", source: this));
            rightHeaderName.SetBinding(Label.TextColorProperty, new Binding("ControlHeaderTextColor", source: this));
            rightHeaderGrid.Children.Add(rightHeaderName);
            rightContentGrid.Children.Add(rightHeaderGrid);

            rightMenuGrid = new Grid();
            Grid.SetRow(rightMenuGrid, 1);
            Grid.SetColumn(rightMenuGrid, 0);
            rightMenuGrid.SetBinding(VisualElement.BackgroundColorProperty, new Binding("ControlMenuBackgroundColor", source: this));

            RightMenuList = new PELDAVIKListView
            {
                Margin = new Thickness(0, 10, 0, 0),
                HasUnevenRows = false
            };
            RightMenuList.ItemTapped += ListView_ItemTapped;
            RightMenuList.SetBinding(VisualElement.BackgroundColorProperty, new Binding("ControlMenuBackgroundColor", source: this));
            RightMenuList.SetBinding(ListView.ItemsSourceProperty, new Binding("ControlMenuItemsSource", source: this));
            RightMenuList.SetBinding(ListView.RowHeightProperty, new Binding("ControlMenuItemHeight", source: this));
            var rightItemTappedBehavior = new EventToCommandBehavior();
            rightItemTappedBehavior.SetBinding(EventToCommandBehavior.CommandProperty, new Binding("ItemTappedCommand", source: this));
            rightItemTappedBehavior.SetValue(EventToCommandBehavior.EventNameProperty, "ItemTapped");
            RightMenuList.Behaviors.Add(rightItemTappedBehavior);
            var rightItemTemplate = new DataTemplate();
            var rightItemTemplateLoader = new dd
            {
                parentValues = new object[] { rightItemTemplate, RightMenuList, rightMenuGrid, rightContentGrid, rightHamburgerGrid, MainGrid, this },
                root = this
            };
            ((IDataTemplate)rightItemTemplate).LoadTemplate = rightItemTemplateLoader.LoadDataTemplate;
            RightMenuList.ItemTemplate = rightItemTemplate;
            rightMenuGrid.Children.Add(RightMenuList);
            rightContentGrid.Children.Add(rightMenuGrid);
            rightHamburgerGrid.Children.Add(rightContentGrid);
            MainGrid.Children.Add(rightHamburgerGrid);

            var nameScope = NameScope.GetNameScope(this) ?? new NameScope();
            NameScope.SetNameScope(this, nameScope);

            void RegisterElementName(string name, Element element)
            {
                nameScope.RegisterName(name, element);
                if (element.StyleId == null)
                {
                    element.StyleId = name;
                }
            }

            RegisterElementName("ParentHamburgerView", this);
            RegisterElementName("MainGrid", MainGrid);
            RegisterElementName("leftHamburgerGrid", leftHamburgerGrid);
            RegisterElementName("leftHeaderGrid", leftHeaderGrid);
            RegisterElementName("leftProfileImageFrame", leftProfileImageFrame);
            RegisterElementName("leftImgSource", leftImgSource);
            RegisterElementName("leftHeaderName", leftHeaderName);
            RegisterElementName("leftMenuGrid", leftMenuGrid);
            RegisterElementName("leftMenuList", leftMenuList);
            RegisterElementName("rightHamburgerGrid", rightHamburgerGrid);
            RegisterElementName("rightHeaderGrid", rightHeaderGrid);
            RegisterElementName("rightProfileImageFrame", rightProfileImageFrame);
            RegisterElementName("rightImgSource", rightImgSource);
            RegisterElementName("rightHeaderName", rightHeaderName);
            RegisterElementName("rightMenuGrid", rightMenuGrid);
            RegisterElementName("RightMenuList", RightMenuList);

            Content = MainGrid;
        }
    }
}
