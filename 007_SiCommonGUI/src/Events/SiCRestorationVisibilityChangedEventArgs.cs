namespace SiCommonGUI.Events
{
    using System;
    using System.Collections.Generic;

    /// <summary>
    /// Event arguments for the 'Restoration Visibility changed event' 
    /// Contains the changed value
    /// </summary>
    public class SiCRestorationVisibilityChangedEventArgs : System.EventArgs
    {
        private List<String> _newRestorationVisibility;
        private List<String> _oldRestorationVisibility;

        /// <summary>
        /// The lists are stored by reference. A handler that changes them changes the list the
        /// raiser passed in.
        /// </summary>
        public List<String> newRestorationVisibility
        {
            get
            {
                return this._newRestorationVisibility;
            }
            set
            {
                this._newRestorationVisibility = value;
            }
        }

        public List<String> oldRestorationVisibility
        {
            get
            {
                return this._oldRestorationVisibility;
            }
            set
            {
                this._oldRestorationVisibility = value;
            }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="SiCRestorationVisibilityChangedEventArgs" /> class.
        /// </summary>
        /// <param name="newVisibility">The new Restoration Visibility.</param>
        /// <param name="oldVisibility">The old Restoration Visibility.</param>
        public SiCRestorationVisibilityChangedEventArgs(List<String> newVisibility, List<String> oldVisibility)
        {
            // Either list may be null, because nothing here checks them.
            this._newRestorationVisibility = newVisibility;
            this._oldRestorationVisibility = oldVisibility;
        }
    }
}
