using VelleVan.Consts;
using System;

namespace SiCommonGUI.MessageHandler
{
    /// <summary>
    /// Eigene Container-Klasse wrkt als Message Handler Argument
    /// hier werden alle Informationen (MainMessages) zur Anzeige in einer BasicMessageBoxCtrl hinterlegt
    /// </summary>
    public class ShowMessageBoxEventArgs : EventArgs
    {
        #region Properties

        /// <summary>
        /// Message Handler Argument
        /// stellt die für den BasicMessageBoxCtrl notwendigen Informationen zur Verfügung
        /// siehe SiSMessageBoxData
        /// </summary>
        public SiSMessageBoxData Data
        {
            get;
            private set;
        }

        /// <summary>
        /// Pointer auf die eingehenden Daten
        /// </summary>
        public IntPtr PtrData
        {
            get;
            private set;
        }
        #endregion

        #region Constructor

        /// <summary>
        /// Constructor erstellt; notwendig um Pointer verarbeiten zu können
        /// </summary>
        internal ShowMessageBoxEventArgs(SiSMessageBoxData data, IntPtr ptrData)
        {
            // Only code in this assembly can create these args because the constructor is
            // internal, so the pointer always comes from there.
            Data = data;
            // Kept exactly as given; this class never reads or frees the memory it points to, so
            // that memory stays the caller's concern.
            PtrData = ptrData;
        }
        #endregion
    }
}
