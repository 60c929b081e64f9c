/**
 *      @brief    <b>Manuelle Instrumentation links </b>
 *         Klasse für die manuelle Instrumentation links im Anwendungsteil MILL
 */

using VelleVan.Consts;

namespace SiCommonGUI.Controls.Mill
{
    /// <summary>
    /// Hält die Implementierung des SiCMillInstrumentationControlLeftBur Steuerelementes.
    /// </summary>
    public class SiCMillInstrumentationControlLeftBur : SiCMillBur
    {
        /// <summary>
        /// Creates an instance of <see cref="SiCMillInstrumentationControlLeftBur"/>
        /// </summary>
        /// <param name="bur"><see cref="VelleVan.Consts.SiSNewMillAvailableBur"/> data for the control</param>
        public SiCMillInstrumentationControlLeftBur(SiSNewMillAvailableBur bur) : base(bur)
        {

        }
    }
}
