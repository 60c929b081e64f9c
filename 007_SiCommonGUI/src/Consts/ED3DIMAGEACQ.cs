/*
 * Re-exposes two ED3DImageAcq members as constants, so callers can use them through this class.
 */
namespace SiCommonGUI.Consts;
using VelleVan.Consts;

public static class ED3DIMAGEACQ
{
    public const ED3DImageAcq eD3DIA_Undefined = ED3DImageAcq.eD3DIA_Undefined,//default
                                         eD3DIA_Main = ED3DImageAcq.eD3DIA_Main;
}
