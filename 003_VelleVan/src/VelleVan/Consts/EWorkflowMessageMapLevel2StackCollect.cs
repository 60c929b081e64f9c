/*
 * Five entries, numbered 0 to 4; StackElementImport (0) and Import (2) are distinct values.
 */
namespace VelleVan.Consts
{
    public enum EWorkflowMessageMapLevel2StackCollect
    {
        StackElementImport,
        StackElementExport,
        Import,
        Export,
        eNewItem
    }
}
