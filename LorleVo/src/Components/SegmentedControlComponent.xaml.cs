/*
 * Builds a row of tappable segments from a bound collection of SegmentItem values and keeps track
 * of which one is selected. When ItemSource is replaced, OnPropertyChanged calls SetItemSource.
 * SetItemSource clears the grid, removes items that have neither text nor image, and draws one
 * star-width column per item. In Button mode each column holds a plain label or image, and in
 * Slider mode the label or image sits over a frame that fades in or out. Later edits to the same
 * collection reach SetItemSource through ItemSource_CollectionChanged. A tap reads the segment's
 * index from its StyleId, sets SelectedItem (whose change callback recolors the segments) and then
 * notifies ItemClickedCommand and the ItemClicked event.
 */
using System;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Windows.Input;
using LorleVo.BaseControls;
using LorleVo.Components;
using LorleVo.Theme;
using LorleVo.Utils;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace LorleVo.Components
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SegmentedControlComponent : ContentView
    {
        //Defaults
        private static double defaultFontSize = 12;
        /// <summary>
        /// SetItemSource also falls back to these sizes when FontSize or IconSize has been set to
        /// zero.
        /// </summary>
        private static double defaultIconSize = 24;
        private static LorleVo.Enums.SegmentedControlDiplayMode defaultDiplayMode = LorleVo.Enums.SegmentedControlDiplayMode.Button;
        private static LorleVo.Enums.ThemeColorName defaultActiveColor = LorleVo.Enums.ThemeColorName.PrimaryColor;
        private static LorleVo.Enums.ThemeColorName defaultInactiveColor = Enums.ThemeColorName.BackgroundColor;

        //Bindable Properties
        public static readonly BindableProperty IconSizeProperty = BindableProperty.Create(nameof(IconSize), typeof(double), typeof(SegmentedControlComponent), defaultIconSize, BindingMode.TwoWay, propertyChanged: null);
        public static readonly BindableProperty FontSizeProperty = BindableProperty.Create(nameof(FontSize), typeof(double), typeof(SegmentedControlComponent), defaultFontSize, BindingMode.TwoWay, propertyChanged: null);
        public static readonly BindableProperty ItemClickedCommandProperty = BindableProperty.Create(nameof(ItemClickedCommand), typeof(ICommand), typeof(SegmentedControlComponent), null, BindingMode.TwoWay, propertyChanged: null);
        public static readonly BindableProperty DisplayModeProperty = BindableProperty.Create(nameof(DisplayMode), typeof(LorleVo.Enums.SegmentedControlDiplayMode), typeof(SegmentedControlComponent), defaultDiplayMode, BindingMode.TwoWay, propertyChanged: null);
        public static readonly BindableProperty ItemSourceProperty = BindableProperty.Create(nameof(ItemSource), typeof(ObservableCollection<SegmentItem>), typeof(SegmentedControlComponent), null, BindingMode.TwoWay, propertyChanged: (bindable, oldVal, newval) =>
        {
            // The segments are drawn again whenever the bound collection changes.
            SegmentedControlComponent mySelf = (SegmentedControlComponent)bindable;
            // The handler moves from the old collection to the new one, so edits to a replaced
            // collection no longer redraw this control. A null value on either side fails the
            // pattern match and is skipped. The redraw for the new collection itself comes from
            // OnPropertyChanged.
            if (oldVal is ObservableCollection<SegmentItem> oldItems) oldItems.CollectionChanged -= mySelf.ItemSource_CollectionChanged;
            if (newval is ObservableCollection<SegmentItem> newItems) newItems.CollectionChanged += mySelf.ItemSource_CollectionChanged;
        });
        public static readonly BindableProperty SelectedItemProperty = BindableProperty.Create(nameof(SelectedItem), typeof(SegmentItem), typeof(SegmentedControlComponent), null, BindingMode.TwoWay, propertyChanged: (bindable, oldVal, newval) =>
        {
            SegmentedControlComponent mySelf = (SegmentedControlComponent)bindable;

            // Only a different item that is present in the current ItemSource changes the
            // highlight. Null, or an item that is not in the collection, is stored without
            // touching the segments.
            if (newval != oldVal && mySelf.ItemSource != null && mySelf.ItemSource.IndexOf((SegmentItem)newval) >= 0)
            {
                int index = mySelf.ItemSource.IndexOf((SegmentItem)newval);

                // The item's index in ItemSource is also its column and its position in
                // parentGrid.Children, because one child is added per item in order.
                mySelf.SetItemToBeSelected(index);
            }
        });
        /// <summary>
        /// The theme table supplies hex strings, which are read once when the property is
        /// registered, so these defaults do not follow later theme changes.
        /// </summary>
        public static readonly BindableProperty ActiveColorProperty = BindableProperty.Create(nameof(ActiveColor), typeof(Color), typeof(SegmentedControlComponent), Color.FromHex(BaseControl.BaseTheme[defaultActiveColor]), BindingMode.TwoWay, propertyChanged: null);
        public static readonly BindableProperty InactiveColorProperty = BindableProperty.Create(nameof(InactiveColor), typeof(Color), typeof(SegmentedControlComponent), Color.FromHex(BaseControl.BaseTheme[defaultInactiveColor]), BindingMode.TwoWay, propertyChanged: null);
        /// <summary>
        /// FrameCornerRadius is applied to the outer frame only in Slider mode, and
        /// InnerFrameCornerRadius shapes each segment's background frame there. Unlike the other
        /// properties, both are registered one-way.
        /// </summary>
        public static readonly BindableProperty FrameCornerRadiusProperty = BindableProperty.Create(nameof(FrameCornerRadius), typeof(float), typeof(SegmentedControlComponent), (float)5, BindingMode.OneWay, propertyChanged: null);
        public static readonly BindableProperty InnerFrameCornerRadiusProperty = BindableProperty.Create(nameof(InnerFrameCornerRadius), typeof(float), typeof(SegmentedControlComponent), (float)5, BindingMode.OneWay, propertyChanged: null);
        public static readonly BindableProperty FontAttributeProperty = BindableProperty.Create(nameof(FontAttribute), typeof(FontAttributes), typeof(SegmentedControlComponent), FontAttributes.Bold, BindingMode.TwoWay, propertyChanged: null);

        public event EventHandler<SegementedControlEventArgs> ItemClicked;
        public double IconSize { get { return (double)GetValue(IconSizeProperty); } set { SetValue(IconSizeProperty, value); } }
        public double FontSize { get { return (double)GetValue(FontSizeProperty); } set { SetValue(FontSizeProperty, value); } }
        public ICommand ItemClickedCommand { get { return (ICommand)GetValue(ItemClickedCommandProperty); } set { SetValue(ItemClickedCommandProperty, value); } }
        public LorleVo.Enums.SegmentedControlDiplayMode DisplayMode { get { return (LorleVo.Enums.SegmentedControlDiplayMode)GetValue(DisplayModeProperty); } set { SetValue(DisplayModeProperty, value); } }
        public ObservableCollection<SegmentItem> ItemSource { get { return (ObservableCollection<SegmentItem>)GetValue(ItemSourceProperty); } set { SetValue(ItemSourceProperty, value); } }
        public SegmentItem SelectedItem { get { return (SegmentItem)GetValue(SelectedItemProperty); } set { SetValue(SelectedItemProperty, value); } }
        public Color ActiveColor { get { return (Color)GetValue(ActiveColorProperty); } set { SetValue(ActiveColorProperty, value); } }
        public Color InactiveColor { get { return (Color)GetValue(InactiveColorProperty); } set { SetValue(InactiveColorProperty, value); } }
        public float FrameCornerRadius { get { return (float)GetValue(FrameCornerRadiusProperty); } set { SetValue(FrameCornerRadiusProperty, value); } }
        public float InnerFrameCornerRadius { get { return (float)GetValue(InnerFrameCornerRadiusProperty); } set { SetValue(InnerFrameCornerRadiusProperty, value); } }
        public FontAttributes FontAttribute { get { return (FontAttributes)GetValue(FontAttributeProperty); } set { SetValue(FontAttributeProperty, value); } }

        /// <summary>
        /// Prefix passed to every ToAutomationID call, for the container and for each segment.
        /// </summary>
        private string abbreviation = "scc";

        /// <summary>
        /// True while FilterItemSource removes items, so its own removals do not redraw.
        /// </summary>
        private bool isFiltering;

        //Initalizations

        public SegmentedControlComponent()
        {
            // InitializeComponent creates parentGrid and frameContainer from the XAML, so it must
            // run before anything here touches them.
            InitializeComponent();
            SetBorderColorChanged();
        }

        //Events

        protected override void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            base.OnPropertyChanged(propertyName);

            // Only these three property names are handled. A change to DisplayMode, InactiveColor
            // or the sizes takes effect only when ItemSource is next set or its collection
            // changes.
            if (propertyName == nameof(ActiveColor))
            {
                SetBorderColorChanged();
            }
            else if (propertyName == nameof(ItemSource))
            {
                SetItemSource();
            }
            else if (propertyName.Equals(nameof(AutomationId)))
            {
                SetAutomationIDs();
            }
        }

        /// <summary>
        /// Assign Automation ids to components in the control.
        /// </summary>
        private void SetAutomationIDs()
        {
            // If AutomationId is empty, the container keeps whatever id it already had.
            if (!string.IsNullOrEmpty(AutomationId))
            {
                frameContainer.AutomationId = AutomationId.ToAutomationID(abbreviation, "complete_view");
            }
        }


        private void SetBorderColorChanged()
        {
            // The grid background shows through around and between the segments, and the outer
            // frame's border uses the same color.
            parentGrid.BackgroundColor = ActiveColor;
            frameContainer.BorderColor = ActiveColor;
        }

        // Methods

        private void SetItemSource()
        {
            // Clean up old values
            parentGrid.ColumnDefinitions = new ColumnDefinitionCollection();
            // The grid must start empty, because selection later finds each segment by its
            // position in Children.
            parentGrid.Children.Clear();
            // Writing FontSize or IconSize raises OnPropertyChanged again, but those names are not
            // handled there, so nothing recurses.
            FontSize = FontSize == 0 ? defaultFontSize : FontSize;
            IconSize = IconSize == 0 ? defaultIconSize : IconSize;

            //If there is no item left to load. Close it.
            if (ItemSource == null || ItemSource.Count == 0)
            {
                // The control stays hidden until a non-empty collection arrives. The check below
                // makes it visible again.
                HideSegmentedControl();
                return;
            }

            // A control that hid itself for an empty collection shows again once it has items.
            if (!frameContainer.IsVisible) IsVisible = frameContainer.IsVisible = true;

            // Each RemoveAt inside FilterItemSource raises CollectionChanged. The flag stops those
            // events from restarting SetItemSource partway through the loop.
            isFiltering = true;
            // After filtering, every item has text or an image, so each item gets exactly one grid
            // child and column indices line up with ItemSource indices.
            FilterItemSource();
            isFiltering = false;

            // The drawing runs after filtering, so the loops in the Show methods see only items
            // that produce a view.
            ShowControlBasedOnDisplayMode();
        }

        private void ItemSource_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            // Any add, remove, move or replace in the bound collection rebuilds every segment from
            // scratch.
            if (!isFiltering) SetItemSource();
        }

        private void ShowSliderSegmentedControl()
        {
            frameContainer.CornerRadius = FrameCornerRadius;

            // In Slider mode the grid shows InactiveColor, and the 2-unit padding leaves a thin
            // band of it around the segments inside the outer frame.
            parentGrid.BackgroundColor = InactiveColor;

            parentGrid.Padding = new Thickness(2);

            for (int x = 0; x < ItemSource.Count; x++)
            {
                // Star widths split the row evenly. For example, three items get one third of the
                // width each.
                parentGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });

                if (!string.IsNullOrEmpty(ItemSource[x].Text))
                {
                    Label label = GetLabelWithText(ItemSource[x].Text, x);
                    AddItemToLayout(label, x);
                }
                else if (!string.IsNullOrEmpty(ItemSource[x].ImageSource))
                {
                    ColoredSvgCachedImage image = GetSvgImage(ItemSource[x].ImageSource, x);
                    AddItemToLayout(image, x);
                }
            }

            SetFirstItemToSelected();
        }

        private void AddItemToLayout(object item, int index)
        {
            // The frame is stretched by the proportional rectangle to fill its layout.
            // HeightRequest only gives it a size to start from. Its opacity is what
            // SetSliderTappedView animates to mark the selected segment.
            var frame = new Frame { Padding = 0, HeightRequest = 100, BackgroundColor = ActiveColor, CornerRadius = InnerFrameCornerRadius, HasShadow = false };
            var absoluteLayout = new AbsoluteLayout();

            // The frame is added first and the label or image second. SetItemToBeSelected and
            // SetSliderTappedView read Children[0] as the frame and Children[1] as the content.
            absoluteLayout.Children.Add(frame, new Rectangle(0, 0, 1, 1), AbsoluteLayoutFlags.All);

            if (item is Label)
            {
                absoluteLayout.Children.Add((item as Label), new Rectangle(0.5, 0.5, 1, 1), AbsoluteLayoutFlags.All);
            }
            else if (item is ColoredSvgCachedImage)
            {
                absoluteLayout.Children.Add((item as ColoredSvgCachedImage), new Rectangle(0.5, 0.5, 1, 1), AbsoluteLayoutFlags.All);
            }

            parentGrid.Children.Add(absoluteLayout);
            // The AbsoluteLayout, not the inner label, is the grid child in Slider mode. That is
            // why SetItemToBeSelected and SetSliderTappedView unwrap it.
            Grid.SetColumn(absoluteLayout, index);
        }


        internal void InvokeEventListener(SegmentItem selectedItem)
        {
            // The command runs only when it allows the item. The ItemClicked event below is raised
            // either way, after the command.
            if (ItemClickedCommand != null && ItemClickedCommand.CanExecute(selectedItem))
            {
                ItemClickedCommand?.Execute(selectedItem);
            }

            if (ItemClicked != null)
            {
                // The event args carry the item that is now SelectedItem.
                ItemClicked?.Invoke(this, new SegementedControlEventArgs(selectedItem));
            }
        }

        private void ShowButtonSegmentedControl()
        {
            // In Button mode the labels and images are direct grid children, so
            // SetButtonTappedView compares them without unwrapping.
            for (int x = 0; x < ItemSource.Count; x++)
            {
                parentGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });

                if (!string.IsNullOrEmpty(ItemSource[x].Text))
                {
                    Label label = GetLabelWithText(ItemSource[x].Text, x);
                    parentGrid.Children.Add(label);
                    Grid.SetColumn(label, x);
                }
                else if (!string.IsNullOrEmpty(ItemSource[x].ImageSource))
                {
                    ColoredSvgCachedImage image = GetSvgImage(ItemSource[x].ImageSource, x);
                    parentGrid.Children.Add(image);
                    Grid.SetColumn(image, x);
                }
            }

            SetFirstItemToSelected();
        }

        private void SetFirstItemToSelected()
        {
            // A SelectedItem that survived the redraw keeps its highlight.
            if (SelectedItem != null && ItemSource.IndexOf(SelectedItem) >= 0)
            {
                SetItemToBeSelected(ItemSource.IndexOf(SelectedItem));
            }
            else
            {
                // Assigning the first item fires the SelectedItem callback, which does the
                // highlighting. For example, with three items and no selection, SelectedItem
                // becomes item 0, IndexOf returns 0 and SetItemToBeSelected(0) runs.
                SelectedItem = ItemSource[0];
            }
        }

        private void SetItemToBeSelected(int index)
        {
            // The index is relied on to match a grid child, because the grid holds exactly one
            // child per ItemSource item.
            var item = parentGrid.Children[index];

            if (DisplayMode == LorleVo.Enums.SegmentedControlDiplayMode.Button)
            {
                SetButtonTappedView(item);
            }
            else if (DisplayMode == LorleVo.Enums.SegmentedControlDiplayMode.Slider)
            {
                var absoluteLayoutChildren = (item as AbsoluteLayout).Children;
                // Index 1 is the label or image. Index 0 is the background frame added in
                // AddItemToLayout.
                var labelItem = absoluteLayoutChildren[1];
                SetSliderTappedView(labelItem);
            }

        }

        //On Selected Item
        private void SetButtonTappedView(View item)
        {
            // Every other segment is reset, so at most one shows the selected colors after each
            // call.
            var children = parentGrid.Children;

            if (item is Label)
            {
                var labelItem = item as Label;
                for (int x = 0; x < children.Count; x++)
                {
                    if (children[x] != labelItem)
                    {
                        var child = children[x] as Label;

                        if (child != null)
                        {
                            // Unselected segments use InactiveColor behind ActiveColor content.
                            // The selected one swaps the two.
                            child.BackgroundColor = InactiveColor;
                            child.TextColor = ActiveColor;
                        }
                        else
                        {
                            var svgImage = children[x] as ColoredSvgCachedImage;

                            if (svgImage != null)
                            {
                                svgImage.BackgroundColor = InactiveColor;
                                svgImage.ImageColor = ActiveColor;
                            }
                        }
                    }
                }

                labelItem.BackgroundColor = ActiveColor;
                labelItem.TextColor = InactiveColor;
                // Only the selected label is given FontAttribute here. The others keep the
                // attributes they were created with.
                labelItem.FontAttributes = FontAttribute;
            }
            else if (item is ColoredSvgCachedImage)
            {
                var svgImage = item as ColoredSvgCachedImage;

                for (int x = 0; x < children.Count; x++)
                {
                    if (children[x] != svgImage)
                    {
                        var child = children[x] as Label;

                        if (child != null)
                        {
                            child.BackgroundColor = InactiveColor;
                            child.TextColor = ActiveColor;
                        }
                        else
                        {
                            var svgImage2 = children[x] as ColoredSvgCachedImage;

                            if (svgImage2 != null)
                            {
                                svgImage2.BackgroundColor = InactiveColor;
                                svgImage2.ImageColor = ActiveColor;
                            }
                        }
                    }
                }

                svgImage.BackgroundColor = ActiveColor;
                svgImage.ImageColor = InactiveColor;
            }
        }

        private void SetSliderTappedView(View item)
        {
            var children = parentGrid.Children;

            if (item is Label)
            {
                var labelItem = item as Label;

                for (int x = 0; x < children.Count; x++)
                {
                    var absoluteLayout = children[x] as AbsoluteLayout;

                    // Unselected segments fade their frame out over 100 ms and draw their content
                    // in ActiveColor against the InactiveColor grid.
                    if (absoluteLayout.Children[1] != labelItem)
                    {
                        (absoluteLayout.Children[0] as Frame).FadeTo(0, 100);
                        if (absoluteLayout.Children[1] is Label otherLabel)
                            otherLabel.TextColor = ActiveColor;
                        else if (absoluteLayout.Children[1] is ColoredSvgCachedImage otherImage)
                            otherImage.ImageColor = ActiveColor;
                    }
                    else
                    {
                        (absoluteLayout.Children[1] as Label).TextColor = InactiveColor;
                    }
                }

                (((labelItem.Parent as AbsoluteLayout).Children[0]) as Frame).FadeTo(1, 100);
            }
            else if (item is ColoredSvgCachedImage)
            {
                var svgImage = item as ColoredSvgCachedImage;

                for (int x = 0; x < children.Count; x++)
                {
                    var absoluteLayout = children[x] as AbsoluteLayout;

                    if (absoluteLayout.Children[1] != svgImage)
                    {
                        (absoluteLayout.Children[0] as Frame).FadeTo(0, 100);
                        if (absoluteLayout.Children[1] is ColoredSvgCachedImage otherImage)
                            otherImage.ImageColor = ActiveColor;
                        else if (absoluteLayout.Children[1] is Label otherLabel)
                            otherLabel.TextColor = ActiveColor;
                    }
                    else
                    {
                        (absoluteLayout.Children[1] as ColoredSvgCachedImage).ImageColor = InactiveColor;
                    }
                }

                (((svgImage.Parent as AbsoluteLayout).Children[0]) as Frame).FadeTo(1, 100);
            }
        }

        private void OnItemTapped(View tappedView)
        {
            int index;
            // StyleId holds the segment's index, written when the view was built. A view whose
            // StyleId does not parse is ignored.
            if (int.TryParse(tappedView.StyleId, out index))
            {
                // The SelectedItem callback recolors the segments before the listeners are
                // notified. Tapping the already-selected item leaves the colors alone but still
                // notifies.
                SelectedItem = ItemSource[index];
                InvokeEventListener(SelectedItem);
            }
        }

        private void FilterItemSource()
        {
            for (int x = 0; x < ItemSource.Count; x++)
            {
                if (string.IsNullOrEmpty(ItemSource[x].Text) && string.IsNullOrEmpty(ItemSource[x].ImageSource))
                {
                    // Stepping x back after a removal re-checks the item that shifted into slot x.
                    // For example, with [A, empty, empty, B], both empties are removed at x = 1
                    // and B ends up at index 1.
                    ItemSource.RemoveAt(x);
                    x--;
                }
            }
        }

        private void ShowControlBasedOnDisplayMode()
        {
            // Any mode other than Slider is drawn as buttons.
            if (DisplayMode == LorleVo.Enums.SegmentedControlDiplayMode.Slider)
            {
                ShowSliderSegmentedControl();
            }
            else
            {
                ShowButtonSegmentedControl();
            }
        }

        private ColoredSvgCachedImage GetSvgImage(string imageSource, int index)
        {
            // The index is stored in StyleId so OnItemTapped can map a tap back to ItemSource.
            ColoredSvgCachedImage tempImage = new ColoredSvgCachedImage
            {
                Source = imageSource,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.Center,
                HeightRequest = IconSize,
                WidthRequest = IconSize,
                StyleId = index.ToString(),
                AutomationId = AutomationId.ToAutomationID(abbreviation, $"segment_{index}")
            };

            // The command captures this image, so a tap reports the view that was touched.
            tempImage.GestureRecognizers.Add(new TapGestureRecognizer()
            {
                NumberOfTapsRequired = 1,
                Command = new Command(() => OnItemTapped(tempImage))
            });

            return tempImage;
        }

        private Label GetLabelWithText(string text, int index)
        {
            // The label starts with FontSize and FontAttribute as they stand when the segments are
            // drawn. Later changes to either are picked up only on the next redraw.
            Label tempLabel = new Label
            {
                Text = text,
                FontSize = FontSize,
                HorizontalTextAlignment = TextAlignment.Center,
                VerticalTextAlignment = TextAlignment.Center,
                Padding = new Thickness(2),
                FontAttributes = FontAttribute,
                StyleId = index.ToString(),
                AutomationId = AutomationId.ToAutomationID(abbreviation, $"segment_{index}"),

            };

            tempLabel.GestureRecognizers.Add(new TapGestureRecognizer()
            {
                NumberOfTapsRequired = 1,
                Command = new Command(() => OnItemTapped(tempLabel))
            });

            return tempLabel;
        }

        private void HideSegmentedControl()
        {
            // Both the control and its inner frame are hidden, and the inner frame's visibility is
            // what SetItemSource checks to decide whether to show the control again.
            IsVisible = false;
            frameContainer.IsVisible = false;
            IsVisible = false;
        }
    }
}
