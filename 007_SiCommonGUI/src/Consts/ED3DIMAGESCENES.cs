/*
 * Re-exposes three ED3DImageScenes members as constants; being const, their values are compiled
 * into every caller.
 */
namespace SiCommonGUI.Consts;

using VelleVan.Consts;

public static class ED3DIMAGESCENES
{
    public const ED3DImageScenes eD3DIS_Undefined = ED3DImageScenes.eD3DIS_Undefined,//default
                                           eD3DIS_3DPreview = ED3DImageScenes.eD3DIS_3DPreview,
                                           eD3DIS_Main = ED3DImageScenes.eD3DIS_Main;


}
