/*
 * Wraps a single Image and copies Source and ImageFit onto it whenever either one changes. The
 * picture and the AutomationId both sit on the inner Image, not on this view.
 */
using System.Runtime.CompilerServices;
using LorleVo.Utils;
using Xamarin.Forms;

namespace LorleVo.Components.ImageComponent
{
    /// <summary>
    /// An image shown from a file path, fitted as ImageFit says.
    /// </summary>
    public class ImageComponent : BaseView
    {
        public static readonly BindableProperty SourceProperty = BindableProperty.Create(nameof(Source), typeof(string), typeof(ImageComponent), null);
        public static readonly BindableProperty ImageFitProperty = BindableProperty.Create(nameof(ImageFit), typeof(Aspect), typeof(ImageComponent), Aspect.AspectFit);

        public string Source { get => (string)GetValue(SourceProperty); set => SetValue(SourceProperty, value); }
        public Aspect ImageFit { get => (Aspect)GetValue(ImageFitProperty); set => SetValue(ImageFitProperty, value); }

        /// <summary>
        /// Starts at AspectFit to match ImageFit's default, because a default value raises no
        /// property change and so would never be copied across.
        /// </summary>
        readonly Image image = new Image { Aspect = Aspect.AspectFit };

        public ImageComponent()
        {
            Content = image;
        }

        protected override void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            base.OnPropertyChanged(propertyName);
            if (propertyName == nameof(Source))
            {
                // A null or empty Source clears the image instead of calling FromFile with no
                // path.
                image.Source = string.IsNullOrEmpty(Source) ? null : ImageSource.FromFile(Source);
            }
            else if (propertyName == nameof(ImageFit))
            {
                image.Aspect = ImageFit;
            }
        }

        public void SetAutomationId(string abbreviation, string automationId)
        {
            // Passes "image" where LabelComponent passes "text", so the two kinds of inner control
            // get different ids.
            image.AutomationId = automationId.ToAutomationID(abbreviation, "image");
        }
    }
}
