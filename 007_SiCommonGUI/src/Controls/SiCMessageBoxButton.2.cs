using VelleVan.Consts;
using FenraNo.CustomControls;

namespace SiCommonGUI.Controls
{
    /// <summary>
    /// Control which represents a button in a MessageBox.
    /// </summary>
    public class SiCMessageBoxButton : SiCButton
    {
        /// <summary>
        /// The default None stands until the owner sets Result, so a button left unassigned reports
        /// None when pressed.
        /// </summary>
        private EMessageBoxResult _result = EMessageBoxResult.None;

        #region Interface

        /// <summary>
        /// Get/Set the result which was selected by the user.
        /// </summary>
        public EMessageBoxResult Result
        {
            get { return _result; }
            set { _result = value; }
        }

        #endregion
    }
}
