namespace SiCommonGUI.Events
{
    using System;
    using System.Collections.Generic;

    /// <summary>
    /// Event arguments for the 'Restoration Selection changed event' 
    /// Contains the changed value
    /// </summary>
    public class SiCRestorationSelectionChangedEventArgs : System.EventArgs
    {
        private List<String> _newRestorationSelection;
        private List<String> _oldRestorationSelection;

        /// <summary>
        /// The lists are stored by reference. A handler that changes them changes the list the
        /// raiser passed in.
        /// </summary>
        public List<String> newRestorationSelection
        {
            get
            {
                return this._newRestorationSelection;
            }
            set
            {
                this._newRestorationSelection = value;
            }
        }

        public List<String> oldRestorationSelection
        {
            get
            {
                return this._oldRestorationSelection;
            }
            set
            {
                this._oldRestorationSelection = value;
            }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="SiCRestorationSelectionChangedEventArgs" /> class.
        /// </summary>
        /// <param name="newSelection">The new Restoration Selection.</param>
        /// <param name="oldSelection">The old Restoration Selection.</param>
        public SiCRestorationSelectionChangedEventArgs(List<String> newSelection, List<String> oldSelection)
        {
            // Either list may be null, because nothing here checks them.
            this._newRestorationSelection = newSelection;
            this._oldRestorationSelection = oldSelection;
        }
    }
}
