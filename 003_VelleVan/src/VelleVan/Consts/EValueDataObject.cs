/*
 * Nine values, numbered 0 to 8 in order. EGUIStructItemVisibleMir is 0, so Nothing is 2 and is not
 * the default.
 */
namespace VelleVan.Consts
{
    public enum EValueDataObject
    {
        EGUIStructItemVisibleMir,
        EGUIStructItemVisibleDistal,
        Nothing,
        eDO_HasRight,
        eDO_HasLeft,
        eDO_BOOL,
        GUIConfig,
        InterfaceConfigId,
        eDATAOBJECT_SYSTEM
    }
}
