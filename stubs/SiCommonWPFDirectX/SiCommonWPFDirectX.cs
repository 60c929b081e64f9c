// Stands in for the SiCommonWPFDirectX library. The program imports SiCommonWPFDirectX and calls nothing from it; each NamespaceDoc only makes its namespace exist.

namespace SiCommonWPFDirectX
{
  internal static class NamespaceDoc { }
}
