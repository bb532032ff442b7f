/*
 * Declares a Xamarin.Forms content view for a list cell. It builds its layout through
 * InitializeComponent and exposes ten bindable properties that a page can set or bind. The
 * properties cover header, secondary, description, avatar and trailing text, the description line
 * limit, the leading content type, the leading and trailing image sources, and divider visibility.
 * Each property is a static BindableProperty field paired with a CLR wrapper that reads and writes
 * it through GetValue and SetValue.
 */
namespace LorleVo.Components.ListViewControl
{
    public partial class MaterialCellContentView : Xamarin.Forms.ContentView
    {
        #region Constructor

        /// <summary>
        /// InitializeComponent builds the element tree from the view's markup. It has to run first,
        /// before anything defined there is used.
        /// </summary>
        public MaterialCellContentView()
        {
            this.InitializeComponent();
        }

        #endregion

        #region Bindable Properties Region

        /// <summary>
        /// Each Create call registers the property name, the value type, this view as owner, a
        /// default value and a default binding mode. The trailing null means no validation callback
        /// is registered. The text properties default to string.Empty rather than null. Because
        /// their default mode is TwoWay, a binding that sets no Mode also writes changes made on
        /// the view back to its source.
        /// </summary>
        public static readonly Xamarin.Forms.BindableProperty HeaderTextProperty = Xamarin.Forms.BindableProperty.Create(nameof(HeaderText), typeof(string), typeof(MaterialCellContentView), string.Empty, Xamarin.Forms.BindingMode.TwoWay, null);
        public static readonly Xamarin.Forms.BindableProperty SecondaryTextProperty = Xamarin.Forms.BindableProperty.Create(nameof(SecondaryText), typeof(string), typeof(MaterialCellContentView), string.Empty, Xamarin.Forms.BindingMode.TwoWay, null);
        public static readonly Xamarin.Forms.BindableProperty DescriptionTextProperty = Xamarin.Forms.BindableProperty.Create(nameof(DescriptionText), typeof(string), typeof(MaterialCellContentView), string.Empty, Xamarin.Forms.BindingMode.TwoWay, null);
        /// <summary>
        /// The line limit defaults to 3 and has no validation. A value of zero or a negative number
        /// is stored as given.
        /// </summary>
        public static readonly Xamarin.Forms.BindableProperty DescriptionMaxLinesProperty = Xamarin.Forms.BindableProperty.Create(nameof(DescriptionMaxLines), typeof(int), typeof(MaterialCellContentView), 3, Xamarin.Forms.BindingMode.TwoWay, null);
        /// <summary>
        /// The leading content type defaults to AvatarImage. It binds OneWay, so changes flow only
        /// from the source to the view.
        /// </summary>
        public static readonly Xamarin.Forms.BindableProperty LeadingContentTypeProperty = Xamarin.Forms.BindableProperty.Create(nameof(LeadingContentType), typeof(LorleVo.Enums.ListItemImageType), typeof(MaterialCellContentView), LorleVo.Enums.ListItemImageType.AvatarImage, Xamarin.Forms.BindingMode.OneWay, null);
        /// <summary>
        /// Both image sources are plain strings, not ImageSource objects, and default to empty.
        /// Like the leading content type, they bind OneWay.
        /// </summary>
        public static readonly Xamarin.Forms.BindableProperty LeadingImageSourceProperty = Xamarin.Forms.BindableProperty.Create(nameof(LeadingImageSource), typeof(string), typeof(MaterialCellContentView), string.Empty, Xamarin.Forms.BindingMode.OneWay, null);
        public static readonly Xamarin.Forms.BindableProperty TrailingImageSourceProperty = Xamarin.Forms.BindableProperty.Create(nameof(TrailingImageSource), typeof(string), typeof(MaterialCellContentView), string.Empty, Xamarin.Forms.BindingMode.OneWay, null);
        public static readonly Xamarin.Forms.BindableProperty AvatarTextProperty = Xamarin.Forms.BindableProperty.Create(nameof(AvatarText), typeof(string), typeof(MaterialCellContentView), string.Empty, Xamarin.Forms.BindingMode.TwoWay, null);
        public static readonly Xamarin.Forms.BindableProperty TrailingTextProperty = Xamarin.Forms.BindableProperty.Create(nameof(TrailingText), typeof(string), typeof(MaterialCellContentView), string.Empty, Xamarin.Forms.BindingMode.TwoWay, null);
        /// <summary>
        /// The divider is shown by default (true) and binds OneWay.
        /// </summary>
        public static readonly Xamarin.Forms.BindableProperty IsDividerVisibleProperty = Xamarin.Forms.BindableProperty.Create(nameof(IsDividerVisible), typeof(bool), typeof(MaterialCellContentView), true, Xamarin.Forms.BindingMode.OneWay, null);

        /// <summary>
        /// The wrappers hold no logic beyond GetValue and SetValue. Bindings and XAML setters call
        /// SetValue directly, so any code added to a wrapper would be skipped on those paths.
        /// </summary>
        public string HeaderText
        {
            get => (string)GetValue(MaterialCellContentView.HeaderTextProperty);
            set => SetValue(MaterialCellContentView.HeaderTextProperty, value);
        }

        public string SecondaryText
        {
            get => (string)GetValue(MaterialCellContentView.SecondaryTextProperty);
            set => SetValue(MaterialCellContentView.SecondaryTextProperty, value);
        }

        public string DescriptionText
        {
            get => (string)GetValue(MaterialCellContentView.DescriptionTextProperty);
            set => SetValue(MaterialCellContentView.DescriptionTextProperty, value);
        }

        /// <summary>
        /// The getter unboxes to int. This holds because the property was registered with type int,
        /// so the stored value is always an int.
        /// </summary>
        public int DescriptionMaxLines
        {
            get => (int)GetValue(MaterialCellContentView.DescriptionMaxLinesProperty);
            set => SetValue(MaterialCellContentView.DescriptionMaxLinesProperty, value);
        }

        public LorleVo.Enums.ListItemImageType LeadingContentType
        {
            get => (LorleVo.Enums.ListItemImageType)GetValue(MaterialCellContentView.LeadingContentTypeProperty);
            set => SetValue(MaterialCellContentView.LeadingContentTypeProperty, value);
        }

        public string LeadingImageSource
        {
            get => (string)GetValue(MaterialCellContentView.LeadingImageSourceProperty);
            set => SetValue(MaterialCellContentView.LeadingImageSourceProperty, value);
        }

        public string TrailingImageSource
        {
            get => (string)GetValue(MaterialCellContentView.TrailingImageSourceProperty);
            set => SetValue(MaterialCellContentView.TrailingImageSourceProperty, value);
        }

        public string AvatarText
        {
            get => (string)GetValue(MaterialCellContentView.AvatarTextProperty);
            set => SetValue(MaterialCellContentView.AvatarTextProperty, value);
        }

        public string TrailingText
        {
            get => (string)GetValue(MaterialCellContentView.TrailingTextProperty);
            set => SetValue(MaterialCellContentView.TrailingTextProperty, value);
        }

        /// <summary>
        /// Like the other wrappers, this getter casts the stored value to the type the property was
        /// registered with, here bool.
        /// </summary>
        public bool IsDividerVisible
        {
            get => (bool)GetValue(MaterialCellContentView.IsDividerVisibleProperty);
            set => SetValue(MaterialCellContentView.IsDividerVisibleProperty, value);
        }

        #endregion

    }
}
