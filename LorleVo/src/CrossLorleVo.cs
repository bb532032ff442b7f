/*
 * Lazily creates one shared ILorleVo, a LorleVoImplementation, on first access; IsSupported
 * reports whether it exists, and Current returns it or throws NotImplementedException when it is
 * null.
 */
using System;

namespace LorleVo
{
    public static class CrossLorleVo
    {
        /// <summary>
        /// PublicationOnly lets racing threads each run the factory, but only one result is kept
        /// and returned to all.
        /// </summary>
        static Lazy<ILorleVo> implementation = new Lazy<ILorleVo>(() => CreateLorleVo(), System.Threading.LazyThreadSafetyMode.PublicationOnly);

        public static bool IsSupported
        {
            get
            {
                // Reading Value triggers creation if nothing has read it yet.
                return (implementation.Value == null) ? false : true;
            }
        }


        public static ILorleVo Current
        {
            get
            {
                var ret = implementation.Value;
                if (ret == null)
                {
                    throw NotImplementedInReferenceAssembly();
                }
                return ret;
            }
        }

        static ILorleVo CreateLorleVo()
        {
            return new LorleVoImplementation();
        }

        internal static Exception NotImplementedInReferenceAssembly()
        {
            return new NotImplementedException("This functionality is not implemented in the portable version of this assembly.  You should reference the NuGet package from your main application project in order to reference the platform-specific implementation.");
        }
    }
}
