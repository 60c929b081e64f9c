using System.Windows;

using VelleVan.Consts;

namespace SiCommonGUI.Controls.Mill
{
    /// <summary>
    /// Hält die Implementierung des SiCMillInstrumentationControlRightBur Steuerelementes.
    /// </summary>
    public class SiCMillInstrumentationControlRightBur : SiCMillBur
    {
        /// <summary>
        /// Creates an instance of <see cref="SiCMillInstrumentationControlRightBur"/>
        /// </summary>
        /// <param name="bur"><see cref="VelleVan.Consts.SiSNewMillAvailableBur"/> data for the control</param>
        public SiCMillInstrumentationControlRightBur(SiSNewMillAvailableBur bur) : base(bur)
        {
        }
    }
}
