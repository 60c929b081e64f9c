using System.Windows;
using System.Windows.Media;

namespace FenraNo.Behaviors
{
    /// <summary>
    /// Caches controls as bitmaps while that is switched on.
    /// </summary>
    public static class SiCDynamicCache
    {
        /// <summary>
        /// Whether <see cref="SetCacheMode"/> applies caches; on by default.
        /// </summary>
        public static bool UseDynamicCache { get; set; } = true;

        /// <summary>
        /// Gives <paramref name="element"/> the cache mode (null for none) while dynamic caching is
        /// on; does nothing while it is off.
        /// </summary>
        public static void SetCacheMode(UIElement element, CacheMode cacheMode)
        {
            if (UseDynamicCache)
            {
                element.CacheMode = cacheMode;
            }
        }
    }
}
