/*
 * Builds the range slider's view tree in code: an absolute layout holds a background bar, a
 * selection bar, a bordered box showing the selected range, and two draggable handles. Each handle
 * holds a horizontal and a vertical stack, each with a label and a frame, and both stacks start
 * hidden. Colors and sizes are bound to the control's own properties, and drag and swipe events go
 * to this class's handlers.
 */
using System.Windows.Input;

using Peldavik.Xamarin.UIControls.ContentViewBase;
using Peldavik.Xamarin.UIControls.Enums;

using Xamarin.Forms;


namespace Peldavik.Xamarin.UIControls.PELDAVIKControls.RangeSliderControl
{
    public partial class PeldavikRangeSlider: BaseControlContentView
    {
        private PeldavikRangeSlider @this;
        private AbsoluteLayout RangeSliderParent;
        private BoxView SliderBackground;
        private BoxView SliderSelectionBar;
        private Frame SelectedDataDisplayBox;
        private Label SelectedDataDisplayLabel;
        private PeldavikDraggableSliderView FirstSliderNode;
        private PeldavikDraggableSliderView SecondSliderNode;
        private StackLayout HorizontalFirstNodeStack;
        private StackLayout HorizontalSecondNodeStack;
        /// <summary>
        /// Vertical stacks put their label beside the frame, while horizontal stacks put the label
        /// above it.
        /// </summary>
        private StackLayout VerticalFirstNodeStack;
        private StackLayout VerticalSecondNodeStack;
        private Label HorizontalFirstSliderLabel;
        private Label HorizontalSecondSliderLabel;
        private Label VerticalFirstSliderLabel;
        private Label VerticalSecondSliderLabel;
        private Frame HorizontalFirstNode;
        private Frame HorizontalSecondNode;
        private Frame VerticalFirstNode;
        private Frame VerticalSecondNode;

        /// <summary>
        /// Children are added in drawing order, so the bars sit beneath the range box and the
        /// handles are drawn on top.
        /// </summary>
        private void InitializeComponent()
        {
            this.@this = this;

            RangeSliderParent = new AbsoluteLayout
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand
            };

            SliderBackground = new BoxView();
            SliderBackground.SetBinding(VisualElement.BackgroundColorProperty, new Binding("ControlPrimarySliderBarColor", source: this));
            RangeSliderParent.Children.Add(SliderBackground);

            SliderSelectionBar = new BoxView();
            SliderSelectionBar.SetBinding(VisualElement.BackgroundColorProperty, new Binding("ControlSelectedSliderBarColor", source: this));
            RangeSliderParent.Children.Add(SliderSelectionBar);

            SelectedDataDisplayBox = new Frame
            {
                Padding = new Thickness(0d),
                CornerRadius = 12f,
                HorizontalOptions = LayoutOptions.Center,
                VerticalOptions = LayoutOptions.Center,
                HeightRequest = 24d,
                WidthRequest = 200d
            };
            SelectedDataDisplayBox.SetBinding(Frame.BorderColorProperty, new Binding("ControlSliderBorderColor", source: this));
            SelectedDataDisplayBox.SetBinding(VisualElement.IsVisibleProperty, new Binding("ControlIsSelectedRangeVisible", source: this));

#pragma warning disable CS0618
            var selectedDataFontSize = new OnPlatform<double> { iOS = 12d, Android = 14d };
#pragma warning restore CS0618

            SelectedDataDisplayLabel = new Label
            {
                HorizontalOptions = LayoutOptions.CenterAndExpand,
                VerticalOptions = LayoutOptions.Center,
                VerticalTextAlignment = TextAlignment.Center,
                HorizontalTextAlignment = TextAlignment.Center,
                FontSize = selectedDataFontSize,
                Text = "/>"
            };
            SelectedDataDisplayBox.Content = SelectedDataDisplayLabel;
            RangeSliderParent.Children.Add(SelectedDataDisplayBox);

            // First handle
            FirstSliderNode = new PeldavikDraggableSliderView();
            FirstSliderNode.SetBinding(PeldavikDraggableSliderView.DragDirectionProperty, new Binding("ControlOrientation", source: this));
            FirstSliderNode.SetValue(PeldavikDraggableSliderView.DragModeProperty, DragMode.Touch);
            FirstSliderNode.DragStart += FirstSliderNode_OnDragStart;
            FirstSliderNode.DragEnd += FirstSliderNode_OnDragEnd;
            FirstSliderNode.DragRun += FirstSliderNode_OnDragRun;

