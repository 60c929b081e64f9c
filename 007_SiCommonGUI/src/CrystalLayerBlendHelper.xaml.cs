/*
 * Code-behind for a WPF user control: the constructor only loads the content defined in the
 * matching markup, and there is no other logic.
 */
using System.Windows.Controls;

namespace SiCommonGUI
{
    /// <summary>
    /// Interaction logic for CrystalLayerBlendHelper.xaml
    /// </summary>
    public partial class CrystalLayerBlendHelper : UserControl
    {
        
        public CrystalLayerBlendHelper()
        {
            this.InitializeComponent();
            

        }
    }
}
