/*
 * Order data of a stack on the shared list item base, also nested in the stack legend: block and
 * material identity both as IDs and as names, blow factors, required and residual block lengths
 * with their unit, device and printer lists with nullable activation flags, status, mode and
 * display type, nested button items for archive, delete, export and open, and the paths of the
 * jobs.
 */
using System;
using System.Collections.Generic;

namespace VelleVan.Consts
{
    [Serializable]
    public class SiSStackOrderInfo : SiSListItemInfoBase
    {
        public SiSItemInfoBase m_archiveButton;
        public bool m_bIsDefaultJob;
        public bool m_bIsGlobalState;
        public bool? m_bMachineTypeSelectionActive;
        public bool? m_bPrinterPixelSizeSelectionActive;
        public bool? m_bPrintingModeSelectionActive;
        public bool m_bShowBlockLength;
        public bool m_bUserInputValid;
        public SiSItemInfoBase m_deleteButton;
        public SiEStackDisplayType m_eDisplayType;
        /// <summary>
        /// Despite the m_e prefix these are lists of items; the pixel size and printing mode items
        /// each wrap one enum value.
        /// </summary>
        public List<SiSDeviceTypeItem> m_eMachineTypeList;
        public List<SiSPrinterPixelSizeItem> m_ePrinterPixelSizeList;
        public List<SiSPrintingModeItem> m_ePrintingModeList;
        public SiEStackModeType m_eStackMode;
        public SiEStackStatus m_eStatus;
        public SiSItemInfoBase m_exportButton;
        public float m_fBlowFactorX;
        public float m_fBlowFactorY;
        public float m_fBlowFactorZ;
        public float m_fRequiredBlockLength;
        public float m_fResidualBlockLength;
        public int m_iBlockID;
        public int m_iDeviceGroupTypeEnum;
        public int m_iMaterialCompanyID;
        public int m_iMaterialID;
        public int m_iMaterialTypeID;
        /// <summary>
        /// Pixel size, printing mode and processing mode are plain ints, so enum values must be
        /// cast to and from them.
        /// </summary>
        public int m_iPixelSizeEnum;
        public int m_iPrintingModeEnum;
        public int m_iProcessingModeEnum;
        public bool? m_isOnStackEditCard;
        public SiSItemInfoBase m_openButton;
        public string m_sBatchNumber;
        public string m_sBlockColor;
        public string m_sBlockLengthUnit;
        public string m_sBlockName;
        public string m_sBlowFactorBarcode;
        public string m_sColorHEXRGB;
        public string m_sDate;
        public string m_sDescription;
        public string m_sDescriptionEditCard;
        public string m_sDescriptionError;
        public string m_sDeviceName;
        public string m_sGUIDStackThumbnail;
        /// <summary>
        /// Job paths are null until assigned; null and an empty list are distinct states.
        /// </summary>
        public List<string> m_sJobPathList;
        public string m_sMaterialCompany;
        public string m_sMaterialName;
        public string m_sMaterialType;
        public string m_sRemainingBlockName;
        public string m_sRemainingBlockNameError;
        public string m_sStackOrderID;
        public string m_sStackPath;
        public string m_sTechnican;
        public bool? m_tsShowBatchNumber;
        public bool? m_tsShowBlowFactor;
        public bool? m_tsShowColor;
        public bool? m_tsShowRemainingBlockName;
    }
}
