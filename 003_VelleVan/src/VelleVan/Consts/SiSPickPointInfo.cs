/*
 * A pick point with X and Y position as doubles, a numeric ID, name, manufacturer, and label and
 * color strings for restoration, tooth, quality and color type.
 */
using System;

namespace VelleVan.Consts
{
    [Serializable]
    public class SiSPickPointInfo : SiSListItemInfoBase
    {
        public double m_dPositionX;
        public double m_dPositionY;
        public string m_sManufacturer;
        public string m_sRestorationColor;
        public string m_sRestorationLabel;
        public string m_sToothColor;
        public uint m_uiID;
        public string m_sName;
        public string m_sColorType;
        public string m_sQualityColor;
    }
}
