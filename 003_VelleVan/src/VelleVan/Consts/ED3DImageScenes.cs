/*
 * Four scenes, numbered 0 to 3; eD3DIS_Undefined is 0, the default.
 */
namespace VelleVan.Consts
{
    public enum ED3DImageScenes
    {
        eD3DIS_Undefined,
        eD3DIS_3DPreview,
        eD3DIS_Main,
        EntrySelection
    }
}
