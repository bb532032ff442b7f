/*
 * Wraps a signature pad in a Xamarin.Forms view. Theme colour names and a stroke width are exposed
 * as bindable properties. Each time the signature changes, the drawing is read out as PNG bytes
 * and handed both to a bound command and to a .NET event. A tap on the clear icon wipes the pad.
 * Automation IDs of the inner controls are rebuilt from the host's ID whenever that ID changes.
 */
using System;
using System.IO;
using System.Runtime.CompilerServices;
using System.Windows.Input;
using LorleVo.Converters;
using LorleVo.Enums;
using LorleVo.Utils;
using SignaturePad.Forms;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace LorleVo.Components
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SignatureComponent : BaseView
    {

        /// <summary>
        /// The colour properties hold theme colour names, not concrete colours. Like the other
        /// bindable properties here, they default to two-way binding.
        /// </summary>
        public static readonly BindableProperty BackgroundColorProperty = BindableProperty.Create(nameof(BackgroundColor), typeof(ThemeColorName), typeof(SignatureComponent), defaultValue: ThemeColorName.CardColor, defaultBindingMode: BindingMode.TwoWay);
        public ThemeColorName BackgroundColor
        {
            get => (ThemeColorName)GetValue(BackgroundColorProperty);
            set => SetValue(BackgroundColorProperty, value);
        }

        public static readonly BindableProperty StrokeColorProperty = BindableProperty.Create(nameof(StrokeColor), typeof(ThemeColorName), typeof(SignatureComponent), defaultValue: ThemeColorName.PrimaryColorDark, defaultBindingMode: BindingMode.TwoWay);
        public ThemeColorName StrokeColor
        {
            get => (ThemeColorName)GetValue(StrokeColorProperty);
            set => SetValue(StrokeColorProperty, value);
        }

        public static readonly BindableProperty SignatureLineColorProperty = BindableProperty.Create(nameof(SignatureLineColor), typeof(ThemeColorName), typeof(SignatureComponent), defaultValue: ThemeColorName.CardColor, defaultBindingMode: BindingMode.TwoWay);
        public ThemeColorName SignatureLineColor
        {
            get => (ThemeColorName)GetValue(SignatureLineColorProperty);
            set => SetValue(SignatureLineColorProperty, value);
        }

        public static readonly BindableProperty StrokeWidthProperty = BindableProperty.Create(nameof(StrokeWidth), typeof(double), typeof(SignatureComponent), defaultValue: 2d, defaultBindingMode: BindingMode.TwoWay);
        public double StrokeWidth
        {
            get => (double)GetValue(StrokeWidthProperty);
            set => SetValue(StrokeWidthProperty, value);
        }

        /// <summary>
        /// When executed, this command receives a byte array holding the PNG-encoded signature.
        /// </summary>
        public static readonly BindableProperty StrokeCompletedProperty = BindableProperty.Create(nameof(StrokeCompleted), typeof(ICommand), typeof(SignatureComponent), null, BindingMode.TwoWay);
        public ICommand StrokeCompleted
        {
            get => (ICommand)this.GetValue(StrokeCompletedProperty);
            set => this.SetValue(StrokeCompletedProperty, value);
        }


        public Action ValidateForm { get; set; }

        /// <summary>
        /// The assembly's full name contains spaces and commas, so it is URI-escaped before it goes
        /// into the query string of the embedded-resource URI.
        /// </summary>
        private string _iosClearImageSource = $"resource://LorleVo.Images.ioscancel.svg?assembly={Uri.EscapeUriString(typeof(SignatureComponent).Assembly.FullName)}";
        private string _androidClearImageSource = $"resource://LorleVo.Images.androidcancel.svg?assembly={Uri.EscapeUriString(typeof(SignatureComponent).Assembly.FullName)}";
        public SignatureComponent()
        {
            InitializeComponent();
            SetClearImage();
        }

        /// <summary>
        /// Android shows the icon as is, while every other platform shows a different icon at 40%
        /// opacity.
        /// </summary>
        private void SetClearImage()
        {
            if (Device.RuntimePlatform == "Android")
            {
                ClearImage.Source = _androidClearImageSource;
            }
            else
            {
                ClearImage.Opacity = 0.4;
                ClearImage.Source = _iosClearImageSource;
            }
        }
        /// <summary>
        /// Async void fits the event-handler signature, so callers cannot await it. The same byte
        /// array is passed to the command and then to the event.
        /// </summary>
        private async void SignatureChanged(object sender, EventArgs e)
        {
            var image = await signaturePad.GetImageStreamAsync(SignatureImageFormat.Png, true, true);
            if (image != null)
            {
                using (var br = new BinaryReader(image))
                {
                    // The stream is rewound before reading, so ReadBytes starts at the first byte
                    // and takes the whole image. The cast to int limits a single read to about 2
                    // GB.
                    br.BaseStream.Position = 0;
                    var data = br.ReadBytes((int)image.Length);
                    // The command runs before the event, and each receiver gets the same array
                    // instance. A change one receiver makes to it is therefore seen by the other.
                    StrokeCompleted?.Execute(data);
                    StrokeCompletedEvent?.Invoke(this, new SignatureControl.CustomSignatureEventArgs(data));
                }
            }
        }
        public event EventHandler<SignatureControl.CustomSignatureEventArgs> StrokeCompletedEvent;

        private void ClearSignature_Tapped(object sender, EventArgs e)
        {
            signaturePad.Clear();
        }

        /// <summary>
        /// Reacts only to AutomationId changes, so a new host ID is pushed down to the child
        /// controls.
        /// </summary>
        protected override void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            base.OnPropertyChanged(propertyName);
            if (propertyName.Equals(nameof(AutomationId)))
            {
                SetAutomationIDs();
            }
        }
        private void SetAutomationIDs()
        {
            // An empty or null host ID leaves the child IDs as they are.
            if (!string.IsNullOrEmpty(AutomationId))
            {
                // With prefix "sgc", the pad and the clear image get IDs derived from the host ID,
                // each with its own suffix.
                var prefix = "sgc";
                signaturePad.AutomationId = AutomationId.ToAutomationID(prefix, "signature_pad");
                ClearImage.AutomationId = AutomationId.ToAutomationID(prefix, "clear_image");
            }
        }
    }
}
