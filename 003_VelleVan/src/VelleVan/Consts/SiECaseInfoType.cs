/*
 * Nine types numbered 0 to 8; _Undefined is the default, while eIT_NONE is 8.
 */
namespace VelleVan.Consts
{
    public enum SiECaseInfoType
    {
        _Undefined,
        CaseTransferOrderFromOC,
        CaseShippedFromOC,
        Video,
        InspectionImage,
        eIT_EVVOVIK_CASE,
        eIT_EVVOVIK_PICTURE,
        eIT_EVVOVIK_VIDEO,
        eIT_NONE
    }
}
