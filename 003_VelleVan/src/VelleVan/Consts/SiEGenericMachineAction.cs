/*
 * Five actions numbered 0 to 4; SiEGenericMachineAction_ConfigChanged is the zero default.
 */
namespace VelleVan.Consts
{
    public enum SiEGenericMachineAction
    {
        SiEGenericMachineAction_ConfigChanged,
        SiEGenericMachineAction_ConfigAdded,
        SiEGenericMachineAction_NewPictureChanged,
        SiEGenericMachineAction_ExportFolderChanged,
        SiEGenericMachineAction_ConfigSaveAsChanged
    }
}
