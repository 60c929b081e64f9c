/*
 * Default first start dialog: participation in quality improvement starts enabled.
 */
namespace SiCommonGUI.Configuration
{
    public class SiCFirstStartDialogConfigurationDefault : SiIFirstStartDialogConfiguration
    {
        public virtual bool ParticipateInQualityImprovement => true;
    }
}
