using System;

namespace VelleVan.Consts
{
    /// <summary>
    /// Button of the progress bar of the crystal layer that the user pressed.
    /// </summary>
    [Serializable]
    public class SiSMessageWFACrystalLayerProgressBarData : SiSItemInfoBase
    {
        public SiSMessageWFACrystalLayerProgressBarData(SiEProgressBarUserAction userAction)
        {
            m_eUserAction = userAction;
        }

        public SiEProgressBarUserAction m_eUserAction;
    }
}
