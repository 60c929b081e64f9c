/*
 * Callback contract that receives the new SiEOdontogramType when the odontogram changes.
 */
using VelleVan.Consts;

namespace SiCommonGUI.Managers
{
    public interface SiIOdontogramConsumer
    {
        void OdontogramChanged(SiEOdontogramType newOdontogram);
    }
}
