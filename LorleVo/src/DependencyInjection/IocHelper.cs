using Xamarin.Forms;

namespace LorleVo.DependencyInjection
{
    /// <summary>
    /// Services the app hands in (IImageCapture, IDeviceDisplay) are registered with Xamarin.Forms'
    /// DependencyService and resolved from there.
    /// </summary>
    public static class IocHelper
    {
        public static T Resolve<T>() where T : class
        {
            return DependencyService.Get<T>();
        }
    }
}
