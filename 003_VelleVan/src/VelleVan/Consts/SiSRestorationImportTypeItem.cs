/*
 * List entry wrapping one restoration import type; SiSStackAdditionalInfo holds a list of these as
 * its restoration type list.
 */
using System;

namespace VelleVan.Consts
{
    [Serializable]
    public class SiSRestorationImportTypeItem : SiSListItemInfoBase
    {
        public SiERestorationImportType m_eRestorationType;
    }
}
