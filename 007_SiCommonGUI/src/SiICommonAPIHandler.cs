using System.Globalization;
using VelleVan.Consts;

namespace SiCommonGUI
{
    /// <summary>
    /// What the hosting product offers the common GUI: its product information, and word of a
    /// changed culture.
    /// </summary>
    public interface SiICommonAPIHandler
    {
        SiSProductInfo GetProductInfo();

        void OnCultureChanged(CultureInfo culture);
    }
}
