/*
 * Creates a lubrication info view: it loads its XAML, then assigns the given info params to
 * MillInfoParams.
 */
using VelleVan.Consts;

namespace SiCommonGUI.Controls.Mill
{
    public partial class SiCMillInfoDoNotLubricationControl
    {
        #region Constructors
        public SiCMillInfoDoNotLubricationControl(SiSNewMillInfoParams millInfoParams)
        {
            InitializeComponent();

            MillInfoParams = millInfoParams;
        }

        #endregion
    }
}
