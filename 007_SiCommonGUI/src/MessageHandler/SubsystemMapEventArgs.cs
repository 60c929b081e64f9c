using VelleVan.Consts;
using System;

namespace SiCommonGUI.MessageHandler
{
    /// <summary>
    /// Eigene Container-Klasse wrkt als Message Handler Argument
    /// hier werden alle Informationen (SubsystemMapData) zur Anzeige in einem Abschaltbereich hinterlegt
    /// </summary>
    public class SubsystemMapEventArgs : EventArgs
    {
        #region Properties
        /// <summary>
        /// Container-Klasse wrkt als Message Handler Argument
        /// hier werden alle Informationen (SubsystemMapData) zur Anzeige in einem Abschaltbereich hinterlegt
        /// </summary>
        public SiSActivateSubsystemLevel1Data Data
        {
            get;
            private set;
        }
        #endregion

        #region Constructor

        /// <summary>
        /// Der Constructor übernimmt die Daten des Subsystems.
        /// </summary>
        public SubsystemMapEventArgs(SiSActivateSubsystemLevel1Data data)
        {
            // Data has a private setter and only this constructor assigns it, so every handler of
            // the event sees the same value.
            Data = data;
        }
        #endregion
    }
}
