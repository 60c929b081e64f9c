/*
 * Six groups are numbered 0 to 5; singular Aligner (4) and plural Aligners (1) are distinct
 * values.
 */
namespace VelleVan.Consts
{
    public enum SiEOrthoExportItemGroup
    {
        Portal,
        Aligners,
        Manufacturers,
        FileExport,
        Aligner,
        Manufacturer
    }
}
