/*
 * Code-behind for a label control whose inner Label, CentralLabel, comes from the XAML that
 * InitializeComponent loads. Of its bindable properties, only OverflowOptions is acted on in this
 * code: a change to it sets CentralLabel's LineBreakMode. SetAutomationId puts the test id on the
 * inner label.
 */
using System.Runtime.CompilerServices;
using LorleVo.Enums;
using LorleVo.Utils;
using Xamarin.Forms;

namespace LorleVo.Components
{
    /// <summary>
    /// The library's text: a Label (CentralLabel) whose overflow is given as TextOverflow.
    /// </summary>
    public partial class LabelComponent : BaseView
    {
        /// <summary>
        /// Text defaults to the empty string, not null.
        /// </summary>
        public static readonly BindableProperty TextProperty = BindableProperty.Create(nameof(Text), typeof(string), typeof(LabelComponent), string.Empty);
        public static readonly BindableProperty TextColorProperty = BindableProperty.Create(nameof(TextColor), typeof(Color), typeof(LabelComponent), Color.Default);
        public static readonly BindableProperty FontSizeProperty = BindableProperty.Create(nameof(FontSize), typeof(double), typeof(LabelComponent), 14d);
        public static readonly BindableProperty HorizontalTextAlignmentProperty = BindableProperty.Create(nameof(HorizontalTextAlignment), typeof(TextAlignment), typeof(LabelComponent), TextAlignment.Start);
        public static readonly BindableProperty VerticalTextAlignmentProperty = BindableProperty.Create(nameof(VerticalTextAlignment), typeof(TextAlignment), typeof(LabelComponent), TextAlignment.Start);
        /// <summary>
        /// Its default of None raises no change, so CentralLabel keeps the line breaking set in the
        /// markup until OverflowOptions is first set to another value.
        /// </summary>
        public static readonly BindableProperty OverflowOptionsProperty = BindableProperty.Create(nameof(OverflowOptions), typeof(TextOverflow), typeof(LabelComponent), TextOverflow.None);
        /// <summary>
        /// Defaults such as FontSize 14 and MaxLines -1 apply without raising OnPropertyChanged.
        /// </summary>
        public static readonly BindableProperty MaxLinesProperty = BindableProperty.Create(nameof(MaxLines), typeof(int), typeof(LabelComponent), -1);

        public string Text { get => (string)GetValue(TextProperty); set => SetValue(TextProperty, value); }
        public Color TextColor { get => (Color)GetValue(TextColorProperty); set => SetValue(TextColorProperty, value); }
        public double FontSize { get => (double)GetValue(FontSizeProperty); set => SetValue(FontSizeProperty, value); }
        public TextAlignment HorizontalTextAlignment { get => (TextAlignment)GetValue(HorizontalTextAlignmentProperty); set => SetValue(HorizontalTextAlignmentProperty, value); }
        public TextAlignment VerticalTextAlignment { get => (TextAlignment)GetValue(VerticalTextAlignmentProperty); set => SetValue(VerticalTextAlignmentProperty, value); }
        public TextOverflow OverflowOptions { get => (TextOverflow)GetValue(OverflowOptionsProperty); set => SetValue(OverflowOptionsProperty, value); }
        public int MaxLines { get => (int)GetValue(MaxLinesProperty); set => SetValue(MaxLinesProperty, value); }

        public LabelComponent()
        {
            // Creates CentralLabel. OnPropertyChanged dereferences that label, so nothing may set
            // OverflowOptions before this call runs.
            InitializeComponent();
        }

        protected override void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            base.OnPropertyChanged(propertyName);
            // Clip maps to NoWrap and Ellipse to TailTruncation; None and any other value fall
            // through to WordWrap. For example, setting Ellipse and then None returns the label to
            // wrapping.
            if (propertyName == nameof(OverflowOptions))
            {
                // None wraps as the parent would; Clip cuts the text at the edge; Ellipse ends it with "...".
                CentralLabel.LineBreakMode = OverflowOptions == TextOverflow.Clip ? LineBreakMode.NoWrap
                    : OverflowOptions == TextOverflow.Ellipse ? LineBreakMode.TailTruncation : LineBreakMode.WordWrap;
            }
        }

        /// <summary>
        /// Names the inner label after the control that holds it, e.g. "terms", "cb" give "terms_cb_text".
        /// </summary>
        public void SetAutomationId(string abbreviation, string automationId)
        {
            // The id goes on CentralLabel instead of this wrapper view, so UI tests address the
            // Label itself.
            CentralLabel.AutomationId = automationId.ToAutomationID(abbreviation, "text");
        }
    }
}
