/*
 * A floating action button that places itself on a parent AbsoluteLayout at one of eight
 * proportional anchor points, chosen by the Position property. Its bindable properties carry the
 * icon, colours, text, type, read-only flag and a command with its parameter. The constructor and
 * OnPropertyChanged both feed SetPosition and SetAutomationIds, so the placement and the inner
 * button's id follow later changes to Position and AutomationId. A click on the inner button is
 * re-raised as this component's Clicked event.
 */
using LorleVo.Components.BaseComponents;
using LorleVo.Enums;
using LorleVo.Components.ListViewControl;
using System;
using System.Runtime.CompilerServices;
using System.Windows.Input;
using Xamarin.Forms;

namespace LorleVo.Components
{
    public partial class FloatingActionButtonComponent : BaseView
    {
        public FloatingActionButtonComponent()
        {
            // Builds the XAML tree first, so that floatingButton exists before SetAutomationIds
            // writes to it.
            InitializeComponent();
            SetAutomationIds();
            SetPosition();
        }

        /// <summary>
        /// Only Position and AutomationId changes are handled here; every other property goes to
        /// the base alone. The default BottomRight raises no change, so the constructor places it.
        /// </summary>
        protected override void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            // The base runs before the Position and AutomationId checks, so its own handling of
            // every property still happens.
            base.OnPropertyChanged(propertyName);
            if (propertyName == nameof(Position))
            {
                SetPosition();
            }
            else if (propertyName.Equals("AutomationId"))
            {
                SetAutomationIds();
            }
        }

        private void SetAutomationIds()
        {
            // A null or empty id is not copied, so the inner button keeps whatever id it had
            // before.
            if (!String.IsNullOrEmpty(AutomationId))
            {
                // The inner button gets the same id as the component, so both can be found under
                // one name.
                floatingButton.AutomationId = AutomationId;
            }
        }

        /// <summary>
        /// With PositionProportional, the AbsoluteLayout places the child at (parent size minus
        /// child size) times the proportion, and AutoSize keeps its natural size. A 56-wide button
        /// in a 400-wide parent at x 0.95 lands at (400 - 56) * 0.95 = 326.8, leaving about 17
        /// units to the right edge. A Position value that matches no branch leaves the layout flags
        /// and bounds unchanged.
        /// </summary>
        private void SetPosition()
        {
            if (Position == FloatingActionButtonPositionEnum.BottomRight)
            {
                // The flags must be set with the bounds, or the 0.95 values would be read as
                // absolute units instead of proportions.
                AbsoluteLayout.SetLayoutFlags(this, AbsoluteLayoutFlags.PositionProportional);
                AbsoluteLayout.SetLayoutBounds(this, new Rectangle(0.95, 0.95, AbsoluteLayout.AutoSize, AbsoluteLayout.AutoSize));
            }
            else if (Position == FloatingActionButtonPositionEnum.TopRight)
            {
                AbsoluteLayout.SetLayoutFlags(this, AbsoluteLayoutFlags.PositionProportional);
                AbsoluteLayout.SetLayoutBounds(this, new Rectangle(0.95, 0.05, AbsoluteLayout.AutoSize, AbsoluteLayout.AutoSize));
            }
            else if (Position == FloatingActionButtonPositionEnum.TopLeft)
            {
                AbsoluteLayout.SetLayoutFlags(this, AbsoluteLayoutFlags.PositionProportional);
                AbsoluteLayout.SetLayoutBounds(this, new Rectangle(0.05, 0.05, AbsoluteLayout.AutoSize, AbsoluteLayout.AutoSize));
            }
            else if (Position == FloatingActionButtonPositionEnum.BottomLeft)
            {
                AbsoluteLayout.SetLayoutFlags(this, AbsoluteLayoutFlags.PositionProportional);
                AbsoluteLayout.SetLayoutBounds(this, new Rectangle(0.05, 0.95, AbsoluteLayout.AutoSize, AbsoluteLayout.AutoSize));
            }
            else if (Position == FloatingActionButtonPositionEnum.TopCenter)
            {
                AbsoluteLayout.SetLayoutFlags(this, AbsoluteLayoutFlags.PositionProportional);
                // An x of 0.5 centres the button horizontally at any width, because the child's
                // own width is subtracted before the proportion is applied.
                AbsoluteLayout.SetLayoutBounds(this, new Rectangle(0.5, 0.05, AbsoluteLayout.AutoSize, AbsoluteLayout.AutoSize));
            }
            else if (Position == FloatingActionButtonPositionEnum.CenterLeft)
            {
                AbsoluteLayout.SetLayoutFlags(this, AbsoluteLayoutFlags.PositionProportional);
                AbsoluteLayout.SetLayoutBounds(this, new Rectangle(0.05, 0.5, AbsoluteLayout.AutoSize, AbsoluteLayout.AutoSize));
            }
            else if (Position == FloatingActionButtonPositionEnum.CenterRight)
            {
                AbsoluteLayout.SetLayoutFlags(this, AbsoluteLayoutFlags.PositionProportional);
                AbsoluteLayout.SetLayoutBounds(this, new Rectangle(0.95, 0.5, AbsoluteLayout.AutoSize, AbsoluteLayout.AutoSize));
            }
            else if (Position == FloatingActionButtonPositionEnum.BottomCenter)
            {
                AbsoluteLayout.SetLayoutFlags(this, AbsoluteLayoutFlags.PositionProportional);
                AbsoluteLayout.SetLayoutBounds(this, new Rectangle(0.5, 0.95, AbsoluteLayout.AutoSize, AbsoluteLayout.AutoSize));
            }
        }

