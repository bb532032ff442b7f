// Stand-in for FFImageLoading.Transformations.CircleTransformation: marks an image to be cut to a circle.
using FFImageLoading.Work;

namespace FFImageLoading.Transformations
{
    public class CircleTransformation : ITransformation
    {
    }
}
