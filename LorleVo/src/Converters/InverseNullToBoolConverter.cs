/*
 * Declares an empty class that implements no converter interface.
 */
using Xamarin.Forms;

namespace LorleVo.Converters
{
    public class InverseNullToBoolConverter
    {
    }
}