            var firstNodeContainer = new StackLayout();

            HorizontalFirstNodeStack = new StackLayout
            {
                Spacing = 40d,
                IsVisible = false
            };

            HorizontalFirstSliderLabel = new Label
            {
                TextColor = Color.Black,
                HorizontalTextAlignment = TextAlignment.Center,
                VerticalTextAlignment = TextAlignment.Center
            };
            HorizontalFirstSliderLabel.SetBinding(VisualElement.HeightRequestProperty, new Binding("ControlSliderHeight", source: this));
            HorizontalFirstSliderLabel.SetBinding(VisualElement.WidthRequestProperty, new Binding("ControlLabelWidth", source: this));
            HorizontalFirstNodeStack.Children.Add(HorizontalFirstSliderLabel);

            HorizontalFirstNode = new Frame { Padding = new Thickness(0d) };
            HorizontalFirstNode.SetBinding(VisualElement.BackgroundColorProperty, new Binding("ControlSliderColor", source: this));
            HorizontalFirstNode.SetBinding(Frame.BorderColorProperty, new Binding("ControlSliderBorderColor", source: this));
            HorizontalFirstNode.SetBinding(VisualElement.HeightRequestProperty, new Binding("ControlSliderHeight", source: this));
            HorizontalFirstNode.SetBinding(VisualElement.WidthRequestProperty, new Binding("ControlSliderWidth", source: this));
            var horizontalFirstSwipe = new SwipeGestureRecognizer();
            horizontalFirstSwipe.Swiped += FirstSlider_Swipped;
            HorizontalFirstNode.GestureRecognizers.Add(horizontalFirstSwipe);
            HorizontalFirstNodeStack.Children.Add(HorizontalFirstNode);
            firstNodeContainer.Children.Add(HorizontalFirstNodeStack);

            VerticalFirstNodeStack = new StackLayout
            {
                Spacing = 40d,
                IsVisible = false,
                Orientation = StackOrientation.Horizontal
            };

            VerticalFirstSliderLabel = new Label
            {
                TextColor = Color.Black,
                HorizontalTextAlignment = TextAlignment.Center,
                VerticalTextAlignment = TextAlignment.Center,
                HorizontalOptions = LayoutOptions.StartAndExpand,
                VerticalOptions = LayoutOptions.StartAndExpand
            };
            VerticalFirstSliderLabel.SetBinding(VisualElement.HeightRequestProperty, new Binding("ControlSliderHeight", source: this));
            VerticalFirstSliderLabel.SetBinding(VisualElement.WidthRequestProperty, new Binding("ControlLabelWidth", source: this));
            VerticalFirstNodeStack.Children.Add(VerticalFirstSliderLabel);

            VerticalFirstNode = new Frame { Padding = new Thickness(0d) };
            VerticalFirstNode.SetBinding(VisualElement.BackgroundColorProperty, new Binding("ControlSliderColor", source: this));
            VerticalFirstNode.SetBinding(Frame.BorderColorProperty, new Binding("ControlSliderBorderColor", source: this));
            VerticalFirstNode.SetBinding(VisualElement.HeightRequestProperty, new Binding("ControlSliderHeight", source: this));
            VerticalFirstNode.SetBinding(VisualElement.WidthRequestProperty, new Binding("ControlSliderWidth", source: this));
            var verticalFirstSwipe = new SwipeGestureRecognizer();
            verticalFirstSwipe.Swiped += FirstSlider_Swipped;
            VerticalFirstNode.GestureRecognizers.Add(verticalFirstSwipe);
            VerticalFirstNodeStack.Children.Add(VerticalFirstNode);
            firstNodeContainer.Children.Add(VerticalFirstNodeStack);

            FirstSliderNode.Content = firstNodeContainer;
            RangeSliderParent.Children.Add(FirstSliderNode);

