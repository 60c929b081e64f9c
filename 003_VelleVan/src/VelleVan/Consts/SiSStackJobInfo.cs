/*
 * Record for one job on a stack, on the shared list item base: IDs and paths, case data such as
 * patient, dentist and order number, material and mill device, first and last tooth, implant list,
 * job status and tooltip, and several sets of float sizes, including height-optimized ones.
 * m_archiveButton is a nested SiSItemInfoBase, so the button's item state travels with the job.
 */
using System;
using System.Collections.Generic;

namespace VelleVan.Consts
{
    [Serializable]
    public class SiSStackJobInfo : SiSListItemInfoBase
    {
        public SiSItemInfoBase m_archiveButton;
        public bool m_bUpperJaw;
        public EDetailLevel m_eDetailLevel;
        public SiEJobListMessageMode m_eMessageMode;
        public SiEDeviceType m_eMillDeviceType;
        public SiEJobStatus m_eStackJobStatus;
        public EStackRestorationType m_eStackRestorationType;
        public float m_fHeight;
        public float m_fHeightOptimized;
        public float m_fHeightZ;
        /// <summary>
        /// First and last tooth are uint, while m_sToothNumber keeps a tooth number as a string.
        /// </summary>
        public uint m_firstTooth;
        public float m_fLength;
        public float m_fLengthY;
        public float m_fSizeXHeightOptimized;
        public float m_fSizeYHeightOptimized;
        public float m_fSizeZHeightOptimized;
        public float m_fWidth;
        public float m_fWidthX;
        /// <summary>
        /// Design mode and device group type are plain ints rather than enum types, so they need a
        /// cast on use.
        /// </summary>
        public int m_iCAMInterfaceEDesignMode;
        public int m_iDeviceGroupTypeEnum;
        public List<SiSImplantInfo> m_ImplantList;
        public bool? m_isAddEnabled;
        public bool? m_isHighlight;
        public bool? m_isRemoveEnabled;
        public uint m_lastTooth;
        public string m_sBottomBurType;
        public string m_sDate;
        public string m_sDentist;
        public string m_sElementID;
        public string m_sExportDate;
        public string m_sGUIDRestorationThumbnail;
        public string m_sID;
        public string m_sMaterialClassColorHEXRGB;
        public string m_sMaterialCompany;
        public string m_sMaterialName;
        public string m_sOrdernumber;
        public string m_sPatient;
        public string m_sRestorationElementID;
        public string m_sStackJobID;
        public string m_sStackJobPath;
        public string m_sStackJobStatusTooltip;
        public string m_sTechnican;
        public string m_sToothNumber;
        public uint m_uiMaterialCompanyID;
        public uint m_uiMaterialID;
        public uint m_uiRestorationCounter;
        public uint m_uiSegmentNo;
    }
}
