/*
 * Adds a bindable flag for the line under the bar and builds the item template for secondary
 * options, which is a ViewCell holding a frame with an icon and a title side by side. Each
 * template binding reads from one of two sources. Bindings marked with this as source follow the
 * bar's own styling properties, so all rows change when the bar's settings change. Bindings
 * without a source follow the item's binding context, which supplies Icon and Name.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Peldavik.Xamarin.UIControls.ContentViewBase;
using Peldavik.Xamarin.UIControls.Behavior;
using Peldavik.Xamarin.UIControls.BaseControls;
using FFImageLoading.Forms;

namespace Peldavik.Xamarin.UIControls.PELDAVIKControls
{
    public partial class PeldavikTopNavBar : BaseControlContentView
    {
        #region BindableProperties

        #region SeparatorIsVisible
        /// <summary>
        /// Backing store for SeparatorIsVisible; the default is false, so the line stays hidden
        /// unless it is set.
        /// </summary>
        public static readonly BindableProperty SeparatorIsVisibleProperty =
        BindableProperty.Create(
        nameof(SeparatorIsVisible),
        typeof(bool),
        typeof(PeldavikTopNavBar),
        defaultValue: default(bool));
        #endregion

        #endregion

        /// <summary>
        /// Shows the line under the bar.
        /// </summary>
        public bool SeparatorIsVisible
        {
            get => (bool)GetValue(SeparatorIsVisibleProperty);
            set => SetValue(SeparatorIsVisibleProperty, value);
        }

        #region SecondaryOptionTemplate
        /// <summary>
        /// The lambda runs once for each cell the template creates, so each row gets its own icon,
        /// label and frame, and the converter is looked up again each time.
        /// </summary>
        private DataTemplate CreateSecondaryOptionTemplate()
        {
            return new DataTemplate(() =>
            {
                object nullToBoolConverter;
                // The control's own resources are searched first, then the application's; if
                // neither holds the key, or no application exists, the value stays null.
                if (!Resources.TryGetValue("NullToBoolValueConverter", out nullToBoolConverter))
                {
                    Application.Current?.Resources.TryGetValue("NullToBoolValueConverter", out nullToBoolConverter);
                }

                var icon = new PELDAVIKSvgCachedImage
                {
                    Aspect = Aspect.AspectFit,
                    BackgroundColor = Color.Transparent,
                    HorizontalOptions = LayoutOptions.Center,
                    VerticalOptions = LayoutOptions.Center
                };
                icon.SetBinding(View.MarginProperty, new Binding("ControlSecondaryToolbarIconMargin", source: this));
                icon.SetBinding(VisualElement.HeightRequestProperty, new Binding("ControlSecondaryIconHeight", source: this));
                // The icon's visibility comes from the item's Icon through the looked-up
                // converter; when no converter was found, the binding has none.
                icon.SetBinding(VisualElement.IsVisibleProperty, new Binding("Icon", converter: nullToBoolConverter as IValueConverter));
                icon.SetBinding(PELDAVIKSvgCachedImage.ImageColorProperty, new Binding("ControlImagesFillColor", source: this));
                icon.SetBinding(CachedImage.SourceProperty, new Binding("Icon"));
                icon.SetBinding(VisualElement.WidthRequestProperty, new Binding("ControlSecondaryIconWidth", source: this));

                var title = new Label
                {
                    AutomationId = "lblTitle"
                };
                title.SetBinding(View.MarginProperty, new Binding("ControlSecondaryIconTextMargin", source: this));
                title.SetBinding(Label.FontAttributesProperty, new Binding("ControlSecondaryIconTextFontAttributes", source: this));
                title.SetBinding(Label.FontSizeProperty, new Binding("ControlSecondaryIconTextFontSize", source: this));
                // Title text comes from the item's Name, while its styling comes from the bar.
                title.SetBinding(Label.TextProperty, new Binding("Name"));
                title.SetBinding(Label.TextColorProperty, new Binding("ControlSecondaryIconTextColor", source: this));
                title.SetBinding(Label.VerticalTextAlignmentProperty, new Binding("ControlSecondaryIconTextAlignment", source: this));

                var row = new StackLayout
                {
                    Orientation = StackOrientation.Horizontal,
                    Spacing = 0
                };
                row.Children.Add(icon);
                row.Children.Add(title);

                var frame = new Frame
                {
                    Margin = new Thickness(0),
                    Padding = new Thickness(0),
                    BorderColor = Color.Transparent,
                    VerticalOptions = LayoutOptions.Center,
                    Content = row
                };
                // The item's Name also becomes the frame's AutomationId, so each row can be told
                // apart.
                frame.SetBinding(Element.AutomationIdProperty, new Binding("Name"));
                // Every row's background follows the bar's one colour property, not a per-item
                // value.
                frame.SetBinding(VisualElement.BackgroundColorProperty, new Binding("ControlSecondaryOptionsBackgroundColor", source: this));

                return new ViewCell
                {
                    View = frame
                };
            });
        }
        #endregion

    }
}
