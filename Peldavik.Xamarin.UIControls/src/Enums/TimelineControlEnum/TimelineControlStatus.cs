/*
 * Timeline step states: NotStarted (0), Completed (1) and Failed (2).
 */
using System.Dynamic;

namespace Peldavik.Xamarin.UIControls.Enums.TimelineControlEnum
{
    public enum TimelineControlStatus
    {
        NotStarted, Completed, Failed
    }
}
