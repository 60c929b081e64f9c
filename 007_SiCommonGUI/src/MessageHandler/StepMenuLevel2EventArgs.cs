using VelleVan.Consts;
using System;

namespace SiCommonGUI.MessageHandler
{
    /// <summary>
    /// Message Handler Argument für das GUI-Menü
    /// definiert aus welcher Menü-Ebene eine Nachricht gepostet wird
    /// </summary>
    public class StepMenuLevel2EventArgs : EventArgs
    {
        #region Properties

        /// <summary>
        /// Message Handler Argument für das GUI-Menü
        /// definiert aus welcher Menü-Ebene eine Nachricht gepostet wird
        /// </summary>
        public SiSMessageGUIMenuData Data
        {
            get;
            private set;
        }
        #endregion

        #region Constructor
        /// <summary>
        /// Constructor erstellt
        /// </summary>
        public StepMenuLevel2EventArgs(SiSMessageGUIMenuData data)
        {
            // Stored as given; the private setter keeps Data fixed for every handler, since only
            // this constructor assigns it.
            Data = data;
        }
        #endregion
    }
}
