// Stands in for the Logging library. The program imports Logging and calls nothing from it; each NamespaceDoc only makes its namespace exist.

namespace Logging
{
  internal static class NamespaceDoc { }
}
