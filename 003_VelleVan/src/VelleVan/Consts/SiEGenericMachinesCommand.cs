/*
 * Eight commands numbered 0 to 7, and RenameMachine is the default; ADD_MACHINE and
 * eCommand_Machine_New differ.
 */
namespace VelleVan.Consts
{
    public enum SiEGenericMachinesCommand
    {
        RenameMachine,
        SetConfigActive,
        SaveMachine,
        ADD_MACHINE,
        CHANGE_MACHINE_PROPERTY_NOTIFY,
        eCommand_Machine_New,
        eCommand_Machine_Rename,
        rangeInfoOnChange
    }
}
