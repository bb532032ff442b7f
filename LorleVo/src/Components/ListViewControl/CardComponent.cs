/*
 * Maps CardType onto the Frame's shadow and border.
 */
using LorleVo.Enums;
using Xamarin.Forms;

namespace LorleVo.Components.ListViewControl
{
    /// <summary>
    /// A card around a row: Elevated casts a shadow, Outlined draws a border, Regular is plain.
    /// </summary>
    public class CardComponent : Frame
    {
        /// <summary>
        /// A change to Type re-applies the look through the property-changed callback.
        /// </summary>
        public static readonly BindableProperty TypeProperty = BindableProperty.Create(nameof(Type), typeof(CardType), typeof(CardComponent), CardType.Elevated,
            propertyChanged: (bindable, oldValue, newValue) => ((CardComponent)bindable).ApplyType());

        public CardType Type
        {
            get => (CardType)GetValue(TypeProperty);
            set => SetValue(TypeProperty, value);
        }

        public CardComponent()
        {
            // The default Elevated fires no property-changed callback, so the constructor applies
            // it itself.
            ApplyType();
        }

        void ApplyType()
        {
            HasShadow = Type == CardType.Elevated;
            // The divider colour is read from the theme when ApplyType runs. Regular and Elevated
            // cards reset the border to Color.Default.
            BorderColor = Type == CardType.Outlined ? Color.FromHex(Theme.BaseControl.BaseTheme[ThemeColorName.DividerColor]) : Color.Default;
        }
    }
}
