/*
 * Defines a card control whose bindable properties pass their values on to child elements built by
 * InitializeComponent: a card surface with a border, a grid holding a side indicator and a content
 * slot, and a swipe recognizer. Each property with a change callback writes straight through to
 * one of those children. Xamarin.Forms runs a propertyChanged callback only when the value differs
 * from the current one, so until a property is set, the children keep whatever the markup gave
 * them. Indicator placement rebuilds the grid columns. Some properties have no callback and only
 * hold their value.
 */
using Peldavik.Xamarin.UIControls.Enums.CardView;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using SwipeDirection = Xamarin.Forms.SwipeDirection;

namespace Peldavik.Xamarin.UIControls.PELDAVIKControls.CardView
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class PeldavikCardViewControl : ContentViewBase.BaseControlContentView
    {
        /// <summary>
        /// The default is black. Changing it recolours the Indicator element directly.
        /// </summary>
        public static readonly BindableProperty ControlIndicatorColorProperty = BindableProperty.Create(nameof(ControlIndicatorColor), typeof(Color), typeof(PeldavikCardViewControl),
            Color.Black, BindingMode.TwoWay, propertyChanged: OnControlIndicatorColorPropertyChanged);
        public Color ControlIndicatorColor
        {
            get => (Color)GetValue(ControlIndicatorColorProperty);
            set => SetValue(ControlIndicatorColorProperty, value);
        }

        /// <summary>
        /// The default is 10. It becomes the Indicator's WidthRequest, and when the indicator sits
        /// in an Auto column that request sets the strip's width.
        /// </summary>
        public static readonly BindableProperty ControlIndicatorWidthProperty = BindableProperty.Create(nameof(ControlIndicatorWidth), typeof(double), typeof(PeldavikCardViewControl),
            10D, BindingMode.TwoWay, propertyChanged: OnControlIndicatorWidthPropertyChanged);
        public double ControlIndicatorWidth
        {
            get => (double)GetValue(ControlIndicatorWidthProperty);
            set => SetValue(ControlIndicatorWidthProperty, value);
        }

        /// <summary>
        /// Left or Right chooses which grid column the indicator uses. The callback maps any other
        /// value to the Left layout.
        /// </summary>
        public static readonly BindableProperty ControlIndicatorPositionProperty = BindableProperty.Create(nameof(ControlIndicatorPosition),
            typeof(IndicatorDirection), typeof(PeldavikCardViewControl),
            IndicatorDirection.Left, BindingMode.TwoWay, propertyChanged: OnControlIndicatorPositionPropertyChanged);
        public IndicatorDirection ControlIndicatorPosition
        {
            get => (IndicatorDirection)GetValue(ControlIndicatorPositionProperty);
            set => SetValue(ControlIndicatorPositionProperty, value); 
        }

        /// <summary>
        /// Defaults to true. It toggles the Indicator's IsVisible, so the grid column stays defined
        /// when the indicator is hidden.
        /// </summary>
        public static readonly BindableProperty ControlShowIndicatorProperty = BindableProperty.Create(nameof(ControlShowIndicator), typeof(bool), typeof(PeldavikCardViewControl),
            true, BindingMode.TwoWay, propertyChanged: OnControlShowIndicatorPropertyChanged);
        public bool ControlShowIndicator
        {
            get => (bool)GetValue(ControlShowIndicatorProperty);
            set => SetValue(ControlShowIndicatorProperty, value);
        }

        /// <summary>
        /// The cast cannot fail here, because this property's owner type is this class. The same
        /// holds in every callback below.
        /// </summary>
        private static void OnControlShowIndicatorPropertyChanged(BindableObject bindable, object oldValue, object newValue)
        {
            PeldavikCardViewControl PeldavikCardViewControl = (PeldavikCardViewControl)bindable;
            PeldavikCardViewControl.Indicator.IsVisible = (bool)newValue;
        }

        private static void OnControlIndicatorColorPropertyChanged(BindableObject bindable, object oldValue, object newValue)
        {
            PeldavikCardViewControl PeldavikCardViewControl = (PeldavikCardViewControl)bindable;
            PeldavikCardViewControl.Indicator.Color = (Color)newValue;
        }

        private static void OnControlIndicatorWidthPropertyChanged(BindableObject bindable, object oldValue, object newValue)
        {
            PeldavikCardViewControl PeldavikCardViewControl = (PeldavikCardViewControl)bindable;
            PeldavikCardViewControl.Indicator.WidthRequest = (double)newValue;
        }

        /// <summary>
        /// Rebuilds both grid columns from scratch each time. The indicator's column is Auto, so it
        /// only takes the width it requests, and the content's column is Star, so it fills the
        /// rest. Example: isStart true gives the columns [Auto, Star], with the indicator in 0
        /// aligned Start and the content in 1. False gives [Star, Auto], with the content in 0 and
        /// the indicator in 1 aligned End.
        /// </summary>
        private static void SetIndicatorPosition(PeldavikCardViewControl control, bool isStart)
        {
            control.Indicator.HorizontalOptions = isStart ? LayoutOptions.Start : LayoutOptions.End;
            // Assigns a new collection rather than editing the old one, so earlier definitions
            // never pile up over repeated changes.
            control.cardviewGrid.ColumnDefinitions = new ColumnDefinitionCollection
            { new ColumnDefinition { Width = isStart ? GridLength.Auto : GridLength.Star }, new ColumnDefinition { Width = isStart ? GridLength.Star : GridLength.Auto } };
            // The column indexes must match the Auto and Star order chosen above. Otherwise the
            // content would land in the narrow Auto column.
            Grid.SetColumn(control.Indicator, isStart ? 0 : 1);
            Grid.SetColumn(control.Content, isStart ? 1 : 0);
        }

        private static void OnControlIndicatorPositionPropertyChanged(BindableObject bindable, object oldValue, object newValue)
        {
            PeldavikCardViewControl PeldavikCardViewControl = (PeldavikCardViewControl)bindable;
            switch (newValue)
            {
                case IndicatorDirection.Left:
                    SetIndicatorPosition(PeldavikCardViewControl, true);
                    break;
                case IndicatorDirection.Right:
                    SetIndicatorPosition(PeldavikCardViewControl, false);
                    break;
                // Any value outside Left and Right falls back to the start layout, so the grid
                // always gets a valid two-column arrangement.
                default:
                    SetIndicatorPosition(PeldavikCardViewControl, true);
                    break;
            }
        }

        /// <summary>
        /// Defaults to null. The supplied view is placed inside the Content child, and that child's
        /// column is set by SetIndicatorPosition.
        /// </summary>
        public static readonly BindableProperty ControlContentProperty = BindableProperty.Create(nameof(ControlContent), typeof(View), typeof(PeldavikCardViewControl),
            null, BindingMode.TwoWay, propertyChanged: OnControlContentPropertyChanged);
        public View ControlContent
        {
            get => (View)GetValue(ControlContentProperty);
            set => SetValue(ControlContentProperty, value);
        }

        /// <summary>
        /// A null newValue is passed through as is and clears the slot.
        /// </summary>
        private static void OnControlContentPropertyChanged(BindableObject bindable, object oldValue, object newValue)
        {
            PeldavikCardViewControl PeldavikCardViewControl = (PeldavikCardViewControl)bindable;
            PeldavikCardViewControl.Content.Content = (View)newValue;
        }

        /// <summary>
        /// The default is gray. It only sets the card's BorderColor. The border-width callback also
        /// copies this colour into the card's background.
        /// </summary>
        public static readonly BindableProperty ControlBorderColorProperty = BindableProperty.Create(nameof(ControlBorderColor), typeof(Color), typeof(PeldavikCardViewControl),
            Color.Gray, BindingMode.TwoWay, propertyChanged: OnControlBorderColorPropertyChanged);
        public Color ControlBorderColor
        {
            get => (Color)GetValue(ControlBorderColorProperty);
            set => SetValue(ControlBorderColorProperty, value);
        }

        /// <summary>
        /// The default is a zero Thickness. The value is used as the card's Padding rather than as
        /// a stroke width.
        /// </summary>
        public static readonly BindableProperty ControlBorderWidthProperty = BindableProperty.Create(nameof(ControlBorderWidth), typeof(Thickness), typeof(PeldavikCardViewControl),
            new Thickness(0), BindingMode.TwoWay, propertyChanged: OnControlBorderWidthPropertyChanged);
        public Thickness ControlBorderWidth
        {
            get => (Thickness)GetValue(ControlBorderWidthProperty);
            set => SetValue(ControlBorderWidthProperty, value);
        }

        private static void OnControlBorderColorPropertyChanged(BindableObject bindable, object oldValue, object newValue)
        {
            PeldavikCardViewControl PeldavikCardViewControl = (PeldavikCardViewControl)bindable;
            PeldavikCardViewControl.mainCard.BorderColor = (Color)newValue;
        }

        /// <summary>
        /// The padding opens a margin inside the card, and filling the card's background with the
        /// border colour makes that margin read as a border of that thickness. Example:
        /// Thickness(2) gives a 2-unit band in the current BorderColor. The colour is copied only
        /// at the moment of this call, so a later ControlBorderColor change updates BorderColor but
        /// not this background.
        /// </summary>
        private static void OnControlBorderWidthPropertyChanged(BindableObject bindable, object oldValue, object newValue)
        {
            PeldavikCardViewControl PeldavikCardViewControl = (PeldavikCardViewControl)bindable;
            PeldavikCardViewControl.mainCard.Padding = (Thickness)newValue;
            PeldavikCardViewControl.mainCard.BackgroundColor = PeldavikCardViewControl.mainCard.BorderColor;
        }

        /// <summary>
        /// There is no change callback, so the value is stored and returned through GetValue with
        /// no effect on any child.
        /// </summary>
        public static readonly BindableProperty BorderThicknessProperty = BindableProperty.Create(nameof(BorderThickness), typeof(float), typeof(PeldavikCardViewControl),
            0f, BindingMode.OneWay);
        public float BorderThickness
        {
            get => (float)GetValue(BorderThicknessProperty);
            set => SetValue(BorderThicknessProperty, value);
        }

        /// <summary>
        /// This is declared with the same name as the inherited property, so assignments through
        /// this type go to this property and its callback, not to the base one.
        /// </summary>
        public static readonly BindableProperty BackgroundColorProperty = BindableProperty.Create(nameof(BackgroundColor), typeof(Color), typeof(PeldavikCardViewControl),
            Color.White, BindingMode.TwoWay, propertyChanged: OnBackgroundColorPropertyChanged);
        public Color BackgroundColor
        {
            get => (Color)GetValue(BackgroundColorProperty);
            set => SetValue(BackgroundColorProperty, value);
        }

        /// <summary>
        /// Writes to the card's background. A later ControlBorderWidth change overwrites that
        /// background with the border colour.
        /// </summary>
        private static void OnBackgroundColorPropertyChanged(BindableObject bindable, object oldValue, object newValue)
        {
            PeldavikCardViewControl PeldavikCardViewControl = (PeldavikCardViewControl)bindable;
            PeldavikCardViewControl.mainCard.BackgroundColor = (Color)newValue;
        }

        /// <summary>
        /// The float value goes straight to the card's CornerRadius. The default of 0 gives square
        /// corners.
        /// </summary>
        public static readonly BindableProperty ControlCornerRadiusProperty = BindableProperty.Create(nameof(ControlCornerRadius), typeof(float), typeof(PeldavikCardViewControl),
            0f, BindingMode.TwoWay, propertyChanged: OnControlCornerRadiusPropertyChanged);
        public float ControlCornerRadius
        {
            get => (float)GetValue(ControlCornerRadiusProperty);
            set => SetValue(ControlCornerRadiusProperty, value);
        }

        private static void OnControlCornerRadiusPropertyChanged(BindableObject bindable, object oldValue, object newValue)
        {
            PeldavikCardViewControl PeldavikCardViewControl = (PeldavikCardViewControl)bindable;
            PeldavikCardViewControl.mainCard.CornerRadius = (float)newValue;
        }

        /// <summary>
        /// Sides and OffsetAngle have no change callback. They only hold values with defaults of 4
        /// and 0.
        /// </summary>
        public static readonly BindableProperty SidesProperty = BindableProperty.Create(nameof(Sides), typeof(int), typeof(PeldavikCardViewControl),
            4, BindingMode.OneWay);
        public int Sides
        {
            get => (int)GetValue(SidesProperty);
            set => SetValue(SidesProperty, value);
        }

        public static readonly BindableProperty OffsetAngleProperty = BindableProperty.Create(nameof(OffsetAngle), typeof(double), typeof(PeldavikCardViewControl),
            0D, BindingMode.OneWay);

        public double OffsetAngle
        {
            get => (double)GetValue(OffsetAngleProperty);
            set => SetValue(OffsetAngleProperty, value);
        }

        /// <summary>
        /// The callback assigns the value to the swipe recognizer's Direction, which controls which
        /// swipes raise the Swiped event.
        /// </summary>
        public static readonly BindableProperty ControlSwipeDirectionProperty = BindableProperty.Create(nameof(ControlSwipeDirection), typeof(SwipeDirection), typeof(PeldavikCardViewControl),
            null, BindingMode.TwoWay, propertyChanged: OnControlSwipeDirectionPropertyChanged);
        public SwipeDirection ControlSwipeDirection
        {
            get => (SwipeDirection)GetValue(ControlSwipeDirectionProperty);
            set => SetValue(ControlSwipeDirectionProperty, value);
        }

        private static void OnControlSwipeDirectionPropertyChanged(BindableObject bindable, object oldValue, object newValue)
        {
            PeldavikCardViewControl PeldavikCardViewControl = (PeldavikCardViewControl)bindable;
            PeldavikCardViewControl.cardSwipe.Direction = (SwipeDirection)newValue;
        }

        /// <summary>
        /// There is no callback, so setting this leaves every child as it is.
        /// </summary>
        public static readonly BindableProperty IsControlShadowPresentProperty = BindableProperty.Create(nameof(IsControlShadowPresent), typeof(bool), typeof(PeldavikCardViewControl),
            false, BindingMode.OneWay);
        public bool IsControlShadowPresent
        {
            get => (bool)GetValue(IsControlShadowPresentProperty);
            set => SetValue(IsControlShadowPresentProperty, value);
        }

        /// <summary>
        /// InitializeComponent must run first, because it creates the named children that every
        /// property callback writes to.
        /// </summary>
        public PeldavikCardViewControl()
        {
            InitializeComponent();
            var assemblyName = typeof(PeldavikCardViewControl).Assembly.FullName;
            var escapedName = System.Uri.EscapeUriString(assemblyName);
        }

        /// <summary>
        /// Left and right swipes start two opacity animations on the sender. Both run for 500 ms,
        /// toward 0.5 and then toward 0, and neither is awaited. Any other direction does nothing.
        /// </summary>
        private void SwipeGestureRecognizer_Swiped(object sender, SwipedEventArgs e)
        {
            switch (e.Direction)
            {
                case SwipeDirection.Left:
                case SwipeDirection.Right:
                    var frame = sender as Frame;
                    // Discarding the returned tasks keeps the handler synchronous, so it returns
                    // before the fades finish.
                    _ = frame.FadeTo(0.50, 500);
                    _ = frame.FadeTo(0, 500);
                    break;
                default:
                    break;
            }
        }

    }
}
