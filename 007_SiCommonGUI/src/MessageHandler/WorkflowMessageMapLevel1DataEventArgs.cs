using VelleVan.Consts;
using System;

namespace SiCommonGUI.MessageHandler
{
    /// <summary>
    /// Eigene Container-Klasse wrkt als Message Handler Argument
    /// hier werden alle Informationen (WorkflowMessageMapLevel1Data) hinterlegt
    /// </summary>
    public class WorkflowMessageMapLevel1DataEventArgs : EventArgs
    {
        #region Properties
        /// <summary>
        /// Container-Klasse wrkt als Message Handler Argument
        /// hier werden alle Informationen (WorkflowMessageMapLevel1Data) hinterlegt
        /// </summary>
        public SWorkflowMessageMapLevel1Data Data
        {
            get;
            private set;
        }
        #endregion

        #region Constructor

        /// <summary>
        /// Der Constructor übernimmt die Daten der Workflow-Nachricht.
        /// </summary>
        public WorkflowMessageMapLevel1DataEventArgs(SWorkflowMessageMapLevel1Data data)
        {
            // Only this constructor assigns Data, and the private setter keeps it fixed
            // afterwards, so each handler reads what the sender supplied.
            Data = data;
        }
        #endregion
    }
}
