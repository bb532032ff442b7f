// Stand-in for FFImageLoading.Forms.CachedImage: a Forms Image that keeps the transformations asked of it.
using System.Collections.Generic;
using FFImageLoading.Work;
using Xamarin.Forms;

namespace FFImageLoading.Forms
{
    public class CachedImage : Image
    {
        public static readonly BindableProperty TransformationsProperty = BindableProperty.Create(
            nameof(Transformations), typeof(List<ITransformation>), typeof(CachedImage),
            defaultValueCreator: bindable => new List<ITransformation>());

        /// <summary>
        /// Transformations are only stored here; FFImageLoading applies them to the loaded image.
        /// </summary>
        public List<ITransformation> Transformations
        {
            get => (List<ITransformation>)GetValue(TransformationsProperty);
            set => SetValue(TransformationsProperty, value);
        }
    }
}

namespace FFImageLoading.Work
{
    public interface ITransformation
    {
    }
}
