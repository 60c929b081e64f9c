/*
 * One block of a stack on the shared list item base: its IDs, batch number, color, preview and QR
 * code, blow factors per axis with a blow factor barcode string, the required height and its unit,
 * lists of blocks, colors, manufacturers, materials and processings, error texts, and nullable
 * flags for which inputs are active, editable or complete.
 */
using System;
using System.Collections.Generic;

namespace VelleVan.Consts
{
    [Serializable]
    public class SiSStackBlockInfo : SiSListItemInfoBase
    {
        public List<SiSBlockShadeColorInfo> m_BlockColorList;
        public List<SiSBlockInfo> m_BlockList;
        public bool m_bStartScanQRCode;
        public EBlockColorDataMode m_eBlockColorDataMode;
        public EBlockAttributeFlags m_eFitting;
        /// <summary>
        /// Blow factors are floats that read 0 until set, so a zero factor and an unsent one look
        /// the same.
        /// </summary>
        public float m_fBlowFactorX;
        public float m_fBlowFactorY;
        public float m_fBlowFactorZ;
        public float m_fRequiredHeight;
        public List<SiSBlockCompanyInfo> m_ManufacturerList;
        public List<SiSMaterial> m_MaterialList;
        public List<SiSMaterialProcessing> m_MaterialProcessingList;
        public string m_sBatchNumber;
        public string m_sBlockColor;
        public string m_sBlockHeightUnit;
        public string m_sBlockID;
        public string m_sBlowFactorBarcode;
        public string m_sDate;
        /// <summary>
        /// Error texts come in the same three kinds as the inputs that have active flags: block ID,
        /// batch number and blow factor.
        /// </summary>
        public string m_sErrorBatchNumber;
        public string m_sErrorBlockID;
        public string m_sErrorBlowFactor;
        public string m_sID;
        public string m_sMaterialClassColorHEXRGB;
        public string m_sPreviewGUID;
        public string m_sQRCodeID;
        public string m_sStackPath;
        public bool? m_tsBatchNumberActive;
        public bool? m_tsBlockIDActive;
        public bool? m_tsBlowFactorActive;
        public bool? m_tsEditElement;
        public bool? m_tsIsCurrentBlock;
        public bool? m_tsIsEditable;
        public bool? m_tsNewElement;
        public bool? m_tsShowFitting;
        public bool? m_tsUserInputComplete;
    }
}
