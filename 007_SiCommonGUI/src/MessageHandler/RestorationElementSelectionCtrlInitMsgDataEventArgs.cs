/*
 * Wraps restoration element selection init data as a typed event argument, and both constructors
 * simply forward to the generic handled-event base.
 */
using VelleVan.Consts;
using FenraNo;

namespace SiCommonGUI.MessageHandler
{
    /// <summary>
    /// Transportfähiges Konstrukt für die Initialisierungsdaten der Auswahl von Restaurationselementen
    /// </summary>
    public class RestorationElementSelectionCtrlInitMsgDataEventArgs : SiCHandledEventArgs<SiSRestorationElementSelectionCtrlInitMsgData>
    {
        /// <summary>
        /// Hands the caller's handled flag to the base together with the data.
        /// </summary>
        public RestorationElementSelectionCtrlInitMsgDataEventArgs(SiSRestorationElementSelectionCtrlInitMsgData data, bool handled) : base(data, handled) { }

        /// <summary>
        /// Leaves the handled state to whatever the single-argument base constructor sets.
        /// </summary>
        public RestorationElementSelectionCtrlInitMsgDataEventArgs(SiSRestorationElementSelectionCtrlInitMsgData data) : base(data) { }
    }
}
