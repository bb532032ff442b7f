/*
 * A check-style toggle control built from a grid that holds a label and a stack of two images, one
 * for the checked state and one for the unchecked state. Bindable properties carry the checked
 * flag, image sources and sizes, fill colors, label text and font settings, label margin, label
 * position and a command. OnPropertyChanged is the single hub: it calls SetControlChildrenPosition
 * to place the label and image stack in grid cells, and SetImagesVisibility to show the image that
 * matches ControlIsChecked. A tap on the image stack flips ControlIsChecked, which then flows back
 * through the same path.
 */
using Peldavik.Xamarin.UIControls.Enums.RadioButton;
using System.Runtime.CompilerServices;
using System.Windows.Input;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Peldavik.Xamarin.UIControls.PELDAVIKControls
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class PELDAVIKRadioButton : ContentView
    {
        /// <summary>
        /// Two-way by default, so the flip done in ImageStackClicked is written back to whatever
        /// source is bound here; the default of false means the unchecked image shows first.
        /// </summary>
        public static readonly BindableProperty ControlIsCheckedProperty =
            BindableProperty.Create(
                propertyName: nameof(ControlIsChecked),
                returnType: typeof(bool),
                declaringType: typeof(PELDAVIKRadioButton),
                defaultValue: default(bool),
                defaultBindingMode: BindingMode.TwoWay);

        public bool ControlIsChecked
        {
            get => (bool)GetValue(ControlIsCheckedProperty);
            set => SetValue(ControlIsCheckedProperty, value);
        }

        /// <summary>
        /// An embedded-resource URI whose query names this assembly; the full name is passed
        /// through EscapeUriString so characters such as spaces become legal in the URI. Both URI
        /// fields must stay above the bindable properties that use them, because static
        /// initializers run in textual order and a field declared later would still be null when
        /// read.
        /// </summary>
        private static readonly string defaultCheckImageValue =
            $"resource://Peldavik.Xamarin.UIControls.Images.checked.svg?assembly={System.Uri.EscapeUriString(typeof(PELDAVIKRadioButton).Assembly.FullName)}";

        private static readonly string defaultUnCheckImageValue =
            $"resource://Peldavik.Xamarin.UIControls.Images.unchecked.svg?assembly={System.Uri.EscapeUriString(typeof(PELDAVIKRadioButton).Assembly.FullName)}";

        /// <summary>
        /// One-way by default, so changes flow only from a bound source into the control; its
        /// default is the unchecked URI built above.
        /// </summary>
        public static readonly BindableProperty ControlUncheckImageSourceProperty =
            BindableProperty.Create(
                propertyName: nameof(ControlUncheckImageSource),
                returnType: typeof(string),
                declaringType: typeof(PELDAVIKRadioButton),
                defaultValue: defaultUnCheckImageValue,
                defaultBindingMode: BindingMode.OneWay);

        public string ControlUncheckImageSource
        {
            get => (string)GetValue(ControlUncheckImageSourceProperty);
            set => SetValue(ControlUncheckImageSourceProperty, value);
        }

        /// <summary>
        /// Defaults to the checked-image URI built above and, like the unchecked source, only
        /// receives values from a binding.
        /// </summary>
        public static readonly BindableProperty ControlCheckImageSourceProperty =
            BindableProperty.Create(
                propertyName: nameof(ControlCheckImageSource),
                returnType: typeof(string),
                declaringType: typeof(PELDAVIKRadioButton),
                defaultValue: defaultCheckImageValue,
                defaultBindingMode: BindingMode.OneWay);

        public string ControlCheckImageSource
        {
            get => (string)GetValue(ControlCheckImageSourceProperty);
            set => SetValue(ControlCheckImageSourceProperty, value);
        }

        /// <summary>
        /// The default of None falls into the default branch of SetControlChildrenPosition, which
        /// hides the label, so nothing reserves space for a label until a position is chosen.
        /// </summary>
        public static readonly BindableProperty ControlLabelPositionProperty =
        BindableProperty.Create(
            propertyName: nameof(ControlLabelPosition),
            returnType: typeof(LabelPositionType),
            declaringType: typeof(PELDAVIKRadioButton),
            defaultValue: LabelPositionType.None,
            defaultBindingMode: BindingMode.OneWay);

        /// <summary>
        /// Setting this raises a change that OnPropertyChanged handles by rearranging the grid at
        /// once.
        /// </summary>
        public LabelPositionType ControlLabelPosition
        {
            get => (LabelPositionType)GetValue(ControlLabelPositionProperty);
            set => SetValue(ControlLabelPositionProperty, value);
        }


        /// <summary>
        /// Height and width both default to 20, so the checked and unchecked images start as a 20
        /// by 20 square unless a binding changes either one.
        /// </summary>
        public static readonly BindableProperty ControlImageHeightRequestProperty =
            BindableProperty.Create(
                propertyName: nameof(ControlImageHeightRequest),
                returnType: typeof(double),
                declaringType: typeof(PELDAVIKRadioButton),
                defaultValue: 20d,
                defaultBindingMode: BindingMode.OneWay);

        public double ControlImageHeightRequest
        {
            get => (double)GetValue(ControlImageHeightRequestProperty);
            set => SetValue(ControlImageHeightRequestProperty, value);
        }


        public static readonly BindableProperty ControlImageWidthRequestProperty =
            BindableProperty.Create(
                propertyName: nameof(ControlImageWidthRequest),
                returnType: typeof(double),
                declaringType: typeof(PELDAVIKRadioButton),
                defaultValue: 20d,
                defaultBindingMode: BindingMode.OneWay);

        public double ControlImageWidthRequest
        {
            get => (double)GetValue(ControlImageWidthRequestProperty);
            set => SetValue(ControlImageWidthRequestProperty, value);
        }


        /// <summary>
        /// Color.Default leaves the fill to the platform's own default color rather than forcing a
        /// specific one.
        /// </summary>
        public static readonly BindableProperty ControlSelectedImageFillColorProperty =
            BindableProperty.Create(
                propertyName: nameof(ControlSelectedImageFillColor),
                returnType: typeof(Color),
                declaringType: typeof(PELDAVIKRadioButton),
                defaultValue: Color.Default,
                defaultBindingMode: BindingMode.OneWay);

        public Color ControlSelectedImageFillColor
        {
            get => (Color)GetValue(ControlSelectedImageFillColorProperty);
            set => SetValue(ControlSelectedImageFillColorProperty, value);
        }

        public static readonly BindableProperty ControlUnselectedImageFillColorProperty =
            BindableProperty.Create(
                propertyName: nameof(ControlUnselectedImageFillColor),
                returnType: typeof(Color),
                declaringType: typeof(PELDAVIKRadioButton),
                defaultValue: Color.Default,
                defaultBindingMode: BindingMode.OneWay);

        public Color ControlUnselectedImageFillColor
        {
            get => (Color)GetValue(ControlUnselectedImageFillColorProperty);
            set => SetValue(ControlUnselectedImageFillColorProperty, value);
        }

        /// <summary>
        /// Two-way like ControlIsChecked, so a value set on the control is pushed back to a bound
        /// source; the empty default pairs with the hidden label of the None position.
        /// </summary>
        public static readonly BindableProperty ControlLabelTextProperty =
            BindableProperty.Create(
                propertyName: nameof(ControlLabelText),
                returnType: typeof(string),
                declaringType: typeof(PELDAVIKRadioButton),
                defaultValue: string.Empty,
                defaultBindingMode: BindingMode.TwoWay);

        public string ControlLabelText
        {
            get => (string)GetValue(ControlLabelTextProperty);
            set => SetValue(ControlLabelTextProperty, value);
        }

        public static readonly BindableProperty ControlLabelTextColorProperty =
            BindableProperty.Create(
                propertyName: nameof(ControlLabelTextColor),
                returnType: typeof(Color),
                declaringType: typeof(PELDAVIKRadioButton),
                defaultValue: Color.Default,
                defaultBindingMode: BindingMode.OneWay);

        public Color ControlLabelTextColor
        {
            get => (Color)GetValue(ControlLabelTextColorProperty);
            set => SetValue(ControlLabelTextColorProperty, value);
        }

        /// <summary>
        /// The label font size defaults to 12 when no size is bound.
        /// </summary>
        public static readonly BindableProperty ControlLabelFontSizeProperty =
            BindableProperty.Create(
                propertyName: nameof(ControlLabelFontSize),
                returnType: typeof(double),
                declaringType: typeof(PELDAVIKRadioButton),
                defaultValue: 12d,
                defaultBindingMode: BindingMode.OneWay);

        public double ControlLabelFontSize
        {
            get => (double)GetValue(ControlLabelFontSizeProperty);
            set => SetValue(ControlLabelFontSizeProperty, value);
        }


        public static readonly BindableProperty ControlLabelFontAttributeProperty =
            BindableProperty.Create(
                propertyName: nameof(ControlLabelFontAttribute),
                returnType: typeof(FontAttributes),
                declaringType: typeof(PELDAVIKRadioButton),
                defaultValue: default(FontAttributes),
                defaultBindingMode: BindingMode.OneWay);

        public FontAttributes ControlLabelFontAttribute
        {
            get => (FontAttributes)GetValue(ControlLabelFontAttributeProperty);
            set => SetValue(ControlLabelFontAttributeProperty, value);
        }



        /// <summary>
        /// The empty default means no font family is requested, so the platform font is used.
        /// </summary>
        public static readonly BindableProperty ControlLabelFontFamilyProperty =
            BindableProperty.Create(
                propertyName: nameof(ControlLabelFontFamily),
                returnType: typeof(string),
                declaringType: typeof(PELDAVIKRadioButton),
                defaultValue: string.Empty,
                defaultBindingMode: BindingMode.OneWay);

        public string ControlLabelFontFamily
        {
            get => (string)GetValue(ControlLabelFontFamilyProperty);
            set => SetValue(ControlLabelFontFamilyProperty, value);
        }

        /// <summary>
        /// The command defaults to null, so nothing is run for a tap unless a command is bound.
        /// </summary>
        public static readonly BindableProperty ControlSelectionTappedCommandProperty =
                    BindableProperty.Create(
                        propertyName: nameof(ControlSelectionTappedCommand),
                        returnType: typeof(ICommand),
                        declaringType: typeof(PELDAVIKRadioButton),
                        defaultValue: null,
                        defaultBindingMode: BindingMode.OneWay);

        public ICommand ControlSelectionTappedCommand
        {
            get => (ICommand)GetValue(ControlSelectionTappedCommandProperty);
            set => SetValue(ControlSelectionTappedCommandProperty, value);
        }

        /// <summary>
        /// A zero Thickness puts no space around the label unless one is set.
        /// </summary>
        public static readonly BindableProperty ControlLabelMarginProperty =
                    BindableProperty.Create(
                        propertyName: nameof(ControlLabelMargin),
                        returnType: typeof(Thickness),
                        declaringType: typeof(PELDAVIKRadioButton),
                        defaultValue: new Thickness(0, 0, 0, 0),
                        defaultBindingMode: BindingMode.OneWay);

        public Thickness ControlLabelMargin
        {
            get => (Thickness)GetValue(ControlLabelMarginProperty);
            set => SetValue(ControlLabelMarginProperty, value);
        }

        public PELDAVIKRadioButton()
        {
            // This must run before the grid, label and images are touched, because it creates the
            // named elements that every helper below uses.
            InitializeComponent();
        }

        /// <summary>
        /// Default values never raise change notifications, so the "Renderer" branch is what
        /// applies the initial layout and image state once a platform renderer is attached. Without
        /// it, a control whose position stays None and whose ControlIsChecked stays false would
        /// never run either helper.
        /// </summary>
        protected override void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            base.OnPropertyChanged(propertyName);

            if (propertyName == "Renderer")
            {
                SetControlChildrenPosition(ControlLabelPosition);
                SetImagesVisibility();
            }

            // Only the layout depends on the position, so the image state is left as it is here.
            if (propertyName == nameof(ControlLabelPosition))
            {
                SetControlChildrenPosition(ControlLabelPosition);
            }

            // Only the image state depends on the checked flag, so the layout is not redone.
            if (propertyName == nameof(ControlIsChecked))
            {
                SetImagesVisibility();
            }
        }

        /// <summary>
        /// Every branch sets all four row and column values, not just those that differ from the
        /// previous layout. For example, when moving from Top to Left, the row reset puts
        /// ImageStack back in row 0; otherwise it would stay in row 1 below the label.
        /// </summary>
        private void SetControlChildrenPosition(LabelPositionType controlLabelPosition)
        {
            switch (controlLabelPosition)
            {
                // Label above the images: both sit in column 0, with the label in row 0 and the
                // images in row 1.
                case LabelPositionType.Top:
                    ControlLabel.IsVisible = true;
                    Grid.SetColumn(ControlLabel, 0);
                    Grid.SetColumn(ImageStack, 0);
                    Grid.SetRow(ControlLabel, 0);
                    Grid.SetRow(ImageStack, 1);
                    break;
                // The Top layout mirrored vertically: the images take row 0 and the label takes
                // row 1.
                case LabelPositionType.Bottom:
                    ControlLabel.IsVisible = true;
                    Grid.SetColumn(ControlLabel, 0);
                    Grid.SetColumn(ImageStack, 0);
                    Grid.SetRow(ControlLabel, 1);
                    Grid.SetRow(ImageStack, 0);
                    break;
                // Side by side in row 0, with the label in column 0 and the images in column 1.
                case LabelPositionType.Left:
                    ControlLabel.IsVisible = true;
                    Grid.SetColumn(ControlLabel, 0);
                    Grid.SetColumn(ImageStack, 1);
                    Grid.SetRow(ControlLabel, 0);
                    Grid.SetRow(ImageStack, 0);
                    break;
                // The Left layout mirrored: the images take column 0 and the label takes column 1.
                case LabelPositionType.Right:
                    ControlLabel.IsVisible = true;
                    Grid.SetColumn(ControlLabel, 1);
                    Grid.SetColumn(ImageStack, 0);
                    Grid.SetRow(ControlLabel, 0);
                    Grid.SetRow(ImageStack, 0);
                    break;
                // Covers None and any other value: both children share cell 0,0, and the hidden
                // label leaves only the images showing.
                default:
                    ControlLabel.IsVisible = false;
                    Grid.SetColumn(ControlLabel, 0);
                    Grid.SetColumn(ImageStack, 0);
                    Grid.SetRow(ControlLabel, 0);
                    Grid.SetRow(ImageStack, 0);
                    break;
            }
        }

        /// <summary>
        /// Each tap inverts the flag, so a tap on a checked control unchecks it. SetValue already
        /// triggers SetImagesVisibility through OnPropertyChanged when the value changes, and the
        /// explicit call repeats that same idempotent update.
        /// </summary>
        private void ImageStackClicked(object sender, System.EventArgs e)
        {
            ControlIsChecked = !ControlIsChecked;
            SetImagesVisibility();
        }

        /// <summary>
        /// Exactly one of the two images is visible at any time, chosen only by ControlIsChecked:
        /// true shows the selected image and false shows the unselected one.
        /// </summary>
        private void SetImagesVisibility()
        {
            if (ControlIsChecked)
            {
                ControlSelectedImage.IsVisible = true;
                ControlUnselectedImage.IsVisible = false;
            }
            else
            {
                ControlSelectedImage.IsVisible = false;
                ControlUnselectedImage.IsVisible = true;
            }
        }
    }
}