            // Second handle
            SecondSliderNode = new PeldavikDraggableSliderView();
            SecondSliderNode.SetBinding(PeldavikDraggableSliderView.DragDirectionProperty, new Binding("ControlOrientation", source: this));
            SecondSliderNode.SetValue(PeldavikDraggableSliderView.DragModeProperty, DragMode.Touch);
            SecondSliderNode.DragEnd += SecondSliderNode_OnDragEnd;
            SecondSliderNode.DragStart += SecondSliderNode_OnDragStart;
            SecondSliderNode.DragRun += SecondSliderNode_OnDragRun;

            var secondNodeContainer = new StackLayout();

            HorizontalSecondNodeStack = new StackLayout
            {
                Spacing = 40d,
                IsVisible = false
            };

            HorizontalSecondSliderLabel = new Label
            {
                TextColor = Color.Black,
                HorizontalTextAlignment = TextAlignment.Center,
                VerticalTextAlignment = TextAlignment.Center
            };
            HorizontalSecondSliderLabel.SetBinding(VisualElement.HeightRequestProperty, new Binding("ControlSliderHeight", source: this));
            HorizontalSecondSliderLabel.SetBinding(VisualElement.WidthRequestProperty, new Binding("ControlLabelWidth", source: this));
            HorizontalSecondNodeStack.Children.Add(HorizontalSecondSliderLabel);

            HorizontalSecondNode = new Frame { Padding = new Thickness(0d) };
            HorizontalSecondNode.SetBinding(VisualElement.BackgroundColorProperty, new Binding("ControlSliderColor", source: this));
            HorizontalSecondNode.SetBinding(Frame.BorderColorProperty, new Binding("ControlSliderBorderColor", source: this));
            HorizontalSecondNode.SetBinding(VisualElement.HeightRequestProperty, new Binding("ControlSliderHeight", source: this));
            HorizontalSecondNode.SetBinding(VisualElement.WidthRequestProperty, new Binding("ControlSliderWidth", source: this));
            var horizontalSecondSwipe = new SwipeGestureRecognizer();
            horizontalSecondSwipe.Swiped += SecondSlider_Swipped;
            HorizontalSecondNode.GestureRecognizers.Add(horizontalSecondSwipe);
            HorizontalSecondNodeStack.Children.Add(HorizontalSecondNode);
            secondNodeContainer.Children.Add(HorizontalSecondNodeStack);

            VerticalSecondNodeStack = new StackLayout
            {
                Spacing = 40d,
                IsVisible = false,
                Orientation = StackOrientation.Horizontal
            };

            VerticalSecondSliderLabel = new Label
            {
                TextColor = Color.Black,
                HorizontalTextAlignment = TextAlignment.Center,
                VerticalTextAlignment = TextAlignment.Center,
                HorizontalOptions = LayoutOptions.StartAndExpand,
                VerticalOptions = LayoutOptions.StartAndExpand
            };
            VerticalSecondSliderLabel.SetBinding(VisualElement.HeightRequestProperty, new Binding("ControlSliderHeight", source: this));
            VerticalSecondSliderLabel.SetBinding(VisualElement.WidthRequestProperty, new Binding("ControlLabelWidth", source: this));
            VerticalSecondNodeStack.Children.Add(VerticalSecondSliderLabel);

            VerticalSecondNode = new Frame { Padding = new Thickness(0d) };
            VerticalSecondNode.SetBinding(VisualElement.BackgroundColorProperty, new Binding("ControlSliderColor", source: this));
            VerticalSecondNode.SetBinding(Frame.BorderColorProperty, new Binding("ControlSliderBorderColor", source: this));
            VerticalSecondNode.SetBinding(VisualElement.HeightRequestProperty, new Binding("ControlSliderHeight", source: this));
            VerticalSecondNode.SetBinding(VisualElement.WidthRequestProperty, new Binding("ControlSliderWidth", source: this));
            var verticalSecondSwipe = new SwipeGestureRecognizer();
            verticalSecondSwipe.Swiped += SecondSlider_Swipped;
            VerticalSecondNode.GestureRecognizers.Add(verticalSecondSwipe);
            VerticalSecondNodeStack.Children.Add(VerticalSecondNode);
            secondNodeContainer.Children.Add(VerticalSecondNodeStack);

            SecondSliderNode.Content = secondNodeContainer;
            RangeSliderParent.Children.Add(SecondSliderNode);

            Content = RangeSliderParent;
        }
    }
}
