/*
 * Settings and result of a file dialog: type, title, filter and filter index, initial folder,
 * default extension, prompt and check options, and the chosen file names in full and safe form.
 * m_bResult is nullable, so it can hold no result at all. m_pData is a raw pointer whose value has
 * meaning only inside one process.
 */
using System;
using System.Collections.Generic;

namespace VelleVan.Consts
{
    [Serializable]
    public class SiSFileDialogData
    {
        public SiEFileDialogType m_eFileDialogType;
        public bool m_bReadOnlyChecked;
        public bool m_bShowReadOnly;
        public bool m_bMultiSelect;
        public bool? m_bResult;
        public bool m_bCreatePrompt;
        public bool m_bOverwritePrompt;
        public bool m_bAddExtension;
        public bool m_bCheckFileExists;
        public bool m_bCheckPathExists;
        public string m_sDefaultExt;
        public List<string> m_aFileNames;
        public string m_sFilter;
        public int m_iFilterIndex;
        public string m_sInitialDirectory;
        public string m_sTitle;
        public bool m_bValidateNames;
        public List<string> m_aSafeFileNames;
        public IntPtr m_pData;
    }
}
