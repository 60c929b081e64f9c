/*
 * Export choices for a dialog: default file names and extensions as string key value pairs, the
 * selected format, path and file name, and nullable flags for the selected file types, print
 * compatibility and a checkbox.
 */
using System;
using System.Collections.Generic;

namespace VelleVan.Consts
{
    [Serializable]
    public class SiSDialogPreExportInfo
    {
        public List<SiSStringKeyValuePair> m_aDefaultFileNames;
        public string m_sSelectedFormat;
        public bool? m_tsIsStlType1Selected;
        public bool? m_tsIsStlType2Selected;
        public bool? m_tsIsStlType3Selected;
        public bool? m_tsIsCasesType1Selected;
        public bool? m_tsIsCasesType2Selected;
        public bool? m_tsIsPrintCompatibleSelected;
        public string m_sPath;
        public string m_sFileName;
        public bool? m_tsIsCheckboxVisible;
        public List<SiSStringKeyValuePair> m_aExtensions;
    }
}
