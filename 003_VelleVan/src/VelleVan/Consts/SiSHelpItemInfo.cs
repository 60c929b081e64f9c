using System;

namespace VelleVan.Consts
{
    /**
     * <summary>
     * The item class for help message recordings
     * </summary>
     */
    [Serializable]
    public class SiSHelpItemInfo : SiSItemInfoBase
    {
        #region Public Fields

        /// <summary>
        /// None of these fields is set or checked here, so each may be null.
        /// </summary>
        public string m_sHelpInfoID;

        public string m_sImageGUID;
        
        public string m_sTitle;

        public string m_sLongText;

        public string m_sShortText;

        #endregion // Public Fields
    }
}
