// Stands in for the SiGWCommonPublicClassLib.BlankUsage namespace of the SiGWCommonPublicClassLib library. The program imports it; the printer settings it names are those of VelleVan.Consts, so the NamespaceDoc only makes the namespace exist.
namespace SiGWCommonPublicClassLib.BlankUsage
{
  internal static class NamespaceDoc { }
}
