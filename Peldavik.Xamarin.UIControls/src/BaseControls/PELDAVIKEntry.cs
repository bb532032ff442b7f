using Peldavik.Xamarin.UIControls.Enums;
using Xamarin.Forms;

namespace Peldavik.Xamarin.UIControls.BaseControls
{
    /// <summary>
    /// The entry inside the entry controls; the border and keyboard action are drawn by a platform renderer.
    /// </summary>
    public class PELDAVIKEntry : Entry
    {
        public static readonly BindableProperty BorderWidthProperty = BindableProperty.Create(nameof(BorderWidth), typeof(int), typeof(PELDAVIKEntry), 1);
        public static readonly BindableProperty BorderColorProperty = BindableProperty.Create(nameof(BorderColor), typeof(Color), typeof(PELDAVIKEntry), Color.Black);
        public static readonly BindableProperty CornerRadiusProperty = BindableProperty.Create(nameof(CornerRadius), typeof(int), typeof(PELDAVIKEntry), 0);
        public static readonly BindableProperty EntryImagePositionProperty = BindableProperty.Create(nameof(EntryImagePosition), typeof(ElementPositionEnum), typeof(PELDAVIKEntry), ElementPositionEnum.End);
        public static readonly BindableProperty KeyboardActionTypeProperty = BindableProperty.Create(nameof(KeyboardActionType), typeof(KeyboardReturnMessageEnum), typeof(PELDAVIKEntry), KeyboardReturnMessageEnum.Done);

        public int BorderWidth
        {
            get => (int)GetValue(BorderWidthProperty);
            set => SetValue(BorderWidthProperty, value);
        }

        public Color BorderColor
        {
            get => (Color)GetValue(BorderColorProperty);
            set => SetValue(BorderColorProperty, value);
        }

        public int CornerRadius
        {
            get => (int)GetValue(CornerRadiusProperty);
            set => SetValue(CornerRadiusProperty, value);
        }

        /// <summary>
        /// The side on which the control's icon overlays the entry, so the renderer can pad the text away from it.
        /// </summary>
        public ElementPositionEnum EntryImagePosition
        {
            get => (ElementPositionEnum)GetValue(EntryImagePositionProperty);
            set => SetValue(EntryImagePositionProperty, value);
        }

        /// <summary>
        /// The key shown as the keyboard's return key.
        /// </summary>
        public KeyboardReturnMessageEnum KeyboardActionType
        {
            get => (KeyboardReturnMessageEnum)GetValue(KeyboardActionTypeProperty);
            set => SetValue(KeyboardActionTypeProperty, value);
        }
    }
}
