namespace SiCommonGUI.Events
{
    using System;

    using VelleVan.Consts;

    /// <summary>
    /// Event arguments for the 'Selection List changed event' 
    /// Contains the changed value
    /// </summary>
    public class SiCSelectionListChangedEventArgs : System.EventArgs
    {
        /// <summary>
        /// Not null after the parameterless constructor. The other constructor stores whatever it
        /// is given, null included.
        /// </summary>
        public SiSMessageGUISelectionListData Data
        {
            get
            {
                return this._data;
            }
            set
            {
                this._data = value;
            }
        }

        private SiSMessageGUISelectionListData _data = new SiSMessageGUISelectionListData();

        /// <summary>
        /// Initializes a new instance of the <see cref="SiCSelectionListChangedEventArgs" /> class.
        /// </summary>
        public SiCSelectionListChangedEventArgs()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="SiCSelectionListChangedEventArgs" /> class.
        /// </summary>
        /// <param name="data">The Selection List changed data.</param>
        public SiCSelectionListChangedEventArgs(SiSMessageGUISelectionListData data)
        {
            this._data = data;
        }
    }
}