        /// <summary>
        /// Points by default to an SVG embedded in the assembly that holds FilledButtonComponent.
        /// The assembly's full name is escaped because it contains spaces and commas, which cannot
        /// appear unescaped in the URI.
        /// </summary>
        private static string defaultImageSource = "resource://LorleVo.Images.love.svg?assembly=" + Uri.EscapeUriString(typeof(FilledButtonComponent).Assembly.FullName);
        /// <summary>
        /// Each property here defaults to TwoWay binding, so changes made on the control flow back
        /// to a bound view model unless a binding overrides the mode.
        /// </summary>
        public static readonly BindableProperty IconSourceProperty = BindableProperty.Create(nameof(IconSource), typeof(string), typeof(FloatingActionButtonComponent), defaultValue: defaultImageSource, defaultBindingMode: BindingMode.TwoWay);
        public static readonly BindableProperty IconFillColorProperty = BindableProperty.Create(nameof(IconFillColor), typeof(Color), typeof(FloatingActionButtonComponent), defaultValue: Color.Red, defaultBindingMode: BindingMode.TwoWay);
        public static readonly BindableProperty TextColorProperty = BindableProperty.Create(nameof(TextColor), typeof(Color), typeof(FloatingActionButtonComponent), defaultValue: Color.Black, defaultBindingMode: BindingMode.TwoWay);
        /// <summary>
        /// BottomRight is the default, and the constructor applies it through SetPosition.
        /// </summary>
        public static readonly BindableProperty PositionProperty = BindableProperty.Create(nameof(Position), typeof(FloatingActionButtonPositionEnum), typeof(FloatingActionButtonComponent), defaultValue: FloatingActionButtonPositionEnum.BottomRight, defaultBindingMode: BindingMode.TwoWay);
        public static readonly BindableProperty TypeProperty = BindableProperty.Create(nameof(Type), typeof(FloatingActionButtonTypeEnum), typeof(FloatingActionButtonComponent), defaultValue: FloatingActionButtonTypeEnum.Icon, defaultBindingMode: BindingMode.TwoWay);
        /// <summary>
        /// Text starts as an empty string rather than null.
        /// </summary>
        public static readonly BindableProperty TextProperty = BindableProperty.Create(nameof(Text), typeof(string), typeof(FloatingActionButtonComponent), defaultValue: "", defaultBindingMode: BindingMode.TwoWay);
        public static readonly BindableProperty ReadOnlyProperty = BindableProperty.Create(nameof(ReadOnly), typeof(bool), typeof(FloatingActionButtonComponent), defaultValue: false, defaultBindingMode: BindingMode.TwoWay);
        public static readonly BindableProperty ClickedCommandProperty = BindableProperty.Create(nameof(ClickedCommand), typeof(ICommand), typeof(FloatingActionButtonComponent), defaultValue: null, defaultBindingMode: BindingMode.TwoWay);
        public static readonly BindableProperty ClickedCommandParameterProperty = BindableProperty.Create(nameof(ClickedCommandParameter), typeof(object), typeof(CardComponent), null, defaultBindingMode: BindingMode.TwoWay);
        
        public Action ValidateForm { get; set; }
        public string IconSource
        {
            get { return (string)GetValue(IconSourceProperty); }
            set { SetValue(IconSourceProperty, value); }
        }
        public Color TextColor
        {
            get { return (Color)GetValue(TextColorProperty); }
            set { SetValue(TextColorProperty, value); }
        }
        public Color IconFillColor
        {
            get { return (Color)GetValue(IconFillColorProperty); }
            set { SetValue(IconFillColorProperty, value); }
        }
        public FloatingActionButtonPositionEnum Position
        {
            get { return (FloatingActionButtonPositionEnum)GetValue(PositionProperty); }
            set { SetValue(PositionProperty, value); }
        }
        public FloatingActionButtonTypeEnum Type
        {
            get { return (FloatingActionButtonTypeEnum)GetValue(TypeProperty); }
            set { SetValue(TypeProperty, value); }
        }
        /// <summary>
        /// Allow to set the button text value.
        /// </summary>
        public string Text
        {
            get { return (string)GetValue(TextProperty); }
            set { SetValue(TextProperty, value); }
        }
        /// <summary>
        /// Indicate if the button is read only.
        /// </summary>
        public bool ReadOnly
        {
            get { return (bool)GetValue(ReadOnlyProperty); }
            set { SetValue(ReadOnlyProperty, value); }
        }
        /// <summary>
        /// Command to be executed when Button is tapped.
        /// </summary>
        public ICommand ClickedCommand
        {
            get { return (ICommand)GetValue(ClickedCommandProperty); }
            set { SetValue(ClickedCommandProperty, value); }
        }
        /// <summary>
        /// If you want pass a parameter to the ClickedCommand, use this.
        /// </summary>
        public object ClickedCommandParameter
        {
            get { return GetValue(ClickedCommandParameterProperty); }
            set { SetValue(ClickedCommandParameterProperty, value); }
        }

        //Event
        public event System.EventHandler<EventArgs> Clicked;

        /// <summary>
        /// Re-raises the inner button's click with this component as sender and the original args.
        /// With no subscribers, the null-conditional call does nothing.
        /// </summary>
        private void FloatingButton_Clicked(object sender, EventArgs args)
        {
            Clicked?.Invoke(this, args);
        }
    }
}
