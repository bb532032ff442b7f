using LorleVo.Components;
namespace LorleVo
{
    public static class ImageConstants
    {
        static string _assemblyName;
        /// <summary>
        /// Computed once on first use; the null check is unsynchronized, so concurrent first calls
        /// may each compute it, which is harmless because the value is the same.
        /// </summary>
        static string AssemblyName
        {
            get
            {
                if (_assemblyName == null)
                {
                    // Get the current assemly name
                    _assemblyName = System.Uri.EscapeUriString(typeof(FilledButtonComponent).Assembly.FullName);
                }

                return _assemblyName;
            }
        }

        /// <summary>
        /// Down Arrow Image Path
        /// </summary>
        public static string IconArrowDown => $"resource://LorleVo.Images.arrow_drop_down.svg?assembly={AssemblyName}";

        /// <summary>
        /// Love Image path
        /// </summary>
        public static string IconLove => $"resource://LorleVo.Images.love.svg?assembly={AssemblyName}";

        /// <summary>
        /// Eye Image Path
        /// </summary>
        public static string IconEye => $"resource://LorleVo.Images.eye.svg?assembly={AssemblyName}";

        /// <summary>
        /// More vertical Icon Path
        /// </summary>
        public static string IconMoreVertical => $"resource://LorleVo.Images.more_vert.svg?assembly={AssemblyName}";

        /// <summary>
        /// Tick Icon Path
        /// </summary>
        public static string IconTick => $"resource://LorleVo.Images.tick.svg?assembly={AssemblyName}";
    }
}
