/*
 * Eagerly created singleton with no members beyond its Instance; the private constructor keeps the
 * static field the only instance.
 */
namespace SiCommonGUI.Controls.SelectionList.ToothSelector.Manager
{
    public class SiCToothSelectorManager
    {
        #region Private Constructor

        private SiCToothSelectorManager()
        {
        }

        #endregion Private Constructor

        #region Singelton Access

        public static SiCToothSelectorManager Instance
        {
            get { return _instance; }
        }

        #endregion // Singelton Access

        #region Private Field

        private static readonly SiCToothSelectorManager _instance = new SiCToothSelectorManager();

        #endregion // Private Field
    }
}
