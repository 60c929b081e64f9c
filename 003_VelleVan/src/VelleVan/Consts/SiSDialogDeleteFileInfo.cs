/*
 * Holds one time period choice for deleting files.
 */
using System;

namespace VelleVan.Consts
{
    [Serializable]
    public class SiSDialogDeleteFileInfo : SiSItemInfoBase
    {
        public SiEDeleteFileTimePeriod m_eDeleteFileTimePeriod;
    }
}
