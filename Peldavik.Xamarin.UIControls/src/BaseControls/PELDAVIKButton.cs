/*
 * Holds the button's styling options as bindable properties only. This class has no logic of its
 * own, so the values take effect only where the renderer reads them.
 */
using Peldavik.Xamarin.UIControls.Enums;
using Xamarin.Forms;

namespace Peldavik.Xamarin.UIControls.BaseControls
{
    /// <summary>
    /// A button whose Android renderer raises it (IsRaised) or draws only an underline in its
    /// border colour (UnderlineBorder), inset by ButtonShape.
    /// </summary>
    public class PELDAVIKButton : Button
    {
        /// <summary>
        /// Defaults to false, giving a flat button.
        /// </summary>
        public static readonly BindableProperty IsRaisedProperty = BindableProperty.Create(nameof(IsRaised), typeof(bool), typeof(PELDAVIKButton), false);

        /// <summary>
        /// Defaults to false, giving the normal full border.
        /// </summary>
        public static readonly BindableProperty UnderlineBorderProperty = BindableProperty.Create(nameof(UnderlineBorder), typeof(bool), typeof(PELDAVIKButton), false);

        /// <summary>
        /// Defaults to ButtonShapeEnum.Default. With no change callbacks, a new value reaches the
        /// screen only as the renderer reads it.
        /// </summary>
        public static readonly BindableProperty ButtonShapeProperty = BindableProperty.Create(nameof(ButtonShape), typeof(ButtonShapeEnum), typeof(PELDAVIKButton), ButtonShapeEnum.Default);

        public bool IsRaised
        {
            get { return (bool)GetValue(IsRaisedProperty); }
            set { SetValue(IsRaisedProperty, value); }
        }

        public bool UnderlineBorder
        {
            get { return (bool)GetValue(UnderlineBorderProperty); }
            set { SetValue(UnderlineBorderProperty, value); }
        }

        public ButtonShapeEnum ButtonShape
        {
            get { return (ButtonShapeEnum)GetValue(ButtonShapeProperty); }
            set { SetValue(ButtonShapeProperty, value); }
        }
    }
}
