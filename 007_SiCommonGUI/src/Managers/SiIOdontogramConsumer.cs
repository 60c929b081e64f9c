/*
 * Receives notice of a new odontogram type through OdontogramChanged.
 */
namespace SiCommonGUI.Managers
{
    using VelleVan.Consts;

    public interface SiIOdontogramConsumer
    {
        void OdontogramChanged(SiEOdontogramType newOdontogram);
    }
}
