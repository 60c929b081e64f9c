/*
 * A progress bar set by minimum, maximum and current value, with caption and info text, an icon,
 * and switches for showing the icon and the OK and Cancel buttons. Its indeterminate flag is a
 * nullable bool, so it can be left unset.
 */
using System;

namespace VelleVan.Consts
{
    /// <summary>
    /// Progress bar of the crystal layer.
    /// </summary>
    [Serializable]
    public class SiSMessageGUICrystalLayerProgressBarData : SiSItemInfoBase
    {
        public string m_sCaption;
        public string m_sInfo;
        public double m_dMinValue;
        public double m_dMaxValue;
        public double m_dCurrentValue;
        public bool? m_tsIsIndeterminate;
        public SiEProgressBarIcon m_eIcon;
        public bool m_bIconIsVisible;
        public bool m_bOkButtonIsVisible;
        public bool m_bCancelButtonIsVisible;
    }
}
