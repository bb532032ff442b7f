/*
 * Builds a row of arrow-shaped breadcrumb steps from ItemsSource and colors them around
 * SelectedIndex. When ItemsSource changes, the row is rebuilt, the index is clamped to the item
 * range and colors are reapplied; changes to SelectedIndex, Color or TextColor only clamp and
 * recolor. Each step's frame, label, shapes and tick icon are kept in parallel lists whose
 * positions match item positions, and SetColors relies on that alignment. A tap reports the step's
 * position through TappedCommand and Clicked without changing SelectedIndex itself.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using LorleVo.BaseControls;
using LorleVo.Enums;
using LorleVo.Models;
using LorleVo.Theme;
using Xamarin.Forms;
using Xamarin.Forms.Shapes;

namespace LorleVo.Components.BreadcrumbControl
{
    public partial class BreadcrumbComponent : BaseView
    {
        //Colors
        public static readonly BindableProperty IsScrollbarVisibleProperty = BindableProperty.Create(
            "IsScrollbarVisible", typeof(bool), typeof(BreadcrumbComponent), false, BindingMode.TwoWay);

        public static readonly BindableProperty ColorProperty = BindableProperty.Create("Color",
            typeof(Color), typeof(BreadcrumbComponent), Color.FromHex(BaseControl.BaseTheme[ThemeColorName.PrimaryColor]), BindingMode.TwoWay);

        public static readonly BindableProperty TextColorProperty = BindableProperty.Create("TextColor",
            typeof(Color), typeof(BreadcrumbComponent), Color.FromHex(BaseControl.BaseTheme[ThemeColorName.PrimaryColorBrightness]), BindingMode.TwoWay);

        public static readonly BindableProperty SelectedIndexProperty = BindableProperty.Create("SelectedIndex",
            typeof(int), typeof(BreadcrumbComponent), 0, BindingMode.TwoWay);

        // Data
        public static readonly BindableProperty ItemsSourceProperty = BindableProperty.Create("ItemsSource",
            typeof(IEnumerable<BreadcrumbModel>), typeof(BreadcrumbComponent), null, BindingMode.TwoWay);
        
        // Events
        public static readonly BindableProperty TappedCommandProperty = BindableProperty.Create("TappedCommand",
            typeof(System.Windows.Input.ICommand), typeof(BreadcrumbComponent), null, BindingMode.TwoWay);

        public bool IsScrollbarVisible
        {
            get => (bool) GetValue(IsScrollbarVisibleProperty);
            set => SetValue(IsScrollbarVisibleProperty, value);
        }

        public Color Color
        {
            get => (Color) GetValue(ColorProperty);
            set => SetValue(ColorProperty, value);
        }
        public Color TextColor
        {
            get => (Color) GetValue(TextColorProperty);
            set => SetValue(TextColorProperty, value);
        }

        public int SelectedIndex
        {
            get => (int) GetValue(SelectedIndexProperty);
            set => SetValue(SelectedIndexProperty, value);
        }

        public IEnumerable<BreadcrumbModel> ItemsSource
        {
            get => (IEnumerable<BreadcrumbModel>) GetValue(ItemsSourceProperty);
            set => SetValue(ItemsSourceProperty, value);
        }

        public System.Windows.Input.ICommand TappedCommand
        {
            get => (System.Windows.Input.ICommand) GetValue(TappedCommandProperty);
            set => SetValue(TappedCommandProperty, value);
        }

        public event EventHandler<EventArgs> Clicked;

        /// <summary>
        /// Parallel lists: the element at position i in each list belongs to item i, and
        /// SetItemsSource clears all five together so they stay aligned.
        /// </summary>
        List<Frame> frames = new List<Frame>();
        List<Label> labels = new List<Label>();
        List<Polygon> leadingShapes = new List<Polygon>();
        List<Polygon> trailingShapes = new List<Polygon>();
        List<ColoredSvgCachedImage> tickIcons = new List<ColoredSvgCachedImage>();
        
        public BreadcrumbComponent()
        {
            InitializeComponent();
        }

        protected override void OnPropertyChanged([System.Runtime.CompilerServices.CallerMemberName] string propertyName = null)
        {
            base.OnPropertyChanged(propertyName);

            // Order matters: the views must exist before SetColors can paint them, and clamping
            // first keeps the coloring consistent with a valid index.
            if (propertyName == "ItemsSource")
            {
                SetItemsSource();
                HandleSelectedIndex();
                SetColors();
            }

            if (propertyName == "SelectedIndex" || propertyName == nameof(Color) || propertyName == nameof(TextColor))
            {
                HandleSelectedIndex();
                SetColors();
            }
        }


        /// <summary>
        /// Clamps SelectedIndex into 0..Count-1. Each assignment here raises OnPropertyChanged
        /// again, which re-runs this clamp and SetColors before returning. With a null ItemsSource
        /// the lifted comparison is false, so only negatives are corrected. Example: three items
        /// and SelectedIndex 5 gives 2; an empty list first gives -1, and the nested change then
        /// resets it to 0.
        /// </summary>
        void HandleSelectedIndex()
        {
            if (SelectedIndex < 0)
            {
                SelectedIndex = 0;
            }

            if (SelectedIndex > 0 && SelectedIndex > ItemsSource?.Count() - 1)
            {
                SelectedIndex = ItemsSource.Count() - 1;
            }
        }

        void SetItemsSource()
        {
            BreadCrumbContainer.Children.Clear();
            frames.Clear();
            labels.Clear();
            leadingShapes.Clear();
            trailingShapes.Clear();
            tickIcons.Clear();

            if (ItemsSource != null)
            {
                foreach (var item in ItemsSource)
                {
                    View label = BreadcrumbLabelCreator(item);
                    BreadCrumbContainer.Children.Add(label);
                }
            }
        }

        View BreadcrumbLabelCreator(BreadcrumbModel model)
        {
            // Position is found by searching ItemsSource for this model; the model has no Equals
            // override, so this is a reference match and the same instance listed twice takes its
            // first position. ItemsSource is enumerated again for each item.
            var currentIndex = ItemsSource.ToList().IndexOf(model);
            var isFirst = currentIndex == 0;
            var isLast = currentIndex == ItemsSource.Count() - 1;

            StackLayout mainStack = new StackLayout
            {
                VerticalOptions = LayoutOptions.Center,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                Orientation = StackOrientation.Horizontal,
                Spacing = 0
            };
            
            // Rectangle 15 wide and 31 tall with a notch cut into its left edge reaching (15,15),
            // so the previous step's arrow tip fits into it; the -10 left margin pulls it under
            // that arrow.
            Polygon leadingShape = new Polygon
            {
                Points = new PointCollection
                {
                    new Point(0, 0),
                    new Point(15, 0),
                    new Point(15, 31),
                    new Point(0, 31),
                    new Point(15, 15)
                },
                StrokeThickness = 0,
                Margin = new Thickness(-10, 0,-2, 0)
            };
            leadingShapes.Add(leadingShape);
            
            Frame frame = new Frame
            {
                Padding = new Thickness(10, 0, 10, 0),
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand,
                CornerRadius = 0,
                HasShadow = false,
                Content = new Label
                {
                    Text = model.Title,
                    FontSize = 10,
                    MaxLines = 1,
                    FontAttributes = FontAttributes.Bold,
                    LineBreakMode = LineBreakMode.TailTruncation,
                    VerticalOptions = LayoutOptions.Center,
                    VerticalTextAlignment = TextAlignment.Center,
                    HorizontalOptions = LayoutOptions.FillAndExpand,
                    HorizontalTextAlignment = TextAlignment.Center
                }
            };
            frames.Add(frame);
            
            Label label = (Label)frame.Content;
            labels.Add(label);
            
            Grid trailingGrid = new Grid();
            
            // Right-pointing triangle whose tip at (15,15) sits midway down the 31-unit height,
            // forming the arrow head of this step.
            Polygon trailingShape = new Polygon
            {
                Points = new PointCollection
                {
                    new Point(0, 0),
                    new Point(0, 31),
                    new Point(15, 15)
                },
                StrokeThickness = 0,
                Margin = new Thickness(0,0, -2, 0)
            };

            // The tick is layered over the arrow in the same grid and shifted 15 units left;
            // SetColors shows it only for steps before the selected one.
            ColoredSvgCachedImage tickIcon = new ColoredSvgCachedImage
            {
                Source = ImageConstants.IconTick,
                HeightRequest = 10,
                WidthRequest = 10,
                Opacity = 0.8,
                ImageColor = Color.DarkGray,
                Margin = new Thickness(-15, 0, 0, 0),
                VerticalOptions = LayoutOptions.CenterAndExpand
            };

            trailingGrid.Children.Add(trailingShape);
            trailingGrid.Children.Add(tickIcon);
            
            trailingShapes.Add(trailingShape);
            tickIcons.Add(tickIcon);
            
            // The first step gets no notch and the last no arrow, but their shapes were still
            // added to the lists above so list positions stay equal to item positions; those
            // shapes are colored without being shown.
            if (!isFirst)
            {
                mainStack.Children.Add(leadingShape);
            }
            
            mainStack.Children.Add(frame);

            if (!isLast)
            {
                mainStack.Children.Add(trailingGrid);    
            }

            //Commands
            var tapGestureRecognizer = new TapGestureRecognizer();
            tapGestureRecognizer.Tapped += (sender, args) =>
            {
                // Nothing happens, not even the touch feedback, unless a command or a Clicked
                // handler is attached. The index is looked up in frames at tap time, and changing
                // SelectedIndex is left to the listener.
                if (TappedCommand != null || Clicked != null)
                {
                    int index = frames.IndexOf(frame);
                    TappedCommand?.Execute(index);
                    Clicked?.Invoke(this, new BreadcrumbEventArgs(index));
                    ControlTouchEffect(mainStack);
                }
            };
            mainStack.GestureRecognizers.Add(tapGestureRecognizer);


            return mainStack;
        }

        /// <summary>
        /// The selected step uses Color and TextColor; others are light gray with black text, and
        /// steps before it get half-opacity text and a tick. Example with SelectedIndex 1 of three
        /// steps: step 0 is gray, dimmed and ticked, step 1 colored, step 2 gray at full opacity.
        /// </summary>
        void SetColors()
        {
            foreach (var frame in frames)
            {
                var currentIndex = frames.IndexOf(frame);
                frame.BackgroundColor = (currentIndex == SelectedIndex ? Color : Color.LightGray);
            }
            foreach (var label in labels)
            {
                var currentIndex = labels.IndexOf(label);
                label.TextColor = (currentIndex == SelectedIndex ? TextColor : Color.Black);
                label.Opacity = (currentIndex == SelectedIndex ? 1 : (currentIndex < SelectedIndex ? 0.5 : 1));
            }
            foreach (var shape in leadingShapes)
            {
                var currentIndex = leadingShapes.IndexOf(shape);
                shape.Fill = currentIndex == SelectedIndex ? new SolidColorBrush(Color) : new SolidColorBrush(Color.LightGray);
            }
            foreach (var shape in trailingShapes)
            {
                var currentIndex = trailingShapes.IndexOf(shape);

                shape.Fill = currentIndex == SelectedIndex ? new SolidColorBrush(Color) : new SolidColorBrush(Color.LightGray);
            }
            foreach (var tickIcon in tickIcons)
            {
                var currentIndex = tickIcons.IndexOf(tickIcon);
                tickIcon.IsVisible = currentIndex < SelectedIndex;
            }
        }
        
        /// <summary>
        /// Dims the tapped step to 0.7 and restores it after 100 ms; the delay runs on a background
        /// task, so the reset is sent back to the main thread to touch the view.
        /// </summary>
        void ControlTouchEffect(View view)
        {
            view.Opacity = 0.7;
            Task.Run(async () =>
            {
                await Task.Delay(100);
                Device.BeginInvokeOnMainThread(() => view.Opacity = 1);
            });
        }
    }
}
