// Stands in for the SiCommonServices library. The program imports SiCommonServices and calls nothing from it; each NamespaceDoc only makes its namespace exist.

namespace SiCommonServices
{
  internal static class NamespaceDoc { }
}
