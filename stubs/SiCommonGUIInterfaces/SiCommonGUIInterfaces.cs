// Stands in for the SiCommonGUIInterfaces library. The program imports SiCommonGUIInterfaces.Data and calls nothing from it; each NamespaceDoc only makes its namespace exist.

namespace SiCommonGUIInterfaces.Data
{
  internal static class NamespaceDoc { }
}
