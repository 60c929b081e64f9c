/*
 * Maps flat-icon enum values to WPF Geometry objects, checking a static dictionary first and
 * otherwise looking up an application resource keyed by the enum value's name.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Media;

namespace SiCommonGUI.Resources
{
    public static class SiCFlatIconsExtensions
    {
        private static Dictionary<SiEFlatIcons, Geometry> _geometryCache;

        static SiCFlatIconsExtensions()
        {
            _geometryCache = new Dictionary<SiEFlatIcons, Geometry>();
        }

        public static Geometry GetGeometry(this SiEFlatIcons e)
        {
            Geometry iconGeoemtry;
            if (!_geometryCache.ContainsKey(e))
            {
                // The as cast returns null when the resource is missing or is not a Geometry.
                iconGeoemtry = System.Windows.Application.Current.TryFindResource(e.ToString()) as Geometry;
            }
            else
            {
                iconGeoemtry = _geometryCache[e];
            }

            return iconGeoemtry;
        }
    }
}
