using System;

namespace SiCommonGUI.Controls.StepMenu
{
    /// <summary>
    /// The confirm button the user picked in a user request step menu.
    /// </summary>
    public class SiCUserRequestConfirmedEventArgs : EventArgs
    {
        public SiCUserRequestConfirmedEventArgs(string id)
        {
            ID = id;
        }

        /// <summary>
        /// The ID of the picked button.
        /// </summary>
        public string ID { get; private set; }
    }
}
