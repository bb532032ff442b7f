/*
 * Contract for one timeline entry: a TimelineControlStatus plus status text, details and an update
 * date held as a string.
 */
using Peldavik.Xamarin.UIControls.Enums.TimelineControlEnum;
using System.Dynamic;

namespace Peldavik.Xamarin.UIControls.Interfaces.TimelineControl
{
    public interface ITimeline
    {
        TimelineControlStatus Status { get; set; }
        string StatusText { get; set; }
        string StatusDetails { get; set; }
        string StatusUpdateDate { get; set; }
    }
}
