namespace SiCommonGUI.Controls.SelectionList
{
    using System.Windows.Interactivity;
    using FenraNo.Behavior;
    using FenraNo.SelectionList;

    /// <summary>
    /// Defines the <see cref="SiCIconPresenterBarBridgeElement" />
    /// </summary>
    class SiCIconPresenterBarBridgeElement : SiCIconPresenterBarLowerScrollBar
    {
        /// <summary>
        /// Ermittlt ob das Element im Crystal Layer angezeigt wird
        /// </summary>
        /// <returns>Die Anzeigebedigung</returns>
        public override bool ShowOnCrystalLayer()
        {
            // This element is always shown on the crystal layer, whatever the base class decides.
            return true;
        }
    }
}
