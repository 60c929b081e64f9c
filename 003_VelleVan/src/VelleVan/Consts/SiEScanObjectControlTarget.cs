/*
 * Scan object control targets are numbered 0 to 11 in order. The ScanObjectTarget and
 * ScanObjectControlTarget spellings carry different values: for example, ScanObjectTargetImage is
 * 0, while ScanObjectControlTargetImage is 9.
 */
namespace VelleVan.Consts
{
    public enum SiEScanObjectControlTarget
    {
        ScanObjectTargetImage,
        ScanObjectTargetControlPoint,
        ScanObjectTargetLineBreak,
        ScanObjectTargetBodyType,
        ScanObjectTargetEditableHeader,
        ScanObjectControlTargetAction,
        ScanObjectControlText,
        ScanObjectControlTargetBodyType,
        ScanObjectControlTargetEditableTopic,
        ScanObjectControlTargetImage,
        ScanObjectControlTargetSubscan,
        eSOCT_ScanControl
    }
}
