/*
 * Tooth states are numbered 0 to 12 in order. eHidden is the default 0, eUnknown is 2, and the
 * RefToothMode and ToothState members follow from 4 up to ToothStateBiogenRef at 12.
 */
namespace VelleVan.Consts
{
    public enum SiEToothState
    {
        eHidden,
        eUnselectable,
        eUnknown,
        eEdentous,
        RefToothMode_Eruption,
        RefToothMode_PDX,
        RefToothMode_BioGeneric,
        RefToothState,
        ToothStateNotSelected,
        ToothStateSingleRestoration,
        ToothStateBridgeRestoration,
        ToothStateContralateralCopy,
        ToothStateBiogenRef,
    }
}
