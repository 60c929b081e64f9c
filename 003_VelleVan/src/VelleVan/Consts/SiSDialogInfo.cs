/*
 * Describes a dialog to show: type, header and sub header, image id and buttons. It also carries
 * optional parts for delete periods, first start, pre export, text display and text input. Key
 * value parameters, popup placement and nullable flags for the close button, icon, separator, side
 * panels and remembering the answer complete it.
 */
using System;
using System.Collections.Generic;

namespace VelleVan.Consts
{
    [Serializable]
    public class SiSDialogInfo : SiSItemInfoBase
    {
        public SiEDialogType m_eDialogType;
        public bool? m_tsRememberAnswer;
        public string m_sSubHeader;
        public string m_sImageResourceId;
        public List<SiSStringKeyValuePair> m_optionalParameters;
        public List<SiSDialogDeleteFileInfo> m_deleteFileInfoList;
        public SiSDialogFirstStartInfo m_firstStartInfo;
        public string m_sID;
        public bool? m_tsHeaderHasCloseButton;
        public bool? m_tsHeaderHasIcon;
        public SiSDialogPreExportInfo m_preExportInfo;
        public SiSDialogTextDisplayInfo m_textDisplayInfo;
        public SiSDialogTextInputInfo m_textInputInfo;
        public List<SiSButtonInfo> m_buttonList;
        public string m_sHeader;
        public bool? m_tsSuppressResponseOnClose;
        public bool? m_tsIsSeparatorVisible;
        public SiEPopupCorner m_ePopupCorner;
        public bool? m_tsIsPopup;
        public bool? m_tsIsSidePanelsHidden;
    }
}
