/*
 * Default first start dialog setting: participation in quality improvement returns true, fixed per
 * class and changed only by overriding.
 */
using System.Windows;
using System.Windows.Controls;
using System.Xml.Serialization;
using VelleVan.Consts;
using SiCommonGUI.FrameworkElements;
using SiCommonGUI.Managers;
using FenraNo.Managers;

namespace SiCommonGUI.Configuration
{
    public class SiCFirstStartDialogConfigurationDefault : SiIFirstStartDialogConfiguration
    {
        public virtual bool ParticipateInQualityImprovement { get { return true; } }
    }
}
