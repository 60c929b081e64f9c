// Stands in for the SiCEvvovik_Framework library. The program imports SiCEvvovik_Framework.Common and calls nothing from it; each NamespaceDoc only makes its namespace exist.

namespace SiCEvvovik_Framework.Common
{
  internal static class NamespaceDoc { }
}
