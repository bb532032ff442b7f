/*
 * Wraps a button, an image and a preview frame into a reusable photo-capture view. Clicking the
 * button asks the registered IImageCapture service for a photo, shows it in the image and raises
 * ImageCaptured with the captured data. Bindable properties carry the preview size, button text,
 * text size and a theme color name, all with two-way binding. Setting AutomationId on the view
 * pushes derived IDs down to its child controls.
 */
using System;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using LorleVo.Components.ImageCaptureControl;
using LorleVo.DependencyInjection;
using LorleVo.Enums;
using LorleVo.Models;
using LorleVo.Services;
using LorleVo.Utils;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace LorleVo.Components
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ImageCaptureComponent : BaseView
    {
        public ImageCaptureComponent()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Click handler that awaits the whole capture, so the preview update and the event happen
        /// only once the photo call has returned.
        /// </summary>
        private async void Button_Clicked(object sender, EventArgs e)
        {
            await CaptureImage();
        }

        /// <summary>
        /// The preview defaults to 200 by 200 until a page binds other values.
        /// </summary>
        public static readonly BindableProperty ImagePreviewWidthProperty =
        BindableProperty.Create(nameof(ImagePreviewWidth),
            typeof(double),
            typeof(ImageCaptureComponent),
            200.0D, BindingMode.TwoWay);

        public static readonly BindableProperty TextProperty =
BindableProperty.Create(nameof(Text),
    typeof(string),
    typeof(ImageCaptureComponent),
    null, BindingMode.TwoWay);

        /// <summary>
        /// Defaults to 12 when not set.
        /// </summary>
        public static readonly BindableProperty TextSizeProperty =
        BindableProperty.Create(nameof(TextSize),
            typeof(double),
            typeof(ImageCaptureComponent),
            12.0D, BindingMode.TwoWay);


        public static readonly BindableProperty ImagePreviewHeightProperty =
        BindableProperty.Create(nameof(ImagePreviewHeight),
            typeof(double),
            typeof(ImageCaptureComponent),
            200.0D, BindingMode.TwoWay);

        /// <summary>
        /// Stored as ThemeColorName; the XAML converter turns it into the button's text color.
        /// </summary>
        public static readonly BindableProperty TextColorProperty =
        BindableProperty.Create(nameof(TextColor),
            typeof(ThemeColorName),
            typeof(ImageCaptureComponent),
            ThemeColorName.CardColorBrightness, BindingMode.TwoWay);

        public double ImagePreviewWidth
        {
            get { return (double)GetValue(ImagePreviewWidthProperty); }
            set { SetValue(ImagePreviewWidthProperty, value); }
        }

        public string Text
        {
            get { return (string)GetValue(TextProperty); }
            set { SetValue(TextProperty, value); }
        }

        public double TextSize
        {
            get { return (double)GetValue(TextSizeProperty); }
            set { SetValue(TextSizeProperty, value); }
        }


        public double ImagePreviewHeight
        {
            get { return (double)GetValue(ImagePreviewHeightProperty); }
            set { SetValue(ImagePreviewHeightProperty, value); }
        }

        public ThemeColorName TextColor
        {
            get { return (ThemeColorName)GetValue(TextColorProperty); }
            set { SetValue(TextColorProperty, value); }
        }

        /// <summary>
        /// The capture service is resolved on each call, not held in a field, so whichever
        /// implementation is registered at click time is used.
        /// </summary>
        private async Task CaptureImage()
        {
            //Resolve Image Capture.
            ImageData imageData = await IocHelper.Resolve<IImageCapture>().TakePhotoAsync();

            // A null result leaves the previous preview in place and raises no event.
            if (imageData != null)
            {
                // The source is set before the event fires, so handlers run with the new preview
                // already shown.
                image.Source = imageData.FilePath;
                ImageCaptured?.Invoke(this, new ImageCapturedEventArgs(imageData));
            }
        }
        /// <summary>
        /// Raised only after a non-null capture; handlers receive the ImageData, including its file
        /// path.
        /// </summary>
        public event EventHandler<ImageCapturedEventArgs> ImageCaptured;

        protected override void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            base.OnPropertyChanged(propertyName);

            // Only a change to AutomationId refreshes the child IDs; other property changes pass
            // straight through.
            if (propertyName.Equals(nameof(AutomationId)))
            {
                SetAutomationIDs();
            }
        }

        private void SetAutomationIDs()
        {
            // With a null or empty AutomationId the children keep their existing IDs.
            if (!string.IsNullOrEmpty(AutomationId))
            {
                // All three child IDs are built from this prefix plus the view's AutomationId; the
                // preview frame also gets a suffix that sets it apart from the image.
                var automationIdPrefix = "imgc";
                previewImage.AutomationId = AutomationId.ToAutomationID(automationIdPrefix, "preview_frame");
                image.SetAutomationId(automationIdPrefix, AutomationId);
                filledButton.SetAutomationId(automationIdPrefix, AutomationId);
            }
        }
    }
}
