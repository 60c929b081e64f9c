/*
 * Holds one whole message box in a single object: type, flags and result, caption with short and
 * long text, error code and optional id, four custom button labels with nullable enable flags, an
 * auto close timeout, exception details (class name, file, trace, code line, thread id), switches
 * for exit, table form, taskbar and rendering, and a list of SiSListTextData entries.
 */
using System;
using System.Collections.Generic;

namespace VelleVan.Consts
{
    /// <summary>
    /// Message box that the core shows; the GUI answers with eResult and the entries of its list that the user selected.
    /// </summary>
    [Serializable]
    public class SiSMessageBoxData : SiSItemInfoBase
    {
        public EMessageBoxType eType;
        public EMessageBoxFlags eFlags;
        public EMessageBoxResult eResult;
        public string sCaption;
        public string sText;
        public string sTextLong;
        public string sErrorCode;
        public string sOptionalId;
        public string sLabelCustBtnOne;
        public string sLabelCustBtnTwo;
        public string sLabelCustBtnThree;
        public string sLabelCustBtnFour;
        public bool? tsIsEnabledCustBtnOne;
        public bool? tsIsEnabledCustBtnTwo;
        public bool? tsIsEnabledCustBtnThree;
        public bool? tsIsEnabledCustBtnFour;
        public bool? tsIsVersionSpecific;
        public bool? tsResetRememberedAnswers;
        public uint uiAutoCloseTimeout;
        public string sExcClassName;
        public string sExcFileName;
        public string sExcHistoryTrace;
        public uint uiExcCodeLine;
        public uint uiThreadID;
        public bool bIsExitApplicationMessage;
        public bool bIsTableRepresentation;
        public bool bIsVisibleInTaskbar;
        public bool bSuppressRendering;
        public bool bRenderAfterSuppression;
        public SiEListControlType eListControlType;
        public List<SiSListTextData> aListTextData;
        /// <summary>
        /// A raw pointer value; serialization copies only the number, and that address only has
        /// meaning inside the process that set it.
        /// </summary>
        public IntPtr pData;
    }
}
