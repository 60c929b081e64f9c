/*
 * Text input for a dialog: an input type and string values for XY, Z, factor and blank info.
 */
using System;

namespace VelleVan.Consts
{
    [Serializable]
    public class SiSDialogTextInputInfo : SiSItemInfoBase
    {
        public SiEDialogTextType m_eTextType;
        public string m_sXY;
        public string m_sZ;
        public string m_sFactor;
        public string m_sBlankInfo;
    }
}
